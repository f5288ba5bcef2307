/*
 * Gives the slope angle in degrees between two points in the x-y plane.
 */
using UnityEngine;

public class CalculateAngle : MonoBehaviour
{
 
    public static float GetAngle(Vector3 form , Vector3 to)
    {
        Vector3 getV3 = Vector3.zero;

        getV3.x = to.x;
        getV3.y = form.y;

        float getY = (to.y - getV3.y);
        float getX = (getV3.x - form.x);

        // From (0,0) to (1,1) the ratio is 1 and Atan gives 45 degrees; results lie between -90
        // and 90.
        float GtSmallRatio = (getY / getX);

        return RadToDegree( Mathf.Atan(GtSmallRatio));

    }

    public static float RadToDegree(float radians)
    {
        return (radians * 180) / Mathf.PI;
    }
}
