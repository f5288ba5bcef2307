// Stands in for the Google Play plugin: a leaderboard of the games service, each player's best score
// (none here grows old enough to leave a daily or weekly span, so every span reads the same), and the
// signed-in player's rank among everyone or among the players of their circle.
using System.Collections.Generic;
using System.Linq;

public class GPLeaderBoard
{
	public string id;
	public string name;
	Dictionary<string, long> scores = new Dictionary<string, long>();

	public GPLeaderBoard(string id, string name)
	{
		this.id = id;
		this.name = name;
	}

	public void AddScore(string playerId, long score)
	{
		if (!scores.ContainsKey(playerId) || scores[playerId] < score)
			scores[playerId] = score;
	}

	// 1 for the best; -1 when the signed-in player has no score here.
	public int GetRank(GPCollectionType collection, GPBoardTimeSpan timeSpan)
	{
		GooglePlayerTemplate me = Singletone<GooglePlayConnection>.instance.account;
		if (!scores.ContainsKey(me.playerId))
			return -1;
		List<string> circle = Singletone<GooglePlayManager>.instance.circle;
		return 1 + scores.Count(s => s.Key != me.playerId && s.Value > scores[me.playerId]
			&& (collection == GPCollectionType.COLLECTION_PUBLIC || circle.Contains(s.Key)));
	}
}
