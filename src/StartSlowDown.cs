using UnityEngine;

/// <summary>
/// Only holds Inspector values; Start and Update do nothing with them.
/// </summary>
public class StartSlowDown : MonoBehaviour {

	public float SpeedReduseTIme=5;
	public enumCharacterPostion expectionPostion=enumCharacterPostion.none;
	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
