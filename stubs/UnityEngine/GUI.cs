// Stands in for the Unity engine: immediate-mode GUI; a button returns true when the host queued a press of its label.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { internal GUILayoutOption() { } }

	public static class GUI
	{
		internal static HashSet<string> pressed = new HashSet<string>();
		public static readonly List<string> Drawn = new List<string>();   // labels and button texts drawn in the last OnGUI pass
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public delegate void WindowFunction(int id);

		internal static void BeginFrame() { Drawn.Clear(); }
		internal static bool Press(string label)
		{
			Drawn.Add(label ?? "");
			return label != null && pressed.Remove(label);
		}

		public static bool Button(Rect position, string text) { return Press(text); }
		public static void Label(Rect position, string text) { Drawn.Add(text); }
		public static string TextField(Rect position, string text) { return text; }
		public static string TextArea(Rect position, string text) { return text; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { Drawn.Add(text); func(id); return clientRect; }
		public static void DragWindow(Rect position) { }
		public static void DragWindow() { }
	}


	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Press(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Drawn.Add(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

}
