/*
 * Holds the Text label that mission lists fill in for each row.
 */
using UnityEngine;
using UnityEngine.UI ;

public class MissionTemplate : MonoBehaviour {

    public Text MisstionLable;
    public Color ContenColor;

}
