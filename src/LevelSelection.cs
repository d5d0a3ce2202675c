/*
 * Level-select screen that unlocks level buttons from saved progress and loads the scene named by
 * the collider the player clicks. Awake normalises the saved LevelOpen value. Each frame, Update
 * enables that many entries of levels, then casts a ray from the mouse to route clicks to a level,
 * the back button or store links.
 */
using UnityEngine;
using SelteMex;
using System;
public class LevelSelection : SelteMex.GSSNetworkHandlerDelegate {
  
    public bool check;
    public GameObject backBtn;
    public GameObject loading;
    public GameObject Add1, Add2, Add3, Add4;
    RaycastHit hit;
    public GameObject[] levels;
   [Range(0,15)]
    public int levelOpen;
    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;
    /// <summary>
    /// Normalises LevelOpen: 0 (unset) becomes 1, and 6 or more becomes 5. For example, a saved 6
    /// after clearing scene 6 opens five levels.
    /// </summary>
    void Awake()
    {
        Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
        if (PlayerPrefs.GetInt("LevelOpen") == 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }
        if (PlayerPrefs.GetInt("LevelOpen") >= 6)
        {
            PlayerPrefs.SetInt("LevelOpen", 5);
        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
    }
	// Use this for initialization
	void Start () 
	{
		MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        // Enables the collider and hides the sprite of the first levelOpen entries, so levels must
        // hold at least that many objects.
        for (int i = 0; i < levelOpen; i++)
        {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;

        }

        // Casts a ray from the cursor every frame. The click branches below run only when it hits
        // a collider.
        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
        if (check && Input.GetMouseButtonDown(0))
        {
            audio.PlayOneShot(bsound);
            // Any hit other than the back button or an Add object loads the scene whose name
            // equals the collider's name, so level objects must be named after scenes.
            if (hit.collider != null && hit.collider.gameObject != backBtn && hit.collider.name != "Add1" && hit.collider.name != "Add2" && hit.collider.name != "Add3" && hit.collider.name != "Add4")
            {
                loading.SetActive(true);
                Application.LoadLevel(hit.collider.name);
            }
            else if (hit.collider.name == "backbtn")
            {
                // Reached only for backBtn or an Add collider. It goes back one scene when the
                // collider is named backbtn.
                Application.LoadLevel(Application.loadedLevel - 1);

            }
            else if (hit.collider.name == "Add1")
            {
                // Add1 takes its address from MiniADdIcon_script rather than a fixed page.
                Application.OpenURL("" + MiniADdIcon_script.miniicon_url);
            }
            else if (hit.collider.name == "Add2")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.flying.school.bus.simulator");

            }
            else if (hit.collider.name == "Add3")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.flying.car.racing.police.chase");

            }
            else if (hit.collider.name == "Add4")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.solsario.flying.car.transporter.truck");

            }
        }

    }
    public AudioClip bsound;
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
