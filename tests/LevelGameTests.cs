/*
 * Tests the key-and-coin level, where the StateController's GameOver and WinGame flags drive the
 * KeyCoinController, GamePlay_UI, GameManager and the full-screen ad flow. The constructor
 * registers the four prefabs the level loads from Resources and places the character. It also
 * wires the UI panels and spawn controllers that the end of the game shows or clears. Spawned
 * finds clones by their "(Clone)" name, and Near compares positions within 0.01.
 */
using System.Linq;
using HexaBeatz;
using UnityEngine;
using Xunit;

public class LevelGameTests
{
	readonly StateController state;
	readonly GameManager manager;
	readonly KeyCoinController keys;
	readonly GamePlay_UI ui;

	// The key-and-coin level scene: the character stands at (2, 0, 5) facing +x.
	public LevelGameTests()
	{
		EngineHost.Reset();
		AdManager.isShowAds = true;
		foreach (string prefab in new[] { "Key", "CoinPos", "KeyCollectEffect", "CoinWin" })
			EngineHost.RegisterResource("Prefab/" + prefab, new GameObject(prefab));
		state = new GameObject("StateController").AddComponent<StateController>();
		Player player = new GameObject("Player").AddComponent<Player>();
		player.MainCharacter = new GameObject("Character");
		player.MainCharacter.transform.parent = player.transform;
		player.MainCharacter.transform.localPosition = new Vector3(2, 0, 5);
		player.MainCharacter.transform.localRotation = Quaternion.Euler(0, 90, 0);
		keys = new GameObject("KeyCoinController").AddComponent<KeyCoinController>();
		keys.DropCoins = Scenes.Child("DropCoins", null, Vector3.zero, false);
		ui = new GameObject("GamePlay_UI").AddComponent<GamePlay_UI>();
		ui.GameOverPanel = Scenes.Child("GameOverPanel", null, Vector3.zero, false);
		ui.EditPanel = Scenes.Child("EditPanel", null, Vector3.zero, false);
		ui.KeyCoinSpawnController = new GameObject("KeyCoinSpawnController");
		ui.LevelSpawnController = new GameObject("LevelSpawnController");
		ui.SpawnedObjects = new GameObject("Spawned").transform;
		for (int i = 0; i < 3; i++)
			new GameObject("Wall" + i).transform.parent = ui.SpawnedObjects;
		GameLaunchController launch = new GameObject("GameLaunchController").AddComponent<GameLaunchController>();
		launch.gamePlay_UI = ui;
		launch.Sounds = new[] { new AudioClip { name = "Footstep" } };
		new GameObject("LevelModelController").AddComponent<LevelModelController>();
		new GameObject("FullScreenAdController").AddComponent<FullScreenAdController>();
		new GameObject("AlnovanAd").AddComponent<AlnovanAd>();
		manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.keyCoinController = keys;
		manager.AudioSourceFootStep = manager.gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Finds every instantiated copy of the prefab by the name Unity gives clones.
	/// </summary>
	static GameObject[] Spawned(string prefab)
	{
		return Object.FindObjectsOfType<GameObject>().Where(g => g.name == prefab + "(Clone)").ToArray();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// A distance below 0.01 absorbs floating error from the transforms. The message shows both
		// vectors when the check fails.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + " got " + actual);
	}

	[Fact]
	public void LossDropsTheKeyTwoSecondsLaterShowsTheAdThenTheGameOverPanel()
	{
		// Game over is set 1.1 seconds in, and nothing drops until about two seconds after that.
		EngineHost.StepSeconds(1.1f);
		state.GameOver = true;
		EngineHost.StepSeconds(1.9f);
		Assert.Empty(Spawned("Key"));
		Assert.False(state.IsSafeGameOver);

		EngineHost.StepSeconds(0.5f);
		// With the character at (2, 0, 5) facing +x, the key lands 8 ahead and 4 up at (10, 4, 5).
		// The coin position lands 8 behind at (-6, 0, 5).
		Near(new Vector3(10, 4, 5), Assert.Single(Spawned("Key")).transform.position);
		Near(new Vector3(-6, 0, 5), Assert.Single(Spawned("CoinPos")).transform.position);
		Assert.True(keys.DropCoins.activeSelf);
		Assert.True(state.IsSafeGameOver);
		// The interstitial is shown before the game-over panel. The panel appears only on the step
		// after the ad is closed.
		Assert.Equal(1, GoogleMobileAd.instance.InterstitialsShown);
		Assert.False(ui.GameOverPanel.activeSelf);

		GoogleMobileAd.instance.CloseInterstitial();
		EngineHost.Step();
		Assert.True(ui.GameOverPanel.activeSelf);
	}

	[Fact]
	public void WinDropsTheKeyAndTheWinEffectsAndFindsTheKey()
	{
		EngineHost.Step();
		state.WinGame = true;
		EngineHost.StepSeconds(2.5f);
		// On a win the key lands 3 ahead and 4 up at (5, 4, 5). The collect effect lands at (17,
		// 14, 5), and one CoinWin appears.
		Near(new Vector3(5, 4, 5), Assert.Single(Spawned("Key")).transform.position);
		Near(new Vector3(17, 14, 5), Assert.Single(Spawned("KeyCollectEffect")).transform.position);
		Assert.Single(Spawned("CoinWin"));
		Assert.True(state.isKeyFound);
		Assert.True(state.IsSafeWinGame);
		Assert.True(keys.DropCoins.activeSelf);
	}

	[Fact]
	public void OtherKeyCheckIndexDropsNothingAndCleansUp()
	{
		// A saved key-check index of 2 means no key and no coins drop on game over. The spawn
		// controllers are destroyed, and the three walls under SpawnedObjects are removed.
		PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex, 2);
		EngineHost.Step();
		state.GameOver = true;
		EngineHost.StepSeconds(2.5f);
		Assert.Empty(Spawned("Key"));
		Assert.False(keys.DropCoins.activeSelf);
		Assert.True(state.IsSafeGameOver);
		Assert.True(ui.KeyCoinSpawnController == null);
		Assert.True(ui.LevelSpawnController == null);
		Assert.Equal(0, ui.SpawnedObjects.childCount);
	}

	[Fact]
	public void SavedInputTypeIsReadAtStart()
	{
		// The saved input type is read when the GameManager starts.
		PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyInputType, (int)enumInputType.Accleramiter);
		EngineHost.Step();
		Assert.Equal(enumInputType.Accleramiter, manager.CurrentInputType);
	}

	[Fact]
	public void RunTimeEditingZeroesTheKeyCheckAndLeavingRestoresTheSavedOne()
	{
		PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex, 2);
		EngineHost.Step();
		// Run-time editing sets KeyCheckIndex to 0 and shows the edit panel. Calling it again
		// restores the saved index 2 and hides the panel.
		manager.CallEditRunTime();
		Assert.True(LevelModelController.ins.isSceneEdit);
		Assert.Equal(0, keys.KeyCheckIndex);
		Assert.True(ui.EditPanel.activeSelf);

		manager.CallEditRunTime();
		Assert.Equal(2, keys.KeyCheckIndex);
		Assert.False(ui.EditPanel.activeSelf);
	}

	[Fact]
	public void FootstepPlaysTheNamedSoundAndPauses()
	{
		EngineHost.Step();
		// OnFootStepPlay takes the clip named "Footstep" from the launch controller's Sounds, and
		// OnFootStepPause stops it.
		manager.OnFootStepPlay();
		Assert.Equal("Footstep", manager.AudioSourceFootStep.clip.name);
		Assert.True(manager.AudioSourceFootStep.isPlaying);
		manager.OnFootStepPause();
		Assert.False(manager.AudioSourceFootStep.isPlaying);
	}

	[Fact]
	public void DeleteKeyAndScoreMenuItemRunByItsPathRemovesOnlyTheScores()
	{
		PlayerPrefs.SetInt(Constents.KeyTotalScore, 50);
		PlayerPrefs.SetInt(Constents.KeyHighScore, 20);
		PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex, 2);
		// The editor menu item is run by its path. It clears both scores and leaves the key-check
		// index alone.
		Assert.True(UnityEditor.EditorApplication.ExecuteMenuItem("Edit/Delete Key And Score"));
		Assert.Equal(0, PlayerPrefs.GetInt(Constents.KeyTotalScore) + PlayerPrefs.GetInt(Constents.KeyHighScore));
		Assert.Equal(2, PlayerPrefs.GetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex));
	}
}
