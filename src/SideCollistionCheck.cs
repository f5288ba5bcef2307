/*
 * Side probe for the runner. It mirrors the shield state onto its rigidbody's collision detection.
 * When a hazard is hit during an unfinished swipe toward this side, it asks the controller to
 * swipe the other way.
 */
using UnityEngine;

public class SideCollistionCheck : MonoBehaviour {
    public MyCharacterController2 MC2;
    public bool isRightSide = true;
	
	
	void Start () {
	
	}
	
	
	void Update () {

        if (MC2.isShield)
        {
            if (rigidbody.detectCollisions)
            {
                rigidbody.detectCollisions = false;
            }
        }
        else
        {
            if (!rigidbody.detectCollisions)
            {
                rigidbody.detectCollisions = true;
            }
        }
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Any tag outside this list returns early; the single | and & operators evaluate every
        // operand but give the usual result.
        if (other.tag == "Block" | other.tag == "DeathZone" | other.tag == "Obstical" | other.tag == "DeathZoneKillMe" | other.tag == "DeathZoneKillTrip" | other.tag == "TutorialsKillZone" | other.tag == "TurnBlockKillZone")
        {
        }
        else
        {
            return;
        }

        if (isRightSide & !MC2.isLineMoveFinish & MC2.isRightSwipe)
        {
             MC2.MakeLeftSwipe();
        }
        if (!isRightSide & !MC2.isLineMoveFinish & !MC2.isRightSwipe)
        {
            MC2.MakeRightSwipe();
        }
    }
}
