// Stands in for the Unity engine: immediate-mode GUI; a button returns true when the host queued a press of its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static HashSet<string> pressed = new HashSet<string>();
		public static Color contentColor = Color.white;
		public static void DragWindow(Rect position) { }
	}


	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.pressed.Remove(text); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}

}
