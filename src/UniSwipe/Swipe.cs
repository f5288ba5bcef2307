using UnityEngine;

namespace UniSwipe
{
	/// <summary>
	/// One swipe: which way it went. SwipeManager hands every finished touch to Detect; a move
	/// shorter than Threshold (pixels) is a tap, not a swipe.
	/// </summary>
	public class Swipe
	{
		public static float Threshold;
		public static event System.EventHandler<SwipeArgs> OnSwipeDetected;

		public enumSwip Direction;

		/// <summary>
		/// The longer axis of the move gives the direction; with notify the observers hear of it.
		/// </summary>
		public static Swipe Detect(Vector2 start, Vector2 end, bool notify)
		{
			Vector2 delta = end - start;
			if (delta.magnitude < Threshold)
				return null;
			Swipe s = new Swipe();
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				s.Direction = delta.x > 0 ? enumSwip.Right : enumSwip.left;
			else
				s.Direction = delta.y > 0 ? enumSwip.Up : enumSwip.Down;
			if (notify && OnSwipeDetected != null)
				OnSwipeDetected(null, new SwipeArgs(s));
			return s;
		}

		public static void ClearEvent()
		{
			OnSwipeDetected = null;
		}
	}
}
