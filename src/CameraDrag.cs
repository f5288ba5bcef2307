/*
 * Pans this object across the world X/Z plane from touch drags, unless any object in DontExeIF is
 * active. Each frame it eases the drag delta toward zero and clamps the position to a rectangle.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraDrag : MonoBehaviour {
    public float xLeft;
    public float xRight;
    public float yTop;
    public float yBottom;

    public List<GameObject> DontExeIF = new List<GameObject>();

    Vector2 DeltaMove = Vector2.zero;
    void OnEnable()
    {
        EasyTouch.On_Drag += HandleOn_Drag;
        EasyTouch.On_DragEnd += HandleOn_DragEnd;

    }

    void OnDisable()
    {
        EasyTouch.On_Drag -= HandleOn_Drag;
        EasyTouch.On_DragEnd -= HandleOn_DragEnd;
    }

    void HandleOn_DragEnd(Gesture gesture)
    {
        int activeBlockers = DontExeIF.FindAll(m => m.activeSelf == true).Count;
        if (activeBlockers != 0)
            return;
        DeltaMove = gesture.deltaPosition;
    }

    void HandleOn_Drag(Gesture gesture)
    {
        int activeBlockers = DontExeIF.FindAll(m => m.activeSelf == true).Count;
        if (activeBlockers != 0)
            return;
        DeltaMove = gesture.deltaPosition;
    }
	
	void Update () 
    {
        // The delta decays by Time.deltaTime*5 each frame, so the pan slides to a stop after a
        // drag. Drag Y maps to world Z, and both axes are negated.
        DeltaMove = Vector2.Lerp(DeltaMove, Vector2.zero, Time.deltaTime * 5);
        transform.Translate(new Vector3(-DeltaMove.x, 0, -DeltaMove.y) * Time.deltaTime * 1, Space.World);

        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x, xLeft, xRight);
        // yBottom and yTop bound world Z, not Y.
        pos.z = Mathf.Clamp(pos.z, yBottom, yTop);
        transform.position = pos;

	}
}
