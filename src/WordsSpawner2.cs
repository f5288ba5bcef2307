/*
 * Declares a static Instance, plus clsWordsSettings, a serializable record of meters, a word list
 * and a distance range (50 to 150 by default).
 */
using UnityEngine;
using System.Collections.Generic;

public class WordsSpawner2 : MonoBehaviour {
	
	public static WordsSpawner2 Instance;
}


[System.Serializable]
public class clsWordsSettings{
	
	
	public int Meters;
	public List<string> Words = new List<string>();
	public int minDistance = 50;
	public int maxDistance = 150;

}
