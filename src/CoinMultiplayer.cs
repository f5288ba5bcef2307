using UnityEngine;

/// <summary>
/// Settings of a coin multiplier box: base seconds the multiplier lasts.
/// </summary>
public class CoinMultiplayer : MonoBehaviour {

	public float StayTime = 10;
}
