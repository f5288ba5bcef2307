using UnityEngine;

public class HeySound : MonoBehaviour {
	public GameObject HeySound1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Turns on the sound object only for a collider named exactly Quad.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Quad"){
			{HeySound1.SetActive(true);}
					}
	}

}
