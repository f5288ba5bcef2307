/*
 * A component whose Start, Update and OnEnable callbacks are all empty.
 */
using UnityEngine;

public class ShowLevelNo : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }
    void OnEnable() {
    }
}
