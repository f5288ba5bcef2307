using UnityEngine;

public class TargetFPS : MonoBehaviour {

	public int FPS = 300;
	// Use this for initialization
	void Start ()
	{
		// The platform may cap the frame rate below this value.
		Application.targetFrameRate = FPS;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
