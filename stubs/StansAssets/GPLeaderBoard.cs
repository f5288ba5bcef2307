// Stands in for the Google Play plugin: a leaderboard of the games service, each player's best score
// per time span, and the signed-in player's rank among everyone or among the players of their circle.
using System.Collections.Generic;
using System.Linq;

public class GPLeaderBoard
{
	public string id;
	public string name;
	Dictionary<GPBoardTimeSpan, Dictionary<string, long>> best = new Dictionary<GPBoardTimeSpan, Dictionary<string, long>>();

	public GPLeaderBoard(string id, string name)
	{
		this.id = id;
		this.name = name;
		foreach (GPBoardTimeSpan span in new[] { GPBoardTimeSpan.TIME_SPAN_DAILY, GPBoardTimeSpan.TIME_SPAN_WEEKLY, GPBoardTimeSpan.TIME_SPAN_ALL_TIME })
			best[span] = new Dictionary<string, long>();
	}

	public void AddScore(string playerId, long score)
	{
		foreach (Dictionary<string, long> scores in best.Values)
			if (!scores.ContainsKey(playerId) || scores[playerId] < score)
				scores[playerId] = score;
	}

	// 1 for the best; -1 when the signed-in player has no score here.
	public int GetRank(GPCollectionType collection, GPBoardTimeSpan timeSpan)
	{
		GooglePlayerTemplate me = Singletone<GooglePlayConnection>.instance.account;
		Dictionary<string, long> scores = best[timeSpan];
		if (me == null || !scores.ContainsKey(me.playerId))
			return -1;
		List<string> circle = Singletone<GooglePlayManager>.instance.circle;
		return 1 + scores.Count(s => s.Key != me.playerId && s.Value > scores[me.playerId]
			&& (collection == GPCollectionType.COLLECTION_PUBLIC || circle.Contains(s.Key)));
	}
}
