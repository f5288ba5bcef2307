using UnityEngine;

/// <summary>
/// Settings of a power box: base seconds it lasts, lengthened by the shop level, and the
/// speed percentage added while it lasts.
/// </summary>
public class PowerMode : MonoBehaviour {

	public float powerStayLeangth = 10;
	public float SpeedIncreacePower;
}
