/*
 * Keeps one Google Play Games object alive across scenes. Awake subscribes to connection and
 * manager events, then starts the connection. When the connection reports it is initialised,
 * OnConnect connects and requests the leaderboards. When a player connects, the player info is
 * loaded and printed. Callers can open the achievement and leaderboard screens, submit scores to
 * LEADERBOARD_NAME while connected, and read the player's social all-time rank from
 * LEADERBOARD_ID. OnDestroy removes the listeners whose plugin singletons still exist.
 */
using UnityEngine;

public class MyGamePlayService : MonoBehaviour {

	public static MyGamePlayService instance = null;
	public static bool isStarted;

	public string LEADERBOARD_ID;
	public string LEADERBOARD_NAME;

	void Awake()
	{
		// isStarted is static, so copies created by later scene loads destroy themselves, and only
		// the first instance keeps listening.
		if(isStarted)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		isStarted = true;

		instance = this;
		
		Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
		Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);
		Singletone<GooglePlayConnection>.instance.addEventListener("connection_initialized", OnConnect);
		

		Singletone<GooglePlayManager>.instance.addEventListener("achievement_updated",OnAchivmentUpdated);
		Singletone<GooglePlayManager>.instance.addEventListener("player_loaded",OnPlayerInfoLoaded);
		Singletone<GooglePlayManager>.instance.addEventListener("score_submited",OnScoreSubmited);

		// If the connection was made before this object subscribed, the player_connected event has
		// already passed, so the handler is called directly.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
			
		}

		Singletone<GooglePlayConnection>.instance.start(5);
	}
	
	// Use this for initialization
	void Start () {


	}
	
	public void ShowAchievement()
	{

		Singletone<GooglePlayManager>.instance.showAchivmentsUI();
	}
	
	public void ShowLeaderBord()
	{
		Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
	}
	
	public void ShowLeaderBord(string LeaderBordName)
	{
		Singletone<GooglePlayManager>.instance.showLeaderBoard(LeaderBordName);
	}
	
	public void SubmitScore(int Score)
	{
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			Singletone<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME,Score);

		}
	}
	
	public int GetPlace()
	{
		GPLeaderBoard lb = Singletone<GooglePlayManager>.instance.GetLeaderBoard (LEADERBOARD_ID);
		// Returns -1 when GetLeaderBoard has no board for LEADERBOARD_ID; callers must treat -1 as
		// "no rank".
		if(lb == null)
			return -1;
		int rank = lb.GetRank(GPCollectionType.COLLECTION_SOCIAL, GPBoardTimeSpan.TIME_SPAN_ALL_TIME);
		return rank;
	}
	
	public void LoadLeaderBords()
	{
		// The listener is added on each call and removed in OnLeaderBoardsLoaded, so each load
		// request gets one callback. The event name string is matched exactly as written.
		Singletone<GooglePlayManager>.instance.addEventListener("leaderboards_loeaded",OnLeaderBoardsLoaded);
		Singletone<GooglePlayManager>.instance.loadLeaderBoards();
	}

	//event hendlers
	void OnConnect() {
		
		
		// Connecting waits until the connection reports it is initialised. The leaderboards are
		// requested right after, so GetPlace has data to read.
		Singletone<GooglePlayConnection>.instance.connect();
		LoadLeaderBords();
	}
	
	void OnAchivmentsLoaded(CEvent e) {
		Singletone<GooglePlayManager>.instance.removeEventListener("achievements_loaded", OnAchivmentsLoaded);
		
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) {
		} else {
		}
	}
	
	void OnAchivmentUpdated(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		
	}
	
	void OnLeaderBoardsLoaded(CEvent e) {
		Singletone<GooglePlayManager>.instance.removeEventListener("leaderboards_loeaded", OnLeaderBoardsLoaded);
		
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) {
			
			if(Singletone<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID) == null)
			{
				return;
			}
			
		} else {
		}
	}
	
	void OnScoreSubmited(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		
	}
	
	void OnPlayerInfoLoaded(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) {
			print (Singletone<GooglePlayManager>.instance.player.name);
		}else {
			print("error: " + result.message);
		}
	}
	
	void OnPlayerDisconnected() {
		print ("Player disconnected");
	}
	
	void OnPlayerConnected() {
		Singletone<GooglePlayManager>.instance.loadPlayer();
	}
	
	
	void OnDestroy() 
	{
		// The IsDestroyed checks avoid reaching plugin singletons that are already torn down, for
		// example while the application shuts down.
		if(!Singletone<GooglePlayConnection>.IsDestroyed) {
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
		}
		
		if(!Singletone<GooglePlayManager>.IsDestroyed) {
			Singletone<GooglePlayManager>.instance.removeEventListener("achievement_updated", OnAchivmentUpdated);
			Singletone<GooglePlayManager>.instance.removeEventListener("player_loaded", OnPlayerInfoLoaded);
			Singletone<GooglePlayManager>.instance.removeEventListener("score_submited", OnScoreSubmited);
		}
	}
}
