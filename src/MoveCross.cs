/*
 * Slides this object along its local x axis once the character comes within startMovingAt of it.
 * On the first frame in range, the target x is fixed as the current local x plus xPos. From then
 * on, each frame moves the object toward that target at Speed units per second. The movement
 * continues even after the character leaves range. The character is taken from
 * MyCharacterController2.Instacne in Start.
 */
using UnityEngine;

public class MoveCross : MonoBehaviour {
    public float startMovingAt = 3f;
    public float Speed = 10f;
    public float xPos = 0.0f;
    private float temPos = 0.0f;
    MyCharacterController2 MyChar;
    bool isStartMove = false;
	// Use this for initialization
	void Start () 
    {
        MyChar = MyCharacterController2.Instacne;
	}
	
	// Update is called once per frame
	void Update () 
    {
        float dist = Vector3.Distance(MyChar.transform.position,transform.position);

        // Distance is never negative. With startMovingAt at 3, movement begins once the character
        // is closer than 3 units.
        if (Mathf.Abs(dist) < startMovingAt) 
        {
            // The target is taken only once. Both direction tests give the same value: local x 2
            // and xPos 1.5 give a target of 3.5.
            if (!isStartMove)
            {
            if (MyChar.currentDirection == enumDirection.Forward || MyChar.currentDirection == enumDirection.Backward)
                temPos = transform.localPosition.x+xPos;

            if (MyChar.currentDirection == enumDirection.Left || MyChar.currentDirection == enumDirection.Right)
                temPos = transform.localPosition.x+xPos;
            }
                // Set on every frame the character is in range, and never cleared.
                isStartMove = true;

        }



        if (isStartMove)
        {
            // The four listed directions move identically. Only x changes, y and z are kept, and
            // MoveTowards stops exactly at the target instead of overshooting.
            switch (MyChar.currentDirection)
            {
                case enumDirection.Forward:
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(temPos, transform.localPosition.y, transform.localPosition.z), Speed * Time.deltaTime);
                    break;

                case enumDirection.Backward:
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(temPos, transform.localPosition.y, transform.localPosition.z), Speed * Time.deltaTime);
                    break;

                case enumDirection.Right:
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(temPos, transform.localPosition.y, transform.localPosition.z), Speed * Time.deltaTime);
                    break;

                case enumDirection.Left:
                        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(temPos, transform.localPosition.y, transform.localPosition.z), Speed * Time.deltaTime);
                    break;
            
            }
        }
	}
}
