using UnityEngine;

/// <summary>
/// A jump pad: the upward speed it gives the runner. Bullets stop on it without destroying it.
/// </summary>
public class JumpBox : MonoBehaviour {

	public float JumpPower = 20;
}
