// Stands in for the Unity engine: Input, fed by the host's queued touches and key presses.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Space = 32, A = 97, D = 100, S = 115, W = 119, UpArrow = 273, DownArrow, RightArrow, LeftArrow }

	// Queued touches reach Input one per frame, in the order queued.
	public static class Input
	{
		internal static Queue<Touch> queued = new Queue<Touch>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];

		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(pressed); pressed.Clear();
			current = queued.Count > 0 ? new[] { queued.Dequeue() } : new Touch[0];
		}

		internal static void Reset() { queued.Clear(); pressed.Clear(); down.Clear(); current = new Touch[0]; }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}
}
