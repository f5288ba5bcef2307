/*
 * Holds inspector-set references to two text labels, a raw image and one extra object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookTemplate : MonoBehaviour {

    public Text LBName;
    public Text Score;
    public RawImage Pic;
    public GameObject Thropy;

}
