/*
 * Holds the inspector-filled pools of block prefabs, one list per role, and exposes them through a
 * static Instance. Each clsBlockList entry pairs a prefab with a GroupNo that callers such as
 * BlockListRoot filter on.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlocksList : MonoBehaviour {

	public static BlocksList Instance;

	public bool isStartUpBlocks;
	public bool isBlocks;
	public bool isTurnBlocks;
	public bool isTurnBeforBlocks;
	public bool isTurnAfter;
	public bool isItemsAndObsticlsBlocks;
	public bool isFlyItems;

	public List<clsBlockList> StartUpBlocks = new List<clsBlockList> ();
	public List<clsBlockList> Blocks = new List<clsBlockList> ();
	public List<clsBlockList> Turns = new List<clsBlockList> ();
	public List<clsBlockList> BeforeTruns = new List<clsBlockList> ();
	public List<clsBlockList> AfterTruns = new List<clsBlockList> ();
	public List<clsBlockList> ItemsAndObsticals = new List<clsBlockList> ();
	public List<clsBlockList> FlyItems = new List<clsBlockList> ();


	// Use this for initialization
	void Start () {
		// Assigned in Start, so Instance stays null for code that reads it before this Start runs.
		Instance = this;
	}
}

[System.Serializable]
public class clsBlockList{
	public GameObject BlocksList;
	public int GroupNo;
	public bool isDontCheckForSpawning;
	public int MinDistance;
	public bool isDontSpawnBeforAndAfterTurn;
}
