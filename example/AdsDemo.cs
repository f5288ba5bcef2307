// Ads, the rating prompt and the content loading screen, each from its start.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class AdsDemo
{
	/// <summary>
	/// Builds the ad managers from a clean engine for one AdStatus value. The status is written to
	/// PlayerPrefs, and the static AdMobManager.isStarted flag is cleared, before either manager
	/// exists, so every call starts both from the same state.
	/// </summary>
	static void Ads(int status)
	{
		EngineHost.Reset();
		AdMobManager.isStarted = false;
		PlayerPrefs.SetInt("AdStatus", status);
		new GameObject("AdManager").AddComponent<AdManager>();
		AdMobManager ads = new GameObject("AdMobManager").AddComponent<AdMobManager>();
		ads.AndroideInID = "interstitial-unit";
		// One step runs the new components' start-up before the first request, so that request
		// comes before any loading time has passed.
		EngineHost.Step();
		ads.ShowInterstitial();
		Console.WriteLine("AdStatus " + status + ": asked before loading, interstitials shown " + GoogleMobileAd.instance.InterstitialsShown);
		// Advances 1.1 s of engine time so the second request comes after loading; the two printed
		// counts compare the two requests.
		EngineHost.StepSeconds(1.1f);
		ads.ShowInterstitial();
		Console.WriteLine("after loading, shown " + GoogleMobileAd.instance.InterstitialsShown);
		ads.ShowAd();
		// Counts only the banners whose IsOnScreen is true, not every banner that was created.
		Console.WriteLine("banners on screen " + GoogleMobileAd.instance.banners.FindAll(b => b.IsOnScreen).Count);
	}

	public static void Run()
	{
		Ads(0);
		Ads(1);
		// The message popup needs a listener behind the proxy setting: see AdsTests.

		EngineHost.Reset();
		RateUs rate = new GameObject("RateUs").AddComponent<RateUs>();
		rate.StartUpDelay = 0.003f;
		rate.AndroideAppUrl = "market://details?id=game";
		EngineHost.Step();
		Console.WriteLine("Rating prompt at start: " + rate.isReadyToShow);
		// Sleeps 300 ms of real time and then steps once, far past the 0.003 StartUpDelay set
		// above, so both printed readings come from stepped frames.
		Thread.Sleep(300);
		EngineHost.Step();
		Console.WriteLine("after the start-up delay: " + rate.isReadyToShow);
		// RemiendMeLater and RateNow are called on the class, not on the rate instance.
		RateUs.RemiendMeLater();
		EngineHost.Step();
		Console.WriteLine("after \"remind me later\": " + rate.isReadyToShow);
		RateUs.RateNow();
		Console.WriteLine("Rate now opened " + string.Join(", ", Application.OpenedURLs));
		// A second RateUs component plays the next launch; it is built after RateNow, so it starts
		// from whatever that call saved.
		rate = new GameObject("RateUs").AddComponent<RateUs>();
		rate.RemindMeLater = 0;
		EngineHost.Step();
		Console.WriteLine("next launch, once rated: " + rate.isReadyToShow);

		Loader(NetworkReachability.ReachableViaLocalAreaNetwork);
		Loader(NetworkReachability.ReachableViaCarrierDataNetwork).DownLoadFrom3g();
		Wait();
		Console.WriteLine("after the mobile-data button: scene " + Application.loadedLevelName);
	}

	/// <summary>
	/// Prepares one loading screen for the given network type and waits for the MainMenue scene.
	/// Reachability is set and the scene is registered before the loader exists; Path is the file
	/// URI of a new empty temp file. The loader is returned so the caller can press its mobile-data
	/// button.
	/// </summary>
	static MyAssetBundeleLoader Loader(NetworkReachability network)
	{
		EngineHost.Reset();
		Application.internetReachability = network;
		EngineHost.RegisterScene("MainMenue", () => new GameObject("MainMenue"));
		MyAssetBundeleLoader loader = new GameObject("Loader").AddComponent<MyAssetBundeleLoader>();
		loader.Path = new Uri(Path.GetTempFileName()).AbsoluteUri;
		loader.progress = loader.gameObject.AddComponent<MyProgressBar>();
		loader.text = loader.gameObject.AddComponent<Text>();
		loader.ButtonLoadFrom3G = new GameObject("3G");
		loader.Refresh = new GameObject("Refresh");
		Wait();
		Console.WriteLine("Loading on " + network + ": scene \"" + Application.loadedLevelName + "\", cached flag "
			+ PlayerPrefs.GetInt("isCashLoaded") + ", mobile-data button " + (loader != null && loader.ButtonLoadFrom3G.activeSelf));
		return loader;
	}

	static void Wait()
	{
		// Steps at most 200 times, sleeping 2 ms after each, and stops early once MainMenue is
		// loaded; when the limit runs out it returns without any error.
		for (int i = 0; i < 200 && Application.loadedLevelName != "MainMenue"; i++, Thread.Sleep(2))
			EngineHost.Step();
	}
}
