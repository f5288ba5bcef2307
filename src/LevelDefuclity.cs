using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One speed stage of a run, as StageSpawner steps through them: the run speed and animation
/// factor, the meters until the next stage (Points), the block group, the fixed blocks and the
/// special items that may appear.
/// </summary>
[System.Serializable]
public class LevelDefuclity
{
	public float Speed = 15;
	public float AnimationSpeedFactor = 5;
	public int Points = 500;
	public int GroupID = -1;
	public bool isRandom = true;
	public GameObject CaveBlock;
	public List<clsblocksSetttings> BlockSettings = new List<clsblocksSetttings>();
	public List<clsSpacailItemsSpawn> spawnSpacailItems = new List<clsSpacailItemsSpawn>();
}
