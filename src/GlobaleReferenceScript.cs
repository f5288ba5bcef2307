using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene-wide list of shared materials, looked up by name (SetMaterial).
/// </summary>
public class GlobaleReferenceScript : MonoBehaviour
{
	public static GlobaleReferenceScript Instance;
	public List<clsGlobaleReference> GlobaleReference = new List<clsGlobaleReference>();

	void Awake()
	{
		Instance = this;
	}
}
