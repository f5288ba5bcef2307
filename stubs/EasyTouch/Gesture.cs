// Stands in for the EasyTouch plugin: the gesture handed to its events; here the finger's move since
// the last frame, in screen pixels.
using UnityEngine;

public class Gesture
{
	public Vector2 deltaPosition;
}
