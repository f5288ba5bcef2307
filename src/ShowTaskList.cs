/*
 * Builds progress labels for collection tasks. GetName turns a target count and a collected count
 * into text with an integer percentage; LoadList runs on every enable and has an empty body.
 */
using UnityEngine;

public class ShowTaskList : MonoBehaviour {
    public Transform Grid;
    public GameObject Template;
	
	void OnEnable()
    {
        LoadList();
    }

    public void LoadList()
    {
    }

    /// <summary>
    /// Integer division truncates: Collect 50 and Collected 12 give 1200/50 = 24%. Collected above
    /// Collect gives over 100%, and a Collect of 0 throws DivideByZeroException. Any item type not
    /// in the switch yields an empty string.
    /// </summary>
    string GetName(enumSpacailItem SP,int Collect,int Collected)
    {
        switch (SP)
        {
            case enumSpacailItem.Coin:
                return "Collect " + Collect.ToString() + " Coins : " + ((Collected*100)/Collect).ToString() + "% Complete";
            case enumSpacailItem.CoinMultiplayerStay:
                return "Collect " + Collect.ToString() + " Coin Multiplier : " + ((Collected * 100) / Collect).ToString() + "% Complete";
            case enumSpacailItem.FlyMode:
                return "Fly at least " + Collect.ToString() + " Times : " + ((Collected * 100) / Collect).ToString() + "% Complete";
            case enumSpacailItem.Magnet:
                return "Collect " + Collect.ToString() + " Magnet : " + ((Collected * 100) / Collect).ToString() + "% Complete";
            case enumSpacailItem.Shield:
                return "Collect " + Collect.ToString() + " Shield : " + ((Collected * 100) / Collect).ToString() + "% Complete";
            case enumSpacailItem.Weapon:
                return "Collect " + Collect.ToString() + " Weapon : " + ((Collected * 100) / Collect).ToString() + "% Complete";
        }

        return string.Empty;
    }
}
