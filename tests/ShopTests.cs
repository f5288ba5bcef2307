/*
 * Builds the menu, shop, pause, settings and level-map objects by hand with the helpers below. It
 * steps EngineHost so their start code runs, then calls the methods their buttons call. The checks
 * cover the diamond balance, upgrade levels, saved prefs, which objects are active and the label
 * text. Store purchases go through GameBillingManagerExample.instance. With PayPurchases false
 * they grant nothing; several tests check both paths. Dispose fails any test during which a scene
 * script logged an error.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop, character, pause, settings and level-map screens, built as their scenes place them and
// driven through the methods their buttons call.
public class ShopTests : System.IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for every fact, so every test starts after EngineHost.Reset.
	/// </summary>
	public ShopTests()
	{
		EngineHost.Reset();
	}

	// No script of the scene may have failed in a frame.
	public void Dispose()
	{
		// xUnit calls Dispose after every fact, so an error in any frame fails the test even when
		// its own asserts pass.
		Assert.Empty(EngineHost.Errors);
	}

	// ShopData and the in-app manager as the menu scene holds them, with the saved diamond balance.
	static void Shop(int diamonds)
	{
		// The balance is saved before ShopData is added, so it is the balance the shop loads.
		PlayerPrefs.SetInt("NumberOfCoins", diamonds);
		new GameObject("ShopData").AddComponent<ShopData>();
		new GameObject("MyInAppManager").AddComponent<MyInAppManager>();
	}

	static ConformationDialog Dialog()
	{
		GameObject go = new GameObject("ConformationDialog");
		ConformationDialog d = go.AddComponent<ConformationDialog>();
		d.Message = Scenes.Label("Message", go);
		d.YesText = Scenes.Label("Yes", go);
		d.NoText = Scenes.Label("No", go);
		// The dialog starts hidden; a buy click shows it, as NoOnTheDialogBuysNothing asserts.
		go.SetActive(false);
		return d;
	}

	/// <summary>
	/// Builds an upgrade row with one progress object per level, L0 to L4, a buy button, a price
	/// label and a diamond-shop container that stays hidden until the balance is too low.
	/// </summary>
	static CanvasUpgrades UpgradeRow(enumCoinBuyItems item, ConformationDialog dialog)
	{
		GameObject go = new GameObject("Upgrade " + item);
		CanvasUpgrades row = go.AddComponent<CanvasUpgrades>();
		row.ItemType = item;
		row.confomDialog = dialog;
		row.ProgressLevel0 = new GameObject("L0");
		row.ProgressLevel1 = new GameObject("L1");
		row.ProgressLevel2 = new GameObject("L2");
		row.ProgressLevel3 = new GameObject("L3");
		row.ProgressLevel4 = new GameObject("L4");
		row.BuyButton = new GameObject("Buy");
		row.Price = Scenes.Label("Price");
		row.CoinCantiner = new GameObject("CoinShop");
		row.CoinCantiner.SetActive(false);
		return row;
	}

	static BuyCoin DiamondButton(enumProductType product, ConformationDialog dialog)
	{
		BuyCoin b = new GameObject("Buy " + product).AddComponent<BuyCoin>();
		b.ProductType = product;
		b.confomDialog = dialog;
		return b;
	}

	/// <summary>
	/// The clip is named so tests can check which music plays through clip.name.
	/// </summary>
	static clsAudio Sound(string name)
	{
		clsAudio a = new clsAudio();
		a.Clip = new AudioClip { name = name };
		return a;
	}

	/// <summary>
	/// Adds characters with ids 0 to characters - 1, each with selection, buy and select objects;
	/// character 0 ends up selected at start, and the diamond shop starts closed.
	/// </summary>
	static CharacterSelectionMainMenue CharacterScreen(int characters)
	{
		CharacterSelectionMainMenue screen = new GameObject("Characters").AddComponent<CharacterSelectionMainMenue>();
		screen.BuyCoins = new GameObject("CoinShop");
		screen.BuyCoins.SetActive(false);
		for (int i = 0; i < characters; i++)
		{
			clsCharacterPropertyes c = new clsCharacterPropertyes();
			c.CharacterID = i;
			c.SelectionRoot = new GameObject("Selected" + i);
			c.BuyButton = new GameObject("Buy" + i);
			c.SelectButton = new GameObject("Select" + i);
			screen.CharacterProperies.Add(c);
		}
		return screen;
	}

	static CharacterSelectAndBuyBUtton CharacterBuyButton(CharacterSelectionMainMenue screen, int id, int price)
	{
		CharacterSelectAndBuyBUtton b = new GameObject("BuyCharacter" + id).AddComponent<CharacterSelectAndBuyBUtton>();
		b.CharacterID = id;
		b.Price = price;
		b.CharacterSelectionMain = screen;
		return b;
	}

	[Fact]
	public void UpgradeBoughtWithEnoughDiamondsRaisesTheLevelAndTakesThePrice()
	{
		Shop(5000);
		ConformationDialog dialog = Dialog();
		CanvasUpgrades shield = UpgradeRow(enumCoinBuyItems.Shield, dialog);
		EngineHost.Step();

		shield.BuyClick();
		// The message shows the dialog is asking to upgrade rather than to buy diamonds.
		Assert.Equal("Upgrade the Shield", dialog.Message.text);
		dialog.YesClick();

		Assert.Equal(1, ShopData.ShieldUpLevel);
		// The first shield level costs 3000, so 5000 - 3000 leaves 2000, and the new balance is
		// also saved to the prefs.
		Assert.Equal(2000, ShopData.NumberOfCoins);
		Assert.Equal(2000, PlayerPrefs.GetInt("NumberOfCoins"));
		// Only the progress object for the new level is active.
		Assert.True(shield.ProgressLevel1.activeSelf);
		Assert.False(shield.ProgressLevel0.activeSelf);
		Assert.False(dialog.gameObject.activeSelf);
	}

	[Fact]
	public void UpgradeWithTooFewDiamondsOffersTheDiamondShop()
	{
		// 2999 is one below the 3000 price of the first level.
		Shop(2999);
		ConformationDialog dialog = Dialog();
		CanvasUpgrades magnet = UpgradeRow(enumCoinBuyItems.Magnet, dialog);
		EngineHost.Step();

		magnet.BuyClick();
		Assert.Equal("You don’t have enough Diamonds. Buy Diamonds now?", dialog.Message.text);
		dialog.YesClick();

		// Yes on this dialog opens the diamond shop and leaves the balance and the level
		// unchanged.
		Assert.True(magnet.CoinCantiner.activeSelf);
		Assert.Equal(0, ShopData.MegnetLevel);
		Assert.Equal(2999, ShopData.NumberOfCoins);
	}

	[Fact]
	public void DiamondPurchaseIsRefusedWhileTheStoreDoesNotPay()
	{
		Shop(100);
		ConformationDialog dialog = Dialog();
		BuyCoin c1 = DiamondButton(enumProductType.C1, dialog);
		EngineHost.Step();

		c1.ButtonClick();
		Assert.Equal("Are you sure you want to Buy 8000 Diamonds", dialog.Message.text);
		// PayPurchases is still false, so the store never pays and the balance stays at 100.
		dialog.YesClick();

		Assert.Equal(100, ShopData.NumberOfCoins);
	}

	[Fact]
	public void PaidDiamondPurchaseAdds8000DiamondsAndRefreshesTheShop()
	{
		Shop(100);
		ConformationDialog dialog = Dialog();
		BuyCoin c1 = DiamondButton(enumProductType.C1, dialog);
		CanvasShopDiamond shop = new GameObject("DiamondShop").AddComponent<CanvasShopDiamond>();
		shop.Coins = Scenes.Label("Coins");
		shop.Healths = Scenes.Label("Lives");
		enumProductType raised = enumProductType.none;
		ShopData.PurchaseTransactionCompleteDelegate seen = p => raised = p;
		// A handler on the static purchase event records which product completed; it is removed
		// right after the purchase, so it does not stay attached into later tests.
		ShopData.OnPurchaseComplete += seen;
		EngineHost.Step();
		GameBillingManagerExample.instance.PayPurchases = true;

		c1.ButtonClick();
		dialog.YesClick();
		ShopData.OnPurchaseComplete -= seen;

		// 100 plus 8000 gives 8100, shown with a thousands separator as 8,100.
		Assert.Equal(8100, ShopData.NumberOfCoins);
		Assert.Equal("8,100", shop.Coins.text);
		Assert.Equal(enumProductType.C1, raised);
	}

	[Fact]
	public void BuyingCharacter2WithTheExactBalanceTakesItsPriceAndSelectsIt()
	{
		Shop(2000);
		CharacterSelectionMainMenue screen = CharacterScreen(3);
		// The price equals the balance exactly, which is enough to buy.
		CharacterSelectAndBuyBUtton buy2 = CharacterBuyButton(screen, 2, 2000);
		EngineHost.Step();
		Assert.True(screen.CharacterProperies[0].SelectionRoot.activeSelf);

		buy2.BuyButton();

		Assert.Equal(0, ShopData.NumberOfCoins);
		Assert.Equal(1, P31Prefs.getInt("CharactrPurchased:2"));
		// Buying the character also selects it, moving the selection from character 0 to 2 and
		// hiding its buy button.
		Assert.Equal(2, P31Prefs.getInt("SelectedCharacter"));
		Assert.True(screen.CharacterProperies[2].SelectionRoot.activeSelf);
		Assert.False(screen.CharacterProperies[0].SelectionRoot.activeSelf);
		Assert.False(screen.CharacterProperies[2].BuyButton.activeSelf);
		Assert.False(screen.BuyCoins.activeSelf);
	}

	[Fact]
	public void TurningSoundOffStopsTheMusicAndKeepsItOff()
	{
		new GameObject("FacebookFunctions").AddComponent<FacebookFunctions>();
		PlayBackgroundSounds music = new GameObject("Music").AddComponent<PlayBackgroundSounds>();
		music.BackGroundSounds.Add(Sound("Run"));
		music.PauseBackgroundSound = Sound("Pause");
		EngineHost.Step();
		AudioSource source = AudioManager.Instance.MusicSource;
		Assert.True(source.isPlaying);

		GameObject panel = new GameObject("Settings");
		panel.SetActive(false);
		Settings settings = Scenes.SettingsPanel(panel);
		// The panel is built while inactive, so its enable code runs only when it is activated
		// with its fields already set.
		panel.SetActive(true);
		EngineHost.Step();

		settings.Sound.isOn = false;
		settings.TurnOnOffMusic();
		Assert.False(source.isPlaying);

		// The game over screen asks for its music; it stays off, and so does the next scene's.
		AudioManager.PlayMusic(music.PauseBackgroundSound);
		new GameObject("Music").AddComponent<PlayBackgroundSounds>().BackGroundSounds.Add(Sound("Run2"));
		EngineHost.Step(5);
		Assert.False(source.isPlaying);

		// Opened again, the panel shows the sound as off.
		settings.Sound.isOn = true;
		panel.SetActive(false);
		panel.SetActive(true);
		Assert.False(settings.Sound.isOn);
	}

	[Fact]
	public void PauseMenuBuysAShieldFor500AndResumes()
	{
		PlayerPrefs.SetInt("NumberOfCoins", 600);
		MyCharacterController2 runner = Scenes.BuildRun();
		PlayBackgroundSounds music = new GameObject("Music").AddComponent<PlayBackgroundSounds>();
		music.BackGroundSounds.Add(Sound("Run"));
		GUIUpdate gui = GameObject.Find("GUI").GetComponent<GUIUpdate>();
		GameObject pauseRoot = gui.pauseRoot;
		// The pause screen is added onto the run GUI's own pause root and shares its countdown
		// object.
		CanvasPause pause = pauseRoot.AddComponent<CanvasPause>();
		pause.CountDown = gui.CountDown;
		pause.DialogBox = new GameObject("NotEnoughDiamonds");
		pause.DialogBox.SetActive(false);
		pause.Coins = Scenes.Label("Coins", pauseRoot);
		pause.PauseBackgroundSound = Sound("Pause");
		ConformationDialog dialog = Dialog();
		pause.conformationDialog = dialog;
		GUIClick pauseButton = Scenes.Button(enumClickType.Pause);
		EngineHost.Step(5);

		pauseButton.SendMessage("OnClick");
		EngineHost.Step();
		Assert.Equal("600", pause.Coins.text);
		// Pausing shows the balance and switches the music to the pause clip.
		Assert.Equal("Pause", AudioManager.Instance.MusicSource.clip.name);

		pause.ClickBuyShield();
		Assert.Equal("Buy Shield?", dialog.Message.text);
		dialog.YesClick();

		// The shield costs 500, so 600 leaves 100; buying it also hides the pause menu, starts the
		// countdown and brings the run music back.
		Assert.Equal(100, ShopData.NumberOfCoins);
		Assert.True(runner.isShield);
		Assert.True(pause.CountDown.activeSelf);
		Assert.False(pauseRoot.activeSelf);
		Assert.Equal("Run", AudioManager.Instance.MusicSource.clip.name);
	}

	[Fact]
	public void LevelMapCameraFollowsADrag()
	{
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		CameraDrag cam = new GameObject("MapCamera").AddComponent<CameraDrag>();
		cam.xLeft = -50;
		cam.xRight = 50;
		cam.yBottom = -50;
		cam.yTop = 50;
		EngineHost.Step();

		EngineHost.QueueTouch(new Vector2(300, 300), TouchPhase.Began);
		EngineHost.QueueTouch(new Vector2(200, 300), TouchPhase.Moved);
		EngineHost.QueueTouch(new Vector2(100, 250), TouchPhase.Moved);
		EngineHost.QueueTouch(new Vector2(50, 250), TouchPhase.Ended);
		// The finger moves 250 to the left and 50 down in screen space.
		EngineHost.Step(4);
		float afterDrag = cam.transform.position.x;
		EngineHost.Step(20);

		// The finger moved left and down: the map camera moved right and up (x and z), and after
		// the flick it glides on.
		Assert.True(afterDrag > 0);
		Assert.True(cam.transform.position.x > afterDrag);
		Assert.True(cam.transform.position.z > 0);
		// The camera moves only in x and z; y stays 0.
		Assert.Equal(0, cam.transform.position.y);
	}

	[Fact]
	public void DragUnderAnOpenPopupLeavesTheMapStill()
	{
		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		CameraDrag cam = new GameObject("MapCamera").AddComponent<CameraDrag>();
		cam.xLeft = cam.yBottom = -50;
		cam.xRight = cam.yTop = 50;
		// An active object in DontExeIF blocks dragging, so the camera stays at the origin.
		cam.DontExeIF.Add(new GameObject("Settings"));
		EngineHost.Step();

		EngineHost.QueueTouch(new Vector2(300, 300), TouchPhase.Began);
		EngineHost.QueueTouch(new Vector2(100, 100), TouchPhase.Moved);
		EngineHost.QueueTouch(new Vector2(0, 0), TouchPhase.Ended);
		EngineHost.Step(10);

		Assert.Equal(Vector3.zero, cam.transform.position);
	}

	[Fact]
	public void LevelMapCameraMovesToTheNextLevelAndShowsIt()
	{
		LevelBlocks block = null;
		for (int i = 0; i < 2; i++)
		{
			block = new GameObject("Level" + i).AddComponent<LevelBlocks>();
			block.levelNo = i;
			// Levels are placed 20 apart in z; after the loop, block refers to level 1.
			block.transform.position = new Vector3(0, 0, 20 * i);
			block.SubLevel = new GameObject("SubLevel" + i);
			block.SubLevel.SetActive(false);
		}
		CameraLevelMoving cam = new GameObject("MapCamera").AddComponent<CameraLevelMoving>();
		cam.transform.position = new Vector3(0, 30, -5);
		EngineHost.Step();

		// Presses the immediate-mode button with this label.
		EngineHost.PressButton("Move Next Level");
		EngineHost.StepSeconds(5);

		Assert.Equal(1, cam.CurrentSelectedLevel);
		Assert.Equal(30, cam.transform.position.y);
		// The camera keeps its height of 30 and settles within 0.4 of level 1's z of 20, then
		// shows that level's sub-level.
		Assert.True(Mathf.Abs(cam.transform.position.z - 20) < 0.4f);
		Assert.True(block.SubLevel.activeSelf);
	}

	[Fact]
	public void AdFreePurchasePaidTurnsTheAdsOff()
	{
		InAppManager iap = new GameObject("InAppManager").AddComponent<InAppManager>();
		clsInAppItems adFree = new clsInAppItems();
		adFree.itenName = "ad_free";
		adFree.AndroideSUK = "com.game.ad_free";
		iap.InAppItem.Add(adFree);
		EngineHost.Step();

		iap.BuyItem("ad_free");
		// The lookup defaults to 1, so 1 here means the ads are still on whether or not the key
		// was ever saved.
		Assert.Equal(1, PlayerPrefs.GetInt("AdStatus", 1));

		GameBillingManagerExample.instance.PayPurchases = true;
		iap.BuyItem("ad_free");
		// A paid purchase saves AdStatus 0 and shows a native popup titled Ad Free.
		Assert.Equal(0, PlayerPrefs.GetInt("AdStatus", 1));
		Assert.Equal("Ad Free", AndroidNative.LastTitle);
	}

	[Fact]
	public void DebugShopGrantsTheStatedAmountsOnlyWhenPaid()
	{
		Shop(0);
		new GameObject("DebugShop").AddComponent<GUIShopScript>();
		EngineHost.Step();
		int keys = ShopData.Keys;

		// The buttons are pressed by their labels; with PayPurchases false none of them grants
		// anything.
		EngineHost.PressButton("Buy 3 Key 0.99$");
		EngineHost.PressButton("Buy 10 500M HeadStart");
		EngineHost.PressButton("Buy Powerup Level-1   0.99$");
		EngineHost.Step();
		Assert.Equal(keys, ShopData.Keys);
		Assert.Equal(0, ShopData.HeadStart);
		Assert.Equal(0, ShopData.PowerUpLevel);

		GameBillingManagerExample.instance.PayPurchases = true;
		EngineHost.PressButton("Buy 3 Key 0.99$");
		EngineHost.PressButton("Buy 10 500M HeadStart");
		EngineHost.PressButton("Buy Powerup Level-1   0.99$");
		EngineHost.PressButton("Buy Score Multiplayer Level-1  0.99$");
		EngineHost.Step();
		// Once paid, the same buttons grant 3 keys, 10 head starts and power-up level 1.
		Assert.Equal(keys + 3, ShopData.Keys);
		Assert.Equal(10, ShopData.HeadStart);
		Assert.Equal(1, ShopData.PowerUpLevel);
		// The score multiplier button buys the next level of the multiplier its label shows.
		Assert.Equal(1, ShopData.ScoreMultiplayer);
	}

	[Fact]
	public void UpgradePriceFollowsTheLevelAndTheLastLevelHidesTheButton()
	{
		Shop(100000);
		ConformationDialog dialog = Dialog();
		CanvasUpgrades bolt = UpgradeRow(enumCoinBuyItems.Bolt, dialog);
		EngineHost.Step();

		// Bolt prices for levels 1 to 4; buying all four from 100000 leaves 71000.
		int[] prices = { 3000, 3000, 8000, 15000 };
		int coins = 100000;
		for (int level = 0; level < 4; level++)
		{
			// The price label is formatted with thousands separators, for example 3,000.
			Assert.Equal(prices[level].ToString("N0", System.Globalization.CultureInfo.InvariantCulture), bolt.Price.text);
			bolt.BuyClick();
			dialog.YesClick();
			coins -= prices[level];
			Assert.Equal(coins, ShopData.NumberOfCoins);
			Assert.Equal(level + 1, ShopData.BoltLevel);
		}
		// Upgrading the bolt leaves the vanish gun's level untouched.
		Assert.Equal(0, ShopData.VanishTimeLevelIndex);
		Assert.True(bolt.ProgressLevel4.activeSelf);
		// At the last level the fourth progress object shows and the buy button hides.
		Assert.False(bolt.BuyButton.activeSelf);
	}

	[Fact]
	public void CharacterTooDearOpensTheDiamondShopAndTakesNothing()
	{
		// 999 is one short of the 1000 price.
		Shop(999);
		CharacterSelectionMainMenue screen = CharacterScreen(2);
		CharacterSelectAndBuyBUtton buy1 = CharacterBuyButton(screen, 1, 1000);
		EngineHost.Step();

		buy1.BuyButton();

		Assert.Equal(999, ShopData.NumberOfCoins);
		Assert.True(screen.BuyCoins.activeSelf);
		Assert.Equal(0, P31Prefs.getInt("CharactrPurchased:1"));
		// Nothing was bought, so character 0 stays selected.
		Assert.True(screen.CharacterProperies[0].SelectionRoot.activeSelf);
	}

	[Fact]
	public void NoOnTheDialogBuysNothing()
	{
		Shop(5000);
		ConformationDialog dialog = Dialog();
		CanvasUpgrades gun = UpgradeRow(enumCoinBuyItems.VanishGun, dialog);
		EngineHost.Step();

		gun.BuyClick();
		Assert.True(dialog.gameObject.activeSelf);
		dialog.NoClick();

		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal(5000, ShopData.NumberOfCoins);
		Assert.Equal(0, ShopData.VanishTimeLevelIndex);
	}

	[Fact]
	public void SceneButtonsLoadTheirScenesAndTheMenuUnfreezes()
	{
		System.Collections.Generic.List<string> loaded = new System.Collections.Generic.List<string>();
		foreach (string name in new[] { "Enviroment_Test", "Loading", "Shop", "MainMenue" })
			EngineHost.RegisterScene(name, () => loaded.Add(Application.loadedLevelName));
		// The game starts frozen so the last check can show that loading the scenes set the time
		// scale back to 1.
		Time.timeScale = 0;
		foreach (enumClickType t in new[] { enumClickType.Restart, enumClickType.StartGame, enumClickType.Shop, enumClickType.MainMenue })
		{
			GUIClick b = Scenes.Button(t);
			EngineHost.Step();
			b.SendMessage("OnClick");
		}
		Assert.Equal(new[] { "Enviroment_Test", "Loading", "Shop", "MainMenue" }, loaded);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void InPauseMagnetButtonPays500StartsTheMagnetAndUnpauses()
	{
		PlayerPrefs.SetInt("NumberOfCoins", 700);
		MyCharacterController2 runner = Scenes.BuildRun();
		GUIClick pause = Scenes.Button(enumClickType.Pause);
		GUIClick magnet = Scenes.Button(enumClickType.BuyMagnetInPause);
		EngineHost.Step(5);
		// The magnet button's Parent is set to the pause root after the scene has started.
		magnet.Parent = GUIUpdate.Instance.pauseRoot;

		pause.SendMessage("OnClick");
		magnet.SendMessage("OnClick");

		// The in-pause magnet costs 500, so 700 leaves 200; buying it also unpauses and hides the
		// pause menu.
		Assert.Equal(200, ShopData.NumberOfCoins);
		Assert.True(runner.isMagnet);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GUIUpdate.Instance.pauseRoot.activeSelf);
	}

	[Fact]
	public void PauseBuyCoinPanelOpensAndCloses()
	{
		Scenes.BuildRun();
		GUIClick open = Scenes.Button(enumClickType.BuyCoinPause);
		GUIClick close = Scenes.Button(enumClickType.CloseBuyCoinPause);
		EngineHost.Step();
		open.SendMessage("OnClick");
		Assert.True(GUIUpdate.Instance.ShopRoot.activeSelf);
		close.SendMessage("OnClick");
		Assert.False(GUIUpdate.Instance.ShopRoot.activeSelf);
	}

	[Fact]
	public void UnityPauseButtonShowsThePauseMenuAndFreezesAMomentLater()
	{
		UnityGUIClick b = new GameObject("Pause").AddComponent<UnityGUIClick>();
		b.NGUIRoot = new GameObject("NGUI");
		b.PauseRootClick = new GameObject("PauseRoot");
		b.NGUIRoot.SetActive(false);
		b.PauseRootClick.SetActive(false);
		EngineHost.Step();

		b.PauseClick();
		Assert.True(b.NGUIRoot.activeSelf);
		// The menu root shows at once, while the pause root shows only two frames later and then
		// freezes the game.
		Assert.False(b.PauseRootClick.activeSelf);
		EngineHost.Step(2);
		Assert.True(b.PauseRootClick.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void MainMenuShowsDiamondsLivesTheMissionNumberAndTheBestRunSavedAtGameOver()
	{
		Shop(12345);
		P31Prefs.setInt("GetCurrentMissionIndex", 4);
		P31Prefs.setInt("HigherScore", 4321);
		CanvasMainMenue menu = new GameObject("Menu").AddComponent<CanvasMainMenue>();
		menu.Coins = Scenes.Label("Coins");
		menu.Health = Scenes.Label("Lives");
		menu.HigherScore = Scenes.Label("HigherScore");
		menu.LevelComplete = Scenes.Label("Mission");
		EngineHost.Step(3);

		Assert.Equal("12,345", menu.Coins.text);
		// Five lives are shown here, although the test never sets them.
		Assert.Equal("5", menu.Health.text);
		// The saved mission index 4 is shown as 5.
		Assert.Equal("5", menu.LevelComplete.text);
		// A saved best run makes its label visible, showing 4321 as 4,321.
		Assert.True(menu.HigherScore.gameObject.activeSelf);
		Assert.Equal("4,321", menu.HigherScore.text);
	}

	[Fact]
	public void SettingsTurnTheTutorialOffAndLogFacebookInAndOut()
	{
		FacebookManager fb = FacebookManager.Instance;
		fb.AddUser("1", "A", "B");
		fb.DeviceUserId = "1";
		fb.AcceptLogin = true;
		new GameObject("FacebookFunctions").AddComponent<FacebookFunctions>();
		Settings settings = Scenes.SettingsPanel(new GameObject("Settings"));
		EngineHost.Step();
		Assert.True(settings.Toturial.isOn);

		settings.Toturial.isOn = false;
		settings.TutorialOnOFF();
		// Turning the tutorial off saves it as complete.
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutComplete", 0));

		settings.FBookLogIn();
		// The login finishes two frames later, and then the panel swaps its login object for its
		// logout object.
		EngineHost.Step(2);
		Assert.True(fb.LoggedIn);
		Assert.True(settings.FBLogOut.activeSelf);
		Assert.False(settings.GBLogIn.activeSelf);

		settings.FBookLogOut();
		Assert.False(fb.LoggedIn);
		Assert.True(settings.GBLogIn.activeSelf);
	}

	[Fact]
	public void ShareButtonPostsTheRunsDistanceToTheWall()
	{
		FacebookManager fb = FacebookManager.Instance;
		fb.AddUser("1", "A", "B");
		fb.DeviceUserId = "1";
		fb.SessionKept = true;
		fb.Initialize(() => { });
		GUIClick share = Scenes.Button(enumClickType.Share);
		EngineHost.Step(2);
		DataCenter.totlMetersRun = 123;

		share.SendMessage("OnClick");

		// The share posts the run's 123 meters as the first entry of the user's feed.
		Assert.Equal("Ran 123 m", fb.Users["1"].Feed[0]);
	}
}
