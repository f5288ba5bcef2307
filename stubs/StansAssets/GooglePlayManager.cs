// Stands in for the Google Play plugin: the games service's player, leaderboards and native screens.
// The service's boards and the player's circle are set up by the host or a test; every call answers
// on a later frame through the dispatcher's events with a GooglePlayResult.
using System.Collections.Generic;

public class GooglePlayManager : Singletone<GooglePlayManager>
{
	public GooglePlayerTemplate player;
	public List<GPLeaderBoard> serviceLeaderBoards = new List<GPLeaderBoard>();
	public List<string> circle = new List<string>();
	public string shownUI;
	Dictionary<string, GPLeaderBoard> loaded = new Dictionary<string, GPLeaderBoard>();

	public GPLeaderBoard AddLeaderBoard(string id, string name)
	{
		GPLeaderBoard board = new GPLeaderBoard(id, name);
		serviceLeaderBoards.Add(board);
		return board;
	}

	public void showAchivmentsUI()
	{
		shownUI = "achievements";
	}

	public void showLeaderBoardsUI()
	{
		shownUI = "leaderboards";
	}

	public void showLeaderBoard(string leaderboardName)
	{
		shownUI = "leaderboard " + leaderboardName;
	}

	public void loadPlayer()
	{
		Answer("player_loaded", () => player = Singletone<GooglePlayConnection>.instance.account);
	}

	public void loadLeaderBoards()
	{
		Answer("leaderboards_loeaded", () =>
		{
			foreach (GPLeaderBoard board in serviceLeaderBoards)
				loaded[board.id] = board;
		});
	}

	public void submitScore(string leaderboardName, int score)
	{
		GPLeaderBoard board = serviceLeaderBoards.Find(b => b.name == leaderboardName);
		Answer("score_submited", () => board.AddScore(Singletone<GooglePlayConnection>.instance.account.playerId, score));
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard board;
		return leaderboardId != null && loaded.TryGetValue(leaderboardId, out board) ? board : null;
	}

	// Runs the service's work on a later frame if the player is still connected, then raises the event.
	void Answer(string eventName, System.Action work)
	{
		Singletone<GooglePlayConnection>.instance.Later(() =>
		{
			bool connected = GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
			if (connected)
				work();
			dispatch(eventName, new GooglePlayResult(connected, connected ? "" : "Not connected"));
		});
	}
}
