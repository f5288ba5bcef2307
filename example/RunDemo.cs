// The run: builds the run scene from the game's classes, steers the runner from queued input, lets the
// track grow, and has the runner die on a death zone and be revived with keys.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RunDemo
{
	static GameObject Make(string name, GameObject parent, Vector3 pos)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = pos;
		return g;
	}

	// A block prefab parked out of the way: a 10 x 30 floor tagged "Block", BP at its start, FP at its end.
	static GameObject Block(string name, float x)
	{
		// The prefab is parked at y -500 and at its own x. The floor's centre is at y -0.5 and it
		// is 1 high, so its top is at y 0; its centre at z 15 with depth 30 spans 0 to 30, from BP
		// to FP.
		GameObject b = Make(name, null, new Vector3(x, -500, 0));
		GameObject floor = Make("Floor", b, new Vector3(0, -0.5f, 15));
		floor.tag = "Block";
		floor.AddComponent<BoxCollider>().size = new Vector3(10, 1, 30);
		Make("BP", b, Vector3.zero);
		Make("FP", b, new Vector3(0, 0, 30));
		return b;
	}

	/// <summary>
	/// Gives the number of live blocks and each block's root z, rounded to whole units.
	/// </summary>
	static string Track()
	{
		List<string> z = StageSpawner.Instance.ObjectsInTheScene.ConvertAll(b => b.transform.position.z.ToString("0"));
		return StageSpawner.Instance.ObjectsInTheScene.Count + " blocks starting at z " + string.Join(", ", z);
	}

	/// <summary>
	/// Stops after 3000 frames even if done never turns true.
	/// </summary>
	static void StepUntil(Func<bool> done) { for (int i = 0; i < 3000 && !done(); i++) EngineHost.Step(); }

	public static void Run()
	{
		new GameObject("ShopData").AddComponent<ShopData>();
		new GameObject("InPuts").AddComponent<InPuts>();
		BlocksList list = new GameObject("BlocksList").AddComponent<BlocksList>();
		// Start is the only start-up block; Street is the one block in the pool the track can grow
		// from.
		list.StartUpBlocks.Add(new clsBlockList { BlocksList = Block("Start", 0) });
		list.Blocks.Add(new clsBlockList { BlocksList = Block("Street", 100) });

		// The runner starts at y 1; the jump height below is measured from that.
		GameObject body = Make("Runner", null, new Vector3(0, 1, 2));
		body.tag = "Player";
		CharacterController cc = body.AddComponent<CharacterController>();
		MyCharacterController2 runner = body.AddComponent<MyCharacterController2>();
		runner.animatior = Make("Model", body, Vector3.zero).AddComponent<Animator>();

		StageSpawner spawner = new GameObject("StageSpawner").AddComponent<StageSpawner>();
		spawner.Coantiner = new GameObject("Track");
		spawner.Char = runner;
		spawner.bLoist = list;
		spawner.Depth = 4;
		spawner._LevelDifficulty.Add(new LevelDefuclity { Speed = 15, Points = 100000 });
		new GameObject("MoveStage").AddComponent<MoveStage>();

		GameObject gui = new GameObject("GUI");
		GUIUpdate update = gui.AddComponent<GUIUpdate>();
		update.ReviveRoot = Make("Revive", gui, Vector3.zero);
		update.ReviveRoot.AddComponent<Review>();
		GUIClick revive = Make("ReviveButton", update.ReviveRoot, Vector3.zero).AddComponent<GUIClick>();
		revive.ButtonType = enumClickType.Revive;
		revive.Parent = update.ReviveRoot;
		update.ReviveRoot.SetActive(false);
		GUIClick headStart = Make("HeadStartButton", gui, Vector3.zero).AddComponent<GUIClick>();
		headStart.ButtonType = enumClickType.HeadStart;

		MissionEngine missions = new GameObject("MissionEngine").AddComponent<MissionEngine>();
		missions.stageSpawner = spawner;
		missions.Character = runner;
		missions.lightMapChanger = new GameObject("LightMaps").AddComponent<LightMapChanger>();
		missions.Missions.Add(new clsMisstion());

		// One step lets every component run its start-up before the track is read.
		EngineHost.Step();
		Console.WriteLine("Track at the start: " + Track());
		EngineHost.StepSeconds(1);
		Console.WriteLine("After 1 s the runner has run " + DataCenter.totlMetersRun + " m");

		// Each key press is followed by two steps before any flag is polled, so the move has begun
		// when the check starts.
		EngineHost.PressKey(KeyCode.LeftArrow);
		EngineHost.Step(2);
		StepUntil(() => runner.isLineMoveFinish);
		Console.WriteLine("Left arrow: lane " + runner.CurrentPosition + ", x " + body.transform.position.x.ToString("0.0"));
		EngineHost.PressKey(KeyCode.UpArrow);
		float top = 0;
		EngineHost.Step(2);
		// Keeps the highest y seen until the controller is grounded again; subtracting the
		// starting height of 1 gives the jump height.
		StepUntil(() => { top = Math.Max(top, body.transform.position.y); return cc.isGrounded; });
		Console.WriteLine("Up arrow: jumped " + (top - 1).ToString("0.0") + " m high and landed");
		EngineHost.PressKey(KeyCode.DownArrow);
		EngineHost.Step(2);
		Console.WriteLine("Down arrow: sliding " + runner.isSliding + ", body height " + cc.height.ToString("0.0"));

		StepUntil(() => DataCenter.totlMetersRun > 100);
		Console.WriteLine("At " + DataCenter.totlMetersRun + " m the oldest blocks are gone: " + Track());

		// A 10-wide trigger tagged DeathZone, 10 units ahead of the runner, so every lane runs
		// into it.
		float z = body.transform.position.z + 10;
		GameObject zone = Make("Barrier", null, new Vector3(0, 1, z));
		zone.tag = "DeathZone";
		BoxCollider c = zone.AddComponent<BoxCollider>();
		c.size = new Vector3(10, 2, 1);
		c.isTrigger = true;
		StepUntil(() => runner.isGameOver);
		Console.WriteLine("Hit the death zone at " + DataCenter.totlMetersRun + " m: game over " + runner.isGameOver + ", revive offered " + update.ReviveRoot.activeSelf + ", keys " + ShopData.Keys);
		// SendMessage calls the button's OnClick method by name, as a click would.
		revive.SendMessage("OnClick");
		StepUntil(() => !runner.isGameOver);
		EngineHost.StepSeconds(2);
		Console.WriteLine("Revived with keys (keys now " + ShopData.Keys + "), running on: " + DataCenter.totlMetersRun + " m, " + Track());

		// One head start is bought and then pressed; isHeadStart is read at once, right after the
		// click.
		ShopData.Instance.BuyHeadStart(1);
		headStart.SendMessage("OnClick");
		bool on = runner.isHeadStart;
		// The same death zone is moved 10 units ahead of the runner again, to test the head start
		// against it.
		zone.transform.position = new Vector3(0, 1, body.transform.position.z + 10);
		// track is the spawner's live list, so UnionWith on every frame gathers each block that
		// was in it at any time during the head start.
		List<GameObject> track = StageSpawner.Instance.ObjectsInTheScene;
		HashSet<GameObject> seen = new HashSet<GameObject>(track);
		StepUntil(() => { seen.UnionWith(track); return !runner.isHeadStart; });
		Console.WriteLine("Head start pressed (head starts left " + ShopData.HeadStart + "): on " + on + ", ran through the death zone alive " + !runner.isGameOver + ", " + (seen.Count - 5) + " blocks laid during it, off at " + DataCenter.totlMetersRun + " m");
	}
}
