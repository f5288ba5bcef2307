using UnityEngine;

/// <summary>
/// A named shared material in GlobaleReferenceScript's list.
/// </summary>
[System.Serializable]
public class clsGlobaleReference
{
	public string RefName;
	public Material obc;
}
