using UnityEngine;

/// <summary>
/// A bar whose Bar child is scaled along x to Value, from 0 (empty) to 1 (full).
/// </summary>
public class MyProgressBar : MonoBehaviour {

	public float Value;
	public Transform Bar;

	void Update () {
		if (Bar != null)
			Bar.localScale = new Vector3 (Mathf.Clamp01 (Value), Bar.localScale.y, Bar.localScale.z);
	}
}
