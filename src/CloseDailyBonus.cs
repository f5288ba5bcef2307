/*
 * Deactivates its own game object whenever the OnClick message reaches it.
 */
using UnityEngine;

public class CloseDailyBonus : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        gameObject.SetActive(false);
    }
}
