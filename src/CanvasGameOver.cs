/*
 * Runs once each time the game-over panel is enabled. It shows the run's distance and coins from
 * DataCenter, credits the coins to the shop (doubled for character 1), saves and submits a new
 * best distance, and logs analytics. It then shows either the mission panel or the Facebook panel,
 * depending on whether the current mission's collection targets were met. Public handlers also
 * load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
public class CanvasGameOver : MonoBehaviour {

    public Text Score;
    public Text Coin;
    public GameObject HigherScore;
    public GameObject MisstionRoot;
    public GameObject FacebookRoot;
    public GameObject BonusX;
    public GameObject BonusTotal;

    public MyCharacterController2 Character;

    void OnEnable()
    {

        int Meters = DataCenter.totlMetersRun;

        // "N0" with the invariant culture gives comma thousands separators and no decimals, e.g.
        // 12345 shows as "12,345".
        this.Score.text = Meters.ToString("N0", CultureInfo.InvariantCulture);

        this.Coin.text = DataCenter.totalCoinsGain.ToString("N0", CultureInfo.InvariantCulture); ;


        // Character 1 doubles the coins credited, e.g. 150 coins gained credits 300, and the bonus
        // counter counts toward 300.
        if (Character.SelectedCharacter == 1)
        {

            BonusX.SetActive(true);
            BonusTotal.SetActive(true);

            BonusX.GetComponent<Text>().text = "X 2";

            // LabCountDown runs as a coroutine, so the counter animates across frames while the
            // rest of OnEnable continues.
            StartCoroutine(BonusTotal.GetComponent<GUICounter>().LabCountDown(DataCenter.totalCoinsGain * 2));

            ShopData.Instance.BuyCoins(DataCenter.totalCoinsGain * 2, enumProductType.none);

        }
        else
        {

            BonusX.SetActive(false);
            BonusTotal.SetActive(false);
            ShopData.Instance.BuyCoins(DataCenter.totalCoinsGain, enumProductType.none);
        }

        // A new record needs strictly more meters than the stored value, so a tie shows no badge
        // and submits nothing.
        int highscore = P31Prefs.getInt("HigherScore");

  

        if (Meters > highscore)
        {
            HigherScore.SetActive(true);
            P31Prefs.setInt("HigherScore", Meters);
            FacebookFunctions.Instance.PostScore(Meters);
            myParseFunction.instance.SubmitScore(Meters);
            MyGamePlayService.instance.SubmitScore(Meters);
        }
        else
        {
            HigherScore.SetActive(false);
        }

        // The mission result picks the panel: the mission panel when completed, the Facebook panel
        // otherwise.
        if (CheckMisstionComplete())
        {
            GA.API.Design.NewEvent("Mission_Completed:" + MissionEngine.Instance.CurrentMisstion.MissionID, 1f);
            MyFlurry.Instance.LogEvent("Mission_Completed",MissionEngine.Instance.CurrentMisstion.MissionID.ToString());
            LoadMisstion();
        }
        else
        {
            GA.API.Design.NewEvent("Mission_Failed:" + MissionEngine.Instance.CurrentMisstion.MissionID, 1f);
            MyFlurry.Instance.LogEvent("Mission_Failed", MissionEngine.Instance.CurrentMisstion.MissionID.ToString());
            LoadFaceBook();
        }

        GA.API.Design.NewEvent("Coin Collected", DataCenter.totalCoinsGain);
        MyFlurry.Instance.LogEvent("Coin_Collected", DataCenter.totalCoinsGain.ToString());
        GA.API.Design.NewEvent("Distance Run", DataCenter.totlMetersRun);
        MyFlurry.Instance.LogEvent("Distance_Run", DataCenter.totlMetersRun.ToString());


        SubmitGlableMisstion();
        AudioManager.PlayMusic(PlayBackgroundSounds.Instance.PauseBackgroundSound);
    }


    public void SubmitGlableMisstion()
    {
        // Item codes 1 and 2 submit distance, and codes 3 and 4 submit coins; any other code
        // submits nothing.
        if (myParseFunction.instance.isGlobaleChallengeOn)
        {
            if (myParseFunction.instance.globaleChallenge.ItemCode == 1 || myParseFunction.instance.globaleChallenge.ItemCode == 2)
            {

                myParseFunction.instance.SubmitGloableChallenge(DataCenter.totlMetersRun);
            }
            else if (myParseFunction.instance.globaleChallenge.ItemCode == 3 || myParseFunction.instance.globaleChallenge.ItemCode == 4)
            {

                myParseFunction.instance.SubmitGloableChallenge(DataCenter.totalCoinsGain);
            }
        }
    }
    public void MainMenu()
    {
        Application.LoadLevel("MainMenue");   
    }

    public void RestartGame()
    {
        Application.LoadLevel("Loading");  
    }

    public void LoadMisstion()
    {
        // The other root is turned off first so only one of the two panels is active.
        FacebookRoot.SetActive(false);
        MisstionRoot.SetActive(true);
    }

    public void LoadFaceBook()
    {
        // The mission root is turned off so only the Facebook panel stays active.
        MisstionRoot.SetActive(false);
        FacebookRoot.SetActive(true);
    }


    /// <summary>
    /// Every required item must appear in collectedItems with at least the target count, e.g.
    /// needing 10 and having 8 returns false at once; a mission with no items returns true.
    /// </summary>
    public bool CheckMisstionComplete()
    {

        clsMisstion Misstion = MissionEngine.Instance.CurrentMisstion;


        foreach (clsItemsToCollect ITC in Misstion.ItemsToCollect)
        {

            // Find returns the first entry with a matching item, so later duplicates are ignored.
            clsItemsToCollect check = Character.collectedItems.Find(m => m.Items == ITC.Items);
            bool IsComplete = false;

            if (check != null)
            {

                if (check.numberOfItemsToCollect >= ITC.numberOfItemsToCollect)
                {
                    IsComplete = true;

                }

            }

            if (!IsComplete)
                return false;



        }


        return true;
    }

    public void HandelGameOVer()
    {
    }
}
