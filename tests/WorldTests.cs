/*
 * Builds the game's world scripts as their scenes would, steps them frame by frame through
 * EngineHost, and checks positions, states and that EngineHost.Errors stays empty. Most tests
 * build the tube scene with Tube, queue moves into InPuts.Instance.ActionPool and step until the
 * runner has acted on them. The T-junction tests join track pieces at their BP and FP end points
 * and let the moving track carry the T trigger to a player, which grows the side it turns into.
 * The rest cover block pooling in StageSpawner, the turn tables the track, mover and spawner
 * share, MyRandomSystem's bands and sequences, and smaller helpers. The constructor resets the
 * engine, so each test begins with an empty scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The tube runner, the T-junction track and the world scripts, each built as its scene would be and stepped.
public class WorldTests
{
	public WorldTests() { EngineHost.Reset(); }

	// The tube: a floor under the bottom lanes and the left face's wall. With deathLeft the floor under the
	// bottom-left lane is a death tile. The runner stands on the floor at the bottom lane, pivot at its feet.
	static MyCharacterController Tube(bool deathLeft = false)
	{
		// The input queue, GUI bars and shop are created before the runner. The tests steer the
		// runner through InPuts.Instance and read its power-up bars through GUIUpdate.Instance.
		new GameObject("Inputs").AddComponent<InPuts>();
		GUIUpdate gui = new GameObject("GUI").AddComponent<GUIUpdate>();
		gui.PowerProgressBar = new GameObject("PowerBar");
		gui.MagnetProgressBar = new GameObject("MagnetBar");
		gui.ScoreMultiplayerProgressBar = new GameObject("ScoreBar");
		new GameObject("Shop").AddComponent<ShopData>();
		// The tube holds still here: MoveStage only carries the stop flag and speeds the runner reads.
		new GameObject("Stage").AddComponent<MoveStage>().enabled = false;
		// The floor's top is at y -3, where the runner's feet stand. With deathLeft the floor
		// spans x -1 to 4 and the hole x -4 to -1, so the bottom-left lane at x -2 lies over the
		// hole.
		if (deathLeft)
		{
			Scenes.Box("Floor", "Block", null, new Vector3(1.5f, -3.5f, 0), new Vector3(5, 1, 40), false);
			Scenes.Box("Hole", "DeathZone", null, new Vector3(-2.5f, -3.5f, 0), new Vector3(3, 1, 40), false);
		}
		else
			Scenes.Box("Floor", "Block", null, new Vector3(0, -3.5f, 0), new Vector3(8, 1, 40), false);
		// The wall spans x -4 to -3 and y -3 to 4, so on the left face the runner stands at x -3.
		Scenes.Box("LeftWall", "Block", null, new Vector3(-3.5f, 0.5f, 0), new Vector3(1, 7, 40), false);

		GameObject r = new GameObject("Runner");
		r.transform.position = new Vector3(0, -3, 0);
		CapsuleCollider cap = r.AddComponent<CapsuleCollider>();
		// A height of 2 with the centre 1 up puts the capsule's bottom at the pivot, so y -3 means
		// standing on the floor.
		cap.height = 2; cap.radius = 0.5f; cap.center = new Vector3(0, 1, 0);
		r.AddComponent<Rigidbody>();
		r.AddComponent<Animation>();
		MyCharacterController mc = r.AddComponent<MyCharacterController>();
		mc.animatior = r.AddComponent<Animator>();
		mc.guiRoot = new GameObject("GameOverGUI");
		// Hidden until game over, when the runner shows it.
		mc.guiRoot.SetActive(false);
		mc.Animations.Add(new AnimationClass { AnimationType = enumAnimationType.Run, AnimationName = "Run" });
		// Ten frames let the body settle on the floor before the test begins.
		EngineHost.Step(10);
		return mc;
	}

	[Fact]
	public void TubeRunnerMovesALaneLeftThenRotatesOntoTheLeftFace()
	{
		MyCharacterController mc = Tube();
		GameObject cam = new GameObject("Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		CameraOffSet co = cam.AddComponent<CameraOffSet>();
		// The camera follows the runner with this offset. The checks below show it has caught up
		// with the new lane after one second.
		co.OffSet = new Vector3(2, 0, 0); co.Speed = 10; co._CharacterController = mc;
		Assert.True(mc.isGrounded);

		// One left moves the runner one lane, 2 units, from x 0 to x -2, still on the floor.
		InPuts.Instance.ActionPool.Add(enumInputAction.left);
		EngineHost.StepSeconds(1);
		Assert.Equal(enumPos.BottomLeft, mc.CurrentPostion);
		Assert.Equal(-2, mc.transform.position.x, 1);
		Assert.Equal(-3, mc.transform.position.y, 1);
		Assert.Equal(-2, cam.transform.position.x, 1);
		Assert.Equal(0.18f, cam.transform.position.y, 1);

		// A second left goes past the bottom lanes, so the runner turns onto the left face. It
		// rotates to 270 degrees about z, gravity turns toward -x, and it stands against the wall
		// at x -3, in the lane at y -2.
		InPuts.Instance.ActionPool.Add(enumInputAction.left);
		EngineHost.StepSeconds(2);
		Assert.Equal(enumPos.LeftRigt, mc.CurrentPostion);
		Assert.Equal(270, mc.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(new Vector3(-mc.Gravity, 0, 0), Physics.gravity);
		Assert.Equal(-3, mc.transform.position.x, 1);
		Assert.Equal(-2, mc.transform.position.y, 1);
		Assert.Empty(InPuts.Instance.ActionPool);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TubeRunnerJumpsOnAQueuedJumpAndLandsOnTheBlock()
	{
		MyCharacterController mc = Tube();
		// Five frames after the queued jump the runner is airborne above y -2. Four seconds later
		// it is back on the floor and running.
		InPuts.Instance.ActionPool.Add(enumInputAction.jump);
		EngineHost.Step(5);
		Assert.False(mc.isGrounded);
		Assert.Equal(enumAnimationType.Jump, mc.animationType);
		Assert.True(mc.transform.position.y > -2);

		EngineHost.StepSeconds(4);
		Assert.True(mc.isGrounded);
		Assert.Equal(enumAnimationType.Run, mc.animationType);
		Assert.Equal(-3, mc.transform.position.y, 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TubeRunnerDiesOnADeathZoneAndRevivesAtItsDeathPoint()
	{
		MyCharacterController mc = Tube(deathLeft: true);
		// Moving left over the hole ends the run: the stage stops and the game-over GUI opens. The
		// hole's collider becomes a trigger, so the body falls through it.
		InPuts.Instance.ActionPool.Add(enumInputAction.left);
		EngineHost.StepSeconds(1);
		Assert.True(mc.isGameOver);
		Assert.True(MoveStage.Instance.isStopMove);
		Assert.True(mc.guiRoot.activeSelf);
		Assert.Equal("Hole", mc.DeadTile.name);
		Assert.True(mc.DeadTile.collider.isTrigger);
		mc.transform.position += new Vector3(0, 0, 3);   // wherever the body went

		// revive puts the body back at DeadPoint wherever it went and makes the tile solid again.
		// The runner then goes on into the lane standing at y -3, in power mode until that ends
		// within five seconds.
		mc.revive();
		Assert.Equal(mc.DeadPoint, mc.transform.position);
		EngineHost.StepSeconds(1);
		Assert.False(mc.isGameOver);
		Assert.False(MoveStage.Instance.isStopMove);
		Assert.False(mc.DeadTile.collider.isTrigger);
		Assert.Equal(enumCharacterState.PowerMode, mc.ChaState);
		Assert.Equal(-2, mc.transform.position.x, 1);   // goes on into the lane, standing on the tile
		Assert.Equal(-3, mc.transform.position.y, 1);
		EngineHost.StepSeconds(5);
		Assert.Equal(enumCharacterState.none, mc.ChaState);
		Assert.False(mc.isGameOver);
		Assert.Empty(EngineHost.Errors);
	}

	static T Item<T>(string name, enumSpacailItem kind, MyCharacterController at) where T : Component
	{
		// The item sits one unit above the pivot, inside the runner's capsule, as a trigger, so
		// the runner picks it up within the next frames. enumSpacailItem.none makes a plain coin.
		// The added component is returned so the caller can set its timing.
		GameObject g = Scenes.Box(name, "Item", null, at.transform.position + Vector3.up, Vector3.one, true);
		Items it = g.AddComponent<Items>();
		it.ItemType = kind == enumSpacailItem.none ? enumItemType.Coin : enumItemType.SpacailItems;
		it.SpacailItem = kind;
		return g.AddComponent<T>();
	}

	[Fact]
	public void TubeRunnerMovesTwoLanesRightOntoTheRightFace()
	{
		MyCharacterController mc = Tube();
		// A right wall mirrors the left one, so two rights rotate the runner to 90 degrees and put
		// it at x 3 on the right face.
		Scenes.Box("RightWall", "Block", null, new Vector3(3.5f, 0.5f, 0), new Vector3(1, 7, 40), false);
		InPuts.Instance.ActionPool.AddRange(new[] { enumInputAction.rihgt, enumInputAction.rihgt });
		EngineHost.StepSeconds(3);
		Assert.Equal(enumPos.RightLeft, mc.CurrentPostion);
		Assert.Equal(90, mc.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(3, mc.transform.position.x, 1);
		Assert.Equal(-2, mc.transform.position.y, 1);   // the lane, as on the left face
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TubeRunnerDoubleJumpsOnceAndKeepsAThirdJumpUntilItLands()
	{
		MyCharacterController mc = Tube();
		InPuts.Instance.ActionPool.Add(enumInputAction.jump);
		EngineHost.Step(5);
		InPuts.Instance.ActionPool.AddRange(new[] { enumInputAction.left, enumInputAction.rihgt });   // lane moves in the air
		EngineHost.Step(2);
		// In the air, a jump becomes the double jump and sets the vertical speed to jumpPower2.
		InPuts.Instance.ActionPool.Add(enumInputAction.jump);
		EngineHost.Step();
		Assert.True(mc.isDoubleJumpStarted);
		Assert.Equal(mc.jumpPower2, mc.rigidbody.velocity.y, 0);
		// Another jump while still airborne is not taken. It stays in the queue until landing.
		InPuts.Instance.ActionPool.Add(enumInputAction.jump);
		EngineHost.Step(3);
		Assert.Single(InPuts.Instance.ActionPool);
		Scenes.StepUntil(() => InPuts.Instance.ActionPool.Count == 0);
		Assert.Equal(enumAnimationType.Jump, mc.animationType);   // taken on landing as a ground jump
	}

	[Fact]
	public void TubeRunnerSlidesLowForItsSlidingTime()
	{
		MyCharacterController mc = Tube();
		CapsuleCollider cap = mc.GetComponent<CapsuleCollider>();
		// Sliding shrinks the capsule to 0.6 high and restores the height of 2 once SlidingTime
		// has passed.
		InPuts.Instance.ActionPool.Add(enumInputAction.down);
		EngineHost.Step();
		Assert.True(mc.isSliding);
		Assert.Equal(0.6f, cap.height);
		EngineHost.StepSeconds(mc.SlidingTime + 0.1f);
		Assert.False(mc.isSliding);
		Assert.Equal(2, cap.height);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TubeRunnerTimedPowerUpsLastTheirTimeAndMultiplyCoins()
	{
		MyCharacterController mc = Tube();
		// Power mode, magnet and coin multiplier are picked up first, each lasting 2 seconds. With
		// ScoreMultiplayer 2, the coin collected after them adds 3 to the total.
		ShopData.ScoreMultiplayer = 2;
		Item<PowerMode>("Power", enumSpacailItem.PowerMode, mc).powerStayLeangth = 2;
		Item<Magnet>("Magnet", enumSpacailItem.Magnet, mc).MegnetStayLength = 2;
		Item<CoinMultiplayer>("Mult", enumSpacailItem.CoinMultiplayerStay, mc).StayTime = 2;
		EngineHost.Step(2);
		int coins = DataCenter.totalCoinsGain;
		Item<Transform>("Coin", enumSpacailItem.none, mc);
		EngineHost.Step(2);
		Assert.Equal(coins + 3, DataCenter.totalCoinsGain);
		Assert.Equal(enumCharacterState.PowerMode, mc.ChaState);
		Assert.True(mc.isMeganet);
		// After the two seconds every timed power-up has ended, the multiplier is back to 1 and
		// the magnet bar is hidden.
		EngineHost.StepSeconds(2);
		Assert.Equal(enumCharacterState.none, mc.ChaState);
		Assert.False(mc.isMeganet || mc.isCoinMultiplayer);
		Assert.Equal(1, mc.CoinMultiplayBy);
		Assert.False(GUIUpdate.Instance.MagnetProgressBar.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	// The tube runner's flying respawns blocks through StageSpawner, which reads its city runner's flags.
	static StageSpawner Spawner()
	{
		// The city runner is disabled, so only its flags are read. With one block prefab and one
		// difficulty level, every respawned block is a TubeBlock copy.
		StageSpawner ss = new GameObject("Spawner").AddComponent<StageSpawner>();
		(ss.Char = new GameObject("CityRunner").AddComponent<MyCharacterController2>()).enabled = false;
		ss.bLoist = new GameObject("List").AddComponent<BlocksList>();
		ss.bLoist.Blocks.Add(new clsBlockList { BlocksList = new GameObject("TubeBlock") });
		ss.Coantiner = new GameObject("Track");
		ss.Depth = 10;
		ss._LevelDifficulty.Add(new LevelDefuclity());
		new GameObject("Refs").AddComponent<ReferenceObject>();
		return ss;
	}

	[Fact]
	public void TubeRunnerFliesOverRespawnedBlocksThenFallsBack()
	{
		MyCharacterController mc = Tube();
		StageSpawner ss = Spawner();
		EngineHost.Step();
		// Three old blocks are in place before the pickup. Flying keeps the first and replaces the
		// other two with TubeBlock copies.
		for (int i = 0; i < 3; i++)
			ss.Blocks.Add(new GameObject("Old"));
		Fly fly = Item<Fly>("Fly", enumSpacailItem.FlyMode, mc);
		fly.FlyHeight = 4; fly.FlyingDuration = 1;
		EngineHost.Step(2);
		// The item is removed once taken, so the runner does not pick it up again on its way back
		// down.
		Object.Destroy(fly.gameObject);
		Assert.True(mc.isFlying);
		// A fly height of 4 lifts the runner from y -3 to 1, and a queued jump does not change
		// that.
		Assert.Equal(1, mc.transform.position.y, 1);
		Assert.Equal(new[] { "Old", "TubeBlock", "TubeBlock" }, ss.Blocks.Select(b => b.name));
		InPuts.Instance.ActionPool.Add(enumInputAction.jump);   // no jumping while flying
		EngineHost.StepSeconds(0.5f);
		Assert.Equal(1, mc.transform.position.y, 1);
		// Three seconds after the pickup the flight is over and the runner is back on the floor.
		EngineHost.StepSeconds(2.5f);
		Assert.False(mc.isFlying);
		Assert.Equal(-3, mc.transform.position.y, 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HeadStartButtonKeepsTheTubeRunnerAliveUntilItsMeters()
	{
		MyCharacterController mc = Tube();
		Spawner();
		GUIClick button = Scenes.Button(enumClickType.HeadStart);
		// Two head starts bought in the shop let the button start one, and clicking it hides the
		// button.
		ShopData.HeadStart = 2;
		DataCenter.totlMetersRun = 0;   // a new run; the tube scene has nothing that zeroes it
		EngineHost.Step();
		button.SendMessage("OnClick");
		Assert.False(button.gameObject.activeSelf);
		// The pit is a death zone around the runner, but it does not end the run while the head
		// start lasts.
		Scenes.Box("Pit", "DeathZone", null, mc.transform.position + Vector3.up, new Vector3(3, 3, 3), true);
		EngineHost.StepSeconds(1);
		Assert.False(mc.isGameOver);
		// At 501 meters the head start has ended, and the pit still around the runner ends the
		// run.
		DataCenter.totlMetersRun = 501;
		EngineHost.Step(2);
		Assert.False(mc.isHeadStart);
		Assert.True(mc.isGameOver);   // the pit's grace time has long run out
		Assert.Empty(EngineHost.Errors);
	}

	// Block prefabs of the T-junction track: BP/FP ends 10 apart; the T adds LP/RP and its TTrigger.
	static GameObject TrackPiece(string name, bool isT)
	{
		GameObject g = new GameObject(name);
		// Placed far below the track so the prefab itself stays out of the run.
		g.transform.position = new Vector3(0, -100, 0);
		Scenes.Child("BP", g, new Vector3(0, 0, -5));
		Scenes.Child("FP", g, new Vector3(0, 0, 5));
		if (isT)
		{
			Scenes.Child("LP", g, new Vector3(-5, 0, 0));
			Scenes.Child("RP", g, new Vector3(5, 0, 0));
			Scenes.Box("T", "TTrigger", g, Vector3.zero, Vector3.one, true).AddComponent<NodeReference>();
		}
		return g;
	}

	[Fact]
	public void TJunctionTrackBuildsItsFirstRunAndBothBranchesOfTheChosenSide()
	{
		GameObject track = new GameObject("Track");
		track.AddComponent<PlateformMover>().Speed = 20;
		GeneratePlateform gp = new GameObject("Generator").AddComponent<GeneratePlateform>();
		gp.Blocks.Add(TrackPiece("Road", false));
		gp.TObject = TrackPiece("TBlock", true);
		gp.ContainerRoot = track.transform;
		GameObject p = Scenes.Box("Player", "Player", null, Vector3.zero, Vector3.one, false);
		// The player holds still at the origin without gravity, and the moving track brings the
		// pieces to it.
		p.AddComponent<Rigidbody>().useGravity = false;
		p.AddComponent<Player>();
		EngineHost.Step(5);

		// The start node holds a straight run of road pieces ending in the T block, whose
		// NodeReference points back at the node. Consecutive pieces meet FP to BP.
		clsDirectionNode start = gp.Nodes[0];
		Assert.InRange(start.Childes.Count, 2, 3);
		GameObject tBlock = start.Childes.Last();
		Assert.Same(start, tBlock.GetComponentInChildren<NodeReference>().ReferenceNode);
		for (int i = 1; i < start.Childes.Count; i++)
			Assert.Equal(0, Vector3.Distance(start.Childes[i - 1].transform.Find("FP").position, start.Childes[i].transform.Find("BP").position), 2);
		// Each side of the T gets a node, 3 in all, but a side's own branches are built only once
		// it is taken.
		Assert.Equal(enumDirection.Left, start.LNode.currentDirection);
		Assert.Equal(enumDirection.Right, start.RNode.currentDirection);
		Assert.Equal(3, gp.Nodes.Count);
		Assert.Null(start.LNode.LNode);

		// Two seconds at speed 20 carry the T trigger to the player, which turns the mover left or
		// right. The chosen side then gets its own two branches, facing the directions
		// GetCurrentDirection gives, for 5 nodes in all.
		EngineHost.StepSeconds(2);
		enumDirection turned = PlateformMover.Instance.currentDirection;
		Assert.NotEqual(enumDirection.Forward, turned);
		clsDirectionNode chosen = turned == enumDirection.Left ? start.LNode : start.RNode;
		Assert.Equal(turned, chosen.currentDirection);
		Assert.InRange(chosen.LNode.Childes.Count, 2, 3);
		Assert.InRange(chosen.RNode.Childes.Count, 2, 3);
		Assert.Equal(gp.GetCurrentDirection(turned, true), chosen.LNode.currentDirection);
		Assert.Equal(gp.GetCurrentDirection(turned, false), chosen.RNode.currentDirection);
		Assert.Equal(5, gp.Nodes.Count);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TJunctionBranchBlocksJoinEndToStartWhileTheWorldMoves()
	{
		GameObject track = new GameObject("Track");
		track.AddComponent<PlateformMover>().Speed = 12;
		GeneratePlateform gp = new GameObject("Generator").AddComponent<GeneratePlateform>();
		gp.Blocks.Add(TrackPiece("Road", false));
		gp.TObject = TrackPiece("TBlock", true);
		gp.ContainerRoot = track.transform;
		// Without a player no turn is taken. The branches built at the start must still join end
		// to start while the track moves at speed 12.
		EngineHost.Step(5);
		foreach (clsDirectionNode n in new[] { gp.Nodes[0].LNode, gp.Nodes[0].RNode })
			for (int i = 1; i < n.Childes.Count; i++)
				Assert.Equal(0, Vector3.Distance(n.Childes[i - 1].transform.Find("FP").position, n.Childes[i].transform.Find("BP").position), 2);
	}

	[Fact]
	public void BuildingsFillATile()
	{
		GameObject tall = new GameObject("Tall"), small = new GameObject("Small");
		GameObject tile = new GameObject("Tile");
		SpawningBulding sb = tile.AddComponent<SpawningBulding>();
		// Both starting points are 15 behind the tile's centre, 6 to each side.
		sb.LStartingPoint = Scenes.Child("L", tile, new Vector3(-6, 0, -15)).transform;
		sb.RStartingPoint = Scenes.Child("R", tile, new Vector3(6, 0, -15)).transform;
		sb.LeftBuldings.Add(new clsBuldings { obj = tall, Dis = 8 });
		sb.LeftBuldings.Add(new clsBuldings { obj = small, Dis = 5 });
		// The editor lays out one side; the layout becomes the tile's building prefab.
		GameObject layout = new GameObject("Layout");
		// Lays out the left side of a 30-long tile as children of layout.
		sb.LoadBuildingEdtior(true, 30, layout.transform);
		List<Transform> placed = layout.transform.Cast<Transform>().OrderBy(t => t.localPosition.z).ToList();
		float z = -15;
		// Each building starts where the one before it ended. A Tall at z -15 puts the next
		// building at -7; a Small at -15 puts it at -10.
		foreach (Transform b in placed)
		{
			Assert.Equal(z, b.localPosition.z, 3);
			Assert.Equal(-6, b.localPosition.x, 3);
			z += b.name.StartsWith("Tall") ? 8 : 5;
		}
		// Filled until nothing fits the rest of the 30-long tile, or what fits was already placed 3 times.
		float rest = 30 - (z + 15);
		Assert.InRange(rest, 0, 30);
		foreach (clsBuldings b in sb.LeftBuldings)
			Assert.True(b.Dis > rest || placed.Count(t => t.name.StartsWith(b.obj.name)) == 3);
		// Detached and moved away, the layout serves as the prefab the street copies.
		layout.transform.parent = null;
		layout.transform.position = new Vector3(0, -100, 0);
		Object.Destroy(tile);   // the editor's tile; play starts below
		GameObject street = new GameObject("Street");
		street.transform.position = new Vector3(0, 0, 60);
		street.AddComponent<SpawningBulding>().Buildings.Add(layout);
		// After 0.3 seconds the street has made one copy at its own position, holding every
		// building the editor placed.
		EngineHost.StepSeconds(0.3f);
		Transform copy = street.transform.GetChild(0);
		Assert.Equal(new Vector3(0, 0, 60), copy.position);
		Assert.Equal(placed.Count, copy.childCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void UpdateCoinsLaysCoinsAtEvenSpacing()
	{
		GameObject set = new GameObject("CoinSet");
		set.transform.position = new Vector3(1, 0, 5);
		CreateCoinSets cs = set.AddComponent<CreateCoinSets>();
		cs.SObject = new GameObject("Coin");
		// Coin i goes at the set's position plus i times Distance, so coin 2 lands at (1, 1, 9).
		// The old child is removed first, which leaves exactly 4.
		cs.Distance = new Vector3(0, 0.5f, 2);
		cs.NumberOfTimes = 4;
		Scenes.Child("OldCoin", set, Vector3.zero);
		cs.UpdateCoins();
		EngineHost.Step();
		Assert.Equal(4, set.transform.childCount);
		for (int i = 0; i < 4; i++)
			Assert.Equal(new Vector3(1, 0.5f * i, 5 + 2 * i), set.transform.GetChild(i).position);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SetMaterialTakesTheSharedMaterialByName()
	{
		// The palette's material is registered under "Road". SetMaterial looks it up by refName
		// and gives it to a mesh renderer and to a projector alike.
		Material road = new GameObject("Palette").AddComponent<MeshRenderer>().material;
		GlobaleReferenceScript refs = new GameObject("Refs").AddComponent<GlobaleReferenceScript>();
		refs.GlobaleReference.Add(new clsGlobaleReference { RefName = "Road", obc = road });
		GameObject quad = new GameObject("Quad");
		quad.AddComponent<MeshRenderer>();
		quad.AddComponent<SetMaterial>().refName = "Road";
		GameObject shadow = new GameObject("Shadow");
		shadow.AddComponent<Projector>();
		shadow.AddComponent<SetMaterial>().refName = "Road";
		EngineHost.Step();
		Assert.Same(road, quad.renderer.material);
		Assert.Same(road, shadow.GetComponent<Projector>().material);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TurnTablesOfTrackMoverAndSpawnerAgree()
	{
		GeneratePlateform gp = new GameObject("G").AddComponent<GeneratePlateform>();
		StageSpawner ss = new GameObject("S").AddComponent<StageSpawner>();
		PlateformMover pm = new GameObject("M").AddComponent<PlateformMover>();
		// Disabled so it only answers lookups from currentDirection and does not move.
		pm.enabled = false;
		foreach (enumDirection d in new[] { enumDirection.Forward, enumDirection.Left, enumDirection.Backward, enumDirection.Right })
		{
			pm.currentDirection = d;
			foreach (bool left in new[] { true, false })
			{
				// All three tables give the same turn for each heading and side. A turn followed
				// by the opposite turn restores the heading, and four lefts come full circle.
				Assert.Equal(gp.GetCurrentDirection(d, left), ss.GetCurrentDirection(d, left));
				Assert.Equal(gp.GetCurrentDirection(d, left), pm.GetCurrentDirection(left));
				Assert.Equal(d, gp.GetCurrentDirection(gp.GetCurrentDirection(d, left), !left));
			}
			Assert.Equal(d, gp.GetCurrentDirection(gp.GetCurrentDirection(gp.GetCurrentDirection(gp.GetCurrentDirection(d, true), true), true), true));
			Assert.Equal(0, Quaternion.Angle(gp.GetRotation(d), ss.GetRotation(d)), 3);
			// A left turn faces 90° to the left of the heading.
			Vector3 fwd = gp.GetRotation(d) * Vector3.forward;
			Vector3 leftFwd = gp.GetRotation(gp.GetCurrentDirection(d, true)) * Vector3.forward;
			Assert.Equal(-1, Vector3.Cross(fwd, leftFwd).y, 3);
		}
	}

	[Fact]
	public void PlateformMoverScrollsTheWorldAgainstTheHeading()
	{
		GeneratePlateform gp = new GameObject("G").AddComponent<GeneratePlateform>();
		// Disabled so that no track is built while the mover steps.
		gp.enabled = false;
		PlateformMover pm = new GameObject("M").AddComponent<PlateformMover>();
		foreach (enumDirection d in new[] { enumDirection.Forward, enumDirection.Left, enumDirection.Backward, enumDirection.Right })
		{
			pm.currentDirection = d;
			Vector3 before = pm.transform.position;
			EngineHost.Step();
			// Dividing one frame's move by Speed times deltaTime leaves a unit vector, which must
			// point opposite the heading.
			Vector3 moved = (pm.transform.position - before) / (pm.Speed * Time.deltaTime);
			Assert.Equal(0, Vector3.Distance(-(gp.GetRotation(d) * Vector3.forward), moved), 3);
		}
	}

	[Fact]
	public void FrequencyBandsHonourCapsAndCooldowns()
	{
		// 5, 15, 30 and 60 each open the next band, so 4 is still very rare and 80 is very often.
		Assert.Equal(enumSpawnFrequent.veryRare, MyRandomSystem.getFrequentRow(4));
		Assert.Equal(enumSpawnFrequent.Rare, MyRandomSystem.getFrequentRow(10));
		Assert.Equal(enumSpawnFrequent.Normal, MyRandomSystem.getFrequentRow(20));
		Assert.Equal(enumSpawnFrequent.Often, MyRandomSystem.getFrequentRow(45));
		Assert.Equal(enumSpawnFrequent.VeryOften, MyRandomSystem.getFrequentRow(80));
		Assert.Equal(new[] { enumSpawnFrequent.Rare, enumSpawnFrequent.Normal, enumSpawnFrequent.Often, enumSpawnFrequent.VeryOften }, new[] { 5, 15, 30, 60 }.Select(MyRandomSystem.getFrequentRow));

		// RandomRest clears the static counters left by other tests.
		MyRandomSystem.RandomRest();
		MyRandomSystem rs = new GameObject("Random").AddComponent<MyRandomSystem>();
		// On level 2, very often may be picked at most once and normal only once per 5 seconds.
		// Other picks fall to other bands, often among them.
		rs.RandomSettings.Add(new clsRandomSettings { requency = enumSpawnFrequent.VeryOften, LevelNo = 2, MaxCanSpawn = 1 });
		rs.RandomSettings.Add(new clsRandomSettings { requency = enumSpawnFrequent.Normal, LevelNo = 2, nextDelay = 5 });
		EngineHost.Step();
		List<enumSpawnFrequent> picks = Enumerable.Range(0, 60).Select(i => MyRandomSystem.getFrequent(2)).ToList();
		Assert.Equal(1, picks.Count(f => f == enumSpawnFrequent.VeryOften));
		Assert.Equal(1, picks.Count(f => f == enumSpawnFrequent.Normal));
		Assert.Contains(enumSpawnFrequent.Often, picks);

		// After 5.1 seconds the cap still holds but the delay has passed, so normal comes once
		// more.
		EngineHost.StepSeconds(5.1f);
		picks = Enumerable.Range(0, 60).Select(i => MyRandomSystem.getFrequent(2)).ToList();
		Assert.Equal(0, picks.Count(f => f == enumSpawnFrequent.VeryOften));
		Assert.Equal(1, picks.Count(f => f == enumSpawnFrequent.Normal));
	}

	[Fact]
	public void RandomSequencesAndRepeatLimits()
	{
		MyRandomSystem.RandomRest();
		// SequenceNext steps from min up to max - 1 for each key and wraps: 0, 1, 2, then back to
		// 0.
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Enumerable.Range(0, 5).Select(i => MyRandomSystem.SequenceNext(0, 3, "seq")).ToArray());
		Assert.Equal(new[] { 2, 3, 4, 2 }, Enumerable.Range(0, 4).Select(i => MyRandomSystem.SequenceNext(2, 5, "seq2")).ToArray());

		// With or without a key, GetRandomNumber never returns the same value twice in a row.
		int[] named = Enumerable.Range(0, 40).Select(i => MyRandomSystem.GetRandomNumber(0, 3, "named")).ToArray();
		int[] plain = Enumerable.Range(0, 40).Select(i => MyRandomSystem.GetRandomNumber(0, 3)).ToArray();
		for (int i = 1; i < 40; i++)
		{
			Assert.NotEqual(named[i - 1], named[i]);
			Assert.NotEqual(plain[i - 1], plain[i]);
		}

		// A value comes at most ContinuesNoTime+1 times in a row, and each new value may repeat again
		// (RequiredNo 5 is out of range and never forced).
		string limited = string.Concat(Enumerable.Range(0, 40).Select(i => MyRandomSystem.GetRandomNumber(0, 2, 2, "limited")));
		string required = string.Concat(Enumerable.Range(0, 40).Select(i => MyRandomSystem.GetRandomNumber(0, 2, 1, "required", 5, 99)));
		Assert.Matches("^[01]*$", limited);
		Assert.DoesNotMatch("0000|1111", limited);
		Assert.Matches("(00|11).*(00|11).*(00|11)", limited.Substring(5));
		Assert.DoesNotMatch("000|111", required);
		Assert.Matches("(00|11).*(00|11).*(00|11)", required.Substring(5));
		// RequiredNo 1 comes at least once in every withIn+1 picks.
		string forced = string.Concat(Enumerable.Range(0, 200).Select(i => MyRandomSystem.GetRandomNumber(0, 3, 99, "forced", 1, 2)));
		Assert.DoesNotMatch("[02]{3}", forced);
		// Deleting the key removes its stored entry from HoldRendomSettings.
		MyRandomSystem.DeleteRandomEntryINT("limited");
		Assert.DoesNotContain(MyRandomSystem.HoldRendomSettings, s => s.varibale == "limited");
	}

	[Fact]
	public void RecycledBlockBringsBackItsCollectedCoins()
	{
		StageSpawner ss = new GameObject("Spawner").AddComponent<StageSpawner>();
		ss.PoolContainer = new GameObject("Pool");
		(ss.Char = new GameObject("Runner").AddComponent<MyCharacterController2>()).enabled = false;
		EngineHost.Step();
		GameObject block = new GameObject("Block");
		// TurnReset lists the objects to bring back when its block is recycled.
		TurnReset tr = Scenes.Child("Coins", block, Vector3.zero).AddComponent<TurnReset>();
		GameObject coin = Scenes.Box("Coin", "Item", tr.gameObject, Vector3.up, Vector3.one, false);
		tr.ResetObjects.Add(coin);
		ss.Blocks.Add(block);
		// The coin as it is after being collected: hidden, with its collider off.
		coin.collider.enabled = false;
		coin.SetActive(false);
		// Removing the first block parks it in the pool, inactive, and its TurnReset brings the
		// coin back.
		ss.StartCoroutine(ss.RemoveFirstBlock());
		EngineHost.Step();
		Assert.True(coin.activeSelf && coin.collider.enabled);
		Assert.False(block.activeSelf);

		// Endless spawning takes parked blocks and caves back by name, so the pool stays small.
		ss.bLoist = new GameObject("List").AddComponent<BlocksList>();
		ss.bLoist.Blocks.Add(new clsBlockList { BlocksList = new GameObject("Block") });
		ss._LevelDifficulty.Add(new LevelDefuclity { CaveBlock = new GameObject("Cave") });
		ss.Coantiner = new GameObject("Track");
		ss.Blocks.Add(new GameObject("Old"));
		// The next block added is the parked one, made active again, and not a new copy.
		ss.AddBlocks(false);
		Assert.Same(block, ss.Blocks[0]);
		Assert.True(block.activeSelf);
		// After 20 more additions only 3 blocks remain parked, all of them inactive.
		for (int i = 0; i < 20; i++)
			ss.AddBlocks(false);
		Assert.Equal(3, ss.ObjectsInPool.Count);
		Assert.All(ss.ObjectsInPool, b => Assert.False(b.activeSelf));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DeActiveAllTheColliderSkipsChildrenWithoutOne()
	{
		StageSpawner ss = new GameObject("Spawner").AddComponent<StageSpawner>();
		EngineHost.Step();
		// Scenes.Block builds a block whose children include Floor. Turning colliders off must not
		// fail on children that have none.
		ss.Blocks.Add(Scenes.Block("Block", Vector3.zero));
		ss.DeActiveAllTheCollider();
		Assert.False(ss.Blocks[0].transform.Find("Floor").collider.enabled);
	}

	[Fact]
	public void DemoRideReactsToTheQuadsItPassesAndEndsInTheMenu()
	{
		bool menu = false;
		// Loading MainMenue sets menu, which shows the ride reached its end.
		EngineHost.RegisterScene("MainMenue", () => menu = true);
		GameObject bike = Scenes.Box("Bike", "Player", null, Vector3.zero, Vector3.one, false);
		bike.AddComponent<Rigidbody>().useGravity = false;
		Demo_ActivatePackages demo = bike.AddComponent<Demo_ActivatePackages>();
		HeySound hey = bike.AddComponent<HeySound>();
		GameObject[] shown = new GameObject[5];
		for (int i = 0; i < 5; i++)
			(shown[i] = new GameObject("Shown" + i)).SetActive(false);
		demo.Package1 = shown[0]; demo.Package3 = shown[1]; demo.CrashSound = shown[2]; demo.Ohno = shown[3]; hey.HeySound1 = shown[4];
		string[] quads = { "Quad", "Quad1", "Road_Rock", "Quad2", "Quad3" };
		for (int i = 0; i < 5; i++)
		{
			// The bike is moved onto each trigger quad in turn, one per frame. Quad shows the hey
			// sound along with its own object, so after quad i, i + 2 objects are shown; the last
			// quad loads the menu.
			Scenes.Box(quads[i], "Untagged", null, new Vector3(0, 0, 10 * i + 10), Vector3.one, true);
			bike.transform.position = new Vector3(0, 0, 10 * i + 10);
			EngineHost.Step();
			if (i < 4) Assert.Equal(i + 2, shown.Count(g => g.activeSelf));   // Quad also says hey
		}
		Assert.True(menu);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void GradientColoursVerticesByHeight()
	{
		Gradient g = new GameObject("Label").AddComponent<Gradient>();
		EngineHost.Step();
		// Heights 0, 10 and 5 give red 0 to the lowest, 255 to the highest and 127 to the
		// midpoint.
		List<UIVertex> v = new[] { 0f, 10, 5 }.Select(y => new UIVertex { position = new Vector3(0, y, 0) }).ToList();
		g.ModifyVertices(v);
		Assert.Equal(new byte[] { 0, 255, 127 }, v.Select(x => x.color.r));
		// An empty vertex list must not throw.
		g.ModifyVertices(new List<UIVertex>());   // empty text
	}

	[Fact]
	public void ProgressBarSlidesItsBackgroundByTheValue()
	{
		GameObject bar = new GameObject("Bar");
		RectTransform rt = bar.AddComponent<RectTransform>();
		// 200 wide: a value of 25 moves the bar's x to -100 while y stays 7.
		rt.sizeDelta = new Vector2(200, 20);
		rt.localPosition = new Vector3(50, 7, 0);
		UnityUIProgressbar pb = bar.AddComponent<UnityUIProgressbar>();
		pb.CurrentValue = 25;
		EngineHost.StepSeconds(0.2f);
		Assert.Equal(new Vector3(-100, 7, 0), rt.localPosition);
	}

	[Fact]
	public void CalculateAngleGivesTheSlopeInDegrees()
	{
		// The angle is the slope of the xy line in degrees, with z ignored. From (2, 2) to (3, 1,
		// 9) the line falls one over one, giving -45. Reversing both deltas keeps 45, and a
		// vertical line gives 90.
		Assert.Equal(45, CalculateAngle.GetAngle(Vector3.zero, new Vector3(1, 1, 0)), 3);
		Assert.Equal(45, CalculateAngle.GetAngle(Vector3.zero, new Vector3(-1, -1, 0)), 3);
		Assert.Equal(-45, CalculateAngle.GetAngle(new Vector3(2, 2, 0), new Vector3(3, 1, 9)), 3);
		Assert.Equal(0, CalculateAngle.GetAngle(new Vector3(1, 5, 0), new Vector3(4, 5, 0)), 3);
		Assert.Equal(90, CalculateAngle.GetAngle(Vector3.zero, new Vector3(0, 2, 0)), 3);
		Assert.Equal(180, CalculateAngle.RadToDegree(Mathf.PI), 3);
	}
}
