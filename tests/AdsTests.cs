/*
 * Tests the ad, promo-message, rating-prompt and bundle-loading components on the engine host.
 * Each test builds game objects, moves the simulated clock with EngineHost, then checks the
 * GoogleMobileAd and Chartboost bindings, the native dialogs, Application.OpenedURLs and
 * PlayerPrefs. The constructor resets the host and the static flags, which would otherwise carry
 * over between tests. AdScene must run before calls to AdMobManager, because its single step runs
 * the managers' start-up code. MessageServer answers the popup's and the loader's HTTP requests
 * through the default proxy, and Loader prepares a downloadable temp file and a MainMenue scene.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using HexaBeatz;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class AdsTests
{
	/// <summary>
	/// Static fields outlive a test instance, so each fact resets them here: ads allowed, AdMob and
	/// Chartboost not started, and no pending wait before the next message popup.
	/// </summary>
	public AdsTests()
	{
		EngineHost.Reset();
		AdManager.isShowAds = true;
		AdMobManager.isStarted = false;
		ChartBoostManager.isGameStarted = false;
		MessagePopup.nextShowTime = 0;
	}

	/// <summary>
	/// Adds the AdManager first and then the AdMobManager with its banner and interstitial unit
	/// IDs. The one step lets their start-up code run, so a test can call ShowAd or
	/// ShowInterstitial straight away.
	/// </summary>
	static AdMobManager AdScene()
	{
		new GameObject("AdManager").AddComponent<AdManager>();
		AdMobManager ads = new GameObject("AdMobManager").AddComponent<AdMobManager>();
		ads.AndroidAdID = "banner-unit";
		ads.AndroideInID = "interstitial-unit";
		EngineHost.Step();
		return ads;
	}

	[Fact]
	public void NoAdIsShownWithAdStatusZero()
	{
		// The value is written before AdScene, so the managers read AdStatus 0 during start-up.
		// The checks below show that this keeps the SDK uninitialised and shows no interstitial.
		PlayerPrefs.SetInt("AdStatus", 0);
		AdMobManager ads = AdScene();
		FullScreenAdController back = new GameObject("FullScreenAdController").AddComponent<FullScreenAdController>();
		AlnovanAd full = new GameObject("AlnovanAd").AddComponent<AlnovanAd>();
		// Two simulated seconds pass so the full-screen controllers finish starting before they
		// are asked to show anything.
		EngineHost.StepSeconds(2);

		ads.ShowAd();
		ads.HideAd();
		ads.ShowInterstitial();
		full.ShowFullScreenAd();
		EngineHost.StepSeconds(2);

		Assert.False(GoogleMobileAd.instance.IsInited);
		Assert.Equal(0, GoogleMobileAd.instance.InterstitialsShown);
		// With ads off, the full-screen request still reports a return from the ad, so the game
		// flow waiting on isBackFromAd carries on.
		Assert.True(back.isBackFromAd);
	}

	[Fact]
	public void InterstitialIsShownOnlyAfterItsLoadedEvent()
	{
		AdMobManager ads = AdScene();
		// This call comes before the stub has raised its loaded event, so nothing is shown and the
		// count stays 0.
		ads.ShowInterstitial();
		Assert.Equal(0, GoogleMobileAd.instance.InterstitialsShown);

		// 1.1 seconds is past the stub's load time, so the loaded event has set the ready flag.
		EngineHost.StepSeconds(1.1f);
		Assert.True(ads.IsInterstisialsAdReady);
		ads.ShowInterstitial();
		// The first show clears the ready flag, so this second call in the same frame is ignored
		// and the count stays at 1.
		ads.ShowInterstitial();
		Assert.Equal(1, GoogleMobileAd.instance.InterstitialsShown);
		Assert.False(ads.IsInterstisialsAdReady);

		// The next one loads half a second after the show, though the player closes this one later.
		EngineHost.StepSeconds(0.6f);
		GoogleMobileAd.instance.CloseInterstitial();
		EngineHost.StepSeconds(1.1f);
		ads.ShowInterstitial();
		// The count reaches 2 only because the reload started half a second after the first show
		// completed before this call.
		Assert.Equal(2, GoogleMobileAd.instance.InterstitialsShown);
	}

	[Fact]
	public void PcVersionShowsNoAdsAndTheFrameRateTargetIsSet()
	{
		PlayerPrefs.SetInt("AdStatus", 1);
		// isPCVerstion is set before the first step, so AdMobManager's start-up sees it. AdStatus
		// is 1 here, so the missing init and banners come from the PC flag alone.
		new GameObject("AdManager").AddComponent<AdManager>().isPCVerstion = true;
		new GameObject("TargetFPS").AddComponent<TargetFPS>();
		AdMobManager ads = new GameObject("AdMobManager").AddComponent<AdMobManager>();
		EngineHost.StepSeconds(2);

		ads.ShowAd();
		ads.ShowInterstitial();
		Assert.False(GoogleMobileAd.instance.IsInited);
		Assert.Empty(GoogleMobileAd.instance.banners);
		// TargetFPS sets the frame-rate target during start-up.
		Assert.Equal(300, Application.targetFrameRate);
	}

	[Fact]
	public void BannerIsShownAtItsPlaceAndHidden()
	{
		AdMobManager ads = AdScene();
		// Postion is set after start-up and is read when ShowAd creates the banner, which then
		// carries this anchor.
		ads.Postion = TextAnchor.LowerCenter;
		ads.ShowAd();
		GoogleMobileAdBanner banner = Assert.Single(GoogleMobileAd.instance.banners);
		Assert.True(banner.IsOnScreen);
		Assert.Equal("banner-unit", banner.UnitID);
		Assert.Equal(TextAnchor.LowerCenter, banner.anchor);

		ads.HideAd();
		Assert.False(banner.IsOnScreen);
	}

	[Fact]
	public void ChartboostCachesAndShowsAnInterstitial()
	{
		ChartBoostManager cb = new GameObject("ChartBoostManager").AddComponent<ChartBoostManager>();
		cb.AndroideAppID = "app";
		// One step runs the manager's start-up, which caches an interstitial.
		EngineHost.Step();
		Assert.True(cb.isCached());

		cb.Show();
		Assert.Equal(new[] { "Default" }, Chartboost.CBBinding.shown);
		// After Show consumes the cached ad under the "Default" location, another one is cached at
		// once.
		Assert.True(cb.isCached());
	}

	// Answers every request with one body; the popup's fixed host reaches it through the proxy setting.
	class MessageServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public int Requests;

		/// <summary>
		/// The listener is bound to a free local port, and HttpClient.DefaultProxy is pointed at
		/// it. With half set, each response stops midway until the event is signalled.
		/// </summary>
		public MessageServer(string body, ManualResetEventSlim half = null)
		{
			// Binding a TcpListener to port 0 lets the OS pick a free port. It is released again
			// straight away so HttpListener can take the same number.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// The "+" prefix matches any host name. Requests reach the listener through the proxy
			// while keeping the client's own host in the URL.
			listener.Prefixes.Add("http://+:" + port + "/");
			listener.Start();
			// The existing default proxy is replaced only when it is not a WebProxy, so its
			// Address can be set here and cleared in Dispose.
			if (!(HttpClient.DefaultProxy is WebProxy))
				HttpClient.DefaultProxy = new WebProxy();
			((WebProxy)HttpClient.DefaultProxy).Address = new Uri("http://127.0.0.1:" + port + "/");
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						// GetContext blocks until a request arrives. Closing the listener in
						// Dispose makes it throw, and the empty catch ends the thread.
						HttpListenerContext c = listener.GetContext();
						Interlocked.Increment(ref Requests);
						byte[] b = Encoding.UTF8.GetBytes(body);
						// ContentLength64 always announces the full length, so the client sees
						// partial progress. For a 40000-byte body, 20000 bytes are sent and the
						// rest waits for the event.
						int sent = half == null ? b.Length : b.Length / 2;
						c.Response.ContentLength64 = b.Length;
						c.Response.OutputStream.Write(b, 0, sent);
						half?.Wait();
						c.Response.OutputStream.Write(b, sent, b.Length - sent);
						c.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Closing the listener stops the serving thread. Clearing Address leaves the shared proxy
		/// object in place for later tests.
		/// </summary>
		public void Dispose()
		{
			listener.Close();
			((WebProxy)HttpClient.DefaultProxy).Address = null;
		}
	}

	[Fact]
	public void ServedMessageIsShownOnceYesOpensItsLinkAndItsIdIsNotShownAgain()
	{
		// The body's pipe-separated fields come back as the dialog title, the message and the
		// opened link in the checks below.
		using (MessageServer server = new MessageServer("7|News|Two new cities|http://www.game.example/news"))
		{
			AdScene();
			GameObject go = new GameObject("MessagePopup");
			MessagePopup popup = go.AddComponent<MessagePopup>();
			popup.startDealy = 60;
			// isMessageReady is checked after 4.1 seconds even though startDealy is 60, so
			// readiness follows the download and not that delay.
			EngineHost.StepSeconds(4.1f);
			Assert.True(MessagePopup.isMessageReady);

			popup.ShowMessage();
			AndroidDialog dialog = Object.FindObjectOfType<AndroidDialog>();
			Assert.Equal("News", dialog.title);
			Assert.Equal("Two new cities", dialog.message);
			// Answering YES opens the message's link.
			dialog.Answer(AndroidDialogResult.YES);
			Assert.Equal(new[] { "http://www.game.example/news" }, Application.OpenedURLs);
			// A second ShowMessage opens no dialog, because the message was consumed by the first
			// one.
			popup.ShowMessage();
			Assert.Null(Object.FindObjectOfType<AndroidDialog>());

			// Toggling the object re-runs its enable code and fetches again, so Requests becomes
			// 2. The same id was already shown, so nothing becomes ready.
			go.SetActive(false);
			go.SetActive(true);
			EngineHost.StepSeconds(4.1f);
			Assert.Equal(2, server.Requests);
			Assert.False(MessagePopup.isMessageReady);
		}
	}

	[Fact]
	public void RatingPromptComesAfterTheStartUpDelayAndNotAgainOnceRated()
	{
		RateUs rate = new GameObject("RateUs").AddComponent<RateUs>();
		rate.StartUpDelay = 0.003f;
		rate.AndroideAppUrl = "market://details?id=game.example";
		// Two plain steps are too soon for the start-up delay. The thread sleep lets real time
		// pass, and then one more step makes the prompt ready.
		EngineHost.Step(2);
		Assert.False(rate.isReadyToShow);
		Thread.Sleep(300);
		EngineHost.Step();
		Assert.True(rate.isReadyToShow);

		// RateNow is static: it opens AndroideAppUrl and records that the game was rated. A fresh
		// RateUs with no reminder wait therefore stays not ready.
		RateUs.RateNow();
		Assert.Equal(new[] { "market://details?id=game.example" }, Application.OpenedURLs);
		Object.Destroy(rate.gameObject);
		RateUs next = new GameObject("RateUs").AddComponent<RateUs>();
		next.RemindMeLater = 0;
		EngineHost.Step(2);
		Assert.False(next.isReadyToShow);
	}

	[Fact]
	public void RemindMeLaterHidesThePromptUntilItsWaitIsOver()
	{
		RateUs rate = new GameObject("RateUs").AddComponent<RateUs>();
		rate.StartUpDelay = 0;
		rate.RemindMeLater = 0.003f;
		EngineHost.Step(2);
		Assert.True(rate.isReadyToShow);

		// RemiendMeLater hides the prompt on the next step. After the 300 ms sleep lets the
		// reminder wait pass, it becomes ready again.
		RateUs.RemiendMeLater();
		EngineHost.Step();
		Assert.False(rate.isReadyToShow);
		Thread.Sleep(300);
		EngineHost.Step();
		Assert.True(rate.isReadyToShow);
	}

	[Fact]
	public void RateUsPopupComesAtItsMissionUntilAnswered()
	{
		// The stored current mission is 1. CheckRateUsPopUp returns true and opens the popup only
		// once MisstionNo matches it.
		P31Prefs.setInt("GetCurrentMissionIndex", 1);
		Scenes.BuildRun();
		new GameObject("MyFlurry").AddComponent<MyFlurry>();
		FriendAndRateUs rate = new GameObject("FriendAndRateUs").AddComponent<FriendAndRateUs>();
		rate.AndroidAppID = "game.example";
		rate.RateUsPopUp = new GameObject("RateUsPopUp");
		rate.GameOverRoot = new GameObject("GameOverRoot");
		rate.RateUsPopUp.SetActive(false);
		EngineHost.Step(2);
		Assert.False(rate.CheckRateUsPopUp());

		rate.MisstionNo = 1;
		Assert.True(rate.CheckRateUsPopUp());
		Assert.True(rate.RateUsPopUp.activeSelf);
		// LoadRateUs builds the market URL from AndroidAppID, opens it and hides the popup. After
		// this, the check stays false even for the matching mission.
		rate.LoadRateUs();
		Assert.Equal(new[] { "market://details?id=game.example" }, Application.OpenedURLs);
		Assert.False(rate.RateUsPopUp.activeSelf);
		Assert.False(rate.CheckRateUsPopUp());
	}

	/// <summary>
	/// An empty component that only hosts coroutines started on its game object.
	/// </summary>
	class Runner : MonoBehaviour { }

	[Fact]
	public void ReviewAfterDeathAsksOnceAtATimeAndOpensTheReviewLink()
	{
		FullScreenAdController back = new GameObject("FullScreenAdController").AddComponent<FullScreenAdController>();
		new GameObject("AlnovanAd").AddComponent<AlnovanAd>();
		Runner runner = new GameObject("Runner").AddComponent<Runner>();
		EngineHost.Step();
		// Two coroutines start in the same frame, yet only one IOSDialog exists afterwards, so a
		// second request is dropped while one is open.
		runner.StartCoroutine(AfterDead.OnReview());
		runner.StartCoroutine(AfterDead.OnReview());
		EngineHost.Step();
		Assert.Single(Object.FindObjectsOfType<IOSDialog>());

		// Answering NO sets KeyReviewDone to 1 and marks the return from the ad so the game
		// continues.
		Object.FindObjectOfType<IOSDialog>().Answer(IOSDialogResult.NO);
		Assert.Equal(1, PlayerPrefs.GetInt(Constents.PlayerPrefsAlnovan.KeyReviewDone));
		Assert.True(back.isBackFromAd);

		runner.StartCoroutine(AfterDead.OnReview());
		// YES opens Constents.ReviewLink. One second later iOSReviewRate.appOpend is false again.
		Object.FindObjectOfType<IOSDialog>().Answer(IOSDialogResult.YES);
		Assert.Equal(new[] { Constents.ReviewLink }, Application.OpenedURLs);
		EngineHost.StepSeconds(1);
		Assert.False(iOSReviewRate.appOpend);

		// Even after KeyReviewDone is set, OnReview asks again, and a second YES opens a second
		// URL.
		runner.StartCoroutine(AfterDead.OnReview());
		Object.FindObjectOfType<IOSDialog>().Answer(IOSDialogResult.YES);
		Assert.Equal(2, Application.OpenedURLs.Count);
	}

	/// <summary>
	/// Writes a three-byte temp file and turns its path into a file URI, so the loader fetches it
	/// like any URL. It also sets the reachability the loader checks and registers the MainMenue
	/// scene that a finished load opens. The progress bar, status text and both buttons are fresh
	/// objects the tests can inspect.
	/// </summary>
	static MyAssetBundeleLoader Loader(NetworkReachability network, out string path)
	{
		path = Path.Combine(Path.GetTempPath(), "ads-bundle-" + Guid.NewGuid().ToString("N"));
		File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
		path = new Uri(path).AbsoluteUri;
		Application.internetReachability = network;
		EngineHost.RegisterScene("MainMenue", () => new GameObject("MainMenue"));
		MyAssetBundeleLoader loader = new GameObject("Loader").AddComponent<MyAssetBundeleLoader>();
		loader.Path = path;
		loader.progress = new GameObject("Progress").AddComponent<MyProgressBar>();
		loader.text = new GameObject("Text").AddComponent<Text>();
		loader.ButtonLoadFrom3G = new GameObject("ButtonLoadFrom3G");
		loader.Refresh = new GameObject("Refresh");
		return loader;
	}

	[Fact]
	public void LoadingScreenWithWifiDownloadsSetsTheCachedFlagAndLoadsTheMainMenu()
	{
		Loader(NetworkReachability.ReachableViaLocalAreaNetwork, out string path);
		Scenes.WaitUntil(() => Application.loadedLevelName == "MainMenue");
		Assert.Equal(1, PlayerPrefs.GetInt("isCashLoaded"));
		// The downloaded bundle is stored in the cache under version 6 for the same URI.
		Assert.True(Caching.IsVersionCached(path, 6));
	}

	[Fact]
	public void LoadingScreenBarFollowsTheDownload()
	{
		using (ManualResetEventSlim half = new ManualResetEventSlim())
		using (new MessageServer(new string('x', 40000), half))
		{
			MyAssetBundeleLoader loader = Loader(NetworkReachability.ReachableViaLocalAreaNetwork, out string path);
			// The http path goes through the proxy to the MessageServer. It sends 20000 of 40000
			// bytes and then waits, so the bar settles at exactly 0.5.
			loader.Path = "http://content.game.example/city.unity3d";
			Scenes.WaitUntil(() => loader.progress.Value >= 0.5f);
			Assert.Equal(0.5f, loader.progress.Value);

			// Releasing the second half lets the download finish, and the main menu loads.
			half.Set();
			Scenes.WaitUntil(() => Application.loadedLevelName == "MainMenue");
		}
	}

	[Fact]
	public void LoadingScreenWithMobileDataWaitsForTheButton()
	{
		MyAssetBundeleLoader loader = Loader(NetworkReachability.ReachableViaCarrierDataNetwork, out string path);
		// On carrier data the loader stops before downloading: it shows the 3G button and the WIFI
		// message, loads no level and caches nothing.
		EngineHost.Step(5);
		Assert.True(loader.ButtonLoadFrom3G.activeSelf);
		Assert.Equal("No Internet Connection through WIFI", loader.text.text);
		Assert.Equal("", Application.loadedLevelName);
		Assert.False(Caching.IsVersionCached(path, 6));

		// DownLoadFrom3g starts the same download that Wi-Fi would, ending in the main menu with
		// the cached flag set.
		loader.DownLoadFrom3g();
		Scenes.WaitUntil(() => Application.loadedLevelName == "MainMenue");
		Assert.Equal(1, PlayerPrefs.GetInt("isCashLoaded"));
	}
}
