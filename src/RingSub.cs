/*
 * Sets the linked Ring's latch when the Player enters, so that Ring then awards nothing.
 */
using UnityEngine;

public class RingSub : MonoBehaviour {

    public Ring R;

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            R.isNotActive = true;
        }
    }
}
