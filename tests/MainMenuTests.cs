/*
 * Drives the main menu by calling its button handlers and pressing keys, then checks what they
 * left behind: saved PlayerPrefs, the captured log output, which layers are shown, and the engine
 * host's scene name and quit flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void OpeningLoadsAdsPlaysMusicFillsNameAndLogsAnalytics()
	{
		// Startup has already run before the test body, so these first checks read its effects on
		// the saved prefs and the log.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundValue"));
		Assert.Contains("Ads: show interstitial-on-start", output.ToString());
		Assert.Contains("AudioSource.Play: MainMenuSound", output.ToString());
		Assert.Contains("Analytics: event Message", output.ToString());

		PlayerPrefs.SetString("PlayerName", "Ann");
		PlayerPrefs.SetInt("SoundValue", 0);
		// The log is cleared so that the second startup's output can be checked on its own; with
		// SoundValue at 0 it must not play the menu music.
		output.GetStringBuilder().Clear();
		Host.Start();
		Assert.Equal("Ann", Obj("playerNameField").GetComponent<InputField>().text);
		Assert.DoesNotContain("MainMenuSound", output.ToString());
	}

	[Fact]
	public void PlayLoadsTheGarage()
	{
		// Each string names a handler and its argument; choosing Play ends in the scene named
		// Menu.
		Play("MainMenuScript.MenuButtonHandler Play");
		Assert.Equal("Menu", EngineHost.sceneName);
	}

	[Fact]
	public void MoreAppsAndRateUsOpenTheStorePages()
	{
		Play("MainMenuScript.MenuButtonHandler MoreApps", "MainMenuScript.MenuButtonHandler RateUs");
		Assert.Contains("Application.OpenURL: https://store.example/apps/developer", output.ToString());
		Assert.Contains("Application.OpenURL: https://store.example/apps/details", output.ToString());
	}

	[Fact]
	public void EscapeShowsTheExitLayerNoClosesItYesQuits()
	{
		Play("key Escape");
		Assert.True(Shown("exitLayer"));
		Assert.Contains("Ads: show interstitial-on-exit", output.ToString());
		// No hides the exit layer without quitting, so Yes can still be pressed afterwards.
		Play("MainMenuScript.MenuButtonHandler No");
		Assert.False(Shown("exitLayer"));
		Play("MainMenuScript.MenuButtonHandler Yes");
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void CloseSettingsSavesNameAndVolume()
	{
		Play("MainMenuScript.MenuButtonHandler Settings");
		Assert.True(Shown("SettingsLayer"));
		Play("set playerNameField Bob", "set soundVolumeSlider 0.4", "MainMenuScript.MenuButtonHandler CloseSettings");
		Assert.False(Shown("SettingsLayer"));
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("Sound"));
	}

	[Fact]
	public void BothMenusSaveTheMobileControlType()
	{
		Play("MainMenuScript.SetMobileControlType Tilt");
		Assert.Equal("Tilt", PlayerPrefs.GetString("MobileControlType"));
		// The MenuScript handler is reached only after Play has loaded the next scene, and it
		// overwrites the value saved from the main menu.
		Play("MainMenuScript.MenuButtonHandler Play", "MenuScript.SetMobileControlType Steer");
		Assert.Equal("Steer", PlayerPrefs.GetString("MobileControlType"));
	}
}
