/*
 * Runs the end-of-level and pause screens for a driving level. It counts play time, and on
 * success, failure, time-out or pause it freezes the game, swaps the HUD for the matching panel,
 * plays sound and requests ads. Success saves progress and cash in PlayerPrefs, and the diaCalled
 * latch lets only the first success or failure run in a scene. On scenes 3 to 6, Dia_Success first
 * raises a rating prompt and holds back the result screen until ratenow or remindlater calls
 * show_Success. The static startmission.again flag, set by the dialogs and cleared by Btn_Resume,
 * gates the Escape-to-pause key.
 */
using UnityEngine;
using SelteMex;
public class GameDialogs : SelteMex.GSSNetworkHandlerDelegate {

    public GameObject rateusdialog;
    public GameObject carcon;
	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
	public GameObject allBG;
	public GameObject canvus;
    public GameObject timebg;
    public GameObject gasstation;
    public GameObject traficracer;
    public GameObject gearpad;
    public GameObject breakpad;
    public GameObject racepad;
	/// <summary>
	/// Static fields keep their values across scene loads, so Start resets this one on every level
	/// load.
	/// </summary>
	public static bool isGameOver =false;
	public static  bool ads=false;

  
	public GameObject btn_Paused;

	public GameObject horn;
	public GameObject jstick;
	public GameObject jstick23;
	public GameObject jstick24;

	AudioClip levelcomplete;
	AudioClip levelfail;
	
	public AudioClip lvlComplete;
	public AudioClip lvlfail;

	public AudioSource audio;
	public AudioClip bsound;
	
	
	/// <summary>
	/// Latches once a success or failure dialog has run, so repeated triggers in one scene don't
	/// award cash twice or replay the sequence. Start clears it on each load.
	/// </summary>
	bool diaCalled;
	
	public TextMesh money;
	public TextMesh Cash;
	TextMesh uiTime;
	public TextMesh finalTime;
	public TextMesh curentcash;
	public static int cash;
	
	/// <summary>
	/// Accumulated scaled play time in seconds. timeGame is its whole-second part, so 12.7 becomes
	/// 12.
	/// </summary>
	float mtime = 0;
	int timeGame;

    /// <summary>
    /// Cleared while the rating prompt is up, so the success path skips the result screen. ratenow
    /// and remindlater set it back.
    /// </summary>
    bool checksucessdialog = true;

	// Use this for initialization
	void Start () 
	{
		// Resets per-scene and static state, because Btn_Restart and Btn_Next reload scenes while
		// static flags persist.
		MoPubAds.hideBanner();
        checksucessdialog = true;
		// Restores the time scale, which the result and pause dialogs leave at zero across a scene
		// load.
		Time.timeScale = 1;
		isGameOver = false;
		diaCalled = false;
		
		// Loaded by name from Resources for PlayOneShot, separate from the inspector-assigned
		// lvlComplete and lvlfail that replace the camera music.
		levelcomplete = Resources.Load<AudioClip>("complete");
		levelfail = Resources.Load<AudioClip>("fail");
		
		
	}

	void Update () 
	{

		// Counting stops while time is frozen. This also keeps the completion text written by the
		// success path from being overwritten on the next frame.
		if (Time.timeScale != 0) 
		{
			mtime += Time.deltaTime;
			timeGame = (int)mtime;
			finalTime.text = timeGame.ToString();
		}

		// Escape pauses only while no dialog is up. startmission.again stays true until Btn_Resume
		// clears it, so another Escape does nothing.
		if (Input.GetKeyDown(KeyCode.Escape) && !startmission.again)
		{
			TimeController.isGamePaused = true;
			btn_Paused.SetActive(false);
			Dia_Paused(true);
			Time.timeScale = 0;
			startmission.again = true;
			
		}
	}
	/// <summary>
	/// Hides the pause button. The banner appears only on Android for unpaid players, while the
	/// interstitial and reward video are requested on every platform.
	/// </summary>
	public  void ShowAdd()
	{
		btn_Paused.SetActive(false);
		if (Application.platform == RuntimePlatform.Android && MainMenu.ispaid==false)
		{
			MoPubAds.showBanner();
		}
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.showRewardVideo(MoPubAds._interstitialOnVideo);
	}
	public void show_Success()
	{
		// Runs at most once per scene and only while no rating prompt is pending.
		if (!diaCalled && checksucessdialog)
		{
			   
			// Stores the scene index as progress unless the saved one is higher. LevelSelection clamps
			// this value to 1–5 when it reads it.
			if (Application.loadedLevel > PlayerPrefs.GetInt("LevelOpen"))
				PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
			startmission.again = true;
			// Adds 100 both to the saved total and to the static session counter. The money text
			// below reads the saved total.
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100);
			cash += 100;
			
			diaCalled = true;
			isGameOver = true;
			TimeController.isGamePaused = true;
			
			audio.PlayOneShot(levelcomplete);
			
			success.SetActive(true);
			
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().clip = lvlComplete;
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().Play();
			
			allBG.SetActive(true);
			DisableVehControls(false);
			
			canvus.SetActive(false);
			timebg.SetActive(false);
			btn_Paused.SetActive(false);
			jstick.SetActive(false);
			
			money.text = "Money earned till now: $" + PlayerPrefs.GetInt("Cash").ToString();
			finalTime.text = "Time of Completion: " + finalTime.text +" Sec";
			
			ShowAdd();
			
			// Freezing time comes last, after the calls above. It stops Update from replacing the
			// completion time text.
			Time.timeScale = 0;
        }
	}
  
    public void Dia_Success()
    {
      
        // On scenes 3 to 6 the rating prompt replaces the car controls and clears
        // checksucessdialog, so the block below is skipped. For example, scene 4 shows only the
        // prompt, while scene 2 goes straight to the result screen.
        if ((Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 6))
        {
            rateusdialog.SetActive(true);
            carcon.SetActive(false);
            checksucessdialog = false;
        }

        if (!diaCalled  && checksucessdialog)
        {

            if (Application.loadedLevel > PlayerPrefs.GetInt("LevelOpen"))
                PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
            startmission.again = true;
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + 100);
            cash += 100;

            diaCalled = true;
            isGameOver = true;
            TimeController.isGamePaused = true;

            audio.PlayOneShot(levelcomplete);

            success.SetActive(true);

            GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().clip = lvlComplete;
            GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().Play();

            allBG.SetActive(true);
            DisableVehControls(false);

            canvus.SetActive(false);
            timebg.SetActive(false);
            btn_Paused.SetActive(false);
            jstick.SetActive(false);

            money.text = "Money earned till now: $" + PlayerPrefs.GetInt("Cash").ToString();
            finalTime.text = "Time of Completion: " + finalTime.text + " Sec";

            ShowAdd();

            Time.timeScale = 0;
        }
    }
		
	/// <summary>
	/// Shares the diaCalled latch with the success path, so whichever outcome fires first wins. It
	/// awards nothing, records no progress and leaves the time scale running.
	/// </summary>
	public void Dia_Failed()
	{
		if (!diaCalled)
		{		
			diaCalled = true;
			isGameOver = true;
			TimeController.isGamePaused = true;
			audio.PlayOneShot(levelfail);
			
			canvus.SetActive(false);
            timebg.SetActive(false);
			failed.SetActive(true);
			allBG.SetActive(true);
            jstick.SetActive(false);
			
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().clip = lvlfail;
			GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().Play();
			
			DisableVehControls(false);

			ShowAdd();
			
			startmission.again = true;
		}
	}	
	/// <summary>
	/// Always freezes time and hides the HUD. show only controls the pause panel and backdrop, and
	/// vehicle controls receive the inverse of show.
	/// </summary>
	public void Dia_Paused(bool show)
	{
		startmission.again = true;
		canvus.SetActive(false);
		timebg.SetActive(false);
        Time.timeScale = 0;
        paused.SetActive(show);
		allBG.SetActive(show);
		jstick.SetActive(false);
		DisableVehControls(!show);
		
		if (Application.platform == RuntimePlatform.Android && MainMenu.ispaid==false)
		{
			MoPubAds.showBanner();
		}
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		MoPubAds.showRewardVideo (MoPubAds._interstitialOnVideo);

	}

	/// <summary>
	/// Skips the diaCalled latch and leaves the time scale unchanged. It only shows the game-over
	/// panel and requests ads.
	/// </summary>
	public void Dia_GameOver()
	{
        startmission.again = true;
        TimeController.isGamePaused = true;
		gameover.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
        jstick.SetActive(false);
        ShowAdd();
    }

	/// <summary>
	/// Also bypasses diaCalled. It freezes time, then plays the fail clip and switches the camera
	/// music.
	/// </summary>
	public void Dia_TimesUp()
	{
		startmission.again = true;
		audio.PlayOneShot(levelfail);
		
		TimeController.isGamePaused = true;
		Time.timeScale = 0;
		timesup.SetActive(true);
		allBG.SetActive(true);
		DisableVehControls(false);
		ShowAdd();
		
		GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().clip = lvlfail;
		GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().Play();
		timebg.SetActive(false);
		canvus.SetActive(false);
		btn_Paused.SetActive(false);
		jstick.SetActive(false);
	}
	public void DisableVehControls(bool enable)
	{
	}


    public void Btn_Main() {
        audio.PlayOneShot(bsound);
        Application.LoadLevel(0);
    }
	/// <summary>
	/// Reloading the current scene index makes Start reset the timer, flags and time scale.
	/// </summary>
	public void Btn_Restart() 
	{
		MoPubAds.hideBanner ();
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        audio.PlayOneShot(bsound);
		Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Opens the store page, closes the prompt and restores checksucessdialog, so show_Success can
    /// now display the result screen.
    /// </summary>
    public void ratenow()
    {
        audio.PlayOneShot(bsound);

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.floating.police.car");
        rateusdialog.SetActive(false);
        checksucessdialog = true;
        show_Success();

    }

    /// <summary>
    /// Same as ratenow without opening the store.
    /// </summary>
    public void remindlater()
    {
        audio.PlayOneShot(bsound);
        rateusdialog.SetActive(false);

        checksucessdialog = true;
        show_Success();
 
    }
	public void Btn_Next()
	{
        MoPubAds.hideBanner();
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        audio.PlayOneShot(bsound);
        // Scene 6 wraps back to scene 2. Any other scene advances by one, for example 3 to 4.
        if (Application.loadedLevel == 6)
        {
            Application.LoadLevel(2);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel + 1);

        }
    }
	/// <summary>
	/// Undoes Dia_Paused. It restores the HUD and time scale 1, and clears startmission.again so
	/// Escape can pause again.
	/// </summary>
	public void Btn_Resume()
	{
		MoPubAds.hideBanner();
		audio.PlayOneShot(bsound);
		paused.SetActive(false);
		allBG.SetActive(false);
		
		btn_Paused.SetActive(true);
		canvus.SetActive(true);
		TimeController.isGamePaused = false;
		Time.timeScale = 1;
		timebg.SetActive(true);
		jstick.SetActive(true);
		startmission.again = false;
		
	}
    public void gas()
    {
      
		// The store page is chosen by platform. On other platforms nothing opens.
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.solsario.flying.fire.dragon.simulator");
		} 

		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL ("https://itunes.apple.com/pk/app/real-corn-farming-tractor/id1090668261?mt=8");
		}

    }
    public void bike()
    {
       
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.solsario.flying.car.racing.police.chase");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL ("https://itunes.apple.com/pk/app/real-corn-farming-tractor/id1090668261?mt=8");
		}

    }
    /// <summary>
    /// Network callback: failure passes null to TenlogixAds.init, and success passes the response
    /// data.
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
