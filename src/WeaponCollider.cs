/*
 * Holds only the WeaponStayTime value; Start and Update are empty.
 */
using UnityEngine;

public class WeaponCollider : MonoBehaviour {
	
	public float WeaponStayTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
