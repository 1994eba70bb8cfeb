// Stand-in for the MoPub ad SDK's wrapper: no ad is shown. Each request is logged, and the reward
// video's events reach the game the way the SDK's do, on every active script that has the method.
using UnityEngine;

public enum MoPubAdPosition
{
	TopLeft
}

public static class MoPubAds
{
	// Placeholder ad unit ids.
	public const string _interstitialOnStartId = "interstitial-on-start";
	public const string _interstitialOnSelectionId = "interstitial-on-selection";
	public const string _bannerAdUnitId = "banner";
	public const string _HeyZappVideoRewardId = "reward-video";

	// Whether a reward video is to be had; a host or a test may clear it.
	public static bool videoAvailable = true;

	static void asked (string what)
	{
		Debug.Log ("Ad: " + what);
	}

	public static void loadAd (string adUnitId)
	{
		asked ("loadAd " + adUnitId);
	}

	public static void showAd (string adUnitId)
	{
		asked ("showAd " + adUnitId);
	}

	public static void initBanner (string adUnitId, MoPubAdPosition position)
	{
		asked ("initBanner " + adUnitId + " " + position);
	}

	public static void showBanner ()
	{
		asked ("showBanner");
	}

	public static void hideBanner ()
	{
		asked ("hideBanner");
	}

	public static void initializeRewardVideo (string adUnitId)
	{
		asked ("initializeRewardVideo " + adUnitId);
	}

	public static void requestRewardVideo (string adUnitId)
	{
		asked ("requestRewardVideo " + adUnitId);
		Host.Broadcast (videoAvailable ? "onRewardedVideoLoad" : "onRewardedVideoFail");
	}

	public static void showRewardVideo (string adUnitId)
	{
		asked ("showRewardVideo " + adUnitId);
		Host.Broadcast ("onRewardedVideoComplete");
	}
}
