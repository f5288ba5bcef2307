// Stands in for the Prime31 prefs plugin (cloud-synced preferences): here plain PlayerPrefs.
using UnityEngine;

public static class P31Prefs
{
	public static int getInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void setInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
