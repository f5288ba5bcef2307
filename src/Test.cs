using UnityEngine;

public class Test : MonoBehaviour
{
	public float blendValue = .2f;
	public float Speed = 1;
	bool isSwitch = false;
	// Use this for initialization
	void Start () {
		// Alpha 0.1 only shows if the material's shader uses alpha.
		Color v = renderer.material.color;
		v.a = .1f;
		renderer.material.color = v;
	}
	
	// Update is called once per frame
	void Update ()
	{

	
	}
}
