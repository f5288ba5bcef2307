// Stands in for the Google Mobile Ads (AdMob) plugin: initialisation, banners and one interstitial that is
// prepared, loaded (its "loaded" event is raised LoadSeconds of real time after the request), shown and closed,
// with its events raised through the plugin's dispatcher. Nothing is shown unless it was loaded first. The next
// one may load while one is open (the game's frames run on here, where a device would pause it). Banners made are kept.
using UnityEngine;
using System.Collections;

public class GoogleMobileAd : Singletone<GoogleMobileAd>
{
	public bool IsInited = false;
	public string BannerUnitID = string.Empty;
	public bool IsInterstitialStarted = false;
	public bool IsInterstitialLoading = false;
	public bool IsInterstitialLoaded = false;
	public bool IsInterstitialOpen = false;
	public int InterstitialsShown = 0;
	const float LoadSeconds = 1f;
	public System.Collections.Generic.List<GoogleMobileAdBanner> banners = new System.Collections.Generic.List<GoogleMobileAdBanner>();

	public static EventDispatcher controller
	{
		get { return instance; }
	}

	public static void Init(string androidID, string iosID)
	{
		instance.IsInited = true;
		instance.BannerUnitID = androidID;
	}

	// The unit matters only to the real service.
	public static void ChangeInterstisialsUnitID(string id)
	{
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(instance.BannerUnitID, anchor);
		instance.banners.Add(banner);
		return banner;
	}

	public static void StartInterstitialAd()
	{
		instance.IsInterstitialStarted = instance.IsInited;
	}

	public static void LoadInterstitialAd()
	{
		GoogleMobileAd ad = instance;
		if (!ad.IsInterstitialStarted || ad.IsInterstitialLoading || ad.IsInterstitialLoaded)
			return;
		ad.IsInterstitialLoading = true;
		ad.StartCoroutine(ad.Load());
	}

	IEnumerator Load()
	{
		float end = Time.realtimeSinceStartup + LoadSeconds;
		while (Time.realtimeSinceStartup < end)
			yield return null;
		IsInterstitialLoading = false;
		IsInterstitialLoaded = true;
		dispatch("on_interstitial_ad_loaded");
	}

	public static void ShowInterstitialAd()
	{
		GoogleMobileAd ad = instance;
		if (!ad.IsInterstitialLoaded)
			return;
		ad.IsInterstitialLoaded = false;
		ad.IsInterstitialOpen = true;
		ad.InterstitialsShown++;
		ad.dispatch("on_interstitial_ad_opened");
	}

	// The player closes the open interstitial (called by the host or a test).
	public void CloseInterstitial()
	{
		if (!IsInterstitialOpen)
			return;
		IsInterstitialOpen = false;
		dispatch("on_interstitial_ad_closed");
	}
}
