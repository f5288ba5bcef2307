using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds the run scene ("Enviroment_Test") from the game's classes as Unity's scene holds them.
/// The track is flat: every block's floor top is at y 0, the opening block runs from z 0 to z Tile,
/// and the runner stands at (0, 1, 2) heading +z. Nothing wakes until the first EngineHost.Step.
/// Also the small building and stepping helpers that the test classes share.
/// </summary>
public static class Scenes
{
	public const float Tile = 30;

	/// <summary>Steps frames until done holds (at most maxFrames), with no script error on the way.</summary>
	public static void StepUntil(Func<bool> done, int maxFrames = 3000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			EngineHost.Step();
		Assert.True(done());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>Steps frames, 2 ms apart, until done holds, for work on other threads (downloads, the Parse store).</summary>
	public static void WaitUntil(Func<bool> done)
	{
		for (int i = 0; i < 2000 && !done(); i++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	/// <summary>
	/// The run scene; returns the runner. missions replaces MissionEngine's two missions (coins 3 and
	/// jumps 2; then 500 m); fixedBlocks go into the level difficulty's BlockSettings.
	/// </summary>
	public static MyCharacterController2 BuildRun(List<clsMisstion> missions = null, List<clsblocksSetttings> fixedBlocks = null)
	{
		new GameObject("ShopData").AddComponent<ShopData>();
		new GameObject("InPuts").AddComponent<InPuts>();
		new GameObject("SwipeManager").AddComponent<UniSwipe.SwipeManager>();

		ReferenceObject refs = new GameObject("ReferenceObject").AddComponent<ReferenceObject>();
		GameObject canvas = new GameObject("Canvas");
		GameObject received = new GameObject("CoinReceived");
		received.AddComponent<Text>();
		received.transform.parent = canvas.transform;
		received.SetActive(false);
		refs.referenceObjects.Add(received);

		GameObject blocks = new GameObject("BlocksList");
		BlocksList list = blocks.AddComponent<BlocksList>();
		list.StartUpBlocks.Add(new clsBlockList { BlocksList = Block("StartBlock", new Vector3(0, -500, 0)) });
		list.Blocks.Add(new clsBlockList { BlocksList = Block("BlockA", new Vector3(100, -500, 0)) });
		list.Blocks.Add(new clsBlockList { BlocksList = Block("BlockB", new Vector3(200, -500, 0)) });

		GameObject runnerGo = new GameObject("Runner");
		runnerGo.tag = "Player";
		runnerGo.transform.position = new Vector3(0, 1, 2);
		runnerGo.AddComponent<CharacterController>();
		MyCharacterController2 runner = runnerGo.AddComponent<MyCharacterController2>();
		runner.CastPoint = Child("CastPoint", runnerGo, new Vector3(0, 0, 0)).transform;
		runner.CastPoint2 = Child("CastPoint2", runnerGo, new Vector3(0, 0, 0.5f)).transform;
		runner.CastDownPoint = Child("CastDownPoint", runnerGo, new Vector3(0, -0.9f, 0)).transform;
		GameObject model = Child("Model", runnerGo, Vector3.zero);
		model.AddComponent<CharacterEventReceiver>();
		clsCharacterSelecation character = new clsCharacterSelecation();
		character.Charactr = model;
		character.Anm = model.AddComponent<Animator>();
		character.Gun = Child("Gun", model, Vector3.zero, false);
		character.Shield = Child("Shield", model, Vector3.zero, false);
		character.PowerUpFinishIndication = Child("PowerUpFinishIndication", model, Vector3.zero, false);
		character.BulletSpawnPoint = Child("BulletSpawnPoint", model, new Vector3(0, 0, 1));
		character.SweepPoint = Child("SweepPoint", model, Vector3.zero);
		runner.CharacterList.Add(character);
		runner.GuiUpdate = Child("TutorialGui", runnerGo, Vector3.zero, false);

		GameObject spawnerGo = new GameObject("StageSpawner");
		StageSpawner spawner = spawnerGo.AddComponent<StageSpawner>();
		spawner.Coantiner = new GameObject("Track");
		spawner.PoolContainer = new GameObject("Pool");
		spawner.Char = runner;
		spawner.bLoist = list;
		spawner.Depth = 4;
		spawner.TileLength = Tile;
		LevelDefuclity level = new LevelDefuclity { Speed = 15, AnimationSpeedFactor = 5, Points = 100000 };
		if (fixedBlocks != null)
			level.BlockSettings = fixedBlocks;
		spawner._LevelDifficulty.Add(level);
		new GameObject("MoveStage").AddComponent<MoveStage>();

		GameObject guiGo = new GameObject("GUI");
		GUIUpdate gui = guiGo.AddComponent<GUIUpdate>();
		gui.PowerProgressBar = Child("PowerProgressBar", guiGo, Vector3.zero, false);
		gui.MagnetProgressBar = Child("MagnetProgressBar", guiGo, Vector3.zero, false);
		gui.ScoreMultiplayerProgressBar = Child("ScoreMultiplayerProgressBar", guiGo, Vector3.zero, false);
		gui.pauseRoot = Child("Pause", guiGo, Vector3.zero, false);
		gui.CountDown = Child("CountDown", guiGo, Vector3.zero, false);
		gui.ShopRoot = Child("Shop", guiGo, Vector3.zero, false);
		gui.BuyPackPopUp = Child("BuyPackPopUp", guiGo, Vector3.zero, false);
		Child("PopUp", gui.BuyPackPopUp, Vector3.zero).AddComponent<Animator>();
		gui.ReviveRoot = Popup("Revive", guiGo, enumClickType.Revive);
		gui.LostAtGate = Popup("LostAtGate", guiGo, enumClickType.ReviewAtGate);
		gui.GameOverRoot = Child("GameOver", guiGo, Vector3.zero, false);

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<CameraFollow>().Char = runner;

		LightMapChanger lightMaps = new GameObject("LightMapChanger").AddComponent<LightMapChanger>();
		MissionEngine engine = new GameObject("MissionEngine").AddComponent<MissionEngine>();
		engine.stageSpawner = spawner;
		engine.Character = runner;
		engine.lightMapChanger = lightMaps;
		engine.Missions = missions ?? new List<clsMisstion> {
			Mission(0, new clsItemsToCollect { Items = enumMisstionTask.CollectCoin, numberOfItemsToCollect = 3 },
				new clsItemsToCollect { Items = enumMisstionTask.Jump, numberOfItemsToCollect = 2 }),
			Mission(1, new clsItemsToCollect { Items = enumMisstionTask.Run, numberOfItemsToCollect = 500 }) };
		return runner;
	}

	public static clsMisstion Mission(int id, params clsItemsToCollect[] goals)
	{
		clsMisstion m = new clsMisstion { MissionID = id };
		m.ItemsToCollect.AddRange(goals);
		return m;
	}

	/// <summary>
	/// A straight block prefab, kept active out of the way as a prefab asset would be: a floor tagged
	/// "Block" (10 wide) from BP at z 0 to FP at z Tile.
	/// </summary>
	public static GameObject Block(string name, Vector3 park)
	{
		GameObject b = new GameObject(name);
		b.transform.position = park;
		Box("Floor", "Block", b, new Vector3(0, -0.5f, Tile / 2), new Vector3(10, 1, Tile), false);
		Child("BP", b, Vector3.zero);
		Child("FP", b, new Vector3(0, 0, Tile));
		return b;
	}

	/// <summary>
	/// A turn block prefab: a 10 by 10 floor, the junction trigger ("LTrigger" or "RTrigger") over it,
	/// the "TurnBlockKillZone" wall straight ahead, and FP on the side the track turns to, facing it.
	/// </summary>
	public static GameObject TurnBlock(string name, bool isLeft, Vector3 park)
	{
		GameObject b = new GameObject(name);
		b.transform.position = park;
		Box("Floor", "Block", b, new Vector3(0, -0.5f, 5), new Vector3(10, 1, 10), false);
		Box("Junction", isLeft ? "LTrigger" : "RTrigger", b, new Vector3(0, 1, 5), new Vector3(10, 2, 10), true);
		Box("Wall", "TurnBlockKillZone", b, new Vector3(0, 2, 10.5f), new Vector3(10, 4, 1), false);
		Child("BP", b, Vector3.zero);
		GameObject fp = Child("FP", b, new Vector3(isLeft ? -5 : 5, 0, 5));
		fp.transform.rotation = Quaternion.Euler(0, isLeft ? -90 : 90, 0);
		return b;
	}

	public static Text Label(string name, GameObject parent = null)
	{
		return Child(name, parent, Vector3.zero).AddComponent<Text>();
	}

	/// <summary>
	/// A box collider object with a tag, at a local position under parent (or in the world).
	/// </summary>
	public static GameObject Box(string name, string tag, GameObject parent, Vector3 position, Vector3 size, bool trigger)
	{
		GameObject g = Child(name, parent, position);
		g.tag = tag;
		BoxCollider c = g.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return g;
	}

	public static GameObject Child(string name, GameObject parent, Vector3 localPosition, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = localPosition;
		g.SetActive(active);
		return g;
	}

	/// <summary>A trigger across the track, 10 wide and 2 high, at z (a "DeathZone" unless tagged otherwise).</summary>
	public static GameObject Barrier(float z, string tag = "DeathZone")
	{
		return Box("Barrier", tag, null, new Vector3(0, 1, z), new Vector3(10, 2, 1), true);
	}

	public static GUIClick Button(enumClickType type, GameObject parent = null)
	{
		GUIClick b = Child(type.ToString(), parent, Vector3.zero).AddComponent<GUIClick>();
		b.ButtonType = type;
		return b;
	}

	/// <summary>The settings panel's script on panel, with its two toggles and Facebook log in and out buttons.</summary>
	public static Settings SettingsPanel(GameObject panel)
	{
		Settings settings = panel.AddComponent<Settings>();
		settings.Sound = new GameObject("Sound").AddComponent<Toggle>();
		settings.Toturial = new GameObject("Tutorial").AddComponent<Toggle>();
		settings.FBLogOut = new GameObject("FBLogOut");
		settings.GBLogIn = new GameObject("FBLogIn");
		return settings;
	}

	/// <summary>
	/// A revive popup: the countdown (Review) and its button, whose Parent is the popup.
	/// </summary>
	static GameObject Popup(string name, GameObject gui, enumClickType button)
	{
		GameObject p = Child(name, gui, Vector3.zero);
		p.AddComponent<Review>();
		Button(button, p).Parent = p;
		p.SetActive(false);
		return p;
	}
}
