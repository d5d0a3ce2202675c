// Stand-in for the MoPub ad plug-in: no ad network is reached and no ad is shown; each call prints
// one line, and the banner's shown state is kept.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public static string _interstitialOnExit = "interstitial-exit";
	public static string _interstitialOnSelectionId = "interstitial-selection";
	public static string _interstitialOnVideo = "rewarded-video";
	public static bool bannerShown;

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Debug.Log("MoPub initBanner " + adUnitId + " " + position); }

	public static void loadAd(string adUnitId) { Debug.Log("MoPub loadAd " + adUnitId); }

	public static void initializeRewardVideo(string adUnitId) { Debug.Log("MoPub initializeRewardVideo " + adUnitId); }

	public static void requestRewardVideo(string adUnitId) { Debug.Log("MoPub requestRewardVideo " + adUnitId); }

	public static void showBanner() { bannerShown = true; Debug.Log("MoPub showBanner"); }

	public static void hideBanner() { bannerShown = false; Debug.Log("MoPub hideBanner"); }

	public static void showAd(string adUnitId) { Debug.Log("MoPub showAd " + adUnitId); }

	public static void showRewardVideo(string adUnitId) { Debug.Log("MoPub showRewardVideo " + adUnitId); }
}
