using UnityEngine;

/// <summary>
/// On-screen debug button that has no action yet.
/// </summary>
public class FbTestGUIScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUILayout.Button("Share Face Book"))
        {
        }
    }
}
