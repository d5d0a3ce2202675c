/*
 * Main menu that prepares ads, configures the ad SDK once per run on Android, and turns clicks on
 * named colliders into menu actions. Awake loads the banner, interstitial and reward-video units
 * each time the menu loads, and Start shows them. Update opens the exit confirmation on Escape or
 * the exit button, and handles play, store links and quitting. A NetworkHandler built with this
 * object is passed to the SDK config, so the network callbacks at the end of this class feed
 * TenlogixAds.init.
 */
using UnityEngine;
using SelteMex;
public class MainMenu : SelteMex.GSSNetworkHandlerDelegate
{
    
	public static bool ads = false;
    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;

    Ray ray;
    RaycastHit hit;
 
	public GameObject dialogexit,fb,exit,play,moreapps,yes,no,mini;
	public AudioClip bsound;
    /// <summary>
    /// Static so GameDialogs can read it when deciding on banners. Start sets it to false.
    /// </summary>
    public static bool ispaid;
    /// <summary>
    /// Awake runs before Start, so the ad units are requested before Start tries to show them.
    /// </summary>
    void Awake()
    {
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.loadAd(MoPubAds._interstitialOnExit);
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        MoPubAds.initializeRewardVideo(MoPubAds._interstitialOnVideo);
        MoPubAds.requestRewardVideo(MoPubAds._interstitialOnVideo);
    }
    private bool Exitadd;
    void Start()
    {
        // Because ispaid is set false just above, the block below always runs on Android.
        ispaid = false;
        if (Application.platform == RuntimePlatform.Android && ispaid==false
			)
        {
            // SDK config runs once per app run, guarded by the SDK's initialized flag. Screen
            // sleep is disabled in the same step.
            if (!TenlogixAds.tenlogixAdsSdk_initialized)
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                NetworkHandler handlerNetwork = new NetworkHandler(this);
                TenlogixAds.setConfig(false, "com.solsario.floating.police.car", "Floating Police Car Flying Car", "1", handlerNetwork, TenlogixAds.ScreenOrientation_Landscape);
            }

            MoPubAds.showBanner();
            MoPubAds.showAd (MoPubAds._interstitialOnSelectionId);
            Exitadd = false;
        }
    }

    void Update()
    {
        // Only the showAd call sits under the platform check. The panel switch after it runs on
        // every platform.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        if (Application.platform == RuntimePlatform.Android && ispaid == false)
              MoPubAds.showAd (MoPubAds._interstitialOnExit);
            dialogexit.SetActive(true);
            fb.SetActive(false);
            exit.SetActive(false);
            play.SetActive(false);
            moreapps.SetActive(false);
            mini.SetActive(false);
        }

        // Each check below is its own if, so one click can match more than one branch. For
        // example, moreapps matches by name or by object.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log(hit.collider.name);
                Debug.Log("gameobjectname" + hit.collider.gameObject);

                /******Menu-Play********/
                if (hit.collider.name == "play")
                {
                    audio.PlayOneShot(bsound);
                    // Play loads the next scene index after this one.
                    Application.LoadLevel(Application.loadedLevel + 1);

                }

                /*******Menu-MoreApps*********/
                if (hit.collider.name == "moreapps" || hit.collider.gameObject == moreapps)
                {
                    audio.PlayOneShot(bsound);
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=TheSolsario!");
                }

                /******Menu-Feedback********/
                if (hit.collider.name == "feedback")
                {
                    audio.PlayOneShot(bsound);
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.floating.police.car");
                }

                /*******Menu-Exit********/
                if (hit.collider.name == "exit")
                {
                    // As with Escape, the platform check governs only the ad call, and the dialog
                    // opens everywhere.
                    audio.PlayOneShot(bsound);

           if (Application.platform == RuntimePlatform.Android && ispaid == false)
                    MoPubAds.showAd (MoPubAds._interstitialOnExit);
                    dialogexit.SetActive(true);
                    fb.SetActive(false);
                    exit.SetActive(false);
                    play.SetActive(false);
                    moreapps.SetActive(false);
                    mini.SetActive(false);

                }






                /******Exit Dialog*******/

                if (hit.collider.gameObject == yes)
                {
                    // Confirming in the exit dialog quits the application.
                    audio.PlayOneShot(bsound);
                    Application.Quit();
                }

                 
                if (hit.collider.gameObject == no)
                {
                    // Cancelling hides the dialog and restores exactly the menu items that opening
                    // it hid.
                    audio.PlayOneShot(bsound);
                    Debug.Log("quit");
                    dialogexit.SetActive(false);
                    fb.SetActive(true);
                    exit.SetActive(true);
                    play.SetActive(true);
                    moreapps.SetActive(true);
                    mini.SetActive(true);

                }
                // Add1 and Add2 open fixed store pages.
                if (hit.collider.name == "Add1")
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.flying.fire.dragon.simulator");

                }
                else if (hit.collider.name == "Add2")
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.flying.school.bus.simulator");
                }
            }
        }
    }
    /// <summary>
    /// Passes the network result to TenlogixAds.init, with null on failure.
    /// </summary>
    public override void NetworkCallFailure(string errorMsg)
    {
        TenlogixAds.init(null);
    }


    public override void NetworkCallSuccess(string data)
    {
        TenlogixAds.init(data);
    }
}
