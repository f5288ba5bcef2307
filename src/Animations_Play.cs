using UnityEngine;

public class Animations_Play : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Uses the legacy animation property, so the object needs an Animation component with this
		// clip.
		animation.Play("Bus_Orange");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
