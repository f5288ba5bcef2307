/*
 * Sets the shared instance on every Awake, and only when ads are on it starts the interstitial
 * plugin, listens for its loaded and closed events, and asks for the first ad. Each ad can be
 * shown once: showing clears the ready flag, and closing it loads the next one.
 */
using UnityEngine;

namespace HexaBeatz
{
    /// <summary>
    /// The level game's full-screen ad. When the ad is closed, or when none can be shown, the player is back
    /// from it at once (FullScreenAdController.isBackFromAd).
    /// </summary>
    public class AlnovanAd : MonoBehaviour
    {
        public static AlnovanAd instance;
        public string AndroidAdID;
        public string IOSAdID;
        public string InterstitialID;
        bool isAdReady = false;

        void Awake()
        {
            instance = this;
            // With ads off, no listener is registered, so isAdReady stays false and every later
            // ShowFullScreenAd takes the else branch, even if isShowAds turns true afterwards.
            if (AdManager.isShowAds == false)
                return;

            GoogleMobileAd.Init(AndroidAdID, IOSAdID);
            GoogleMobileAd.ChangeInterstisialsUnitID(InterstitialID);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_loaded", OnAdLoaded);
            GoogleMobileAd.controller.addEventListener("on_interstitial_ad_closed", OnAdClosed);
            GoogleMobileAd.StartInterstitialAd();
            GoogleMobileAd.LoadInterstitialAd();
        }

        public void ShowFullScreenAd()
        {
            if (AdManager.isShowAds && isAdReady)
            {
                // Cleared before showing, so a second call made before the next load finishes sets
                // the back-from-ad flag instead of showing again.
                isAdReady = false;
                GoogleMobileAd.ShowInterstitialAd();
            }
            else
            {
                FullScreenAdController.instance.isBackFromAd = true;
            }
        }

        void OnAdLoaded()
        {
            isAdReady = true;
        }

        void OnAdClosed()
        {
            FullScreenAdController.instance.isBackFromAd = true;
            GoogleMobileAd.LoadInterstitialAd();
        }
    }
}
