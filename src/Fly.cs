using UnityEngine;

/// <summary>
/// Only logs when it touches an object tagged Player; the flight settings are not read here.
/// </summary>
public class Fly : MonoBehaviour {
	
	public float FlyHeight=5;
	public float FlyingSpeed= 20;
	public float FlyingDuration=10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	void OnCollisionEnter(Collision collision) {


		if (collision.collider.tag=="Player"){
			print("Player");
		}
	}
	
}
