using UnityEngine;

public class Pedestrians_Move : MonoBehaviour {

			public	float MoveSpeed=15f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Moves forward 2 units per second; MoveSpeed is not used.
		transform.position = transform.position + transform.forward * Time.deltaTime *2;
	}
}
