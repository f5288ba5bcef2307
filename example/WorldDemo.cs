// The tube runner, the T-junction track and the world scripts, built and stepped.
using System;
using System.Linq;
using UnityEngine;
using A = enumInputAction;

public static class WorldDemo
{
	/// <summary>
	/// Makes a child of parent, which may be null. With a tag it also adds a box collider of the
	/// given size; size defaults to zero.
	/// </summary>
	static GameObject Point(Transform parent, string name, Vector3 at, string tag = null, Vector3 size = default)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = at;
		if (tag != null) { g.tag = tag; g.AddComponent<BoxCollider>().size = size; }
		return g;
	}

	/// <summary>
	/// A track piece parked at y -100, running from BP at z -5 to FP at z 5. A T piece adds LP and
	/// RP at x ±5 and a 1-unit trigger tagged TTrigger at its centre.
	/// </summary>
	static GameObject TrackPiece(string name, bool isT)
	{
		GameObject g = Point(null, name, Vector3.down * 100);
		Point(g.transform, "BP", new Vector3(0, 0, -5));
		Point(g.transform, "FP", new Vector3(0, 0, 5));
		if (!isT) return g;
		Point(g.transform, "LP", new Vector3(-5, 0, 0));
		Point(g.transform, "RP", new Vector3(5, 0, 0));
		Point(g.transform, "T", Vector3.zero, "TTrigger", Vector3.one).AddComponent<NodeReference>().collider.isTrigger = true;
		return g;
	}

	public static void Run()
	{
		// The tube: floor, death tile under the right lanes, left wall; the runner at the bottom.
		new GameObject("Inputs").AddComponent<InPuts>();
		GUIUpdate gui = new GameObject("GUI").AddComponent<GUIUpdate>();
		gui.PowerProgressBar = new GameObject("PowerBar");
		gui.MagnetProgressBar = new GameObject("MagnetBar");
		new GameObject("Shop").AddComponent<ShopData>();
		new GameObject("Stage").AddComponent<MoveStage>().enabled = false;
		// Floor top at y -3 across x -4 to 1; the hole covers x 1 to 4; the wall covers x -4 to -3
		// and y -3 to 4. The runner starts at y -3, on the floor.
		Point(null, "Floor", new Vector3(-1.5f, -3.5f, 0), "Block", new Vector3(5, 1, 40));
		Point(null, "Hole", new Vector3(2.5f, -3.5f, 0), "DeathZone", new Vector3(3, 1, 40));
		Point(null, "LeftWall", new Vector3(-3.5f, 0.5f, 0), "Block", new Vector3(1, 7, 40));
		GameObject r = Point(null, "Runner", new Vector3(0, -3, 0));
		r.AddComponent<CapsuleCollider>().center = Vector3.up;
		r.AddComponent<Rigidbody>();
		MyCharacterController mc = r.AddComponent<MyCharacterController>();
		mc.animatior = r.AddComponent<Animator>();
		mc.guiRoot = new GameObject("GameOver");
		// Each action is queued and then time is stepped: 0.5 s for a jump and 2 s for any other
		// action. Each none steps 4 s, and first revives the runner if the game is over.
		foreach (A a in new[] { A.none, A.left, A.left, A.jump, A.none, A.rihgt, A.rihgt, A.rihgt, A.none })
		{
			if (a != A.none) InPuts.Instance.ActionPool.Add(a);
			else if (mc.isGameOver) { mc.revive(); Console.WriteLine("died on " + mc.DeadTile.name + "; revive at " + r.transform.position); }
			EngineHost.StepSeconds(a == A.jump ? 0.5f : a == A.none ? 4 : 2);
			Console.WriteLine(a + ": " + mc.CurrentPostion + " " + r.transform.position + " z-turn " + r.transform.eulerAngles.z.ToString("0") + (mc.isGrounded ? "" : " airborne") + (mc.isGameOver ? " GAME OVER" : ""));
		}
		InPuts.Instance.ActionPool.Add(A.down);
		EngineHost.Step();
		Console.Write("down: sliding " + mc.isSliding + ", capsule " + r.GetComponent<CapsuleCollider>().height);
		// Waits out SlidingTime before two jumps are queued at once.
		EngineHost.StepSeconds(mc.SlidingTime);
		InPuts.Instance.ActionPool.AddRange(new[] { A.jump, A.jump });
		EngineHost.Step(6);
		Console.WriteLine("; jump, jump: " + mc.animationType + " at " + r.transform.position);
		// The magnet box is placed at the runner's position, so the two overlap at once.
		GameObject box = Point(null, "Magnet", r.transform.position, "Item", Vector3.one);
		box.collider.isTrigger = true;
		box.AddComponent<Items>().ItemType = enumItemType.SpacailItems;
		box.GetComponent<Items>().SpacailItem = enumSpacailItem.Magnet;
		box.AddComponent<Magnet>();
		EngineHost.Step(2);
		Console.WriteLine("magnet box: magnet until " + mc.MagnetStopTime.ToString("0.0") + " s (now " + Time.time.ToString("0.0") + ")");

		EngineHost.Reset();
		GeneratePlateform gp = new GameObject("Generator").AddComponent<GeneratePlateform>();
		gp.Blocks.Add(TrackPiece("Road", false));
		gp.TObject = TrackPiece("TBlock", true);
		gp.ContainerRoot = gp.gameObject.AddComponent<PlateformMover>().transform;
		// The player has a 1-unit collider tagged Player and a Rigidbody without gravity.
		Point(null, "Player", Vector3.zero, "Player", Vector3.one).AddComponent<Player>().gameObject.AddComponent<Rigidbody>().useGravity = false;
		EngineHost.Step(5);
		clsDirectionNode s = gp.Nodes[0];
		Console.WriteLine("T track: first run " + s.Childes.Count + " blocks, branches " + s.LNode.currentDirection + ", " + s.RNode.currentDirection);
		EngineHost.StepSeconds(3);
		// Follows the branch the mover turned to at the T trigger, and prints what was built from
		// it.
		s = PlateformMover.Instance.currentDirection == enumDirection.Left ? s.LNode : s.RNode;
		Console.WriteLine("T trigger: turned " + s.currentDirection + ", built " + s.LNode.currentDirection + " (" + s.LNode.Childes.Count + " blocks), " + s.RNode.currentDirection + " (" + s.RNode.Childes.Count + ")");

		EngineHost.Reset();
		SpawningBulding sb = new GameObject("Tile").AddComponent<SpawningBulding>();
		// The left row starts at (-6, 0, -15), with buildings spaced 8 and 5 apart, laid out on a
		// 30-long tile.
		sb.LStartingPoint = Point(sb.transform, "L", new Vector3(-6, 0, -15)).transform;
		sb.LeftBuldings.Add(new clsBuldings { obj = new GameObject("Tall"), Dis = 8 });
		sb.LeftBuldings.Add(new clsBuldings { obj = new GameObject("Small"), Dis = 5 });
		GameObject layout = new GameObject("Layout");
		sb.LoadBuildingEdtior(true, 30, layout.transform);
		Console.WriteLine("Buildings on a 30-long tile at z: " + string.Join(", ", layout.transform.Cast<Transform>().Select(t => t.name + " " + t.localPosition.z)));

		EngineHost.Reset();
		// The runner is disabled, so it moves only when the code below moves it.
		new GameObject("Runner").AddComponent<MyCharacterController2>().enabled = false;
		GameObject car = Point(null, "Car", new Vector3(0, 0, 10));
		car.AddComponent<AutoStartMovingForward>();
		EngineHost.StepSeconds(0.5f);
		// Puts the runner at z 8, two units behind the car at z 10.
		MyCharacterController2.Instacne.transform.position = new Vector3(0, 0, 8);
		EngineHost.StepSeconds(0.5f);
		Console.Write("Car: runner comes near, car moves to " + car.transform.position);
		AutoStartMovingForward.StopAllRunning();
		EngineHost.StepSeconds(0.5f);
		Console.WriteLine("; StopAllRunning: stays at " + car.transform.position);

		// Five coins spaced (0, 0, 2) apart under the set's own transform.
		CreateCoinSets cs = new GameObject("CoinSet").AddComponent<CreateCoinSets>();
		cs.SObject = new GameObject("Coin");
		cs.Distance = new Vector3(0, 0, 2);
		cs.NumberOfTimes = 5;
		cs.UpdateCoins();
		Console.WriteLine("Coin set: " + string.Join(" ", cs.transform.Cast<Transform>().Select(t => t.position)));

		Gradient g = new GameObject("Label").AddComponent<Gradient>();
		RectTransform bar = new GameObject("Bar").AddComponent<RectTransform>();
		bar.gameObject.AddComponent<UnityUIProgressbar>().CurrentValue = 40;
		Text3D t3 = new GameObject("Letters").AddComponent<Text3D>();
		t3.TextList.Add(new clsText3D { Latter = "A", Object = new GameObject("A_3D") });
		new GameObject("Walker").AddComponent<Pedestrians_Move>();
		new GameObject("Bus").AddComponent<Animation>().gameObject.AddComponent<Animations_Play>();
		EngineHost.StepSeconds(1);
		// Three vertices at heights 0, 4 and 8, so the gradient is read at the bottom, middle and
		// top.
		var verts = new[] { 0f, 4, 8 }.Select(y => new UIVertex { position = new Vector3(0, y, 0) }).ToList();
		g.ModifyVertices(verts);
		Console.WriteLine("Gradient reds bottom to top: " + string.Join(" ", verts.Select(v => v.color.r)) + "; progress bar 40%: background x " + bar.localPosition.x);
		Console.WriteLine("Letter A: " + Text3D.GetTextObject("A").name + "; walker after 1 s at " + GameObject.Find("Walker").transform.position + "; bus plays Bus_Orange: " + GameObject.Find("Bus").animation.IsPlaying("Bus_Orange"));
		// Runs the editor menu item by its path and prints the open scene and the play state.
		UnityEditor.EditorApplication.ExecuteMenuItem("Edit/Play on current");
		Console.WriteLine("Menu Edit/Play on current: opens " + UnityEditor.EditorApplication.currentScene + ", playing " + UnityEditor.EditorApplication.isPlaying);
	}
}
