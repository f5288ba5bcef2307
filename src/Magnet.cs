using UnityEngine;

/// <summary>
/// Settings of a magnet box: base seconds the magnet lasts before the shop level lengthens it.
/// </summary>
public class Magnet : MonoBehaviour {

	public float MegnetStayLength = 8;
}
