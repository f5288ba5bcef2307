/*
 * Holds one character's id with its animator and scene objects.
 */
using UnityEngine;

/// <summary>
/// Lets Unity serialize these fields in the Inspector.
/// </summary>
[System.Serializable]
public class clsCharacterSelecation 
{

	public int CharacterId;
	public GameObject Charactr;
	public Animator Anm;
	public GameObject Gun;
	public GameObject BulletSpawnPoint;
	public GameObject Shield;
	public GameObject PowerUpFinishIndication;
	public GameObject SweepPoint;

}
