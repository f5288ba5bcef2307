/*
 * Follows a character from behind and above, easing position and yaw toward it in FixedUpdate
 * while the target's Z is not negative, and offers a short random shake. Start stores the static
 * instance and takes the target from Char, so Char must be assigned. While shake is set the follow
 * step is skipped. The shake coroutine snaps back to the follow offset and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour {

    [HideInInspector]
    public Transform target;
    public float angle = 15f;
    public float distance = -4f;
    public float height = 2.5f;
    public float Smoothness = 3f;
    Vector3 posCamera, angleCam;
    bool shake = false;
    public static CameraFollow instace;
    public MyCharacterController2 Char;
    void Start()
    {
        instace = this;
        target = Char.transform;
    }
    void FixedUpdate()
    {
        if (target != null)
        {
            if (target.transform.position.z >= 0)
            {
                if (!shake)
                {
                    posCamera.x = Mathf.Lerp(posCamera.x, target.position.x, Smoothness * Time.deltaTime);
                    posCamera.y = Mathf.Lerp(posCamera.y, target.position.y + height, Smoothness * Time.deltaTime);
                    // Z uses Char.DefaultSpeed directly as the lerp factor, not a time-scaled one.
                    // Mathf.Lerp clamps it, so a value of 1 or more places the camera exactly at
                    // target Z plus distance each step.
                    posCamera.z = Mathf.Lerp(posCamera.z, target.position.z + distance, Char.DefaultSpeed);
                    transform.position = posCamera;

                    angleCam.x = angle;
                   
                    // Yaw is eased as a rotation, so it turns the short way across 0/360.
                    angleCam.y = Quaternion.Lerp(Quaternion.Euler(0, angleCam.y, 0), Quaternion.Euler(0, target.eulerAngles.y, 0), 1 * Time.deltaTime).eulerAngles.y;
                    // Roll is kept from the current transform; only pitch and yaw are driven.
                    angleCam.z = transform.eulerAngles.z;
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(angleCam), 1 * Time.deltaTime);

                }
            }
        }
    }

    /// <summary>
    /// Places the camera at the origin-based offset (x 0, y height, z distance) with pitch set to
    /// angle, keeping the current yaw and roll.
    /// </summary>
    public void Reset()
    {
        shake = false;
        Vector3 par = Vector3.zero;
        posCamera.x = 0;
        posCamera.y = par.y + height;
        posCamera.z = par.z + distance;
        transform.position = posCamera;

        angleCam.x = angle;
        angleCam.y = transform.eulerAngles.y;
        angleCam.z = transform.eulerAngles.z;
        transform.eulerAngles = angleCam;
    }
    public void ActiveShake()
    {
        shake = true;
       StartCoroutine(ShakeCamera());
       
    }
    IEnumerator ShakeCamera()
    {
        float count = 0;

        Vector3 pos = Vector3.zero;
        while (count <= 0.2f)
        {
            // Runs for about 0.2 seconds of smoothed frame time. X jitters by up to 0.05 from its
            // current value, so it drifts frame to frame, while Y jitters around the target's
            // follow height.
            count += 1 * Time.smoothDeltaTime;
            pos.x = transform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f);
            pos.y = target.position.y + height + UnityEngine.Random.Range(-0.05f, 0.05f);
            pos.z = target.position.z + distance;
            transform.position = pos;
            yield return 0;
        }

        // posCamera is rebuilt from the current X and the target's offsets so the next follow step
        // starts where the shake ended.
        transform.position = posCamera;
        posCamera.x = transform.position.x;
        posCamera.y = target.position.y + height ;
        posCamera.z = target.position.z + distance;
        transform.position = posCamera;

        angleCam.x = angle;
        angleCam.y = transform.eulerAngles.y;
        angleCam.z = transform.eulerAngles.z;
        transform.eulerAngles = angleCam;

        shake = false;
    }
}
