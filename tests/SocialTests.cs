// Facebook log in, friends' leaderboard and invites, the global challenge on Parse, Google Play and
// Twitter, each from its start through the game's own scripts, with the plugins' local stand-ins.
using System;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests
{
	/// <summary>
	/// The one manager instance that every test seeds and steers through AcceptLogin, SessionKept
	/// and InvitePicks. Tests read results back from it through Users, AppRequests and LoggedIn.
	/// </summary>
	readonly FacebookManager fb;

	/// <summary>
	/// Runs before every test, so static flags and messages left by the previous test are cleared
	/// here. User 1 is the device's account, with a location and no score. Users 2, 3 and 4 are its
	/// friends, scoring 600, 400 and 200.
	/// </summary>
	public SocialTests()
	{
		EngineHost.Reset();
		// LogIn waits for this message to start with "Number Of Players", so a message left over
		// from an earlier test would end that wait at once.
		FacebookFunctions.ReturnMessage = "";
		ParseObject.ClearService();
		GlobaleChallenge.isGlobaleChallengeLoaded = false;
		MyGamePlayService.isStarted = false;
		EasySocial.twitterAccount = null;
		EasySocial.tweets.Clear();
		fb = FacebookManager.Instance;
		fb.AddUser("1", "Ann", "Lee", "Paris", null, Png());
		fb.AddUser("2", "Bo", "Two", null, 600, Png());
		fb.AddUser("3", "Cy", "Three", null, 400, Png());
		fb.AddUser("4", "Di", "Four", null, 200, Png());
		foreach (string friend in new[] { "2", "3", "4" })
			fb.AddFriend("1", friend);
		fb.DeviceUserId = "1";
	}

	// The head of a 64 x 64 PNG, all the engine reads of a picture.
	static byte[] Png()
	{
		byte[] b = new byte[24];
		b[0] = 0x89; b[1] = (byte)'P'; b[2] = (byte)'N'; b[3] = (byte)'G'; b[19] = 64; b[23] = 64;
		return b;
	}

	/// <summary>
	/// The components are added and stepped before LogIN runs, so they have started by then.
	/// AcceptLogin is set first so the login dialog succeeds. The wait ends once the friends'
	/// scores are loaded; with withParse it also waits until myParseFunction reports the global
	/// challenge as on.
	/// </summary>
	FacebookFunctions LogIn(bool withParse = false)
	{
		FacebookFunctions f = new GameObject("Facebook").AddComponent<FacebookFunctions>();
		f.isTestGUI = false;
		f.isShowDebugMessage = false;
		if (withParse)
		{
			new GameObject("Parse").AddComponent<myParseFunction>();
			new GameObject("Challenge").AddComponent<GlobaleChallenge>();
		}
		EngineHost.Step(2);
		fb.AcceptLogin = true;
		f.LogIN();
		Scenes.WaitUntil(() => FacebookFunctions.ReturnMessage.StartsWith("Number Of Players"));
		EngineHost.Step(2);
		if (withParse)
			Scenes.WaitUntil(() => myParseFunction.instance.isGlobaleChallengeOn);
		return f;
	}

	/// <summary>
	/// The challenge began two days ago and expires daysLeft days from now, so a negative daysLeft
	/// gives one that is already over. As the test names use them, itemCode 2 is a total distance
	/// challenge and itemCode 1 a best run one, with value as the target.
	/// </summary>
	static void AddChallenge(int id, int itemCode, int value, int daysLeft)
	{
		ParseObject c = new ParseObject("Challenges");
		c["ID"] = id;
		c["Round"] = 1;
		c["ItemCode"] = itemCode;
		c["Value"] = value;
		c["Challenge_Title"] = "Challenge " + id;
		c["Started_Date_Time"] = DateTime.UtcNow.AddDays(-2);
		c["Expired_Date_Time"] = DateTime.UtcNow.AddDays(daysLeft);
		c.SaveAsync();
	}

	/// <summary>
	/// Blocks on the query and returns the first match. Callers use ?. where the row may not have
	/// been written yet.
	/// </summary>
	static ParseObject Row(string table, string key, object value)
	{
		return ParseObject.GetQuery(table).WhereEqualTo(key, value).FirstAsync().Result;
	}

	/// <summary>
	/// The screen is inactive when the component is added, so only the challenge submission runs
	/// and not the rest of the game-over flow. The league test triggers that full flow by
	/// activating its screen.
	/// </summary>
	static void GameOver(int meters)
	{
		DataCenter.totlMetersRun = meters;
		GameObject screen = new GameObject("CanvasGameOver");
		screen.SetActive(false);
		screen.AddComponent<CanvasGameOver>().SubmitGlableMisstion();
	}

	/// <summary>
	/// Counts OnFacebookLogin messages. The first test puts it under a parent to check that the
	/// login reaches nested objects exactly once.
	/// </summary>
	class LoginCount : MonoBehaviour
	{
		public int Count;
		void OnFacebookLogin() { Count++; }
	}

	[Fact]
	public void Log_in_loads_profile_and_three_friends_and_finds_the_score_to_beat()
	{
		LoginCount child = new GameObject("Child").AddComponent<LoginCount>();
		child.transform.parent = new GameObject("Parent").transform;
		FacebookFunctions f = LogIn();

		Assert.Equal(1, child.Count);

		Assert.Equal(new[] { "Ann", "Lee", "Paris" }, new[] { f.FirstName, f.LastName, f.Loacation });
		Assert.NotNull(f.ProfilePIcture);
		// User 1 has no score, so the board holds only the three friends, highest first.
		Assert.Equal(new[] { 600, 400, 200 }, FacebookFunctions.LeaderBord.Select(e => e.Score));
		Assert.All(FacebookFunctions.LeaderBord, e => Assert.NotNull(e.Picture));
		// The lowest score above 300 is 400, which belongs to friend 3.
		Assert.Equal("Cy Three", f.GetNextHigherScore(300).Name);
	}

	[Fact]
	public void Invite_to_two_friends_adds_500_coins()
	{
		new GameObject("ShopData").AddComponent<ShopData>();
		new GameObject("MyFlurry").AddComponent<MyFlurry>();
		// The invite result is shown in this window, which is found through ReferenceObject; its
		// child label carries the message checked below.
		GameObject popUp = new GameObject("FriendConformationWindow");
		new GameObject("Label").AddComponent<Text>().transform.parent = popUp.transform;
		popUp.SetActive(false);
		new GameObject("References").AddComponent<ReferenceObject>().referenceObjects.Add(popUp);
		FacebookFunctions f = LogIn();
		int coins = ShopData.NumberOfCoins;

		// The dialog returns these two friends as picked, and both become recipients of a single
		// request.
		fb.InvitePicks.AddRange(new[] { "2", "4" });
		f.AppRequset();
		EngineHost.Step(2);

		Assert.Equal(coins + 500, ShopData.NumberOfCoins);
		Assert.Equal(new[] { "2", "4" }, fb.AppRequests.Single().To);
		Assert.Equal("Friend Invitation Complete", popUp.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void Refused_log_in_leaves_the_settings_buttons_as_they_were()
	{
		// AcceptLogin keeps its default here, so the login started from the settings panel is
		// refused.
		FacebookFunctions f = new GameObject("Facebook").AddComponent<FacebookFunctions>();
		f.isTestGUI = false;
		EngineHost.Step(2);
		Settings settings = Scenes.SettingsPanel(new GameObject("Settings"));
		EngineHost.Step(2);

		settings.FBookLogIn();
		EngineHost.Step(3);

		Assert.True(settings.GBLogIn.activeSelf);
		Assert.False(settings.FBLogOut.activeSelf);
		Assert.False(FacebookManager.Instance.LoggedIn);
		Assert.Equal("Login cancelled", FacebookFunctions.ReturnMessage);
	}

	[Fact]
	public void First_log_in_creates_the_score_row_and_loads_the_current_challenge()
	{
		// The challenge is current for three more days, so the new score row records challenge 1
		// as the one being played.
		AddChallenge(1, 2, 500, 3);

		LogIn(true);

		Assert.Equal(1, ParseObject.GetQuery("GameScore").CountAsync().Result);
		ParseObject row = Row("GameScore", "FBUserID", "1");
		Assert.Equal("Ann", row.Get<string>("FirstName"));
		Assert.Equal(1, row.Get<int>("CurrentPlayingChallenge"));
		Assert.True(GlobaleChallenge.isGlobaleChallengeLoaded);
		Assert.Equal(500, GlobaleChallenge.Instance.CurrentChallenge.ItemValue);
	}

	[Fact]
	public void Distance_past_a_total_distance_challenge_is_recorded_and_wins_it()
	{
		// Challenge 1 asks for 500 meters in total, and challenge 2 comes after it.
		AddChallenge(1, 2, 500, 3);
		AddChallenge(2, 1, 3, 3);
		LogIn(true);

		// 650 meters passes the 500 target. A trophy is awarded, the run is kept as the record,
		// and the row moves on to challenge 2.
		GameOver(650);
		Scenes.WaitUntil(() => Row("GameScore", "FBUserID", "1").Get<int>("Trophy") == 1);

		Assert.Equal(650, Row("Challenge_Records", "UserID", "1").Get<int>("Value"));
		Assert.Equal(2, Row("GameScore", "FBUserID", "1").Get<int>("CurrentPlayingChallenge"));
	}

	[Fact]
	public void Google_Play_score_submitted_while_connected_changes_the_rank()
	{
		Singletone<GooglePlayConnection>.instance.account = new GooglePlayerTemplate("p1", "Ann");
		GooglePlayManager gp = Singletone<GooglePlayManager>.instance;
		GPLeaderBoard board = gp.AddLeaderBoard("board1", "Distance");
		// Before the submit the board reads 900, 500, 300, so the player is third. After 700 is
		// submitted it reads 900, 700, 500, and the player's place is 2.
		board.AddScore("p1", 300);
		board.AddScore("p2", 900);
		board.AddScore("p3", 500);
		gp.circle.AddRange(new[] { "p2", "p3" });
		MyGamePlayService service = new GameObject("GamePlay").AddComponent<MyGamePlayService>();
		service.LEADERBOARD_ID = "board1";
		service.LEADERBOARD_NAME = "Distance";
		// GetPlace gives -1 until both the board and the player have loaded.
		Assert.Equal(-1, service.GetPlace());
		Scenes.WaitUntil(() => gp.GetLeaderBoard("board1") != null && gp.player != null);
		Assert.Equal(3, service.GetPlace());

		service.SubmitScore(700);
		EngineHost.Step(2);

		Assert.Equal(2, service.GetPlace());
		Assert.Equal("Ann", gp.player.name);
		service.ShowAchievement();
		Assert.Equal("achievements", gp.shownUI);
	}

	[Fact]
	public void Stored_best_above_the_Facebook_score_is_posted_at_log_in()
	{
		// The stored best of 800 beats the 250 on the server, so logging in posts it.
		fb.Users["1"].Score = 250;
		P31Prefs.setInt("HigherScore", 800);

		LogIn();

		Assert.Equal(800, fb.Users["1"].Score);
	}

	[Fact]
	public void New_best_at_game_over_reaches_the_league_and_Google_Play()
	{
		Singletone<GooglePlayConnection>.instance.account = new GooglePlayerTemplate("p1", "Ann");
		Singletone<GooglePlayManager>.instance.AddLeaderBoard("board1", "Distance");
		MyGamePlayService service = new GameObject("GamePlay").AddComponent<MyGamePlayService>();
		service.LEADERBOARD_ID = "board1";
		service.LEADERBOARD_NAME = "Distance";
		// A target of 5000 keeps the 950-meter run from winning, so the challenge stays open while
		// the record is written.
		AddChallenge(1, 2, 5000, 3);
		LogIn(true);
		GameObject screen = new GameObject("CanvasGameOver");
		screen.SetActive(false);
		CanvasGameOver over = screen.AddComponent<CanvasGameOver>();
		over.Character = Scenes.BuildRun();
		new GameObject("Music").AddComponent<PlayBackgroundSounds>();
		over.Score = Scenes.Label("Score", screen);
		over.Coin = Scenes.Label("Coin", screen);
		// All these panels share one object, since the test reads only the labels.
		over.HigherScore = over.MisstionRoot = over.FacebookRoot = over.BonusX = over.BonusTotal = new GameObject("Panel");
		EngineHost.Step();
		Assert.Equal(-1, service.GetPlace());

		DataCenter.totlMetersRun = 950;
		// Activating the screen runs the whole game-over flow: the score row, the challenge record
		// and the Google Play board. On that board 950 is the only score, so it takes first place.
		screen.SetActive(true);
		Scenes.WaitUntil(() => Row("GameScore", "FBUserID", "1").Get<int>("Score") == 950);
		Scenes.WaitUntil(() => Row("Challenge_Records", "UserID", "1")?.Get<int>("Value") == 950);

		Assert.Equal(1, service.GetPlace());
	}

	[Fact]
	public void Twitter_post_goes_out_from_the_device_account()
	{
		// With an account set, the post goes out through EasySocial and lands in tweets.
		EasySocial.twitterAccount = "@ann";
		GameObject button = new GameObject("Tweet");
		button.AddComponent<TwitterPost>();
		EngineHost.Step();

		button.SendMessage("OnClick");

		Assert.Equal("Play this Grate Game youll Love it http://www.google.com", EasySocial.tweets.Single());
	}

	[Fact]
	public void Empty_score_list_gives_no_score_to_beat()
	{
		// With every score null nobody counts as a player, so there is nothing to beat.
		foreach (FacebookManager.GraphUser u in fb.Users.Values)
			u.Score = null;

		FacebookFunctions f = LogIn();

		Assert.Equal("Number Of Players : 0", FacebookFunctions.ReturnMessage);
		Assert.Null(f.GetNextHigherScore(0));
	}

	[Fact]
	public void Open_best_run_challenge_keeps_the_run_and_is_not_decided_before_it_ends()
	{
		// A best run challenge with target 3 that stays open three more days: the run is recorded
		// but no trophy is given yet.
		AddChallenge(1, 1, 3, 3);
		LogIn(true);

		GameOver(650);
		Scenes.WaitUntil(() => Row("Challenge_Records", "UserID", "1")?.Get<int>("Value") == 650);
		EngineHost.Step(2);

		Assert.True(myParseFunction.instance.isGlobaleChallengeOn);
		Assert.Equal(0, Row("GameScore", "FBUserID", "1").Get<int>("Trophy"));
	}

	[Fact]
	public void Expired_challenge_is_decided_by_the_records_without_this_run()
	{
		// The challenge expired a day ago, with records of 900 for user 2 and 500 for user 1. The
		// 650 run is not added, so user 1 loses to 900.
		AddChallenge(1, 1, 1, -1);
		foreach (var (user, value) in new[] { ("2", 900), ("1", 500) })
		{
			ParseObject record = new ParseObject("Challenge_Records");
			record["UserID"] = user;
			record["ChallengeID"] = 1;
			record["Round"] = 1;
			record["Value"] = value;
			record.SaveAsync();
		}
		bool? won = null;
		// The event is static, so the handler is removed in finally to keep it from firing in
		// later tests.
		myParseFunction.CheckGlobleChallengeDelegateResult seen = (isGood, isUpdate) => won = isGood;
		myParseFunction.OnChallengeResult += seen;
		try
		{
			LogIn(true);
			GameOver(650);
			Scenes.WaitUntil(() => won != null && !myParseFunction.instance.isGlobaleChallengeOn);
		}
		finally
		{
			myParseFunction.OnChallengeResult -= seen;
		}

		Assert.False(won);
		Assert.Equal(500, Row("Challenge_Records", "UserID", "1").Get<int>("Value"));
	}

	[Fact]
	public void Remembered_log_in_signs_in_silently_and_log_out_forgets_it()
	{
		// A kept session plus the FBLogIN flag makes the component log in on its own, with no call
		// to LogIN.
		fb.SessionKept = true;
		PlayerPrefs.SetInt("FBLogIN", 1);
		FacebookFunctions f = new GameObject("Facebook").AddComponent<FacebookFunctions>();
		f.isTestGUI = false;
		Scenes.WaitUntil(() => FacebookFunctions.ReturnMessage.StartsWith("Number Of Players"));
		Assert.Equal("Ann", f.FirstName);

		f.FacebookLogOut();
		Assert.False(fb.LoggedIn);
		// Logging out sets the flag back to 0, so the next start does not sign in silently.
		Assert.Equal(0, PlayerPrefs.GetInt("FBLogIN"));
	}

	[Fact]
	public void Posted_score_moves_me_up_the_board_and_my_score_reads_it_back()
	{
		fb.Users["1"].Score = 100;
		FacebookFunctions f = LogIn();

		// 700 beats the top friend's 600, so user 1 moves to the head of the board. GetMyScore
		// both returns the score and writes it to ReturnMessage.
		f.PostScore(700);
		EngineHost.Step(2);
		Assert.Equal("Ann Lee", FacebookFunctions.LeaderBord[0].Name);
		f.GetMyScore();
		EngineHost.Step(2);
		Assert.Equal("700", FacebookFunctions.ReturnMessage);
		Assert.Equal(700, f.GetMyScore());
	}

	class ChallengeButton : MonoBehaviour
	{
		/// <summary>
		/// Starts at -1 so that no reply can be told apart from zero friends.
		/// </summary>
		public int Friends = -1;
		void FinishChallenegeFriend(int friends) { Friends = friends; }
	}

	[Fact]
	public void Friends_not_playing_picked_in_the_dialog_are_counted_to_the_sender()
	{
		FacebookFunctions f = LogIn();
		ChallengeButton button = new GameObject("Challenge").AddComponent<ChallengeButton>();
		fb.InvitePicks.AddRange(new[] { "3", "4" });

		// Friends 3 and 4 are picked, so the count sent back to the button is 2.
		f.GetFriensNotPlaingGame(button.gameObject);
		EngineHost.Step(2);

		Assert.Equal(2, button.Friends);
	}

	[Fact]
	public void Invite_from_the_popup_logs_in_first_and_adds_1000_coins()
	{
		new GameObject("MyFlurry").AddComponent<MyFlurry>();
		FriendAndRateUs popup = new GameObject("FriendAndRateUs").AddComponent<FriendAndRateUs>();
		new GameObject("Facebook").AddComponent<FacebookFunctions>().isTestGUI = false;
		EngineHost.Step(2);
		fb.AcceptLogin = true;
		fb.InvitePicks.Add("3");
		int coins = DataCenter.totalCoinsGain;

		// The popup logs in first, then sends the invite to friend 3, which adds 1000 coins.
		popup.LoadFaceBook();
		Scenes.WaitUntil(() => DataCenter.totalCoinsGain > coins);

		Assert.True(fb.LoggedIn);
		Assert.Equal(new[] { "3" }, fb.AppRequests.Single().To);
		Assert.Equal(coins + 1000, DataCenter.totalCoinsGain);

		// A second invite with no friend picked adds no coins.
		fb.InvitePicks.Clear();
		popup.LoadFaceBook();
		EngineHost.Step(2);
		Assert.Equal(coins + 1000, DataCenter.totalCoinsGain);
	}

	[Fact]
	public void League_lists_the_top_30_scores_with_pictures_and_trophies()
	{
		// The 35 rows score 0 to 340 in steps of 10; odd i get Trophy 2 and even i get 0. Each
		// photo is saved and waited on before its row refers to it.
		for (int i = 0; i < 35; i++)
		{
			ParseFile photo = new ParseFile(i + ".jpg", Png());
			photo.SaveAsync().Wait();
			ParseObject score = new ParseObject("GameScore");
			score["FirstName"] = "P" + i;
			score["LastName"] = "L";
			score["Score"] = i * 10;
			score["Trophy"] = i % 2 * 2;
			score["Photo"] = photo;
			score.SaveAsync();
		}
		myParseFunction league = new GameObject("Parse").AddComponent<myParseFunction>();
		league.Grid = new GameObject("Grid");
		LeaugeStatsTemplate row = new GameObject("Row").AddComponent<LeaugeStatsTemplate>();
		row.Name = Scenes.Label("Name", row.gameObject);
		row.Score = Scenes.Label("Score", row.gameObject);
		row.Thropy = Scenes.Child("Thropy", row.gameObject, Vector3.zero).AddComponent<Image>();
		row.Picture = Scenes.Child("Picture", row.gameObject, Vector3.zero).AddComponent<RawImage>();
		league.Template = row.gameObject;
		league.Trophies.Add(new Sprite());
		// Only the top 30 scores are loaded, from i = 34 down to 5.
		Scenes.WaitUntil(() => league.GlobaleScore.Count == 30);

		league.HandleonLoadGlobaleScore();
		EngineHost.Step();

		LeaugeStatsTemplate[] rows = league.Grid.GetComponentsInChildren<LeaugeStatsTemplate>();
		Assert.Equal(Enumerable.Range(5, 30).Reverse().Select(i => "P" + i + " L " + i * 10), rows.Select(r => r.Name.text + " " + r.Score.text));
		Assert.All(rows, r => Assert.NotNull(r.Picture.texture));
		// The trophy image is shown exactly on rows from odd i, that is, where score / 10 is odd.
		Assert.Equal(rows.Select(r => int.Parse(r.Score.text) / 10 % 2 == 1), rows.Select(r => r.Thropy.gameObject.activeSelf));
	}
}
