// Stands in for the EasyTouch plugin: a scene object that turns the engine's touches into gestures.
// Only drags are made here: On_Drag each frame the first touch moves, On_DragEnd when it lifts.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public static event System.Action<Gesture> On_Drag;
	public static event System.Action<Gesture> On_DragEnd;

	private bool isTouching = false;
	private Vector2 lastPosition;

	void Update()
	{
		if (Input.touches.Length == 0)
			return;
		Touch t = Input.touches[0];
		if (t.phase == TouchPhase.Began)
		{
			isTouching = true;
			lastPosition = t.position;
			return;
		}
		if (!isTouching)
			return;
		Gesture gesture = new Gesture();
		gesture.deltaPosition = t.position - lastPosition;
		lastPosition = t.position;
		if (t.phase == TouchPhase.Moved)
		{
			if (On_Drag != null)
				On_Drag(gesture);
		}
		else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
		{
			isTouching = false;
			if (On_DragEnd != null)
				On_DragEnd(gesture);
		}
	}
}
