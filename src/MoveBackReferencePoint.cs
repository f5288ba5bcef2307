/*
 * Holds a reference to a GameObject assigned in the Inspector.
 */
using UnityEngine;

public class MoveBackReferencePoint : MonoBehaviour {

    public GameObject RfPoint;
}
