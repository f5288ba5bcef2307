// The social jobs from their start: Facebook log in and friends, an invite, the global challenge,
// a Google Play score and a tweet, with the plugins' local stand-ins answering.
using System;
using System.Linq;
using System.Threading;
using Parse;
using UnityEngine;

public static class SocialDemo
{
	public static void Run()
	{
		// Parse service state is cleared before the challenge row below is saved.
		ParseObject.ClearService();
		// One 24-byte buffer is used as the picture of every user.
		byte[] png = new byte[24];
		png[0] = 0x89; png[1] = (byte)'P'; png[2] = (byte)'N'; png[3] = (byte)'G'; png[19] = 64; png[23] = 64;
		FacebookManager fb = FacebookManager.Instance;
		fb.AddUser("1", "Ann", "Lee", "Paris", null, png);
		string[] names = { "Bo", "Cy", "Di" };
		for (int i = 0; i < 3; i++)
		{
			// Friends with IDs 2, 3 and 4 get scores 600 - 200 * i: 600, 400 and 200. All three
			// are friends of user "1".
			fb.AddUser((i + 2).ToString(), names[i], "Friend", null, 600 - 200 * i, png);
			fb.AddFriend("1", (i + 2).ToString());
		}
		// The device user is "1".
		fb.DeviceUserId = "1";
		ParseObject c = new ParseObject("Challenges");
		// The challenge started a day ago and ends in three days, so the current time falls inside
		// it.
		c["ID"] = 1; c["Round"] = 1; c["ItemCode"] = 2; c["Value"] = 500; c["Challenge_Title"] = "Run 500 m in all";
		c["Started_Date_Time"] = DateTime.UtcNow.AddDays(-1); c["Expired_Date_Time"] = DateTime.UtcNow.AddDays(3);
		c.SaveAsync();

		FacebookFunctions f = new GameObject("Facebook").AddComponent<FacebookFunctions>();
		f.isTestGUI = false;
		new GameObject("Parse").AddComponent<myParseFunction>();
		new GameObject("Challenge").AddComponent<GlobaleChallenge>();
		new GameObject("ShopData").AddComponent<ShopData>();
		new GameObject("References").AddComponent<ReferenceObject>();
		EngineHost.Step(2);
		// The first log-in is made before AcceptLogin is set, so the printed state shows the
		// refused path.
		f.LogIN();
		EngineHost.Step(2);
		Console.WriteLine("Refused log in: logged in " + fb.LoggedIn + ", message \"" + FacebookFunctions.ReturnMessage + "\"");

		fb.AcceptLogin = true;
		f.LogIN();
		// Waits until the challenge is on and all three friends are in the leader board.
		Until(() => myParseFunction.instance.isGlobaleChallengeOn && FacebookFunctions.LeaderBord.Count == 3);
		Console.WriteLine("Logged in as " + f.FirstName + " " + f.LastName + " from " + f.Loacation);
		Console.WriteLine("Friends: " + string.Join(", ", FacebookFunctions.LeaderBord.Select(e => e.Name + " " + e.Score)));
		// With friend scores 600, 400 and 200, a score of 300 lies between 200 and 400.
		Console.WriteLine("Score to beat at 300 m: " + f.GetNextHigherScore(300).Score);
		Console.WriteLine("Challenge loaded: " + GlobaleChallenge.Instance.CurrentChallenge.Title);

		// Friends 2 and 3 are picked for the invite, and the coin count is taken before the
		// request.
		fb.InvitePicks.AddRange(new[] { "2", "3" });
		int coins = ShopData.NumberOfCoins;
		f.AppRequset();
		EngineHost.Step(2);
		Console.WriteLine("Invited 2 friends: coins " + coins + " -> " + ShopData.NumberOfCoins);
		f.PostScore(700);
		EngineHost.Step(2);
		f.GetMyScore();
		EngineHost.Step(2);
		Console.WriteLine("Posted 700 m: my score on Facebook " + FacebookFunctions.ReturnMessage);

		myParseFunction.instance.SubmitGloableChallenge(650);
		Until(() => !myParseFunction.instance.isGlobaleChallengeOn);
		// .Result blocks until the query for user "1" returns its GameScore row.
		ParseObject row = ParseObject.GetQuery("GameScore").WhereEqualTo("FBUserID", "1").FirstAsync().Result;
		Console.WriteLine("Ran 650 m in the challenge: trophies " + row.Get<int>("Trophy"));
		f.FacebookLogOut();
		Console.WriteLine("Logged out: logged in " + fb.LoggedIn + ", remembered " + PlayerPrefs.GetInt("FBLogIN"));

		// The board holds scores of 900 and 500 from other players, so the 700 submitted below
		// falls between them.
		Singletone<GooglePlayConnection>.instance.account = new GooglePlayerTemplate("p1", "Ann");
		GPLeaderBoard board = Singletone<GooglePlayManager>.instance.AddLeaderBoard("board1", "Distance");
		board.AddScore("p2", 900);
		board.AddScore("p3", 500);
		// The static isStarted flag is cleared before a new service is added.
		MyGamePlayService.isStarted = false;
		MyGamePlayService gp = new GameObject("GamePlay").AddComponent<MyGamePlayService>();
		gp.LEADERBOARD_ID = "board1";
		gp.LEADERBOARD_NAME = "Distance";
		Until(() => Singletone<GooglePlayManager>.instance.GetLeaderBoard("board1") != null);
		gp.SubmitScore(700);
		EngineHost.Step(2);
		Console.WriteLine("Google Play rank after 700 m: " + board.GetRank(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME));

		EasySocial.twitterAccount = "@ann";
		GameObject tweet = new GameObject("Tweet");
		tweet.AddComponent<TwitterPost>();
		EngineHost.Step();
		tweet.SendMessage("OnClick");
		Console.WriteLine("Tweeted: " + EasySocial.tweets.Last());
	}

	/// <summary>
	/// Steps up to 500 times, sleeping 2 ms after each step, and returns without any error if done
	/// never turns true.
	/// </summary>
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
	}
}
