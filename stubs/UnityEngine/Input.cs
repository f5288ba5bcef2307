// Stands in for the Unity engine: Input, fed by the host's queued touches and key presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	// Queued touches reach Input one per frame, in the order queued; a touch also drives mouse button 0 as on a device.
	public static class Input
	{
		internal static Queue<KeyValuePair<Vector2, TouchPhase>> queued = new Queue<KeyValuePair<Vector2, TouchPhase>>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static Vector2 lastTouch;
		static bool touching;
		public static Vector3 mousePosition { get; private set; }

		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(pressed); held = new HashSet<KeyCode>(pressed); pressed.Clear();
			if (queued.Count > 0)
			{
				KeyValuePair<Vector2, TouchPhase> q = queued.Dequeue();
				Touch t = new Touch { position = q.Key, phase = q.Value, tapCount = 1, deltaTime = Time.unscaledDeltaTime };
				t.deltaPosition = q.Value == TouchPhase.Began ? Vector2.zero : q.Key - lastTouch;
				lastTouch = q.Key;
				current = new[] { t };
				mousePosition = q.Key;
				if (q.Value == TouchPhase.Began) { down.Add(KeyCode.Mouse0); touching = true; }
				if (q.Value == TouchPhase.Ended || q.Value == TouchPhase.Canceled) { up.Add(KeyCode.Mouse0); touching = false; }
			}
			if (touching) held.Add(KeyCode.Mouse0);
		}

		internal static void EndFrame()
		{
			up = new HashSet<KeyCode>(held); up.Remove(KeyCode.Mouse0);
			current = new Touch[0];
		}

		internal static void Reset() { queued.Clear(); pressed.Clear(); down.Clear(); held.Clear(); up.Clear(); current = new Touch[0]; touching = false; mousePosition = Vector3.zero; }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
	}
}
