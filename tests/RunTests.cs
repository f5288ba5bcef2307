/*
 * Drives the run scene from Scenes.BuildRun through EngineHost, then checks the runner, the track,
 * the GUI and the shop counters. Each test steps frames, presses keys, queues touches or adds
 * InPuts actions, and waits with Scenes.StepUntil until a condition holds. Most tests first build
 * the scene and place their extra barriers, walls, cars or buttons. They step once so those
 * components start before any input arrives. Death tests rely on the run starting with five keys,
 * which Die_OnADeathZone_AndReviveWithKeys asserts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The run: running on a growing track, steering, dying and reviving, through the run scene.
/// </summary>
public class RunTests
{
	/// <summary>
	/// xUnit builds a new instance for every fact, so EngineHost.Reset runs before each test.
	/// </summary>
	public RunTests()
	{
		EngineHost.Reset();
	}

	/// <summary>
	/// Presses the popup's button by sending OnClick to the first GUIClick below it; a popup
	/// without one makes GetComponentInChildren return null and the call throws.
	/// </summary>
	static void Click(GameObject popup)
	{
		popup.GetComponentInChildren<GUIClick>().SendMessage("OnClick");
	}

	[Fact]
	public void Run_RunnerRunsAndTheTrackGrowsAndDropsOldBlocks()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		EngineHost.Step();
		// This is the spawner's own list, so the later Count and last-element checks see the
		// blocks it has added and removed since.
		List<GameObject> track = StageSpawner.Instance.ObjectsInTheScene;
		GameObject first = track[0];
		GameObject last = track[track.Count - 1];

		Scenes.StepUntil(() => runner.transform.position.z > 2 * Scenes.Tile + 15);

		// Unity's overloaded == makes a destroyed object compare equal to null, so this shows the
		// first block was dropped.
		Assert.True(first == null);
		// Blocks are dropped as new ones are added, so the track stays at five.
		Assert.Equal(5, track.Count);
		Assert.NotSame(last, track[track.Count - 1]);
		// The saved meter count is the floor of the runner's meters, for example 73.9 is stored as
		// 73.
		Assert.Equal(Mathf.FloorToInt(runner.TotlMetersWithExtra), DataCenter.totlMetersRun);
		// Allows 2 below the z the loop waited for.
		Assert.True(DataCenter.totlMetersRun >= 2 * Scenes.Tile + 13);
		Assert.Equal(1f, runner.transform.position.y, 2);
	}

	[Fact]
	public void Run_SpeedStagesStepUpAndTheLastStageStays()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		StageSpawner sp = UnityEngine.Object.FindObjectOfType<StageSpawner>();
		// Lowering the first stage to 10 points and adding a second stage at speed 20 lets the
		// stage change happen within 60 units of running.
		sp._LevelDifficulty[0].Points = 10;
		sp._LevelDifficulty.Add(new LevelDefuclity { Speed = 20, Points = 10 });
		Scenes.StepUntil(() => runner.transform.position.z > 60);
		// With no third stage to move to, the index stays on the last stage and the speed stays at
		// 20.
		Assert.Equal(1, sp.currentIndex);
		Assert.Equal(20, runner.DefaultSpeed);
	}

	[Fact]
	public void Steer_LaneChangeJumpAndSlideFromQueuedInput()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		CharacterController body = runner.GetComponent<CharacterController>();
		// Five frames let the runner land and start running before any input.
		EngineHost.Step(5);

		EngineHost.PressKey(KeyCode.LeftArrow);
		Scenes.StepUntil(() => runner.CurrentPosition == enumCharacterPostion.left && runner.isLineMoveFinish);
		Assert.Equal(runner.LeftPos, runner.transform.position.x, 1);

		EngineHost.PressKey(KeyCode.UpArrow);
		// Waits until the runner rises above 90% of JumpHeight over its running height of 1, which
		// proves the jump was taken.
		Scenes.StepUntil(() => runner.transform.position.y > 1 + runner.JumpHeight * 0.9f, 100);
		Scenes.StepUntil(() => body.isGrounded, 100);

		EngineHost.PressKey(KeyCode.DownArrow);
		EngineHost.Step(2);
		Assert.True(runner.isSliding);
		// While sliding, the controller height is halved from 2 to 1, and it is back at 2 once the
		// slide ends.
		Assert.Equal(1f, body.height, 2);
		Scenes.StepUntil(() => !runner.isSliding, 100);
		Assert.Equal(2f, body.height, 2);
	}

	[Fact]
	public void Steer_TurnAtAJunctionFollowsTheTrackTheOtherWay()
	{
		GameObject turn = Scenes.TurnBlock("LeftTurn", true, new Vector3(300, -500, 0));
		// Places the turn block after the first two blocks, which is what puts the junction where
		// the comment below says.
		MyCharacterController2 runner = Scenes.BuildRun(null, new List<clsblocksSetttings> { new clsblocksSetttings { after = 2, obj = turn } });
		EngineHost.Step();
		// The start block and one block lead to the turn, at z 60 to 70.
		Scenes.StepUntil(() => runner.transform.position.z > 2 * Scenes.Tile + 2);
		// The left action is queued while the runner is inside the junction, so it turns instead
		// of changing lane.
		InPuts.Instance.AddAction(enumInputAction.left);
		EngineHost.Step();

		Assert.Equal(enumDirection.Left, runner.currentDirection);
		float x = runner.transform.position.x;
		// Running 40 units towards -x proves the runner now follows the turned track.
		Scenes.StepUntil(() => runner.transform.position.x < x - 40);
		Assert.InRange(GameObject.Find("Main Camera").transform.eulerAngles.y, 270, 360);   // turned the short way
		Assert.False(runner.isGameOver);
		Assert.Equal(1f, runner.transform.position.y, 2);
		// 2 * Tile + 5 is the middle of the 60-to-70 stretch named above, so the runner leaves
		// along the turn's centre line.
		Assert.Equal(2 * Scenes.Tile + 5, runner.transform.position.z, 1);
	}

	[Fact]
	public void Die_OnADeathZone_AndReviveWithKeys()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// A barrier at 20 kills the runner soon after the start.
		Scenes.Barrier(20);
		EngineHost.Step();

		Scenes.StepUntil(() => runner.isGameOver);
		GUIUpdate gui = GUIUpdate.Instance;
		Assert.True(gui.ReviveRoot.activeSelf);
		Assert.True(gui.isRevive);
		Assert.True(MoveStage.Instance.isStopMove);
		// The five starting keys are still there, because reaching the revive popup spends none.
		Assert.Equal(5, ShopData.Keys);

		Click(gui.ReviveRoot);
		Scenes.StepUntil(() => !runner.isGameOver);
		// A revive spends all five keys.
		Assert.Equal(0, ShopData.Keys);
		Assert.False(gui.ReviveRoot.activeSelf);
		Assert.False(gui.isRevive);
		// Running past 30 without dying again shows the barrier at 20 no longer kills after the
		// revive.
		Scenes.StepUntil(() => runner.transform.position.z > 30);
		Assert.False(runner.isGameOver);
	}

	[Fact]
	public void Revive_AtAGate_RecoversWhereTheRunnerTripped()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// This tag makes the death a trip at a gate rather than a plain death.
		Scenes.Barrier(20, "DeathZoneKillTrip");
		EngineHost.Step();
		Scenes.StepUntil(() => runner.isGameOver);
		Assert.True(runner.isLostAtGate);
		Assert.True(GUIUpdate.Instance.LostAtGate.activeSelf);
		// Tripping sets the animator's isLoss flag, and the click below sets IsRecover.
		Assert.True(runner.animatior.GetBool("isLoss"));

		Click(GUIUpdate.Instance.LostAtGate);
		Assert.True(runner.animatior.GetBool("IsRecover"));
		Assert.False(GUIUpdate.Instance.LostAtGate.activeSelf);
		// Recovering at a gate costs the same five keys as a revive.
		Assert.Equal(0, ShopData.Keys);
		// The recover clip's event.
		runner.animatior.gameObject.SendMessage("Recover");
		Scenes.StepUntil(() => runner.transform.position.z > 30);
		Assert.False(runner.isGameOver);
		Assert.False(runner.isLostAtGate);
	}

	[Fact]
	public void EndTheRun_WhenTheReviveCountdownRunsOut()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Scenes.Barrier(20);
		EngineHost.Step();
		Scenes.StepUntil(() => runner.isGameOver);
		// Saved so the check below proves the runner never moved again once the run ended.
		float z = runner.transform.position.z;

		// 5.1 seconds is just past the revive countdown, so the game-over screen replaces the
		// revive popup.
		EngineHost.StepSeconds(5.1f);

		Assert.True(GUIUpdate.Instance.GameOverRoot.activeSelf);
		Assert.False(GUIUpdate.Instance.ReviveRoot.activeSelf);
		Assert.False(GUIUpdate.Instance.isRevive);
		Assert.Equal(z, runner.transform.position.z);
	}

	[Fact]
	public void FewerThanFiveKeys_ShowsTheBuyPackAndHoldsTheCountdownUntilItCloses()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Scenes.Barrier(20);
		EngineHost.Step();
		// Two of the five keys are spent, leaving three, which is too few to revive.
		ShopData.Instance.UseKey(2);
		Scenes.StepUntil(() => runner.isGameOver);

		Click(GUIUpdate.Instance.ReviveRoot);
		Assert.True(GUIUpdate.Instance.BuyPackPopUp.activeSelf);
		// Opening the buy pack spends nothing.
		Assert.Equal(3, ShopData.Keys);
		// Six seconds, longer than the countdown, pass without a game-over screen because the
		// countdown is held while the pack is open.
		EngineHost.StepSeconds(6);
		Assert.False(GUIUpdate.Instance.GameOverRoot.activeSelf);
		Assert.True(runner.isGameOver);

		// The pack is closed through a GUIClick of type ClosePopUpBuyPack, after which the
		// countdown runs and ends the run within 5.1 seconds.
		GUIClick close = GUIUpdate.Instance.BuyPackPopUp.AddComponent<GUIClick>();
		close.ButtonType = enumClickType.ClosePopUpBuyPack;
		close.SendMessage("OnClick");
		EngineHost.StepSeconds(5.1f);
		Assert.True(GUIUpdate.Instance.GameOverRoot.activeSelf);
	}

	[Fact]
	public void Continue_RevivesForFiveKeysAndSpendsThem()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Scenes.Barrier(20);
		GUIClick go = Scenes.Button(enumClickType.Continue);
		EngineHost.Step();
		ShopData.Instance.UseKey(2);
		Scenes.StepUntil(() => runner.isGameOver);

		go.SendMessage("OnClick");
		Assert.True(GUIUpdate.Instance.BuyPackPopUp.activeSelf);
		Assert.Equal(3, ShopData.Keys);
		// Buying two keys brings the count from 3 back to 5, so the second Continue revives.
		ShopData.Instance.BuyKey(2, enumProductType.none);
		go.SendMessage("OnClick");
		Assert.Equal(0, ShopData.Keys);
		Scenes.StepUntil(() => !runner.isGameOver);
	}

	[Fact]
	public void WrongSideAtATurn_ChangesLaneAndRunsIntoTheTurnWall_EvenWithAShield()
	{
		GameObject turn = Scenes.TurnBlock("LeftTurn", true, new Vector3(300, -500, 0));
		MyCharacterController2 runner = Scenes.BuildRun(null, new List<clsblocksSetttings> { new clsblocksSetttings { after = 2, obj = turn } });
		EngineHost.Step();
		// A 30-unit shield is on before the junction; the assertions show it does not save the
		// runner from the turn wall.
		runner.StartShield(30);
		Scenes.StepUntil(() => runner.transform.position.z > 2 * Scenes.Tile + 2);
		// A right action at a left turn changes lane instead of turning, so the direction stays
		// Forward.
		InPuts.Instance.AddAction(enumInputAction.rihgt);

		Scenes.StepUntil(() => runner.isGameOver, 200);
		Assert.Equal(enumDirection.Forward, runner.currentDirection);
		Assert.Equal(enumCharacterPostion.Right, runner.CurrentPosition);
		Assert.Equal("TurnBlockKillZone", runner.DeadCollider.tag);
	}

	[Fact]
	public void AJump_ClearsJumpDistanceAtTheRunSpeed()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		CharacterController body = runner.GetComponent<CharacterController>();
		// Sixty frames bring the runner up to running before the speed is changed.
		EngineHost.Step(60);
		runner.DefaultSpeed = 25;
		EngineHost.Step(2);
		float from = runner.transform.position.z;
		InPuts.Instance.AddAction(enumInputAction.jump);
		// Two frames leave the ground before the grounded wait, so the wait cannot end on the
		// take-off frame.
		EngineHost.Step(2);
		Scenes.StepUntil(() => body.isGrounded, 200);
		// The ground covered in the air must be within 0.6 of JumpDistance at speed 25.
		Assert.InRange(runner.transform.position.z - from, runner.JumpDistance - 0.6f, runner.JumpDistance + 0.6f);
	}

	[Fact]
	public void ASwipe_MovesTheRunnerThroughInPuts()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		EngineHost.Step(3);
		EngineHost.QueueTouch(new Vector2(100, 100), TouchPhase.Began);
		// The finger moves 200 to the right and only 20 up, so the swipe counts as a right swipe.
		EngineHost.QueueTouch(new Vector2(300, 120), TouchPhase.Ended);
		EngineHost.Step(3);
		Assert.Equal(enumCharacterPostion.Right, runner.CurrentPosition);
		Assert.True(InPuts.Instance.isRightSwipe);
	}

	[Fact]
	public void ALaneChangeIntoAnObstacle_IsTurnedBackByTheSideProbe()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// A box 0.8 to the runner's right moves with it as a child and probes the lane it is
		// moving into.
		GameObject probe = Scenes.Box("RightProbe", "Untagged", runner.gameObject, new Vector3(0.8f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0.5f), true);
		probe.AddComponent<Rigidbody>().isKinematic = true;
		probe.AddComponent<SideCollistionCheck>().MC2 = runner;
		// The truck is centred in the right lane at x 2.5 and spans z 0 to 30, so it fills that
		// lane while the runner moves.
		Scenes.Box("Truck", "Obstical", null, new Vector3(2.5f, 1, 15), new Vector3(2, 2, 30), false);
		EngineHost.Step(5);
		InPuts.Instance.AddAction(enumInputAction.rihgt);
		EngineHost.Step(2);
		// The lane change started, yet it ends back in Center at x 0 because the probe hit the
		// truck.
		Assert.True(runner.isRightSwipe);
		Scenes.StepUntil(() => runner.isLineMoveFinish, 100);
		Assert.Equal(enumCharacterPostion.Center, runner.CurrentPosition);
		Assert.Equal(0f, runner.transform.position.x, 2);
	}

	[Fact]
	public void WallClimb_AndBackToTheLaneWhereTheWallEnds()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// A 30-long wall centred at z 25 spans z 10 to 40 left of the left lane.
		GameObject wall = Scenes.Box("Wall", "Untagged", null, new Vector3(-5, 2, 25), new Vector3(1, 4, 30), false);
		wall.AddComponent<WallExit>();
		// The wall gets a rigidbody with gravity off, so it keeps its place.
		wall.AddComponent<Rigidbody>().useGravity = false;
		EngineHost.Step(5);
		InPuts.Instance.AddAction(enumInputAction.left);
		// The second left comes past z 12, inside the wall's span, so it moves the runner onto the
		// wall.
		Scenes.StepUntil(() => runner.transform.position.z > 12);
		InPuts.Instance.AddAction(enumInputAction.left);
		Scenes.StepUntil(() => runner.CurrentPosition == enumCharacterPostion.LeftWall && DataCenter.totlClimpWalls == 1);
		// Past z 42 the wall has ended at 40, and the runner must be back in the left lane.
		Scenes.StepUntil(() => runner.transform.position.z > 42 && runner.CurrentPosition == enumCharacterPostion.left && runner.isLineMoveFinish);
	}

	[Fact]
	public void ACar_SetsOffWhenTheRunnerIsNear_AndStopsWhenTheRunnerDies()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		GameObject car = Scenes.Box("Car", "DeathZone", null, new Vector3(0, 1, 40), new Vector3(2, 2, 4), true);
		// With startMovingAt 20 and the car at z 40, the assertion below shows it set off while
		// the runner was between z 20 and 21.
		car.AddComponent<AutoStartMovingForward>().startMovingAt = 20;
		GameObject sideCar = Scenes.Child("SideCar", null, new Vector3(4, 1, 40));
		sideCar.transform.rotation = Quaternion.Euler(0, 90, 0);   // set off only on a track heading right
		sideCar.AddComponent<AutoStartMovingForward>().startMovingAt = 20;
		EngineHost.Step();
		Scenes.StepUntil(() => car.transform.position.z < 40);
		Assert.InRange(runner.transform.position.z, 20, 21);
		Scenes.StepUntil(() => runner.isGameOver);
		// The side car never moved.
		Assert.Equal(new Vector3(4, 1, 40), sideCar.transform.position);
		float z = car.transform.position.z;
		// Twenty frames after the death the car's z is unchanged, so it stopped with the runner.
		EngineHost.Step(20);
		Assert.Equal(z, car.transform.position.z);
	}

	[Fact]
	public void ACrossingBar_SlidesAcrossWhenTheRunnerComesNear()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		GameObject bar = Scenes.Child("Bar", null, new Vector3(-4, 1, 20));
		MoveCross cross = bar.AddComponent<MoveCross>();
		cross.startMovingAt = 8;
		// xPos 4 carries the bar from x -4 to exactly 0.
		cross.xPos = 4;
		Scenes.StepUntil(() => bar.transform.position.x > -4);
		// With startMovingAt 8, the bar at z 20 set off while the runner was between z 13 and 14.
		Assert.InRange(runner.transform.position.z, 13, 14);
		Scenes.StepUntil(() => bar.transform.position.x == 0, 30);
	}

	[Fact]
	public void TheCameras_FollowTheRunner_DuckingUnderACeiling()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		SmoothFollow2 follow = new GameObject("FollowCamera").AddComponent<SmoothFollow2>();
		follow.target = runner.transform;
		follow.m2 = runner;
		// The ceiling spans z 55 to 65 at height 4.
		Scenes.Box("Roof", "ceiling", null, new Vector3(0, 4, 60), new Vector3(10, 1, 10), false);
		EngineHost.Step(60);
		Vector3 at = runner.transform.position;
		Assert.Equal(at.z - 4, GameObject.Find("Main Camera").transform.position.z, 0);
		// Once it has caught up, the follow camera sits exactly 3 above and 3 behind the runner.
		Assert.Equal(at + new Vector3(0, 3, -3), follow.transform.position);
		Scenes.StepUntil(() => runner.transform.position.z > 52);
		// Near the ceiling the follow camera drops from 4 to between 2 and 3.
		Assert.InRange(follow.transform.position.y, 2, 3);
	}

	[Fact]
	public void Resume_LetsPlayGoOnWhenTheCountDownEnds()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		GUIClick button = Scenes.Button(enumClickType.Pause);
		EngineHost.Step();
		button.SendMessage("OnClick");
		// The same button is pressed again as Resume, after it has paused the game.
		button.ButtonType = enumClickType.Resume;
		button.SendMessage("OnClick");
		float z = runner.transform.position.z;
		EngineHost.StepSeconds(2.9f);
		Assert.Equal(z, runner.transform.position.z);
		// After 2.9 seconds the runner has not moved, and by 3.1 seconds the countdown is gone and
		// the run goes on, so the countdown lasts between these two times.
		EngineHost.StepSeconds(0.2f);
		Assert.False(GUIUpdate.Instance.CountDown.activeSelf);
		Assert.True(runner.transform.position.z > z);
	}

	[Fact]
	public void HeadStartButton_KeepsTheCityRunnerAliveUntilItsMeters()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		GUIClick button = Scenes.Button(enumClickType.HeadStart);
		Scenes.Barrier(20);
		EngineHost.Step();
		ShopData.Instance.BuyHeadStart(1);
		button.SendMessage("OnClick");
		// The head start carries the runner past the barrier at 20 without a game over and ends at
		// 501 meters, using up the one head start bought.
		Scenes.StepUntil(() => !runner.isHeadStart);
		Assert.False(runner.isGameOver);
		Assert.Equal(501, DataCenter.totlMetersRun);
		Assert.Equal(0, ShopData.HeadStart);
	}

	[Fact]
	public void LoggedInToFacebook_BeforeTheRun_TheTrackStillGrows()
	{
		FacebookManager.Instance.AddUser("1", "Ann", "Lee");
		FacebookManager.Instance.DeviceUserId = "1";
		FacebookManager.Instance.SessionKept = true;
		// The login is done before the run is built, so the check is that the run still grows its
		// track.
		PlayerPrefs.SetInt("FBLogIN", 1);
		new GameObject("Facebook").AddComponent<FacebookFunctions>().isTestGUI = false;
		Scenes.WaitUntil(() => FacebookManager.Instance.LoggedIn);
		MyCharacterController2 runner = Scenes.BuildRun();
		Scenes.StepUntil(() => runner.transform.position.z > 2 * Scenes.Tile + 15);
	}
}
