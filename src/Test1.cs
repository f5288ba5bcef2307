using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching it adds no behaviour.
/// </summary>
public class Test1 : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
