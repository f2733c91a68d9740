/*
 * Opens the garage through the host's input lines and checks what it shows and saves: browsing
 * trucks and tracks within their index limits, buying under the cash and truck rules, race
 * options, back paths and settings. Each test starts from empty saved data with the garage freshly
 * loaded, and the cash figures follow from the 20,000 starting cash and the prices Scenes sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
	public GarageTests()
	{
		OpenGarage();
	}

	/// <summary>
	/// The frame after the click builds the garage and runs its scripts' Start, so prefs saved
	/// before this call are what the garage reads.
	/// </summary>
	static void OpenGarage()
	{
		Host.Start();
		Play("MainMenuScript.MenuButtonHandler Play");
	}

	/// <summary>
	/// A missing key reads 0, so anything never unlocked counts as locked.
	/// </summary>
	static bool Unlocked(string name) => PlayerPrefs.GetInt(name) == 1;

	[Fact]
	public void OpeningShowsSavedCashTruckUnlocksAndSettings()
	{
		PlayerPrefs.SetInt("Currency", 1234567);
		PlayerPrefs.SetInt("BullDog", 1);
		PlayerPrefs.SetInt("PlayerVehicleIndex", 2);
		PlayerPrefs.SetFloat("Sound", 0.3f);
		PlayerPrefs.SetString("PlayerName", "Ann");
		// Reopening makes the new scene read the values saved above, and cash shows with thousands
		// separators.
		OpenGarage();
		Assert.Equal("1,234,567", Text("currency"));
		Assert.True(Script<MenuScript>().menuCars[2].unlocked);
		Assert.True(Shown("BullDog"));
		Assert.False(Shown("Rhino"));
		Assert.Equal(0.3f, Obj("soundVolumeSlider").GetComponent<Slider>().value);
		Assert.Equal("Ann", Obj("playerNameField").GetComponent<InputField>().text);
		// The base constructor sent the console to output, so the garage's log lines land there.
		Assert.Contains("Initializing InappStore", output.ToString());
	}

	[Fact]
	public void BrowsingTrucksShowsEachTrucksNameStatsPriceAndButton()
	{
		Play("MenuScript.ToCarSelection", "key RightArrow");
		Assert.Equal("BloodHound", Text("carName"));
		Assert.Equal("8,000", Text("carPrice"));
		// Bars fill at the stat over 100, so topSpeed 75 gives 0.75.
		Assert.Equal(0.75f, Obj("topSpeed_StatBar").GetComponent<Image>().fillAmount);
		Assert.Equal(0.65f, Obj("braking_StatBar").GetComponent<Image>().fillAmount);
		Assert.True(Shown("buyButton"));
		Assert.False(Shown("selectButton"));
		Assert.True(Shown("BloodHound"));
		Assert.False(Shown("Rhino"));
		// This runs about 40 frames of 0.05 s plus Play's own frame, and the range allows for
		// float steps in that count.
		Play("wait 2");
		Assert.InRange(Obj("BloodHound").transform.eulerAngles.y, 9.5f, 11);
		Play("MenuScript.Prev");
		Assert.Equal("Rhino", Text("carName"));
		Assert.Equal("", Text("carPrice"));
		Assert.True(Shown("selectButton"));
	}

	[Fact]
	public void TruckAndTrackIndicesStayInRange()
	{
		// Prev at truck 0 stays put and Next stops at the last truck, so one Prev from there gives
		// index 1.
		Play("MenuScript.ToCarSelection", "MenuScript.Prev", "MenuScript.Next");
		Assert.Equal("BloodHound", Text("carName"));
		Play("MenuScript.Next", "MenuScript.Next", "MenuScript.Next", "MenuScript.Prev");
		Assert.Equal("BloodHound", Text("carName"));
		Play("MenuScript.SelectVehicle", "MenuScript.Prev", "MenuScript.Next");
		Assert.Equal("Highway", Text("trackNameText"));
		Play("MenuScript.Next", "MenuScript.Next", "MenuScript.Prev");
		Assert.Equal("Highway", Text("trackNameText"));
	}

	[Fact]
	public void BuyingATruckChargesAndUnlocksItOrShowsOutOfCash()
	{
		// 20,000 minus BloodHound's 8,000 leaves 12,000.
		Play("MenuScript.ToCarSelection", "MenuScript.Next", "MenuScript.BuyVehicle");
		Assert.Equal("12,000", Text("currency"));
		Assert.True(Unlocked("BloodHound"));
		Assert.True(Shown("selectButton"));
		Assert.True(PlayerData.secondTruckCheck);

		// BullDog's 15,000 is more than 12,000, so nothing is charged and the out-of-cash dialog
		// opens.
		Play("MenuScript.Next", "MenuScript.BuyVehicle");
		Assert.Equal("12,000", Text("currency"));
		Assert.False(Unlocked("BullDog"));
		Assert.True(Shown("outOfCashLayer"));
		Play("MenuScript.NoStore");
		Assert.False(Shown("outOfCashLayer"));
		Play("MenuScript.BuyVehicle", "MenuScript.Store");
		Assert.False(Shown("outOfCashLayer"));
		Assert.True(Shown("StoreLayer"));
	}

	[Fact]
	public void SelectingATruckSavesItAndShowsTracks()
	{
		Play("MenuScript.ToCarSelection", "MenuScript.Next", "MenuScript.Next", "MenuScript.SelectVehicle");
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerVehicleIndex"));
		Assert.True(Shown("trackSelection"));
		Assert.False(Shown("carSelection"));
		Assert.True(Shown("TrackBG"));
	}

	[Fact]
	public void BrowsingTracksShowsNameImageBestTimePriceAndButton()
	{
		// Best times come from a string saved under BestTime plus the track name.
		PlayerPrefs.SetString("BestTimeHighway", "1:02.5");
		Play("MenuScript.ToCarSelection", "MenuScript.SelectVehicle");
		Assert.Equal("Tutorial", Text("trackNameText"));
		Assert.True(Shown("raceButton"));
		Play("MenuScript.Next");
		Assert.Equal("Highway", Text("trackNameText"));
		Assert.Equal("Best time : 1:02.5", Text("trackBestTime"));
		Assert.Equal("6,000", Text("trackPrice"));
		Assert.Same(Script<MenuScript>().raceTracks[1].trackImage, Obj("trackpanelImage").GetComponent<Image>().sprite);
		Assert.True(Shown("trackPurchaseBTN"));
		Assert.False(Shown("raceButton"));
	}

	[Fact]
	public void BuyingTrackZeroChargesAndUnlocksIt()
	{
		// The test edits the live track list and the saved flag so track 0 is locked both ways;
		// 20,000 minus the 1,000 price leaves 19,000.
		Script<MenuScript>().raceTracks[0].price = 1000;
		Script<MenuScript>().raceTracks[0].unlocked = false;
		PlayerPrefs.SetInt("Tutorial", 0);
		Play("MenuScript.ToCarSelection", "MenuScript.SelectVehicle", "MenuScript.BuyTrack");
		Assert.Equal("19,000", Text("currency"));
		Assert.True(Unlocked("Tutorial"));
		Assert.True(Shown("raceButton"));
	}

	[Fact]
	public void TracksOneAndTwoNeedTheirTrucksAndEnoughCash()
	{
		// With no truck bought, Highway asks for the second truck and Neighborhood for the third,
		// and neither charges anything.
		Play("MenuScript.ToCarSelection", "MenuScript.SelectVehicle", "MenuScript.Next", "MenuScript.BuyTrack");
		Assert.True(Shown("truckQuestion"));
		Assert.Equal("You Need to Buy BloodHound Truck To Unlock this Track", Text("truckQuestionText"));
		Assert.False(Unlocked("Highway"));
		Play("MenuScript.truckCloseLayer");
		Assert.False(Shown("truckQuestion"));
		Play("MenuScript.Next", "MenuScript.BuyTrack");
		Assert.Equal("You Need to Buy BullDog Truck To Unlock this Track", Text("truckQuestionText"));
		Play("MenuScript.truckStore");
		Assert.False(Shown("truckQuestion"));
		Assert.True(Shown("StoreLayer"));
		Assert.Equal("20,000", Text("currency"));

		// Buying BloodHound leaves 12,000; Prev from Neighborhood then reaches Highway, and its
		// 6,000 price leaves 6,000.
		Play("MenuScript.CloseStore", "MenuScript.Back", "MenuScript.Next", "MenuScript.BuyVehicle", "MenuScript.SelectVehicle");
		Play("MenuScript.Prev", "MenuScript.BuyTrack");
		Assert.Equal("6,000", Text("currency"));
		Assert.True(Unlocked("Highway"));
		Assert.True(Shown("raceButton"));

		// The flag is set directly so only cash blocks Neighborhood, and 10,000 is more than the
		// 6,000 left.
		PlayerData.thirdTruckCheck = true;
		Play("MenuScript.Next", "MenuScript.BuyTrack");
		Assert.True(Shown("outOfCashLayer"));
		Assert.False(Unlocked("Neighborhood"));
	}

	[Fact]
	public void RaceOptionsStayInTheirRangesAndShow()
	{
		Play("MenuScript.ToCarSelection", "MenuScript.SelectVehicle", "Menu_RaceTypeSelection.NextRaceType");
		Assert.Equal("Lap KO", Obj("raceTypeField").GetComponent<InputField>().text);
		Play("Menu_RaceTypeSelection.NextRaceType", "Menu_RaceTypeSelection.NextRaceType");
		Assert.Equal("Time Trial", Obj("raceTypeField").GetComponent<InputField>().text);
		Play("Menu_RaceTypeSelection.PrevRaceType");
		Assert.Equal("Lap KO", Obj("raceTypeField").GetComponent<InputField>().text);
		// Seven steps each way pass the limits, so laps stop at 6 and 1 and opponents at 5 and 0.
		for (int i = 0; i < 7; i++)
			Play("Menu_RaceTypeSelection.AddLap", "Menu_RaceTypeSelection.AddOpponent");
		Assert.Equal("6", Obj("lapField").GetComponent<InputField>().text);
		Assert.Equal("5", Obj("opponentField").GetComponent<InputField>().text);
		for (int i = 0; i < 7; i++)
			Play("Menu_RaceTypeSelection.MinusLap", "Menu_RaceTypeSelection.MinusOpponent");
		Assert.Equal("1", Obj("lapField").GetComponent<InputField>().text);
		Assert.Equal("0", Obj("opponentField").GetComponent<InputField>().text);
	}

	[Fact]
	public void RaceSavesTheChoicesAndLoadsTheTrack()
	{
		Play("MenuScript.ToCarSelection", "MenuScript.SelectVehicle", "Menu_RaceTypeSelection.NextRaceType", "Menu_RaceTypeSelection.MinusLap");
		// LoadTrack is called directly, so no frame runs before the loading screen is checked.
		Script<MenuScript>().LoadTrack();
		Assert.True(Shown("loadingScreen"));
		Assert.Equal("Rhino", PlayerPrefs.GetString("PlayerCar"));
		Assert.Equal(2, PlayerPrefs.GetInt("Laps"));
		Assert.Equal(5, PlayerPrefs.GetInt("Opponents"));
		Assert.Equal(2, PlayerPrefs.GetInt("RaceType"));
		// wait 0 adds no frames beyond the one Play always runs.
		Play("wait 0");
		Assert.Equal("Tutorial", EngineHost.sceneName);
		Assert.NotNull(Script<GamePlayController>());
	}

	[Fact]
	public void BackLeavesEachMenuState()
	{
		Play("MenuScript.ToSettings", "set playerNameField Bob", "set soundVolumeSlider 0.5", "MenuScript.Back");
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Sound"));
		Assert.True(Shown("mainPanel"));
		Assert.False(Shown("settingsPanel"));

		Play("MenuScript.ToCarSelection", "MenuScript.SelectVehicle", "key Escape");
		Assert.True(Shown("carSelection"));
		Assert.True(Shown("carBG"));
		Assert.False(Shown("TrackBG"));

		// Back from car selection leaves for the main menu; after the garage is reopened, Back
		// right away quits.
		Play("MenuScript.Next", "MenuScript.Next", "MenuScript.Back");
		Assert.Equal("MainMenu", EngineHost.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerVehicleIndex"));
		Play("MainMenuScript.MenuButtonHandler Play");

		Play("MenuScript.Back");
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void SettingsVolumeSetsTheListenerLive()
	{
		Play("MenuScript.ToSettings");
		Assert.True(Shown("settingsPanel"));
		// Only the slider is set, and the frame Play runs next carries the value to the listener.
		Play("set soundVolumeSlider 0.25");
		Assert.Equal(0.25f, AudioListener.volume);
	}

	[Fact]
	public void ClearDataWipesProgressAndResyncsUnlocks()
	{
		// Cash returns to the 20,000 default and the truck flag clears, while the starting truck
		// and track are saved as unlocked again.
		Play("MenuScript.ToCarSelection", "MenuScript.Next", "MenuScript.BuyVehicle", "MenuScript.ClearData");
		Assert.Equal("20,000", Text("currency"));
		Assert.False(PlayerData.secondTruckCheck);
		Assert.True(Unlocked("Rhino"));
		Assert.True(Unlocked("Tutorial"));
		Assert.False(Unlocked("Highway"));
	}
}
