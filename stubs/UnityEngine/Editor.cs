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
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
}
