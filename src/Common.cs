using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public class Common
{
	/// <summary>
	/// True when every axis of the two vectors differs by less than offset.
	/// </summary>
	public static bool ComapreVecter3(Vector3 v1, Vector3 v2, float offset)
	{
		return Mathf.Abs(v1.x - v2.x) < offset && Mathf.Abs(v1.y - v2.y) < offset && Mathf.Abs(v1.z - v2.z) < offset;
	}
}
