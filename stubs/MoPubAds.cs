// Stand-in for the MoPub ad service: no ad is loaded or shown; each call prints what it would do.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _interstitialOnStartId = "interstitial-on-start";
	public static string _interstitialOnExit = "interstitial-on-exit";
	public static string _bannerAdUnitId = "banner";
	public static string _locMainMenuScene = "MainMenuScene";
	public static string _locGameExit = "GameExit";

	public static void loadAd(string adUnitId, string location) => Debug.Log("Ads: load " + adUnitId + " for " + location);

	public static void initBanner(string adUnitId, MoPubAdPosition position) => Debug.Log("Ads: banner " + adUnitId + " at " + position);

	public static void hideBanner(bool hide) => Debug.Log("Ads: banner " + (hide ? "hidden" : "shown"));

	public static void showAd(string adUnitId, string location) => Debug.Log("Ads: show " + adUnitId + " for " + location);
}
