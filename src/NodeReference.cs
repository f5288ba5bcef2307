using UnityEngine;

public class NodeReference : MonoBehaviour
{

	/// <summary>
	/// Set by GeneratePlateform when the T block is built; Player reads it on TTrigger.
	/// </summary>
	public clsDirectionNode ReferenceNode;
	public bool isLeft = true;
	public bool isRight = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
