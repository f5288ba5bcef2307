/*
 * Third-person follow camera. Each Update it places itself at a fixed distance behind or ahead of
 * the target, eases its height toward the target's local height offset, and turns to look at the
 * target plus rotationOffSet. The ground tag from a downward raycast decides whether height is
 * held or eased while airborne. CheckIfCollideTop lowers the offset by ceilingSlideUnderValue
 * while a ceiling is ahead or overhead. CheckIfCollideObsticals keeps a slide latch that
 * DelayStopSliding releases 0.3 s after the way clears.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class SmoothFollow2 : MonoBehaviour
{
    public Transform target;
    public Vector3 rotationOffSet;
    public LayerMask _Layer;
    public LayerMask _Ciling;
    public MyCharacterController2 m2;
    /// <summary>
    /// Read for isGrounded; fetched from m2 in Start, so m2 must be assigned by then.
    /// </summary>
    CharacterController Ch;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;
    public bool smoothRotation = true;
    public bool followBehind = true;
    public float rotationDamping = 10.0f;
    public int ceilingSlideUnderValue = 2;
    public int ObstacleSlideUnderVal = 7;
    private float xVal;
    private float zVal;
    private float yVal;
    string previousGround = string.Empty;
    /// <summary>
    /// Ceiling latches: up is set while a ceiling lies directly above the camera, and front once
    /// one is seen ahead. Both clear together when the camera leaves the ceiling.
    /// </summary>
    bool isUpcollistionDeceted;
    bool isFrontCollistionDeceted;

    bool isSlideObsticalsStarted;
    bool isInumStarted;
    /// <summary>
    /// True while airborne after leaving ground tagged Obstical, so the camera eases its height
    /// instead of holding it.
    /// </summary>
    bool isCheccked;
    void Start()
    {
        xVal = transform.position.x;
        zVal = transform.position.z;
        Ch = m2.GetComponent<CharacterController>();
        Vector3 wantedPosition;
        // Snaps to the start pose at once, so the first frames do not ease in from the scene
        // position.
        if (followBehind)
            wantedPosition = target.TransformPoint(0, height, -distance);
        else
            wantedPosition = target.TransformPoint(0, height, distance);
        
        yVal = transform.position.y;
        transform.position = wantedPosition;
        Quaternion rotation = Quaternion.LookRotation(target.position + rotationOffSet - transform.position, target.up);
        transform.rotation = rotation;
    }
    void Update () {

        // Offset for this frame; for example, height 3 with ceilingSlideUnderValue 2 becomes 1
        // under a ceiling.
        float hVal = height;
        if (Ch.isGrounded)
        {
            isCheccked = false;
            RaycastHit hit;
            // Looks at most 1 unit down from CastDownPoint, only on _Layer; on a miss the previous
            // tag is kept.
            if (Physics.Raycast(m2.CastDownPoint.transform.position, -Vector3.up, out hit, 1f, _Layer))
            {
                previousGround = hit.collider.tag;
               
            }
        }
        else
        {
            if (previousGround == "Obstical")
            {
                isCheccked = true;
            }
        }

        if (CheckIfCollideTop())
        {
            hVal -= ceilingSlideUnderValue;
        }
        Vector3 wantedPosition = Vector3.zero;
        if (followBehind)
        {
            // In a plain jump (airborne, no jump pad, not flying) without the obstacle flag, the
            // offset is 0, but its y is not used below because the height is held.
            if (!Ch.isGrounded && !m2.isJumpPad && !m2.isFlying)
            {
                if (!isCheccked)
                { wantedPosition = target.TransformPoint(0, 0, -distance); }
                else
                { wantedPosition = target.TransformPoint(0, hVal, -distance); }
            }
            else
            {
                wantedPosition = target.TransformPoint(0, hVal, -distance);
            }
        }
        else
        {
            if (!Ch.isGrounded && !m2.isJumpPad && !m2.isFlying)
            {
                if (!isCheccked)
                { wantedPosition = target.TransformPoint(0, 0, distance); }
                else
                { wantedPosition = target.TransformPoint(0, hVal, distance); }
            }
            else
            {
                wantedPosition = target.TransformPoint(0, hVal, distance);
            }
        }

        Vector3 oldPos = transform.position;
        Vector3 newPos = Vector3.zero;
        switch (m2.currentDirection)
        {
            case enumDirection.Forward:
                newPos = new Vector3(Mathf.Lerp(oldPos.x, wantedPosition.x, Time.deltaTime * damping), transform.position.y, target.transform.position.z - distance);
                break;
            case enumDirection.Right:
                newPos = new Vector3(target.transform.position.x - distance, transform.position.y, Mathf.Lerp(oldPos.z, wantedPosition.z, Time.deltaTime * damping));
                break;
            case enumDirection.Left:
                newPos = new Vector3(target.transform.position.x + distance, transform.position.y, Mathf.Lerp(oldPos.z, wantedPosition.z, Time.deltaTime * damping));
                break;
            case enumDirection.Backward:
                newPos = new Vector3(Mathf.Lerp(oldPos.x, wantedPosition.x, Time.deltaTime * damping), transform.position.y, target.transform.position.z + distance);
                break;
        }
        // Holding y during a plain jump keeps the camera from rising and falling with the player.
        // In every other case y eases toward the wanted height, while x and z snap straight to it.
        if (!Ch.isGrounded && !m2.isJumpPad && !m2.isFlying)
        {
            if (!isCheccked)
            {
                transform.position = new Vector3(wantedPosition.x, transform.position.y, wantedPosition.z);
            }
            else
            {
                transform.position = new Vector3(wantedPosition.x, Mathf.Lerp(transform.position.y, wantedPosition.y, Time.deltaTime * damping), wantedPosition.z);
            }

        }
        else
        {
            // The lerp factor is deltaTime times damping: at 0.02 s and damping 5, the camera
            // covers 10% of the remaining height gap each frame.
            transform.position = new Vector3(wantedPosition.x, Mathf.Lerp(transform.position.y, wantedPosition.y, Time.deltaTime * damping), wantedPosition.z);
        }
        // Smooth mode slerps the whole rotation at rotationDamping; otherwise only the yaw is set
        // at once, and pitch and roll are kept.
        if (smoothRotation)
        {
            Quaternion rotation = Quaternion.LookRotation(target.position + rotationOffSet - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            Quaternion rotation = Quaternion.LookRotation(target.position + rotationOffSet - transform.position, target.up);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, rotation.eulerAngles.y, transform.eulerAngles.z);
        }

        // Run again for its latch updates; the result is not used.
        CheckIfCollideTop();
    }

    bool CheckIfCollideTop()
    {
        RaycastHit hit;

        // The run direction, used to look ahead.
        Vector3 runDir = Vector3.forward;

        // Unit vector along the run direction; it stays +z if the direction is none of the four.
        switch (m2.currentDirection)
        {
            case enumDirection.Forward:
                runDir = new Vector3(0, 0, 1);
                break;
            case enumDirection.Right:
                runDir = new Vector3(1, 0, 0);
                break;
            case enumDirection.Left:
                runDir = new Vector3(-1, 0, 0);
                break;
            case enumDirection.Backward:
                runDir = new Vector3(0, 0, -1 );
                break;
        }

        // The 10-unit look-ahead, which hits any collider, runs only until a ceiling is first
        // seen; after that the latch alone keeps the result true.
        if (!isFrontCollistionDeceted)
        {

            if (Physics.Raycast(transform.position, runDir, out hit, 10f))
            {

                if (hit.collider.tag == "ceiling")
                {
                    isFrontCollistionDeceted = true;
                    return true;

                }
            }
        }
        // While a ceiling is overhead, the up latch stays set. On the first frame it is not, both
        // latches reset, ending the lowered height.
        if (Physics.Raycast(transform.position, Vector3.up, out hit, 100f))
        {
            bool isSlide = false;
            if (hit.collider.tag == "ceiling")
            {
                isSlide = true;
            }
            if (!isSlide & isUpcollistionDeceted)
            {
                isUpcollistionDeceted = false;
                isFrontCollistionDeceted = false;
            }
            isUpcollistionDeceted = isSlide;
        }
        else
        {
            if (isUpcollistionDeceted)
            {
                isUpcollistionDeceted = false;
                isFrontCollistionDeceted = false;
            }
        }


        // Both branches return true, so the result equals the front latch: true while approaching
        // a ceiling and while under it, false once the upward ray loses it.
        if (isFrontCollistionDeceted & !isUpcollistionDeceted)
        {
            return true;

        }
        if (isFrontCollistionDeceted & isUpcollistionDeceted)
        {
            return true;

        }
        return false;
    }

    bool CheckIfCollideObsticals()
    {
        // While sliding, a non-trigger hit up to 15 units ahead of CastPoint2, or within 1 unit
        // above CastPoint, sets the latch.
        if (m2.isSliding)
        {
            RaycastHit hit;

            Vector3 runDir = Vector3.forward;

            switch (m2.currentDirection)
            {
                case enumDirection.Forward:
                    runDir = new Vector3(0, 0, 0.3f);
                    break;
                case enumDirection.Right:
                    runDir = new Vector3(0.3f, 0, 0);
                    break;
                case enumDirection.Left:
                    runDir = new Vector3(-0.3f, 0, 0);
                    break;
                case enumDirection.Backward:
                    runDir = new Vector3(0, 0, -0.3f);
                    break;
            }

            // Skipped once a ceiling has been seen ahead, because this shares the front latch with
            // CheckIfCollideTop.
            if (!isFrontCollistionDeceted)
            {

                if (Physics.Raycast(m2.CastPoint2.transform.position, runDir, out hit, 15f) && !hit.collider.isTrigger)
                {
                        isSlideObsticalsStarted = true;
                        return true;
                }
            }
            if (Physics.Raycast(m2.CastPoint.transform.position, Vector3.up, out hit, 1f) && !hit.collider.isTrigger)
            {
                    isSlideObsticalsStarted = true;
                    return true;
            }
            else
            {
                // With the way clear, the latch still reports true and starts one delayed release;
                // isInumStarted stops a second coroutine from starting.
                if(isSlideObsticalsStarted)
                {
                    if (!isInumStarted)
                    {
                        isInumStarted = true;
                        StartCoroutine(DelayStopSliding());
                    }
                    return true;
                }
             
            }
        }
        else
        {
            if (isSlideObsticalsStarted)
            {
                if (!isInumStarted)
                {
                    isInumStarted = true;
                    StartCoroutine(DelayStopSliding());
                }
                return true;
            }
        }


        return false;
    }

    /// <summary>
    /// After 0.3 s, clears both the latch and the coroutine guard, so a later obstacle can start a
    /// new cycle.
    /// </summary>
    IEnumerator DelayStopSliding()
    {
        yield return new WaitForSeconds(0.3f);
        isSlideObsticalsStarted = false;
        isInumStarted = false;
    }
    void FixedUpdate()
    {
    }
}
