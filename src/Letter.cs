using UnityEngine;

/// <summary>
/// The letter a word pickup carries.
/// </summary>
public class Letter : MonoBehaviour {

	public string letter;
}
