/*
 * Drives the pause screen. On enable it reports the pause through GA and MyFlurry, shows coins,
 * switches to pause music and stops the character's looping beep. Each purchase goes through the
 * confirmation dialog, which is given this object and the name of the method that performs it. A
 * purchase or resume restores the gameplay track chosen by PlayBackgroundSounds, activates
 * CountDown and hides this canvas. Too few coins opens DialogBox instead.
 */
using UnityEngine;

public class CanvasPause : MonoBehaviour {
    public GameObject CountDown;
    public GameObject DialogBox;
    public UnityEngine.UI.Text Coins;
    public GameObject ConformDialog;
    public ConformationDialog conformationDialog;
    public clsAudio PauseBackgroundSound= new clsAudio();
    void OnEnable()
    {
        GA.API.Design.NewEvent("Game_Pause", 1);
		MyFlurry.Instance.LogEvent("Game_Pause");
		Coins.text = ShopData.NumberOfCoins.ToString("N0",System.Globalization.CultureInfo.InvariantCulture);
        AudioManager.PlayMusic(PauseBackgroundSound);
        AudioManager.StopLooping(MyCharacterController2.Instacne.BeepBeepSound);
    }
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ClickBuyShield()
    {
        // The dialog receives this object and the method name BuyShield for the Yes choice.
        conformationDialog.ShowMessage("Buy Shield?",gameObject,"BuyShield","Yes","No");
    }
    public void BuyShield()
    {
        GA.API.Design.NewEvent("Pause_Buy_Shield", 1);
		MyFlurry.Instance.LogEvent("Pause_Buy_Shield");
        // Each item costs a fixed 500 coins, and the check is >=, so exactly 500 is enough.
        if (ShopData.NumberOfCoins >= 500)
        {
            AudioManager.PlayMusic(PlayBackgroundSounds.Instance.BackGroundSounds[PlayBackgroundSounds.Instance.SoundIndex]);
            // Gameplay music is restored before the coins are spent and the power-up starts.
            ShopData.Instance.UseCoin(500);
            MyCharacterController2.Instacne.StartShield(15);
            CountDown.SetActive(true);
            gameObject.SetActive(false);
        }
        else
            DialogBox.SetActive(true);
    }
    public void ClickBuyVanishGun()
    {
        conformationDialog.ShowMessage("Buy Vanish Gun?", gameObject, "BuyVanishGun", "Yes", "No");
    }
    public void BuyVanishGun()
    {
        GA.API.Design.NewEvent("Pause_Buy_Vanish_Gun", 1);
		MyFlurry.Instance.LogEvent("Pause_Buy_Vanish_Gun");
        if (ShopData.NumberOfCoins >= 500)
        {
            AudioManager.PlayMusic(PlayBackgroundSounds.Instance.BackGroundSounds[PlayBackgroundSounds.Instance.SoundIndex]);
            ShopData.Instance.UseCoin(500);
            MyCharacterController2.Instacne.StartWeapon(15);
            CountDown.SetActive(true);
            gameObject.SetActive(false);
        }
        else
            DialogBox.SetActive(true);
    }
    public void ClickBuySpeedRun()
    {
        conformationDialog.ShowMessage("Buy Bolt?", gameObject, "BuySpeedRun", "Yes", "No");
    }
    public void BuySpeedRun()
    {
        GA.API.Design.NewEvent("Pause_Buy_Bolt", 1);
		MyFlurry.Instance.LogEvent("Pause_Buy_Bolt");
        if (ShopData.NumberOfCoins >= 500)
        {
            AudioManager.PlayMusic(PlayBackgroundSounds.Instance.BackGroundSounds[PlayBackgroundSounds.Instance.SoundIndex]);
            ShopData.Instance.UseCoin(500);
            MyCharacterController2.Instacne.StartSteer(14, 50);
            CountDown.SetActive(true);
            gameObject.SetActive(false);
        }
        else
            DialogBox.SetActive(true);
    }
    public void ResumeGame()
    {
        GA.API.Design.NewEvent("Resume_Game",1);
		MyFlurry.Instance.LogEvent("Resume_Game");
        AudioManager.PlayMusic(PlayBackgroundSounds.Instance.BackGroundSounds[PlayBackgroundSounds.Instance.SoundIndex]);
        // Resuming goes through the CountDown object; Time.timeScale is not changed here.
        CountDown.SetActive(true);
        gameObject.SetActive(false);
    }
    public void ShowConformDialog()
    {
        ConformDialog.gameObject.SetActive(true);
    }
    public void HideConformDialog()
    {
        ConformDialog.gameObject.SetActive(false);
    }
    public void LoadMainMenue()
    {
        GA.API.Design.NewEvent("Pause_To_Main",1);
		MyFlurry.Instance.LogEvent("Pause_To_Main");
        Application.LoadLevel("MainMenue");
        // Time.timeScale is global, so resetting it here carries into the loaded menu scene.
        Time.timeScale = 1f;
    }
}
