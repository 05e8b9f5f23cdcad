// Stand-ins for the Unity Ads and Heyzap ad services, which are outside services not rebuilt
// here: showing an ad only writes to the console that an ad was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("Unity Ads: an ad was shown");
        }
    }
}

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static void Show()
        {
            Console.WriteLine("Heyzap: an interstitial ad was shown");
        }
    }
}
