/*
 * Keeps a landing value and a flag for a block, and can switch off the block's BoxCollider if it
 * has one.
 */
using UnityEngine;

public class BlockCordinate : MonoBehaviour
{
    public enumCurrentLanding cordinate;
   public bool isDeatavted;
    // Use this for initialization
    void Start()
    {

    }

    void DeActvateCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box)
            box.enabled = false;
    }
}
