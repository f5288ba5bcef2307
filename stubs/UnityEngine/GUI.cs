// Stands in for the Unity engine: immediate-mode GUI; a button returns true when the host queued a press of its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static HashSet<string> pressed = new HashSet<string>();
		public static Color contentColor = Color.white;
		public static void DragWindow(Rect position) { }
	}


	public static class GUILayout
	{
		public static bool Button(string text) { return GUI.pressed.Remove(text); }
		public static void Label(string text) { }
		public static string TextField(string text) { return text; }
		public static string TextArea(string text) { return text; }
		public static void BeginVertical() { }
		public static void EndVertical() { }
	}

}
