/*
 * Declares only a static Instance reference, which nothing in this class assigns.
 */
using UnityEngine;

public class WordsSpawner : MonoBehaviour {
	
	public static WordsSpawner Instance;

}
