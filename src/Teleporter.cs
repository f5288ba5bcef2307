using UnityEngine;

public class Teleporter : MonoBehaviour {

	public GameObject endpoint;
	/// <summary>
	/// Inspector default only; Start and Update here do nothing with it.
	/// </summary>
	public float ExtraPoints = 500;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {}
}
