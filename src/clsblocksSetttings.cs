using UnityEngine;

/// <summary>
/// A block placed at a fixed spot of the track: StageSpawner puts obj in when its spawn index
/// reaches after (the tutorial blocks, while "IsTutComplete" is 0).
/// </summary>
[System.Serializable]
public class clsblocksSetttings
{
	public int after;
	public GameObject obj;
}
