// Stands in for the EasySocial native sharing plugin: posts to the Twitter account signed in on the
// device (chosen by the host or a test; none means posting is not possible), kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EasySocial
{
	public static event Action<SocialResult> twitterPostEvent;

	public static string twitterAccount;
	public static List<string> tweets = new List<string>();

	public static bool CanPostToTwitter()
	{
		return !string.IsNullOrEmpty(twitterAccount);
	}

	public static void PostToTwitter(string message, Texture2D image, string url)
	{
		SocialResult result = SocialResult.Failed;
		if (CanPostToTwitter())
		{
			tweets.Add(message + " " + url);
			result = SocialResult.Success;
		}
		if (twitterPostEvent != null)
			twitterPostEvent(result);
	}
}
