// Stands in for the Chartboost ad plugin: interstitials cached by location once initialised, shown only when
// cached (a shown one must be cached again), kept in memory. Nothing plays here, so pause has nothing to hold.
using System.Collections.Generic;

namespace Chartboost
{
	public static class CBBinding
	{
		public static string appId;
		public static HashSet<string> cached = new HashSet<string>();
		public static List<string> shown = new List<string>();

		public static void init(string appId, string appSignature)
		{
			CBBinding.appId = appId;
			cached.Clear();
			shown.Clear();
		}

		public static void pause(bool paused)
		{
		}

		public static void cacheInterstitial(string location)
		{
			if (appId != null)
				cached.Add(location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cached.Contains(location ?? "Default");
		}

		public static void showInterstitial(string location)
		{
			if (cached.Remove(location))
				shown.Add(location);
		}
	}
}
