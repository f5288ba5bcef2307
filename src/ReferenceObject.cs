using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene objects and templates that scripts look up by name ("CoinReceived", "CoinGroupFlying",
/// the tutorial fingers "SlideRight", "Jump", "SlideUnder", "FriendConformationWindow").
/// </summary>
public class ReferenceObject : MonoBehaviour {

	public static ReferenceObject Instance;
	public List<GameObject> referenceObjects = new List<GameObject>();

	void Awake () {
		Instance = this;
	}
}
