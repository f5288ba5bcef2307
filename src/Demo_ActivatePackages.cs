/*
 * Turns on one of four assigned objects, or loads the MainMenue scene, when this object's trigger
 * meets an object with a matching name.
 */
using UnityEngine;

public class Demo_ActivatePackages : MonoBehaviour {
	public GameObject Package1;
	public GameObject Package3;
	public GameObject CrashSound;
	public GameObject Ohno;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{

		// Matching is by exact GameObject name, and objects are only switched on here, never off.
		if (other.gameObject.name == "Quad"){
		{Package1.SetActive(true);}
		}else
			if (other.gameObject.name == "Quad1"){
			{Package3.SetActive(true);}
		}else
			if (other.gameObject.name == "Road_Rock"){
			{CrashSound.SetActive(true);}
		}else
			if (other.gameObject.name == "Quad2"){
			{Ohno.SetActive(true);}
		}
		else
			if (other.gameObject.name == "Quad3"){
				{Application.LoadLevel("MainMenue");}
		}
	}

}
