// The key-and-coin level game: the end of a level (loss, win, no key drop) and the saved input type.
using System;
using HexaBeatz;
using UnityEngine;

public static class LevelGameDemo
{
	/// <summary>
	/// Hold the components of the latest Scene call so that Run can read them.
	/// </summary>
	static StateController state;
	static KeyCoinController keys;
	static GamePlay_UI ui;

	/// <summary>
	/// Rebuilds the level game from a clean engine. KeyCheckIndex and the Touchs input type are
	/// saved before any component exists, the four prefabs are registered under "Prefab/", the
	/// character stands at (0, 0, 20), and 1.1 s of stepping finishes the launch.
	/// </summary>
	static void Scene(int keyCheckIndex)
	{
		EngineHost.Reset();
		AdManager.isShowAds = true;
		PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex, keyCheckIndex);
		PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyInputType, (int)enumInputType.Touchs);
		foreach (string p in new[] { "Key", "CoinPos", "KeyCollectEffect", "CoinWin" })
			EngineHost.RegisterResource("Prefab/" + p, new GameObject(p));
		state = new GameObject("StateController").AddComponent<StateController>();
		Player player = new GameObject("Player").AddComponent<Player>();
		player.MainCharacter = new GameObject("Character");
		player.MainCharacter.transform.localPosition = new Vector3(0, 0, 20);
		keys = new GameObject("KeyCoinController").AddComponent<KeyCoinController>();
		keys.DropCoins = new GameObject("DropCoins");
		ui = new GameObject("GamePlay_UI").AddComponent<GamePlay_UI>();
		ui.GameOverPanel = new GameObject("GameOverPanel");
		ui.KeyCoinSpawnController = new GameObject("KeySpawner");
		ui.LevelSpawnController = new GameObject("LevelSpawner");
		ui.SpawnedObjects = new GameObject("Spawned").transform;
		// One child under SpawnedObjects, so the childCount printed later shows whether the
		// spawned objects were cleared.
		new GameObject("Wall").transform.parent = ui.SpawnedObjects;
		keys.DropCoins.SetActive(false);
		ui.GameOverPanel.SetActive(false);
		GameObject controllers = new GameObject("Controllers");
		controllers.AddComponent<GameLaunchController>().gamePlay_UI = ui;
		controllers.AddComponent<LevelModelController>();
		controllers.AddComponent<FullScreenAdController>();
		controllers.AddComponent<AlnovanAd>();
		controllers.AddComponent<GameManager>().keyCoinController = keys;
		EngineHost.StepSeconds(1.1f);
	}

	/// <summary>
	/// Instantiated copies carry the "(Clone)" suffix, so this finds the first copy of a prefab and
	/// reports its position, or "none".
	/// </summary>
	static string At(string prefab)
	{
		GameObject go = GameObject.Find(prefab + "(Clone)");
		return prefab + (go == null ? " none" : " at " + go.transform.position);
	}

	public static void Run()
	{
		Scene(0);
		Console.WriteLine("Input type read at start: " + GameManager.instance.CurrentInputType);
		state.GameOver = true;
		// 1.9 s and then another 0.2 s, so the two readings fall before and after the 2 s mark.
		EngineHost.StepSeconds(1.9f);
		Console.WriteLine("Loss, character at (0, 0, 20): 1.9 s " + At("Key"));
		EngineHost.StepSeconds(0.2f);
		Console.WriteLine("2 s " + At("Key") + ", " + At("CoinPos") + ", coins " + keys.DropCoins.activeSelf
			+ ", IsSafeGameOver " + state.IsSafeGameOver + ", ads shown " + GoogleMobileAd.instance.InterstitialsShown);
		// The interstitial is closed by hand, and one step lets the game react before the panel is
		// read.
		GoogleMobileAd.instance.CloseInterstitial();
		EngineHost.Step();
		Console.WriteLine("back from the ad: game-over panel " + ui.GameOverPanel.activeSelf);

		Scene(0);
		state.WinGame = true;
		EngineHost.StepSeconds(2.1f);
		Console.WriteLine("Win: " + At("Key") + ", " + At("KeyCollectEffect") + ", " + At("CoinWin") + ", isKeyFound " + state.isKeyFound);

		// The same loss as in the first scene, with KeyCheckIndex 2 instead of 0.
		Scene(2);
		state.GameOver = true;
		EngineHost.StepSeconds(2.2f);
		Console.WriteLine("Loss, KeyCheckIndex 2: " + At("Key") + ", spawners gone " + (ui.KeyCoinSpawnController == null && ui.LevelSpawnController == null)
			+ ", spawned left " + ui.SpawnedObjects.childCount);
		// Runs the editor menu item by its path and then reads KeyCheckIndex again.
		Console.WriteLine("Menu Edit/Delete Key And Score run by path: " + UnityEditor.EditorApplication.ExecuteMenuItem("Edit/Delete Key And Score") + ", other keys stay: KeyCheckIndex " + PlayerPrefs.GetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex));
	}
}
