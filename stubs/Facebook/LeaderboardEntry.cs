// Stands in for the Facebook plugin helpers: one row of the friends' score leaderboard.
using UnityEngine;

namespace Facebook
{
	public class LeaderboardEntry
	{
		public string Id;
		public string Name;
		public int Score;
		public Texture2D Picture;
	}
}
