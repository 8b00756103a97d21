// Stand-in for the ad network (BannerViewManager): nothing is ever shown; hiding the banner goes to
// the log, and an interstitial asked for answers at once with its load-failed (and closed) events.
using System;
using UnityEngine;

public class BannerViewManager {
	public static event Action<string> didFailToLoadInterstitialEvent;
	public static event Action<string> didCloseInterstitialEvent;

	static BannerViewManager _instance;
	public static BannerViewManager S { get { return _instance ?? (_instance = new BannerViewManager()); } }

	public void HideBanner() { Debug.Log("BannerViewManager - HideBanner"); }

	/// <summary>Loading fails: no ad is ever cached.</summary>
	public void CacheInterstitial(string location) {
		Debug.Log("BannerViewManager - CacheInterstitial: " + location);
		if(didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location);
	}

	/// <summary>Nothing to show: load failed, then closed.</summary>
	public void ShowInterstitial(string location) {
		Debug.Log("BannerViewManager - ShowInterstitial: " + location);
		if(didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location);
		if(didCloseInterstitialEvent != null) didCloseInterstitialEvent(location);
	}
}
