/*
 * Runs the main menu: the player pages through cars and tracks, buys locked ones with in-game
 * currency, opens an in-app store, changes settings and launches a race scene. Start loads
 * currency, shows the panel for the starting menuState, syncs unlock flags with PlayerPrefs and
 * hides every car but the saved one. Each frame, Update clamps the car and track indices, redraws
 * the active panel and shows only the selected car, so button handlers can just change indices,
 * state or saved data and leave the redrawing to the next frame. LoadTrack saves the chosen car
 * and race options to PlayerPrefs, then loads the track's scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {

	/// <summary>
	/// Chooses which panel UpdateUIPanels shows and what UpdateUIElements refreshes;
	/// Menu_RaceTypeSelection also reads it.
	/// </summary>
	public MenuState menuState;

	[System.Serializable]
	public class MenuCar
	{
		public string name; // car name to show on UI
		public GameObject car; // the prefab of the car we need to switch through
		public string resourceName; // the resource naem of the car (needed for loading the file)
		public int price;
		/// <summary>
		/// The four stats are divided by 100 to fill their stat bars, so a value of 50 gives a
		/// half-filled bar.
		/// </summary>
		[Range(0,100)]
		public float topSpeed;
		[Range(0,100)]
		public float acceleration;
		[Range(0,100)]
		public float handling;
		[Range(0,100)]
		public float braking;
		/// <summary>
		/// CheckUnlockState saves a true value to PlayerPrefs under the car's name, so a car ticked
		/// here stays unlocked; names must be unique because they are the keys.
		/// </summary>
		public bool unlocked;
	}

	public List<MenuCar> menuCars = new List<MenuCar>();

	/// <summary>
	/// Next and Prev can push this past either end of the list; Update clamps it before anything
	/// reads it.
	/// </summary>
	private int playerVehicleIndex; // the current selected index

	[System.Serializable]
	public class RaceTracks
	{
		public string trackName;
		public Sprite trackImage;
		public string sceneName; // we load a scene only when a racetrack is selected
		public int price;
		public bool unlocked;
	}

	public List<RaceTracks> raceTracks = new List<RaceTracks>();

	/// <summary>
	/// Not saved, so it starts at 0 each time this scene loads.
	/// </summary>
	private int trackIndex;

	[Header("Panels")]
	public GameObject mainPanel;
	public GameObject carSelection;
	public GameObject trackSelection;
	public GameObject settingsPanel;
	public GameObject outOfCashLayer;
	public GameObject StoreLayer;
	public GameObject TrackBG; // the image backgrounds that change based onthe current menu state
	public GameObject carBG;
	public GameObject truckQuestion;
	public Text truckQuestionText;
	public GameObject loadingScreen; // shown when we laod an actual track scene, (to avoid showing unity), not usually needed as we have launch scene.
	
	[Header("Menu UI")]
	public Text currency;
	
	[Header("Car Panel")]
	public Text carName; // car name
	public Text carPrice;
	public Image carLockedImage;
	public Button selectButton; // We select a car
	public Button buyButton; // we buy the car, if the car is locked
	public Image topSpeed_StatBar;
	public Image acceleration_StatBar;
	public Image handling_StatBar;
	public Image braking_StatBar;

	[Header("Track Panel")]
	public Image trackpanelImage;
	public Text trackNameText;
	public Text trackPrice;
	public Text trackBestTime;
	public Image trackLockedImage;
	public Button raceButton;
	public Button trackPurchaseBTN;

	[Header("Settings Panel")]
	public InputField playerNameField;
	public Slider soundVolumeSlider;



	[Header("Misc Settings")]

	public bool shouldRotateCar;

	/// <summary>
	/// One value shared by all cars; InitializeVehicles overwrites it for each car, so it ends up
	/// holding the last car's rotation.
	/// </summary>
	private Vector3 initialRotation;

	InAppStore inAppStore = null;

	public enum MenuState
	{
		Main,
		CarSelection,
		TrackSelection,
		_Settings
	}

	/// <summary>
	/// The order matters: unlock flags are synced before anything reads them, and inAppStore must
	/// exist before PurchaseStoreItem runs.
	/// </summary>
	void Start () 
	{
		// The car rotation in Update scales with Time.deltaTime, so it only turns while timeScale
		// is above zero.
		Time.timeScale = 1;
		MoPubAds.hideBanner(true);


		PlayerData.LoadCurrency();
		UpdateUIPanels ();
		CheckUnlockState ();

		inAppStore = new InAppStore ();

		InitializeVehicles (); // set the correct car to show

		LoadPreferenceValues ();

	}
	
	/// <summary>
	/// GetInt returns 0 when nothing is saved, so the first car is shown by default; an
	/// out-of-range saved index is clamped in Update.
	/// </summary>
	void InitializeVehicles()
	{
		playerVehicleIndex = PlayerPrefs.GetInt ("PlayerVehicleIndex");

		for (int i = 0; i < menuCars.Count; i++) 
		{
			
			initialRotation = menuCars[i].car.transform.eulerAngles;
			
			if (i != playerVehicleIndex)
				menuCars[i].car.SetActive (false);
		}
	}
	
	/// <summary>
	/// Clamping gives no wrap-around: with three cars, Next on index 2 makes it 3, which is clamped
	/// back to 2.
	/// </summary>
	void Update () 
	{
		// Clamp indices;
		playerVehicleIndex = Mathf.Clamp (playerVehicleIndex, 0, menuCars.Count - 1);
		trackIndex = Mathf.Clamp (trackIndex, 0, raceTracks.Count - 1);

		UpdateUIElements ();

		currency.text = PlayerData.currency.ToString ("N0");

		// key strokes

		if(Input.GetKeyDown(KeyCode.LeftArrow))
			Prev();

		if(Input.GetKeyDown(KeyCode.RightArrow))
			Next();

		if(Input.GetKeyDown(KeyCode.Escape))
			Back();

		// Hidden cars are reset to initialRotation, so a car shown again starts from that angle;
		// the shown car turns 5 degrees per second around the up axis.
		for (int i = 0; i < menuCars.Count; i++)
		{

			if(i != playerVehicleIndex)
			{
				menuCars[i].car.SetActive(false);

				menuCars[i].car.transform.eulerAngles = initialRotation;
			}
			else
			{
				menuCars[i].car.SetActive(true);
				if(shouldRotateCar)
				menuCars[i].car.transform.Rotate(Vector3.up  * 5f * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Exactly one of the four panels is active for each state. It runs only when called, not every
	/// frame.
	/// </summary>
	void UpdateUIPanels()
	{
		switch (menuState)
		{
		case MenuState.Main:
			mainPanel.SetActive (true);
			carSelection.SetActive (false);
			trackSelection.SetActive (false);
			settingsPanel.SetActive (false);
			
			break;
			
		case MenuState.CarSelection :
			mainPanel.SetActive (false);
			carSelection.SetActive (true);
			trackSelection.SetActive (false);
			settingsPanel.SetActive (false);
			
			break;
			
		case MenuState.TrackSelection :
			mainPanel.SetActive (false);
			carSelection.SetActive (false);
			trackSelection.SetActive (true);
			settingsPanel.SetActive (false);
			
			break;

		case MenuState._Settings :
			mainPanel.SetActive (false);
			carSelection.SetActive (false);
			trackSelection.SetActive (false);
			settingsPanel.SetActive (true);

			break;
		}
	}

	/// <summary>
	/// Runs every frame; the Main state has no case here, so nothing is refreshed there.
	/// </summary>
	void UpdateUIElements()
	{
		switch(menuState)
		{
		case MenuState.CarSelection :
			// Car Name
			carName.text = menuCars[playerVehicleIndex].name;
			
			// Stats
			topSpeed_StatBar.fillAmount = menuCars[playerVehicleIndex].topSpeed / 100;
			acceleration_StatBar.fillAmount = menuCars[playerVehicleIndex].acceleration / 100;
			handling_StatBar.fillAmount = menuCars[playerVehicleIndex].handling / 100;
			braking_StatBar.fillAmount = menuCars[playerVehicleIndex].braking / 100;		
			
			// Unlock state
			if(menuCars[playerVehicleIndex].unlocked)
			{
				selectButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
				carLockedImage.enabled = false;
				carPrice.text = "";

			}
			else
			{
				selectButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				carLockedImage.enabled = true;
				carPrice.text = menuCars[playerVehicleIndex].price.ToString("N0");
			}
			break;
			
		case MenuState.TrackSelection :
			
			// Because this forces the track panel on each frame, SelectVehicle can change
			// menuState without calling UpdateUIPanels.
			mainPanel.SetActive (false);
			carSelection.SetActive (false);
			trackSelection.SetActive (true);
			
			trackpanelImage.sprite = raceTracks[trackIndex].trackImage;
			
			trackNameText.text = raceTracks[trackIndex].trackName;
			// If no best time is saved for this scene, GetString returns an empty string and only
			// the label prefix is shown.
			trackBestTime.text = "Best time : " + PlayerPrefs.GetString ("BestTime" + raceTracks [trackIndex].sceneName);
			
			if(raceTracks[trackIndex].unlocked)
			{
				trackLockedImage.enabled = false;
				raceButton.interactable = true;
				raceButton.gameObject.SetActive (true);
				trackPurchaseBTN.gameObject.SetActive (false);
				trackPrice.text = "";
			}
			else
			{
				trackLockedImage.enabled = true;
				raceButton.interactable = false;
				raceButton.gameObject.SetActive (false);
				trackPurchaseBTN.gameObject.SetActive (true);
				trackPrice.text = raceTracks[trackIndex].price.ToString("N0");
			}
			break;

		case MenuState._Settings:
		
			// While the settings panel is open, the slider sets the global volume live; Back saves
			// it.
			if(soundVolumeSlider)
				AudioListener.volume = soundVolumeSlider.value;
		
			break;
		}
	}
	
	/// <summary>
	/// All three To methods play the button sound, set the state, then swap panels at once.
	/// </summary>
	public void ToCarSelection()
	{
		PlayButtonSFX ();
		
		menuState = MenuState.CarSelection;
		
		UpdateUIPanels ();
	}

	public void ToTrackSelection()
	{
		PlayButtonSFX ();

		menuState = MenuState.TrackSelection;

		UpdateUIPanels ();
	}

	public void ToSettings()
	{
		PlayButtonSFX ();
		
		menuState = MenuState._Settings;
		
		UpdateUIPanels ();
	}

	/// <summary>
	/// Buying the car at index 1 or 2 sets the flag that BuyTrack needs for the track with the same
	/// index. CheckUnlockState then re-reads the flags from PlayerPrefs so the panel shows the new
	/// state. Example: with 5,000 currency and a price of 3,000, the price is deducted and the car
	/// is unlocked; with 2,000, the out-of-cash layer opens instead.
	/// </summary>
	public void BuyVehicle()
	{
		if(PlayerData.currency >= menuCars[playerVehicleIndex].price)
		{
			
			PlayerData.DeductCurrency(menuCars[playerVehicleIndex].price);
			if (playerVehicleIndex == 1){
				PlayerData.secondTruckCheck = true;
		
			}
			else if(playerVehicleIndex == 2){
				PlayerData.thirdTruckCheck = true;
			}
			PlayerData.Unlock(menuCars[playerVehicleIndex].name);
			
			CheckUnlockState();
		}
		else
		{
			Debug.Log ("You don't have enough currency to buy this vehicle!");
			outOfCashLayer.SetActive(true);
			
		}
	}

	/// <summary>
	/// The currency check comes before the truck check, so a player short on cash sees the
	/// out-of-cash layer, not the truck question. Track 0 needs no truck, track 1 needs
	/// secondTruckCheck, track 2 needs thirdTruckCheck; at index 3 or higher nothing is deducted or
	/// unlocked here.
	/// </summary>
	public void BuyTrack()
	{


		Debug.Log ("inside BuyTrack");
		if(PlayerData.currency >= raceTracks[trackIndex].price)
		{
			Debug.Log ("inside BuyTrack true, PlayerData.currency: " + PlayerData.currency + " raceTracks[trackIndex].price: "+ raceTracks[trackIndex].price);
			if(trackIndex ==1){ // highwaty
				if(PlayerData.secondTruckCheck){
					PlayerData.DeductCurrency (raceTracks[trackIndex].price);
					PlayerData.Unlock (raceTracks[trackIndex].trackName);
				}else{
					Debug.Log ("secondTruckCheck false");
					truckQuestion.SetActive(true);
					truckQuestionText.text = "You Need to Buy BloodHound Truck To Unlock this Track";
				}
			}else if(trackIndex ==2){ // neighborhood
				if(PlayerData.thirdTruckCheck){
					PlayerData.DeductCurrency (raceTracks[trackIndex].price);
					PlayerData.Unlock (raceTracks[trackIndex].trackName);

				}else{
					Debug.Log ("thirdTruckCheck false");
					truckQuestion.SetActive(true);
					truckQuestionText.text = "You Need to Buy BullDog Truck To Unlock this Track";
				}
			}
			else if(trackIndex ==0){ // Tutorial
			
				PlayerData.DeductCurrency (raceTracks[trackIndex].price);
				PlayerData.Unlock (raceTracks[trackIndex].trackName);

			}
			CheckUnlockState();
		}
		else
		{
			Debug.Log ("You don't have enough currency to buy this Track!");
			
			Debug.Log ("inside BuyTrack true, PlayerData.currency: " + PlayerData.currency + " raceTracks[trackIndex].price: "+ raceTracks[trackIndex].price);
			
			outOfCashLayer.SetActive(true);
 
		}
	}

	/// <summary>
	/// The saved index is what InitializeVehicles and Back read later.
	/// </summary>
	public void SelectVehicle()
	{
		SaveVehicleIndex(playerVehicleIndex);
		
		
		menuState = MenuState.TrackSelection;

		TrackBG.SetActive (true);
		carBG.SetActive (false);
	}

	/// <summary>
	/// The value is stored exactly as given, with no check.
	/// </summary>
	public void SetMobileControlType(string type)
	{
		PlayButtonSFX ();
		Debug.Log ("Mobile control set to : " + type);
		PlayerPrefs.SetString ("MobileControlType", type);
	}

	/// <summary>
	/// Nothing checks the bounds here; Update clamps the index on the next frame. In Main or
	/// _Settings a press only plays the sound.
	/// </summary>
	public void Next()
	{
		PlayButtonSFX ();
		
		switch (menuState)
		{
		case MenuState.CarSelection:
			
			playerVehicleIndex++;

			Debug.Log ("index: " + playerVehicleIndex);
			break;
			
		case MenuState.TrackSelection:
			trackIndex++;
			
			Debug.Log ("track index: " + trackIndex);
			
			break;
		}
	}

	public void Prev()
	{
		PlayButtonSFX ();
		
		switch (menuState)
		{
		case MenuState.CarSelection: 
			playerVehicleIndex--;
			break;
			
		case MenuState.TrackSelection:
			trackIndex--;
			break;
		}
	}

	/// <summary>
	/// Switches from the out-of-cash prompt to the store; truckStore does the same from the truck
	/// prompt.
	/// </summary>
	public void Store()
	{
		PlayButtonSFX ();
		outOfCashLayer.SetActive(false);
		StoreLayer.SetActive(true);
		
	}
	public void NoStore()
	{
		PlayButtonSFX ();
		outOfCashLayer.SetActive(false);
	}
	
	public void truckStore(){
		PlayButtonSFX ();
		truckQuestion.SetActive(false);
		StoreLayer.SetActive(true);

	}

	public void truckCloseLayer(){
		PlayButtonSFX ();
		truckQuestion.SetActive(false);
	}

	public void CloseStore()
	{
		PlayButtonSFX ();
		StoreLayer.SetActive(false);
	}
	
	/// <summary>
	/// Maps 1 to 4 to the product ids currency1 to currency4. The store closes only if
	/// purchaseInApp returns without a UnityException; if one is caught it is logged and the store
	/// stays open. Any other number only plays the sound.
	/// </summary>
	public void PurchaseStoreItem(int x)
	{
		PlayButtonSFX ();
	
		switch(x){
		
			case 1:
		
				Debug.Log ("x: " + x);
		
				try
				{
					inAppStore.purchaseInApp("currency1");
					StoreLayer.SetActive(false);
				}
				
				catch (UnityException)
				{Debug.Log ("exception caught in 1");
				}

				break;
			case 2:
				try
				{
					inAppStore.purchaseInApp("currency2");
					StoreLayer.SetActive(false);
				}
			
				catch (UnityException)
			
				{
					Debug.Log ("exception caught in 2");
			}
				break;
			case 3:
				try
				{
					inAppStore.purchaseInApp("currency3");
					StoreLayer.SetActive(false);
			}
			
				catch (UnityException)
			
				{
				
				Debug.Log ("exception caught in 3");
			}
				break;
			case 4:
				try
				{
					inAppStore.purchaseInApp("currency4");
					StoreLayer.SetActive(false);
				}
			
				catch (UnityException)
			
				{
					Debug.Log ("exception caughtin 4");
				}
				break;
			}



	
	}
	
	
	
	/// <summary>
	/// The race options are copied only when a Menu_RaceTypeSelection sits on the same object; if
	/// not, earlier saved values stay in PlayerPrefs.
	/// </summary>
	public void LoadTrack()
	{
		loadingScreen.SetActive (true);

		PlayerPrefs.SetString ("PlayerCar", menuCars [playerVehicleIndex].resourceName);

		// check for race type

		if (GetComponent <Menu_RaceTypeSelection> ()) 
		{
			PlayerPrefs.SetInt ("Laps", GetComponent<Menu_RaceTypeSelection> ().laps);
			PlayerPrefs.SetInt ("Opponents", GetComponent<Menu_RaceTypeSelection> ().opponents);
			PlayerPrefs.SetInt ("RaceType", GetComponent<Menu_RaceTypeSelection> ().raceType);
		}

		Application.LoadLevel (raceTracks [trackIndex].sceneName);

	}

	/// <summary>
	/// Main quits the app, CarSelection reloads the MainMenu scene, TrackSelection goes back to car
	/// selection, and _Settings saves name and volume before going back to Main. UpdateUIPanels at
	/// the end shows the panel for the new state.
	/// </summary>
	public void Back()
	{
		PlayButtonSFX ();
		
		switch (menuState)
		{
		case MenuState.Main :
			Application.Quit();
			break;
		
		case MenuState.CarSelection:

			// Restores the last saved car, so a car browsed but not selected is dropped.
			playerVehicleIndex = GetVehicleIndex();
			Application.LoadLevel("MainMenu");
			
			break;
		
		case MenuState.TrackSelection:
			
			menuState = MenuState.CarSelection;

			carBG.SetActive (true);
			TrackBG.SetActive (false);
			break;
		
		case MenuState._Settings:
			
			if(playerNameField)
				PlayerPrefs.SetString("PlayerName", playerNameField.text);

			if(soundVolumeSlider)
				PlayerPrefs.SetFloat("Sound", soundVolumeSlider.value);

			menuState = MenuState.Main;
			break;
		}
		
		UpdateUIPanels ();
	}

	public void ClearData()
	{
		PlayerData.ClearData ();
		CheckUnlockState ();
	}

	/// <summary>
	/// Public because Menu_RaceTypeSelection plays it too; it does nothing when no SoundManager
	/// instance exists.
	/// </summary>
	public void PlayButtonSFX()
	{
		if(SoundManager.instance)
			SoundManager.instance.PlaySound("Button", true);
	}

#region Helpers
	private void SaveVehicleIndex(int index)
	{
		PlayerPrefs.SetInt("PlayerVehicleIndex", index);
	}

	private int GetVehicleIndex()
	{
		return PlayerPrefs.GetInt("PlayerVehicleIndex");
	}

	/// <summary>
	/// With no saved volume the slider defaults to 1. The name is restored only when both the key
	/// and the field exist.
	/// </summary>
	private void LoadPreferenceValues()
	{
		if(PlayerPrefs.HasKey("Sound"))
		{
			if(soundVolumeSlider)
				soundVolumeSlider.value = PlayerPrefs.GetFloat("Sound");
		}
		else if(soundVolumeSlider)
			soundVolumeSlider.value = 1;

		if(PlayerPrefs.HasKey("PlayerName") && playerNameField)
			playerNameField.text = PlayerPrefs.GetString ("PlayerName");
		
	}
	
	/// <summary>
	/// Syncs both ways, keyed by car name or track name, where a missing key or 0 means locked. A
	/// true flag is written as 1 first, so once a flag is true it stays true on later calls; a
	/// false flag turns true if the saved value is non-zero.
	/// </summary>
	void CheckUnlockState()
	{
		for(int i = 0; i < menuCars.Count; i++)
		{
			if(menuCars[i].unlocked)
				PlayerPrefs.SetInt (menuCars[i].name, 1 );
			
			if(PlayerPrefs.GetInt(menuCars[i].name) == 0)
				menuCars[i].unlocked = false;
			else
				menuCars[i].unlocked = true;
		}
		
		for(int i = 0; i < raceTracks.Count; i++)
		{
			if(raceTracks[i].unlocked)
				PlayerPrefs.SetInt (raceTracks[i].trackName, 1 );
			
			if(PlayerPrefs.GetInt(raceTracks[i].trackName) == 0)
				raceTracks[i].unlocked = false;
			else
				raceTracks[i].unlocked = true;
		}
		
	}

#endregion

}
