/*
 * Tests missions, tutorials and the end-of-run screen through the run scene built by
 * Scenes.BuildRun and a menu scene. The helpers place coins, build goals and mission lists, and
 * attach a CanvasGameOver with its reporting services to GUIUpdate's GameOver root. RunToTheEnd
 * ends a run on a barrier. The results are read from MissionEngine, P31Prefs, the logged GA design
 * events, the list rows and the screen's labels. The constructor clears the logged events and the
 * static tutorial flags, which would otherwise carry over between tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Missions, tutorials and the game over screen, through the run scene and a menu scene.
/// </summary>
public class MissionTests
{
	public MissionTests()
	{
		EngineHost.Reset();
		GA.API.Design.Events.Clear();
		tutorials.T1 = tutorials.T2 = tutorials.T3 = tutorials.T4 = tutorials.T5 = false;
	}

	/// <summary>
	/// Each coin is a trigger box tagged Item on the runner's lane at the given z.
	/// </summary>
	static void Coins(params float[] zs)
	{
		foreach (float z in zs)
			Scenes.Box("Coin", "Item", null, new Vector3(0, 1, z), Vector3.one, true).AddComponent<Items>();
	}

	/// <summary>
	/// Builds one mission goal: the task, the amount needed and the text its row shows.
	/// </summary>
	static clsItemsToCollect Goal(enumMisstionTask task, int amount, string label = "")
	{
		return new clsItemsToCollect { Items = task, numberOfItemsToCollect = amount, LabelDescription = label };
	}

	// A mission list panel (pause or game over) with its row template.
	static MissionListLoader MissionList(GameObject panel, MyCharacterController2 runner)
	{
		// The row template is parked out of view. Each row gets a MissionTemplate whose label is
		// the row's own Text, which the tests read for text, style and colour.
		MissionListLoader list = panel.AddComponent<MissionListLoader>();
		list.Grid = Scenes.Child("Grid", panel, Vector3.zero);
		list.Template = Scenes.Child("Row", null, new Vector3(0, -100, 0));
		list.Template.AddComponent<MissionTemplate>().MisstionLable = list.Template.AddComponent<Text>();
		list.Character = runner;
		return list;
	}

	// The run's end screen on GUIUpdate's GameOver root, with the services it reports to.
	static CanvasGameOver GameOverScreen(MyCharacterController2 runner)
	{
		// These services must exist before the run ends, because the screen reports to them.
		// MyGamePlayService's started flag is static and is cleared first.
		new GameObject("FacebookFunctions").AddComponent<FacebookFunctions>();
		new GameObject("myParseFunction").AddComponent<myParseFunction>();
		MyGamePlayService.isStarted = false;
		new GameObject("GamePlay").AddComponent<MyGamePlayService>();
		new GameObject("Music").AddComponent<PlayBackgroundSounds>();
		GameObject root = GameObject.Find("GUI").GetComponent<GUIUpdate>().GameOverRoot;
		CanvasGameOver screen = root.AddComponent<CanvasGameOver>();
		screen.Score = Scenes.Label("Score", root);
		screen.Coin = Scenes.Label("Coin", root);
		screen.HigherScore = Scenes.Child("HigherScore", root, Vector3.zero, false);
		screen.MisstionRoot = Scenes.Child("Mission", root, Vector3.zero, false);
		MissionList(screen.MisstionRoot, runner);
		screen.FacebookRoot = Scenes.Child("Facebook", root, Vector3.zero, false);
		screen.BonusX = Scenes.Label("BonusX", root).gameObject;
		screen.BonusTotal = Scenes.Label("BonusTotal", root).gameObject;
		screen.BonusTotal.AddComponent<GUICounter>();
		screen.Character = runner;
		return screen;
	}

	// Runs into a death zone at z 30 and waits out the revive offer.
	static void RunToTheEnd(MyCharacterController2 runner, Action atDeath = null)
	{
		Scenes.Barrier(30);
		EngineHost.Step();
		Scenes.StepUntil(() => runner.isGameOver);
		if (atDeath != null)
			atDeath();
		// 5.1 seconds covers the revive offer, after which the game-over root is active.
		EngineHost.StepSeconds(5.1f);
		Assert.True(GUIUpdate.Instance.GameOverRoot.activeSelf);
	}

	static bool Logged(string name)
	{
		// Looks a name up among the GA design events recorded during the test.
		return GA.API.Design.Events.Exists(e => e.Key == name);
	}

	[Fact]
	public void AMissionOfTwoGoals_CompletesWhenBothAreMet_AndSavesTheNextMission()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Coins(6, 8, 10);
		EngineHost.Step();

		// Three coins meet the default first mission's coin goal, but the mission is not done
		// until its jump goal is met too.
		Scenes.StepUntil(() => DataCenter.totalCoinsGain == 3);
		Assert.False(MissionEngine.Instance.isMisstionComplate);
		Assert.Equal(0, P31Prefs.getInt("GetCurrentMissionIndex"));

		InPuts.Instance.AddAction(enumInputAction.jump);
		EngineHost.Step(60);
		Assert.False(MissionEngine.Instance.isMisstionComplate);
		InPuts.Instance.AddAction(enumInputAction.jump);
		EngineHost.Step(60);

		Assert.True(MissionEngine.Instance.isMisstionComplate);
		Assert.Equal(1, P31Prefs.getInt("GetCurrentMissionIndex"));
		Assert.Equal(0, P31Prefs.getInt("LastMissionCompletedIndex"));
		// The jump goal of the stored mission is 2, and it completes on the second jump. The next
		// index, 1, is then saved and 0 is recorded as the last completed.
		Assert.Equal(2, runner.collectedItems.Find(m => m.Items == enumMisstionTask.Jump).numberOfItemsToCollect);
	}

	[Fact]
	public void TheLastMission_StaysCurrentWhenCompleted()
	{
		P31Prefs.setInt("GetCurrentMissionIndex", 1);
		Scenes.BuildRun(new List<clsMisstion> { Scenes.Mission(0, Goal(enumMisstionTask.Run, 500)), Scenes.Mission(1, Goal(enumMisstionTask.CollectCoin, 1)) });
		Coins(6);
		EngineHost.Step();

		Scenes.StepUntil(() => MissionEngine.Instance.isMisstionComplate);

		// Mission 1 is the last in the list, so completing it keeps the current index at 1 and
		// records 1 as the last completed.
		Assert.Equal(1, P31Prefs.getInt("GetCurrentMissionIndex"));
		Assert.Equal(1, P31Prefs.getInt("LastMissionCompletedIndex"));
	}

	[Fact]
	public void ThePausePanel_ListsTheGoals_MetOnesInGreenItalic()
	{
		MyCharacterController2 runner = Scenes.BuildRun(new List<clsMisstion> {
			Scenes.Mission(0, Goal(enumMisstionTask.CollectCoin, 3, "Collect 3 coins"), Goal(enumMisstionTask.Jump, 2, "Jump twice")) });
		GameObject pause = GameObject.Find("GUI").GetComponent<GUIUpdate>().pauseRoot;
		MissionListLoader list = MissionList(pause, runner);
		Coins(6, 8, 10);
		EngineHost.Step();
		Scenes.StepUntil(() => DataCenter.totalCoinsGain == 3);

		pause.SetActive(true);
		EngineHost.Step();

		// Rows follow goal order. A met goal gets a green italic row, and an unmet one keeps the
		// normal style.
		Text coins = list.Grid.transform.GetChild(0).GetComponent<Text>();
		Text jumps = list.Grid.transform.GetChild(1).GetComponent<Text>();
		Assert.Equal("Collect 3 coins", coins.text);
		Assert.Equal(FontStyle.Italic, coins.fontStyle);
		Assert.Equal(Color.green, coins.color);
		Assert.Equal("Jump twice", jumps.text);
		Assert.NotEqual(FontStyle.Italic, jumps.fontStyle);
	}

	[Fact]
	public void ThePausePanel_OpenedAgain_ListsEachGoalOnce()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		MissionListLoader list = MissionList(GameObject.Find("GUI").GetComponent<GUIUpdate>().pauseRoot, runner);
		GUIClick pause = Scenes.Button(enumClickType.Pause);
		GUIClick resume = Scenes.Button(enumClickType.Resume);
		Coins(6, 8, 10);
		EngineHost.Step();
		Scenes.StepUntil(() => DataCenter.totalCoinsGain == 3);

		pause.SendMessage("OnClick");
		EngineHost.Step();
		resume.SendMessage("OnClick");
		EngineHost.Step();
		pause.SendMessage("OnClick");
		EngineHost.Step();

		// Pause, resume and pause again still list two rows, so reopening the panel does not add
		// rows a second time.
		Assert.Equal(2, list.Grid.transform.childCount);
		Assert.Equal(FontStyle.Italic, list.Grid.transform.GetChild(0).GetComponent<Text>().fontStyle);
		Assert.Equal(Color.green, list.Grid.transform.GetChild(0).GetComponent<Text>().color);
	}

	[Fact]
	public void TheGameOverScreen_BanksTheCoins_SavesANewHighScore_AndShowsTheMissionDone()
	{
		MyCharacterController2 runner = Scenes.BuildRun(new List<clsMisstion> {
			Scenes.Mission(0, Goal(enumMisstionTask.CollectCoin, 3, "Collect 3 coins")), Scenes.Mission(1, Goal(enumMisstionTask.Run, 500)) });
		CanvasGameOver screen = GameOverScreen(runner);
		FacebookManager fb = FacebookManager.Instance;
		// User "1" is the device user with a stored score of 5, and the run's meters replace that
		// score.
		fb.AddUser("1", "A", "B", null, 5);
		fb.DeviceUserId = "1";
		fb.SessionKept = true;
		Coins(6, 8, 10);

		RunToTheEnd(runner);
		EngineHost.Step();

		// The coins are banked and shown, and the run's meters become the new high score. The
		// finished coin mission shows its row and logs its events, and the current index moves to
		// 1.
		int meters = DataCenter.totlMetersRun;
		Assert.True(meters > 20);
		Assert.Equal(3, ShopData.NumberOfCoins);
		Assert.Equal(3, P31Prefs.getInt("NumberOfCoins"));
		Assert.Equal("3", screen.Coin.text);
		Assert.Equal(meters.ToString(), screen.Score.text);
		Assert.Equal(meters, P31Prefs.getInt("HigherScore"));
		Assert.Equal(meters, fb.Users["1"].Score);
		Assert.True(screen.HigherScore.activeSelf);
		Assert.False(screen.BonusX.activeSelf);
		Assert.True(screen.MisstionRoot.activeSelf);
		// With a mission completed, the Facebook panel stays hidden.
		Assert.False(screen.FacebookRoot.activeSelf);
		Assert.Equal("Collect 3 coins", screen.MisstionRoot.GetComponent<MissionListLoader>().Grid.GetComponentInChildren<Text>().text);
		Assert.True(Logged("Mission_Completed:0"));
		Assert.True(Logged("Coin_Collected:3"));
		Assert.Equal(1, P31Prefs.getInt("GetCurrentMissionIndex"));
	}

	[Fact]
	public void AFailedMission_ShowsTheFacebookPanel()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		CanvasGameOver screen = GameOverScreen(runner);
		Coins(6, 8, 10);

		RunToTheEnd(runner);

		// An unmet mission shows the Facebook panel instead of the mission list. It logs a failure
		// and keeps the current index at 0.
		Assert.True(screen.FacebookRoot.activeSelf);
		Assert.False(screen.MisstionRoot.activeSelf);
		Assert.True(Logged("Mission_Failed:0"));
		Assert.Equal(0, P31Prefs.getInt("GetCurrentMissionIndex"));
	}

	[Fact]
	public void CharacterOne_BanksDoubleCoins_CountedUpOnTheBonusLabel()
	{
		// Selected character 1 banks twice the collected coins: 3 shown, 6 banked and "X 2" on the
		// bonus label.
		P31Prefs.setInt("SelectedCharacter", 1);
		MyCharacterController2 runner = Scenes.BuildRun();
		CanvasGameOver screen = GameOverScreen(runner);
		Coins(6, 8, 10);

		RunToTheEnd(runner);

		Assert.Equal(6, ShopData.NumberOfCoins);
		Assert.Equal("3", screen.Coin.text);
		Assert.Equal("X 2", screen.BonusX.GetComponent<Text>().text);
		Assert.NotEqual("6", screen.BonusTotal.GetComponent<Text>().text);
		// The bonus total counts up and reads 6 only after ten more steps.
		EngineHost.Step(10);
		Assert.Equal("6", screen.BonusTotal.GetComponent<Text>().text);
	}

	[Fact]
	public void ATieWithTheHighScore_IsNotANewOne()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		CanvasGameOver screen = GameOverScreen(runner);

		// The high score is set equal to the run's meters at the moment of death, so the screen
		// does not treat it as new.
		RunToTheEnd(runner, () => P31Prefs.setInt("HigherScore", DataCenter.totlMetersRun));

		Assert.False(screen.HigherScore.activeSelf);
	}

	[Fact]
	public void TheGameOverScreen_SubmitsTheCoinsToARunningCoinChallenge()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		GameOverScreen(runner);
		myParseFunction parse = UnityEngine.Object.FindObjectOfType<myParseFunction>();
		parse.isGlobaleChallengeOn = true;
		// The challenge is on and runs from a day before now to a day after, so the run's 2 coins
		// are saved as its record.
		parse.globaleChallenge = new clsGlobaleChallenge(7, 1, true, 3, 1, "Coins", DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(1));
		Coins(6, 8);

		RunToTheEnd(runner);

		Parse.ParseObject record = null;
		// The record is written asynchronously, so the test waits until the query finds one for
		// challenge 7.
		Scenes.WaitUntil(() => (record = Parse.ParseObject.GetQuery("Challenge_Records").WhereEqualTo("ChallengeID", 7).FirstAsync().Result) != null);
		Assert.Equal(2, record.Get<int>("Value"));
	}

	[Fact]
	public void TheLastFirstRunTutorial_PausesForItsGesture_AndCompletesTheTutorials()
	{
		// Tutorials 1 to 3 are already done, so tutorial 4 is the last one, and the Tutorials goal
		// of 3 counts them.
		tutorials.T1 = tutorials.T2 = tutorials.T3 = true;
		MyCharacterController2 runner = Scenes.BuildRun(new List<clsMisstion> {
			Scenes.Mission(0, Goal(enumMisstionTask.Tutorials, 3)), Scenes.Mission(1, Goal(enumMisstionTask.Run, 500)) });
		GameObject finger = Scenes.Child("SlideUnder", null, Vector3.zero, false);
		UnityEngine.Object.FindObjectOfType<ReferenceObject>().referenceObjects.Add(finger);
		Scenes.Box("Tutorial", "Untagged", null, new Vector3(0, 1, 15), new Vector3(10, 2, 1), true).AddComponent<tutorials>().TIndex = 4;
		EngineHost.Step();

		Scenes.StepUntil(() => runner.isTut);
		float z = runner.transform.position.z;
		// During the tutorial pause the runner does not move forward, and the finger hint shows.
		// Completion is saved and logged, and the mission completes.
		EngineHost.Step(10);
		Assert.Equal(z, runner.transform.position.z);
		Assert.True(finger.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutComplete", 0));
		Assert.True(Logged("Tutorials_Complete"));
		Assert.True(MissionEngine.Instance.isMisstionComplate);

		// Only the tutorial's own gesture ends the pause.
		InPuts.Instance.AddAction(enumInputAction.left);
		EngineHost.Step(2);
		Assert.True(runner.isTut);
		Assert.Equal(z, runner.transform.position.z);
		Assert.Equal(enumCharacterPostion.Center, runner.CurrentPosition);
		InPuts.Instance.AddAction(enumInputAction.down);
		EngineHost.Step(2);
		Assert.False(runner.isTut);
		Assert.False(finger.activeSelf);
		Assert.True(runner.isSliding);
		Assert.True(runner.transform.position.z > z);
	}

	[Fact]
	public void TheLastTutorial_PassedInItsLane_CompletesTheTutorialsWithoutPausing()
	{
		tutorials.T1 = tutorials.T2 = tutorials.T3 = true;
		MyCharacterController2 runner = Scenes.BuildRun(new List<clsMisstion> {
			Scenes.Mission(0, Goal(enumMisstionTask.Tutorials, 3)), Scenes.Mission(1, Goal(enumMisstionTask.Run, 500)) });
		tutorials tut = Scenes.Box("Tutorial", "Untagged", null, new Vector3(0, 1, 15), new Vector3(10, 2, 1), true).AddComponent<tutorials>();
		tut.TIndex = 4;
		// The expected position is the centre lane where the runner already is, so passing the
		// tutorial completes it without a pause.
		tut.expectionPostion = enumCharacterPostion.Center;
		Scenes.StepUntil(() => runner.transform.position.z > 17);
		Assert.False(runner.isTut);
		Assert.Equal(1, PlayerPrefs.GetInt("IsTutComplete", 0));
		Assert.True(MissionEngine.Instance.isMisstionComplate);
	}

	[Fact]
	public void TheMenu_ListsTheCurrentMission_OpensLevelsAndShowsTheProgress()
	{
		// Index 12 is at least 10 and below 20. So the level-2 lock is hidden, level 2 is unlocked
		// and the level-3 lock stays.
		P31Prefs.setInt("GetCurrentMissionIndex", 12);
		GameObject menu = new GameObject("Menu");
		Mission mission = menu.AddComponent<Mission>();
		mission.Missions.Add(Scenes.Mission(12, Goal(enumMisstionTask.CollectCoin, 300, "Collect 300 coins"), Goal(enumMisstionTask.Jump, 20, "Jump 20 times")));
		mission.Grid = Scenes.Child("Grid", menu, Vector3.zero);
		mission.MisstionTemplate = Scenes.Child("Row", null, new Vector3(0, -100, 0));
		mission.MisstionTemplate.AddComponent<MissionTemplate>().MisstionLable = mission.MisstionTemplate.AddComponent<Text>();
		GameObject level2 = Scenes.Child("Level2", menu, Vector3.zero);
		level2.AddComponent<LevelLocked>();
		mission.Misstion10 = Scenes.Child("Lock10", level2, Vector3.zero);
		mission.Misstion20 = Scenes.Child("Lock20", Scenes.Child("Level3", menu, Vector3.zero), Vector3.zero);
		GameObject progress = Scenes.Child("Progress", menu, Vector3.zero, false);
		MyProgressBar bar = progress.AddComponent<MyProgressBar>();
		bar.Bar = Scenes.Child("Fill", progress, Vector3.zero).transform;
		progress.AddComponent<UpdateLevelProgress>().LevelNeeded = 20;
		EngineHost.Step();

		progress.SetActive(true);
		EngineHost.Step();

		Assert.Equal(2, mission.Grid.transform.childCount);
		// Each mission row is the goal label with a "● " prefix.
		Assert.Equal("● Jump 20 times", mission.Grid.transform.GetChild(1).GetComponent<Text>().text);
		Assert.True(level2.GetComponent<LevelLocked>().isUnLocked);
		Assert.False(mission.Misstion10.activeSelf);
		Assert.True(mission.Misstion20.activeSelf);
		// The progress of 0.6 matches index 12 out of a LevelNeeded of 20. It is applied to both
		// the bar value and the fill's x scale.
		Assert.Equal(0.6f, bar.Value, 3);
		Assert.Equal(0.6f, bar.Bar.localScale.x, 3);
	}

	[Fact]
	public void FromMission20On_TheMenuUnlocksLevel3()
	{
		P31Prefs.setInt("GetCurrentMissionIndex", 21);
		GameObject menu = new GameObject("Menu");
		Mission mission = menu.AddComponent<Mission>();
		mission.Missions.Add(Scenes.Mission(21));
		mission.Misstion10 = Scenes.Child("Lock10", Scenes.Child("Level2", menu, Vector3.zero), Vector3.zero);
		mission.Misstion10.transform.parent.gameObject.AddComponent<LevelLocked>();
		mission.Misstion20 = Scenes.Child("Lock20", Scenes.Child("Level3", menu, Vector3.zero), Vector3.zero);
		LevelLocked level3 = mission.Misstion20.transform.parent.gameObject.AddComponent<LevelLocked>();
		EngineHost.Step();

		// From index 20 on, the menu also hides the level-3 lock and unlocks that level.
		Assert.True(level3.isUnLocked);
		Assert.False(mission.Misstion20.activeSelf);
	}
}
