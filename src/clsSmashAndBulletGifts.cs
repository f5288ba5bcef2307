using UnityEngine;

/// <summary>
/// A gift that may drop where a bullet or a smash destroyed an obstacle, with its chance in
/// percent.
/// </summary>
[System.Serializable]
public class clsSmashAndBulletGifts {

	public GameObject Gift;
	public int SpawnPercentage;
}
