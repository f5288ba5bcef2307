using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ready-made items kept under this object; StageSpawner takes one by prefab name before it
/// instantiates a new one.
/// </summary>
public class ItemsPool : MonoBehaviour {

	public static List<GameObject> ItemsPoolList = new List<GameObject>();

	void Awake () {
		ItemsPoolList.Clear ();
		foreach (Transform t in transform)
			ItemsPoolList.Add (t.gameObject);
	}
}
