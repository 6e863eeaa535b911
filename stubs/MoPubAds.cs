// Plain stand-in for the MoPub ad service: it shows no ad and prints what it is asked.
using UnityEngine;

public static class MoPubAds {
	public static string _interstitialOnSelectionId = "selection";

	public static void loadAd(string adUnitId) { Debug.Log("MoPubAds loadAd " + adUnitId); }
	public static void showAd(string adUnitId) { Debug.Log("MoPubAds showAd " + adUnitId); }
}
