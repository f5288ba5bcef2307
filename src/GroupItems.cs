using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A spot in a block where StageSpawner places one of Items. Spots sharing a GroupID form one
/// layout, and only one layout per block is filled unless SpawnOnAllGroup is set.
/// </summary>
public class GroupItems : MonoBehaviour {

	public int GroupID;
	public bool SpawnOnAllGroup;
	public bool AlwaysSpawn;
	public bool isSpawnArc;
	public bool isDontSpecialItem;
	public List<GameObject> Items = new List<GameObject>();
}
