using UnityEngine.Advertisements;
using Heyzap;

/// <summary>
/// Shows the game's ads: a Unity ad when a level is complete and a Heyzap interstitial when it
/// fails. One instance, reached through Instance.
/// </summary>
public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowUnityAd()
    {
        Advertisement.Show();
    }

    public void ShowHeyzapAd()
    {
        HZInterstitialAd.Show();
    }
}
