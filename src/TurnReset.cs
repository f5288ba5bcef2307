/*
 * Reactivates every object in ResetObjects and re-enables its collider. This happens whenever the
 * component is enabled, and again when Reset is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnReset : MonoBehaviour {
	
	public List<GameObject> ResetObjects = new List<GameObject>();
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable()
	{
		foreach(GameObject mObject in ResetObjects)
		{
			mObject.SetActive(true);
			if(mObject.collider)
				mObject.collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is added or reset.
	/// </summary>
	public void Reset()
	{
		foreach(GameObject mObject in ResetObjects)
		{
			mObject.SetActive(true);
			if(mObject.collider)
				mObject.collider.enabled = true;
		}
	}
}
