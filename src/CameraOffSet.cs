/*
 * Eases the camera toward one of three lateral positions that match the character's lane: start
 * minus OffSet, start, or start plus OffSet. Height follows the character plus _YOffset.
 */
using UnityEngine;

public class CameraOffSet : MonoBehaviour {
    public Vector3 OffSet;
    public float Speed;
    public MyCharacterController _CharacterController;
    Vector3 OriginalPos;
    Vector3 MoveVector;
    public float _YOffset = 3.18f;
    Vector3 Vel = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
        OriginalPos = transform.position;
	}

    // Update is called once per frame
    void Update()
    {
        
        if (_CharacterController.CurrentPostion == enumPos.BottomLeft)
        {
                // Any other enumPos value keeps the previous MoveVector.
                MoveVector = OriginalPos- OffSet;
        }
        if (_CharacterController.CurrentPostion == enumPos.Bottom)
        {
            MoveVector = OriginalPos;
          
        }
        if (_CharacterController.CurrentPostion == enumPos.BottomRight)
        {
         
            MoveVector = OriginalPos+OffSet;
        }
         MoveVector.y = _CharacterController.transform.position.y + _YOffset;
        // Lerping with Speed*deltaTime closes a fixed share of the gap each frame, so motion slows
        // near the goal.
        transform.position = Vector3.Lerp(transform.position,MoveVector,Speed*Time.deltaTime);
    }
}
