using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: ads, sound preference, exit prompt and settings. Buttons route by tag through
/// MenuButtonHandler.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
    //Reference exit and settings layer UI game objects
    public GameObject exitLayer;
    public GameObject SoundOn;
    public GameObject SoundOff;
    public GameObject listener;
    public GameObject click;
    public AudioSource btnClick;
    public AudioSource MainMenuSound;
    public GameObject MainMenuSoundObj;
    public GameObject SettingsLayer;
    public InputField playerNameField;
    public Slider soundVolumeSlider;

    void Awake()
    {
        // Interstitials are requested in Awake so the start ad is already loading when Start asks
        // to show it.
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
        MoPubAds.loadAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
    }

    // Use this for initialization
    void Start()
    {
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        MoPubAds.hideBanner(false);
        MoPubAds.showAd(MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);

        if (!PlayerPrefs.HasKey("SoundValue"))
        {
            // First launch defaults sound on. Only the value 1 enables clicks and music; any other
            // value keeps them silent.
            PlayerPrefs.SetInt("SoundValue", 1);  
        }
        if (PlayerPrefs.GetInt("SoundValue") == 1)
        {
            MainMenuSound.Play();
        }
        else
        {
            
        }

        if (PlayerPrefs.GetInt("SoundValue") == 0)
        {
            
        }
        else if (PlayerPrefs.GetInt("SoundValue") == 1)
        {
            MainMenuSound.Play();
        }

        // The Unity object check also skips the name when no input field is assigned.
        if (PlayerPrefs.HasKey("PlayerName") && playerNameField)
        {
            playerNameField.text = PlayerPrefs.GetString("PlayerName");
        }
        AGameUtils.initAnalytics();
        AGameUtils.LogAnalyticEvent("Message");
    }

    // Update is called once per frame
    void Update()
    {
        //Show exit layer if Android back button is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is the Android back key. The exit ad is requested on every press, before the
            // exit prompt is shown.
            MoPubAds.showAd(MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
            exitLayer.SetActive(true);
        }
    }

    /**
     * Set the type of mobile controls to be used
     * Predefined mobile controls are Tilt , Tap and Steer
     */
    public void SetMobileControlType(string type)
    {
        if (PlayerPrefs.GetInt("SoundValue") == 1)
        {
            click.SetActive(true);
            btnClick.Play();
        }
        Debug.Log("Mobile control set to : " + type);
        // The string is stored as given, with no check against the known control types.
        PlayerPrefs.SetString("MobileControlType", type);
    }

    /**
     * Handles all the menu buttons
     */
    public void MenuButtonHandler(Button menuButton)
    {
        if (menuButton.tag == "MoreApps")
        {
            //Load asset store URL to allow other apps to be viewed
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            Application.OpenURL("https://store.example/apps/developer?id=Sample+Studio");
        }
        else if (menuButton.tag == "RateUs")
        {
            //Load asset store URL to take the user to app store to rate the app
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            Application.OpenURL("https://store.example/apps/details?id=com.example.truckracing");
        }
        else if (menuButton.tag == "Play")
        {
            //Load the menu scene if "Play" is pressed
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            Application.LoadLevel("Menu");
        }
        else if (menuButton.tag == "Yes")
        {
            //Leave the game if "Yes" is pressed
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            // Application.Quit does nothing in the editor.
            Application.Quit();
        }
        else if (menuButton.tag == "No")
        {
            //Close exit layer if "No" is pressed
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            exitLayer.SetActive(false);
        }
        //Load Settings layer - when "Settings" button is pressed
        else if (menuButton.tag == "Settings")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            SettingsLayer.SetActive(true);
        }
        //Save settings and close Settings layer - when "CloseSettings" button is pressed
        else if (menuButton.tag == "CloseSettings")
        {
            if (PlayerPrefs.GetInt("SoundValue") == 1)
            {
                click.SetActive(true);
                btnClick.Play();
            }
            // Settings persist only when the layer is closed. Both fields are optional and are
            // skipped if unassigned.
            if (playerNameField)
            {
                PlayerPrefs.SetString("PlayerName", playerNameField.text);
            }
            if (soundVolumeSlider)
            {
                // Volume is kept under "Sound", separate from the "SoundValue" on/off flag that
                // this script checks.
                PlayerPrefs.SetFloat("Sound", soundVolumeSlider.value);
            }
            SettingsLayer.SetActive(false);
        }
    }
}
