/*
 * Fills the main menu's coin, key, high-score and mission texts from ShopData and P31Prefs each
 * time the canvas is enabled, after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;
public class CanvasMainMenue : MonoBehaviour {
    public Text Coins;
    public Text Health;
    public Text HigherScore;
    public Text LevelComplete;
    public GameObject MisstionMessage;

    public GameObject MisstionButtonHeader;
    public GameObject MisstionButton1, MisstionButton2,MisstionButton3;

    void OnEnable()
    {
        StartCoroutine(LoadValues());
    }
    IEnumerator LoadValues()
    {
        // Waits about two frames' worth of time before reading the values.
        yield return new WaitForSeconds(Time.deltaTime*2);
        // N0 with the invariant culture groups thousands with commas and drops decimals, e.g.
        // 12345 shows as 12,345.
        Coins.text = ShopData.NumberOfCoins.ToString("N0", CultureInfo.InvariantCulture);
        Health.text = ShopData.Keys.ToString("N0", CultureInfo.InvariantCulture);
        int intHigherScore = P31Prefs.getInt("HigherScore");
        // A stored high score of 0 hides the label instead of showing 0.
        if (intHigherScore == 0)
        {
            HigherScore.gameObject.SetActive(false);
        }
        else
        {
            HigherScore.text = intHigherScore.ToString("N0", CultureInfo.InvariantCulture);
        }

        // The stored mission index is zero-based; adding one shows it as a count, e.g. a stored 2
        // displays 3.
        int CurrentMisstionIndex = P31Prefs.getInt("GetCurrentMissionIndex")+1;
        LevelComplete.text = CurrentMisstionIndex.ToString();
    }

	public void LoadScene()
	{
        // Only reveals the mission header; no scene is loaded.
        MisstionButtonHeader.SetActive(true);
	}
    public void LoadMisstionButton1()
    {
        if(Mission.Instence.CurrentMisstionIndex<10)
        {
        }
    }
    public void LoadMIsstionButton2()
    {
        if (Mission.Instence.CurrentMisstionIndex < 20)
        {
        }
    }
    public void ShowLeaderBoard()
    {
       
    }
}
