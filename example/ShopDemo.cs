/*
 * Drives the shop screens by calling their button handlers directly and printing what was saved: a
 * shield upgrade, a second upgrade, a store purchase, a character purchase, the main menu labels,
 * the music switch and a map camera drag. All of them share one ConformationDialog, one marker
 * object and the diamond balance seeded in PlayerPrefs before ShopData is created, so each step
 * starts from the balance the earlier steps left behind. Each buy call is followed by YesClick to
 * answer the dialog it raised. Engine steps come between the groups so that newly added components
 * run their start-up before they are used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The shop screens, each job started from its button's method.
public static class ShopDemo
{
	/// <summary>
	/// Creates a new named object with a Text component on it.
	/// </summary>
	static Text Label(string name) { return new GameObject(name).AddComponent<Text>(); }

	public static void Run()
	{
		// The 5000 diamonds are seeded before ShopData or any other shop component is added.
		PlayerPrefs.SetInt("NumberOfCoins", 5000);
		new GameObject("ShopData").AddComponent<ShopData>();
		new GameObject("MyInAppManager").AddComponent<MyInAppManager>();
		ConformationDialog dialog = new GameObject("Dialog").AddComponent<ConformationDialog>();
		dialog.Message = Label("Message"); dialog.YesText = Label("Yes"); dialog.NoText = Label("No");
		CanvasUpgrades shield = new GameObject("Shield").AddComponent<CanvasUpgrades>();
		shield.ItemType = enumCoinBuyItems.Shield; shield.confomDialog = dialog; shield.Price = Label("Price");
		GameObject mark = new GameObject("Marks");
		// One object serves as all five progress markers and as the buy button.
		shield.ProgressLevel0 = shield.ProgressLevel1 = shield.ProgressLevel2 = shield.ProgressLevel3 = shield.ProgressLevel4 = shield.BuyButton = mark;
		// The diamond shop starts inactive, so its activeSelf later shows whether answering Yes
		// opened it.
		shield.CoinCantiner = new GameObject("DiamondShop"); shield.CoinCantiner.SetActive(false);
		BuyCoin c1 = new GameObject("C1").AddComponent<BuyCoin>();
		c1.ProductType = enumProductType.C1; c1.confomDialog = dialog;
		EngineHost.Step();

		shield.BuyClick(); dialog.YesClick();
		Console.WriteLine("Upgrade shield: level " + ShopData.ShieldUpLevel + ", diamonds 5000 -> " + ShopData.NumberOfCoins);
		// The second request is made without answering, so the dialog's message can be printed
		// before Yes is clicked.
		shield.BuyClick();
		Console.WriteLine("Upgrade again: \"" + dialog.Message.text + "\"");
		dialog.YesClick();
		Console.WriteLine("  Yes: diamond shop open " + shield.CoinCantiner.activeSelf);

		c1.ButtonClick(); dialog.YesClick();
		Console.WriteLine("Buy C1, the store does not pay: diamonds " + ShopData.NumberOfCoins);

		CharacterSelectionMainMenue screen = new GameObject("Characters").AddComponent<CharacterSelectionMainMenue>();
		screen.BuyCoins = shield.CoinCantiner;
		for (int i = 0; i < 3; i++)
			screen.CharacterProperies.Add(new clsCharacterPropertyes { CharacterID = i, SelectionRoot = new GameObject(), BuyButton = mark, SelectButton = mark });
		CharacterSelectAndBuyBUtton buy2 = new GameObject("Buy2").AddComponent<CharacterSelectAndBuyBUtton>();
		buy2.CharacterID = 2; buy2.Price = 2000; buy2.CharacterSelectionMain = screen;
		EngineHost.Step();
		buy2.BuyButton();
		Console.WriteLine("Buy character 2 for 2000: diamonds " + ShopData.NumberOfCoins + ", selected " + P31Prefs.getInt("SelectedCharacter"));

		CanvasMainMenue menu = new GameObject("Menu").AddComponent<CanvasMainMenue>();
		menu.Coins = Label("Coins"); menu.Health = Label("Lives"); menu.HigherScore = Label("Best"); menu.LevelComplete = Label("Mission");
		// Three steps let the menu fill its labels before they are read.
		EngineHost.Step(3);
		Console.WriteLine("Main menu: diamonds " + menu.Coins.text + ", lives " + menu.Health.text + ", mission " + menu.LevelComplete.text);

		new GameObject("FacebookFunctions").AddComponent<FacebookFunctions>();
		PlayBackgroundSounds music = new GameObject("Music").AddComponent<PlayBackgroundSounds>();
		music.BackGroundSounds.Add(new clsAudio { Clip = new AudioClip { name = "Run" } });
		// The settings panel is inactive while its fields are filled, and it is switched on after
		// a step.
		GameObject panel = new GameObject("Settings"); panel.SetActive(false);
		Settings settings = panel.AddComponent<Settings>();
		settings.Sound = new GameObject().AddComponent<Toggle>(); settings.Toturial = new GameObject().AddComponent<Toggle>();
		settings.FBLogOut = settings.GBLogIn = mark;
		EngineHost.Step();
		panel.SetActive(true);
		AudioSource source = AudioManager.Instance.MusicSource;
		Console.WriteLine("Music playing: " + source.isPlaying);
		// Sound is turned off through the toggle, and then music is asked for again to see whether
		// it plays.
		settings.Sound.isOn = false; settings.TurnOnOffMusic();
		AudioManager.PlayMusic(music.BackGroundSounds[0]);
		EngineHost.Step();
		Console.WriteLine("Sound off, music asked again: playing " + source.isPlaying);

		new GameObject("EasyTouch").AddComponent<EasyTouch>();
		CameraDrag cam = new GameObject("MapCamera").AddComponent<CameraDrag>();
		cam.xLeft = -50; cam.xRight = 50; cam.yBottom = -50; cam.yTop = 50;
		EngineHost.Step();
		// A drag from (300, 300) to (50, 150) on screen, a move of -250 on x and -150 on y, with
		// 30 steps to apply it inside the ±50 camera bounds.
		EngineHost.QueueTouch(new Vector2(300, 300), TouchPhase.Began);
		EngineHost.QueueTouch(new Vector2(100, 200), TouchPhase.Moved);
		EngineHost.QueueTouch(new Vector2(50, 150), TouchPhase.Ended);
		EngineHost.Step(30);
		Console.WriteLine("Map drag left and down: camera at " + cam.transform.position);
	}
}
