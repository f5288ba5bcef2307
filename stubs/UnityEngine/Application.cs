// Stands in for the Unity engine: Application, scenes, Resources, PlayerPrefs, Screen and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum NetworkReachability { ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();   // every OpenURL, for tests
		public static int targetFrameRate = -1;
		/// <summary>
		/// Always false here, while Unity gives true inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		// Set by the host or a test to stand for the device.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { string n = Engine.SceneName(index); if (n == null) Debug.LogError("Level " + index + " couldn't be loaded."); else Engine.LoadLevel(n); }
		/// <summary>
		/// Only records the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { OpenedURLs.Add(url); }

		internal static void Reset()
		{
			OpenedURLs.Clear(); targetFrameRate = -1; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; loadedLevelName = "";
		}
	}


	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum ScreenOrientation { Portrait }

	public static class Screen
	{
		/// <summary>
		/// Fixed and read-only here, while Unity reports the device's orientation and lets scripts
		/// set it.
		/// </summary>
		public static ScreenOrientation orientation { get { return ScreenOrientation.Portrait; } }
	}

	public static class Debug
	{
		/// <summary>
		/// Drops the message here, while Unity writes it to the console and log.
		/// </summary>
		public static void Log(object message) { }
		internal static void LogError(object message) { Error("Error: " + message); }
		internal static void LogException(Exception e) { Error("Exception: " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		static void Error(string s) { EngineHost.Errors.Add(s); Console.Error.WriteLine(s); }
	}
}
