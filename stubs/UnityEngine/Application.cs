// Stands in for the Unity engine: Application, scenes, Resources, PlayerPrefs, Screen and Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>();   // every OpenURL, for tests
		public static int targetFrameRate = -1;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		// Set by the host or a test to stand for the device.
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isQuitting { get; private set; }
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { string n = Engine.SceneName(index); if (n == null) Debug.LogError("Level " + index + " couldn't be loaded."); else Engine.LoadLevel(n); }
		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		public static void Quit() { isQuitting = true; }

		internal static void Reset()
		{
			OpenedURLs.Clear(); targetFrameRate = -1; platform = RuntimePlatform.Android; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			isQuitting = false; loadedLevel = -1; loadedLevelName = "";
		}
	}


	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) && o != null ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		// Set by the host or a test to stand for the device.
		public static int width = 720, height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		internal static void Reset() { width = 720; height = 1280; orientation = ScreenOrientation.Portrait; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Log.Add(Str(message)); }
		public static void LogWarning(object message) { EngineHost.Log.Add("Warning: " + Str(message)); }
		public static void LogError(object message) { Error("Error: " + Str(message)); }
		public static void LogException(Exception e) { Error("Exception: " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		static string Str(object m) { return m == null ? "Null" : m.ToString(); }
		static void Error(string s) { EngineHost.Log.Add(s); EngineHost.Errors.Add(s); Console.Error.WriteLine(s); }
	}
}
