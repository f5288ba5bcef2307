/*
 * Moves an object back along its own forward axis once the player character comes within
 * startMovingAt and faces the same way. The object is destroyed DestroyeAfter seconds later. Each
 * enabled instance sits in a shared static list, so StopAllRunning can freeze every object that is
 * already moving. The direction is set from the object's yaw shortly after enabling, and
 * FixedUpdate compares it with the direction of the controller instance that Start caches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AutoStartMovingForward : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances; it holds only enabled objects, since OnEnable adds and OnDisable
    /// removes.
    /// </summary>
    public static List<AutoStartMovingForward> MovableObjects = new List<AutoStartMovingForward>();
    void OnEnable()
    {
        // Cleared on each enable, so a frozen object can move again after it is re-enabled.
        isStopMOving = false;
        MovableObjects.Add(this);
        StartCoroutine(SetupAngme());
    }

    /// <summary>
    /// Reads yaw 0.1 s after enabling. eulerAngles.y is 0..360 and is rounded to whole degrees, so
    /// 89.99 counts as 90 and 359.99 as 0; other angles keep the previous direction.
    /// </summary>
    IEnumerator SetupAngme()
    {
        yield return new WaitForSeconds(0.1F);
        Ang = Mathf.FloorToInt(transform.rotation.eulerAngles.y + 0.5f) % 360;
        switch (Ang)
        {
            case 180:
            case -180:
                currentDirection = enumDirection.Backward;
                break;

            case 0:
                currentDirection = enumDirection.Forward;
                break;

            case 270:
                currentDirection = enumDirection.Left;
                break;

            case 90:
                currentDirection = enumDirection.Right;
                break;
        }
    }

    void OnDisable()
    {
        MovableObjects.Remove(this);
    }

    [HideInInspector]
    public bool isMoveForward;

    [HideInInspector]
    public bool isStopMOving;

    public float startMovingAt = 3;
    public float Speed = 10F;

    public float DestroyeAfter=15;

    [HideInInspector]
    public MyCharacterController2 MyChar;

    // Use this for initialization
    void Start()
    {
        MyChar = MyCharacterController2.Instacne;
    }

   public enumDirection currentDirection;
    public int Ang;
    public int testAng;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isStopMOving)
            return;

        if (MyChar.isGameOver)
            return;

        float distance = Vector3.Distance(MyChar.transform.position, transform.position);

        // Passes only while the character is closer than startMovingAt, 3 units by default, and
        // heads in the same direction as this object.
        if (Mathf.Abs(distance) < startMovingAt && MyChar.currentDirection == currentDirection)
        {
            StartCoroutine(FunDestroyeAfter());
            isMoveForward = true;
        }

        if (isMoveForward)
        {
            // Subtracting forward moves the object toward its own back; at Speed 10 and a 0.02 s
            // physics step it covers 0.2 units per step.
            transform.position -= transform.forward * (Speed * Time.deltaTime);
        }
    }

    IEnumerator FunDestroyeAfter()
    {
        yield return new WaitForSeconds(DestroyeAfter);
        Destroy(gameObject);
    }

    /// <summary>
    /// Freezes only objects that have started moving; idle ones can still start later.
    /// </summary>
    public static void StopAllRunning()
    {
        foreach (AutoStartMovingForward mo in MovableObjects)
        {
            if (mo.isMoveForward)
            {
                mo.isStopMOving = true;
            }
        }
    }
}
