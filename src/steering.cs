/*
 * Holds Speed and DefaultTime settings, both 10 by default, and has no behaviour.
 */
using UnityEngine;

public class steering : MonoBehaviour {


	public float Speed = 10;
	public float DefaultTime = 10;
	
}
