// A run with coins, a ring, power-ups and a two-goal mission, then the game over screen.
using System;
using UnityEngine;
using UnityEngine.UI;
using Kind = enumSpacailItem;
using Task = enumMisstionTask;

public static class ItemsDemo
{
	/// <summary>
	/// Creates a named object at local position (0, 1, z); with a parent, that position is relative
	/// to the parent.
	/// </summary>
	static GameObject Go(string n, float z = 0, GameObject p = null)
	{
		GameObject g = new GameObject(n);
		if (p != null) g.transform.parent = p.transform;
		g.transform.localPosition = new Vector3(0, 1, z);
		return g;
	}

	/// <summary>
	/// Makes a box collider whose object is named after its tag: w wide on x, 2 high, 1 deep, and a
	/// trigger unless trigger is false.
	/// </summary>
	static GameObject Box(string tag, float z, float w = 10, bool trigger = true)
	{
		BoxCollider c = Go(tag, z).AddComponent<BoxCollider>();
		c.tag = tag;
		c.size = new Vector3(w, 2, 1);
		c.isTrigger = trigger;
		return c.gameObject;
	}

	/// <summary>
	/// A 1-wide trigger tagged "Item"; Kind.none makes it a plain coin, any other kind a special
	/// item of that kind.
	/// </summary>
	static GameObject Item(float z, Kind kind)
	{
		Items it = Box("Item", z, 1).AddComponent<Items>();
		it.ItemType = kind == Kind.none ? enumItemType.Coin : enumItemType.SpacailItems;
		it.SpacailItem = kind;
		return it.gameObject;
	}

	static clsItemsToCollect Goal(Task t, int n) { return new clsItemsToCollect { Items = t, numberOfItemsToCollect = n }; }

	public static void Run()
	{
		Go("Shop").AddComponent<ShopData>();
		Go("InPuts").AddComponent<InPuts>();
		// The CoinReceived label sits under Canvas, starts inactive and is added to
		// ReferenceObject's list.
		GameObject label = Go("CoinReceived", 0, Go("Canvas"));
		label.AddComponent<Text>();
		label.SetActive(false);
		Go("Refs").AddComponent<ReferenceObject>().referenceObjects.Add(label);
		// The street is a solid "Block" box with centre z 100 and length 220, so it covers local z
		// -10 to 210; FP at 210 marks its far end.
		BoxCollider street = Box("Block", 0, 10, false).GetComponent<BoxCollider>();
		street.center = new Vector3(0, -1, 100);
		street.size = new Vector3(10, 2, 220);
		Go("FP", 210, street.gameObject);
		// Moved only after its FP child was added, so the whole start-up block is parked far
		// behind the run.
		street.transform.position = new Vector3(0, 0, -1000);

		MyCharacterController2 r = Go("Runner", 2).AddComponent<MyCharacterController2>();
		r.tag = "Player";
		r.gameObject.AddComponent<CharacterController>();
		// The bullet is a thin solid box with no gravity, kept inactive until fired.
		GameObject b = r.Bullet = Box("Untagged", -9, 0.2f, false);
		b.AddComponent<Rigidbody>().useGravity = false;
		b.AddComponent<BulletMove>().Mask = -1;
		b.SetActive(false);

		StageSpawner sp = Go("Spawner").AddComponent<StageSpawner>();
		sp.Coantiner = Go("Track");
		sp.Char = r;
		sp.bLoist = Go("Blocks").AddComponent<BlocksList>();
		sp.bLoist.StartUpBlocks.Add(new clsBlockList { BlocksList = street.gameObject });
		sp.Depth = 0;
		sp._LevelDifficulty.Add(new LevelDefuclity { Speed = 15 });
		Go("MoveStage").AddComponent<MoveStage>();
		MissionEngine me = Go("Missions").AddComponent<MissionEngine>();
		me.stageSpawner = sp;
		me.Character = r;
		me.lightMapChanger = Go("LightMaps").AddComponent<LightMapChanger>();
		// The first mission asks for 3 coins and 2 jumps; an empty second mission follows it.
		me.Missions.Add(new clsMisstion { ItemsToCollect = { Goal(Task.CollectCoin, 3), Goal(Task.Jump, 2) } });
		me.Missions.Add(new clsMisstion());

		Go("Facebook").AddComponent<FacebookFunctions>();
		Go("Parse").AddComponent<myParseFunction>();
		Go("GamePlay").AddComponent<MyGamePlayService>();
		Go("Music").AddComponent<PlayBackgroundSounds>();
		GameObject e = Go("GameOver");
		e.SetActive(false);
		CanvasGameOver s = e.AddComponent<CanvasGameOver>();
		s.Score = Go("Score", 0, e).AddComponent<Text>();
		s.Coin = Go("Coin", 0, e).AddComponent<Text>();
		s.HigherScore = Go("Best", 0, e);
		s.MisstionRoot = Go("Mission", 0, e);
		s.FacebookRoot = Go("Facebook", 0, e);
		s.BonusX = Go("X", 0, e);
		s.BonusTotal = Go("Total", 0, e);
		s.Character = r;

		// Coins at z 8, 10 and 12 and a 20-coin ring at 16 all lie before the first check at z 18.
		foreach (float z in new float[] { 8, 10, 12 }) Item(z, Kind.none);
		Box("Ring", 16, 4).AddComponent<Ring>().coins = 20;
		Item(22, Kind.Magnet).AddComponent<Magnet>().MegnetStayLength = 2;
		// This coin is shifted 4.5 to the right of the track; it reads as null later only if the
		// magnet picked it up and destroyed it.
		GameObject far = Item(32, Kind.none);
		far.transform.position += Vector3.right * 4.5f;
		Item(40, Kind.Shield).AddComponent<PowerMode>().powerStayLeangth = 1;
		GameObject zone = Box("DeathZone", 46);
		Item(58, Kind.Weapon).AddComponent<WeaponCollider>().WeaponStayTime = 1;
		GameObject rock = Box("Obstical", 85, 10, false);
		// A second death zone at 140 carries DontDestroyeByBullet.
		Box("DeathZone", 140).AddComponent<DontDestroyeByBullet>();

		Action<string> say = Console.WriteLine;
		// Steps up to 500 frames until the runner passes z or the game ends, and returns true only
		// while the runner is still alive. In the two checks below, && skips the null test when
		// past returns false.
		Func<float, bool> past = z => { for (int i = 0; i < 500 && r.transform.position.z < z && !r.isGameOver; i++) EngineHost.Step(); return !r.isGameOver; };
		past(18);
		say("3 coins and a ring: coins " + DataCenter.totalCoinsGain + ", diamonds " + ShopData.NumberOfCoins);
		past(36);
		say("Magnet pulled in a coin beside the track: " + (far == null));
		say("Shield survived a death zone: " + (past(50) && zone == null));
		say("Bullet destroyed an obstacle: " + (past(90) && rock == null));
		// Each queued jump gets 60 frames to play out before the next is queued.
		for (int i = 0; i < 2; i++) { InPuts.Instance.AddAction(enumInputAction.jump); EngineHost.Step(60); }
		say("Two jumps; mission done: " + me.isMisstionComplate + ", next saved: " + P31Prefs.getInt("GetCurrentMissionIndex"));
		past(200);
		// The game-over screen is switched on only after the run reaches 200, and one step lets it
		// fill its labels.
		e.SetActive(true);
		EngineHost.Step();
		say("Game over: banked " + s.Coin.text + " coins, diamonds " + ShopData.NumberOfCoins + ", best " + P31Prefs.getInt("HigherScore") + " m, mission panel " + s.MisstionRoot.activeSelf);
	}
}
