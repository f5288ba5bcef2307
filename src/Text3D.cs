/*
 * Maps letter strings to GameObjects through the TextList set in the Inspector. The static
 * GetTextObject returns the first entry whose Latter matches, or null if none does. It needs
 * Instance, which is set in Start.
 */
using UnityEngine;
using System.Collections.Generic;


public class Text3D : MonoBehaviour {

   
	public static Text3D Instance;
	public List<clsText3D> TextList = new List<clsText3D>();


	// Use this for initialization
	void Start () {
	
		Instance = this;
	}
	
	
	public static GameObject GetTextObject(string letter)
	{
		clsText3D myObject = Instance.TextList.Find((clsText3D m)=>m.Latter == letter);

		if(myObject != null)
			return myObject.Object;

		return null;
	}
	
}

[System.Serializable]
public class clsText3D{

	public string Latter;
	public GameObject Object;
}
