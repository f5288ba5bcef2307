/*
 * Data holders: clsSpacailItemsSpawn is a spawn rule editable in the inspector; clsSpawnedItems
 * records one item's spawn count and last spawn position.
 */
using System;
using UnityEngine;

[Serializable]
public class clsSpacailItemsSpawn
{

	public enumFrequent Frequent;
	public int StartAt;
	public int Limit;
	public float MinDistance;
	public GameObject obj;
}

public class clsSpawnedItems
{
	public string ItemName;
	public int spawnTimes;
	public float LastSpawnPostion;
}
