using UnityEngine;

/// <summary>
/// Anything the runner can pick up: a coin or a special item (power-up, key, letter, jump pad...).
/// The runner reads it on trigger; a bullet removes it only when isDestroyeByBullet is set.
/// </summary>
public class Items : MonoBehaviour {

	public enumItemType ItemType = enumItemType.Coin;
	public enumSpacailItem SpacailItem = enumSpacailItem.none;
	public clsAudio clip;
	public int LifeGain;
	public int CoinsGain;
	public bool isDestroyeByBullet;
}
