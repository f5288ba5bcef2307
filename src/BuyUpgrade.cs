using UnityEngine;

/// <summary>
/// Carries only an Inspector-set ItemType. Start and Update are empty.
/// </summary>
public class BuyUpgrade : MonoBehaviour
{
    public enumCoinBuyItems ItemType;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
