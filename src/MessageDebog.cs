/*
 * Draws the shared static message as a red label on every GUI pass.
 */
using UnityEngine;

public class MessageDebog : MonoBehaviour {

	public static string message ;
	void OnGUI () {
		GUI.contentColor = Color.red ; 
		GUILayout.Label (message);
	}
}
