// Stands in for the Unity engine: the editor API the scripts name (UnityEditor), SceneManager and the SocialPlatforms namespace.
using System;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MenuItem : Attribute { public MenuItem(string itemName) { } }

	// Records what the editor was asked to do: the scene opened and whether play mode was entered.
	public static class EditorApplication
	{
		public static string currentScene = "";
		public static bool isPlaying;
		public static bool OpenScene(string path) { currentScene = path; return true; }
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace but call nothing in it.
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace but call nothing in it.
	public interface ILocalUser { }
}
