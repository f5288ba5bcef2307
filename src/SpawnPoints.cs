/*
 * Gives its object one public isOccupied flag for other components to set and read.
 */
using UnityEngine;

public class SpawnPoints : MonoBehaviour {

    public bool isOccupied;
}
