/*
 * Runs the player's train through a level by reacting to its own physics contacts and to UI
 * buttons. Trigger volumes along the track switch cameras, start a car at a crossing, and, after a
 * long stay at the end point, complete the level. Completion and barrier hits both pause time and
 * show a result panel. CamViewStep, IsCockpitViewActive and IsBridgeCamActive are shared between
 * the view button and the camera triggers, so either one can change what the other does next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Audio;

namespace ZenFulcrum.Track
{
    public class GamePlay : MonoBehaviour
    {
        public GameObject CockpitCamera;
        public GameObject CockpitImage;
        public GameObject StationCam;
        public GameObject FrontCamRight;
        public GameObject FrontCamLeft;
        public GameObject MidCamRight;
        public GameObject MidCamLeft;
        public GameObject BackCamRight;
        public GameObject BackCamLeft;
        public GameObject BridgeCam;
        /// <summary>
        /// Starts at 0, so the first press of the view button shows the cockpit.
        /// </summary>
        int CamViewStep;
        /// <summary>
        /// Never reset here, so steps from separate visits to the end point add up.
        /// </summary>
        int StepsAtEndPoint;
        GameObject Door1;
        GameObject Door2;
        GameObject Door3;
        GameObject Door4;
        public GameObject PlayPanel;
        public GameObject LevelComplete;
        public GameObject LevelFail;
        public Slider Speed;
        private bool IsLightOn;
        public GameObject BarrierHitText;
        public AudioMixer AudioManager;
        private bool IsBridgeCamActive;
        /// <summary>
        /// Set by the first view press and never cleared in this class, so the FrontCamActive
        /// trigger switches to the cockpit only before the player has used the view button.
        /// </summary>
        private bool IsCockpitViewActive;


        // Use this for initialization
        void Start()
        {
            // Stops the device screen from dimming or locking during play.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

        }

        /// <summary>
        /// Each press moves to the next view: cockpit, front right, front left, mid right, mid
        /// left, back right, back left, then cockpit again. CamViewStep holds the next step, 0 to
        /// 6. Step 0 also turns off the station camera, which is the view at the start.
        /// </summary>
        public void OnChangeCamView()
        {
            if (CamViewStep == 0)
            {
                // Turns off the view that step 6 turns on. On the very first press the station
                // camera is the one showing.
                BackCamLeft.SetActive(false);
                StationCam.SetActive(false);
                CockpitImage.SetActive(true);
                CockpitCamera.SetActive(true);
                IsCockpitViewActive = true;
                CamViewStep++;

            }
            else if (CamViewStep == 1)
            {
                // Each of steps 1 to 6 turns off only the camera the previous step turned on, so a
                // camera that a trigger switched on stays active.
                CockpitImage.SetActive(false);
                CockpitCamera.SetActive(false);
                FrontCamRight.SetActive(true);
                CamViewStep++;

            }
            else if (CamViewStep == 2)
            {
                FrontCamRight.SetActive(false);
                FrontCamLeft.SetActive(true);
                CamViewStep++;

            }

            else if (CamViewStep == 3)
            {

                FrontCamLeft.SetActive(false);
                MidCamRight.SetActive(true);
                CamViewStep++;

            }
            else if (CamViewStep == 4)
            {

                MidCamRight.SetActive(false);
                MidCamLeft.SetActive(true);
                CamViewStep++;

            }

            else if (CamViewStep == 5)
            {

                MidCamLeft.SetActive(false);
                BackCamRight.SetActive(true);
                CamViewStep++;

            }
            else if (CamViewStep == 6)
            {
                BackCamRight.SetActive(false);
                BackCamLeft.SetActive(true);
                // Wrapping to 0 makes the next press return to the cockpit.
                CamViewStep = 0;

            }





        }
        /// <summary>
        /// StepsAtEndPoint counts physics steps spent inside the EndPoint trigger. Completion needs
        /// more than 200, so the train must stay there a while. At the default 0.02 s fixed step,
        /// 201 steps is about 4 seconds.
        /// </summary>
        void OnTriggerStay(Collider Other)
        {
               
            if (Other.gameObject.CompareTag("EndPoint"))
            {
                // The check runs before the increment, so completion happens on the 202nd stay
                // call, when the count reads 201.
                if (StepsAtEndPoint > 200)
                {
                    AdsManager.Instance.ShowUnityAd();
                    LevelComplete.SetActive(true);
                    // With timeScale at 0, Time.deltaTime is 0, so movement scripts that scale
                    // their step by it stop, and physics steps stop too.
                    Time.timeScale = 0;
                    Destroy(Other.gameObject);
                    UnlockLevels();
                }
                StepsAtEndPoint++;
            }


        }
		void OnCollisionEnter(Collision Col)
		{
			
			if (Col.gameObject.CompareTag ("Barrier")) 
			{
				// Find returns null when no active object has this name, so this line needs an
				// object named Directional Light that has an AudioSource.
				GameObject.Find ("Directional Light").GetComponent<AudioSource> ().Play ();
				BarrierHitText.SetActive (true);
				// Silences the AudioSource on this object itself, not the crash sound that was
				// just played.
				StopTrainSound ();	
				AdsManager.Instance.ShowHeyzapAd();
				LevelFail.SetActive (true);
				Time.timeScale = 0;
			}
		}


        void OnTriggerEnter(Collider Other)
        {
            if (Other.gameObject.CompareTag("CrossingOff"))
            {
                // Turns on the car's MoveTowardsSignal component, which then drives the car toward
                // Signal.
                GameObject.Find("Car").GetComponent<MoveTowardsSignal>().enabled = true;
            }

            else if (Other.gameObject.CompareTag("FrontCamActive"))
            {
                if (!IsCockpitViewActive)
                {
                    // If this fires before any view press, CamViewStep is still 0, so the next
                    // press switches on the same cockpit view again before the cycle moves on.
                    StationCam.SetActive(false);
                    CockpitImage.SetActive(true);
                    CockpitCamera.SetActive(true);
                }

            }

            else if (Other.gameObject.CompareTag("BridgeCamCollider"))
            { 
                // The first bridge trigger switches to the bridge camera and a later one switches
                // to front right. CamViewStep is not changed here, so the next button press carries
                // on from its earlier step.
                if(!IsBridgeCamActive)
                {
                    // A missing object gives null, which Unity treats as false, so the cockpit
                    // view is switched off only when an active object named Cockpit exists.
                    if(GameObject.Find("Cockpit"))
                    {
                        CockpitImage.SetActive(false);
                        CockpitCamera.SetActive(false);
                    }
                    BridgeCam.SetActive(true);
                    IsBridgeCamActive = true;
                }
                else
                {
                    BridgeCam.SetActive(false);
                    FrontCamRight.SetActive(true);
                }
                
                // Removing the collider means each bridge trigger acts once. The first one reached
                // takes the branch above, and any later one takes the else branch.
                Destroy(Other.gameObject);
            }
        }

        void DeTrackTrain()
        {
        }

        public void OnHeadLightOnOffClick()
        {
            // IsLightOn starts false, so the first press shows the headlight. FindChild looks only
            // at direct children for one named HeadLight.
            if (!IsLightOn)
            {
                transform.FindChild("HeadLight").gameObject.SetActive(true);
                IsLightOn = true;
            }

            else
            {
                transform.FindChild("HeadLight").gameObject.SetActive(false);
                IsLightOn = false;

            }
        }

        void StopTrainSound()
        {
            // Needs an AudioSource on this same object.
            GetComponent<AudioSource>().Stop();
        }

        void UnlockLevels()
        {
            // Advances the saved level by one and marks the next level unlocked. For example,
            // Level 3 becomes 4 and LevelFourUnlock is set to "T". GetInt returns 0 for a missing
            // key, so nothing changes when Level is unset or outside 1 to 14, and Level 15 stays
            // at 15.
            if (PlayerPrefs.GetInt("Level") == 1)
            {
                PlayerPrefs.SetInt("Level", 2);
                PlayerPrefs.SetString("LevelTwoUnlock", "T");

            }
            else if (PlayerPrefs.GetInt("Level") == 2)
            {
                PlayerPrefs.SetInt("Level", 3);
                PlayerPrefs.SetString("LevelThreeUnlock", "T");
            }

            else if (PlayerPrefs.GetInt("Level") == 3)
            {
                PlayerPrefs.SetInt("Level", 4);
                PlayerPrefs.SetString("LevelFourUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 4)
            {
                PlayerPrefs.SetInt("Level", 5);
                PlayerPrefs.SetString("LevelFiveUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 5)
            {
                PlayerPrefs.SetInt("Level", 6);
                PlayerPrefs.SetString("LevelSixUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 6)
            {
                PlayerPrefs.SetInt("Level", 7);
                PlayerPrefs.SetString("LevelSevenUnlock", "T");

            }
            else if (PlayerPrefs.GetInt("Level") == 7)
            {
                PlayerPrefs.SetInt("Level", 8);
                PlayerPrefs.SetString("LevelEightUnlock", "T");
            }

            else if (PlayerPrefs.GetInt("Level") == 8)
            {
                PlayerPrefs.SetInt("Level", 9);
                PlayerPrefs.SetString("LevelNineUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 9)
            {
                PlayerPrefs.SetInt("Level", 10);
                PlayerPrefs.SetString("LevelTenUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 10)
            {
                PlayerPrefs.SetInt("Level", 11);
                PlayerPrefs.SetString("LevelElevenUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 11)
            {
                PlayerPrefs.SetInt("Level", 12);
                PlayerPrefs.SetString("LevelTwelveUnlock", "T");

            }
            else if (PlayerPrefs.GetInt("Level") == 12)
            {
                PlayerPrefs.SetInt("Level", 13);
                PlayerPrefs.SetString("LevelThirteenUnlock", "T");
            }

            else if (PlayerPrefs.GetInt("Level") == 13)
            {
                PlayerPrefs.SetInt("Level", 14);
                PlayerPrefs.SetString("LevelFourteenUnlock", "T");
            }
            else if (PlayerPrefs.GetInt("Level") == 14)
            {
                PlayerPrefs.SetInt("Level", 15);
                PlayerPrefs.SetString("LevelFifteenUnlock", "T");
            }

        }

    }
}
