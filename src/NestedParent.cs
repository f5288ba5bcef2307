using UnityEngine;

/// <summary>
/// Put on a collider that is part of a bigger obstacle: a bullet destroys Parent instead of the
/// collider alone.
/// </summary>
public class NestedParent : MonoBehaviour {

	public GameObject Parent;
}
