/*
 * Listens to BannerViewManager's interstitial events while enabled and logs failed loads and
 * closes with the location each event supplies. The remaining handlers and lifecycle methods have
 * empty bodies.
 */
using UnityEngine;

public class ChartBoostMgr : MonoBehaviour {
    /// <summary>
    /// The same two handlers are added here and removed in OnDisable, so the static events never
    /// hold on to a disabled component.
    /// </summary>
    void OnEnable() {
        BannerViewManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEventHandler;
        BannerViewManager.didCloseInterstitialEvent += didCloseInterstitialEventHandler;
    }

    void OnDisable() {
        BannerViewManager.didFailToLoadInterstitialEvent -= didFailToLoadInterstitialEventHandler;
        BannerViewManager.didCloseInterstitialEvent -= didCloseInterstitialEventHandler;
    }

    void OnApplicationPause( bool isPaused ) {
    }

    public void Awake() {
    }

    void ChartBoostInit() {
    }

    void didFailToLoadInterstitialEventHandler( string location ) {
        LogMgr.S.Debugg("ChartBoostMgr - didFailToLoadInterstitialEventHandler: " + location);
    }
    void didDismissInterstitialEventHandler( string location ) {
    }
    void didCloseInterstitialEventHandler( string location ) {
        LogMgr.S.Debugg("ChartBoostMgr - didCloseInterstitialEventHandler: " + location);
    }
    void didClickInterstitialEventHandler( string location ) {
    }
    void didCacheInterstitialEventHandler( string location ) {
    }
    void didShowInterstitialEventHandler( string location ) {
    }

#region More Apps events
    //More Apps callback functions
    void didFailToLoadMoreAppsEventHandler() {
    }

    void didDismissMoreAppsEventHandler() {
    }

    void didCloseMoreAppsEventHandler() {
    }

    void didClickMoreAppsEventHandler() {
    }

    void didCacheMoreAppsEventHandler() {
    }

    void didShowMoreAppsEventHandler() {
    }
#endregion
}
