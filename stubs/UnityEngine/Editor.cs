// Stands in for the Unity engine: the editor API the scripts name (UnityEditor), SceneManager and the SocialPlatforms namespace.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEditor
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MenuItem : Attribute { public string menuItem; public MenuItem(string itemName) { menuItem = itemName; } }

	// Records what the editor was asked to do: the scene opened and whether play mode was entered.
	public static class EditorApplication
	{
		public static string currentScene = "";
		public static bool isPlaying;
		public static bool OpenScene(string path) { currentScene = path; return true; }

		// As the editor's menu: runs the static [MenuItem] method whose path (its name without a " %e"-like shortcut) is menuItemPath.
		public static bool ExecuteMenuItem(string menuItemPath)
		{
			MethodInfo m = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
				.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.FirstOrDefault(x => x.GetCustomAttribute<MenuItem>() is MenuItem i && System.Text.RegularExpressions.Regex.Replace(i.menuItem, @" [%#&_]\S*$", "") == menuItemPath);
			m?.Invoke(null, null);
			return m != null;
		}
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
