/*
 * Keeps a settings panel in step with stored preferences. On enable it sets the sound and tutorial
 * toggles and the login buttons from saved values, and listens for login completion until
 * disabled. The handlers write preferences back and swap the visible login button.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
    public UnityEngine.UI.Toggle Sound;
    public UnityEngine.UI.Toggle Toturial;
    public GameObject FBLogOut;
    public GameObject GBLogIn;

    void OnEnable() {

        int playfx = P31Prefs.getInt("playFx");
        int playsound = P31Prefs.getInt("playSound");

        // A stored 1 means sound is muted, so the toggle shows off; any other value leaves the
        // toggle as it is.
        if (playfx == 1) {
            Sound.isOn = false;
        }

        // The toggle is on while the tutorial is not marked complete (default 0).
        int toturial = PlayerPrefs.GetInt("IsTutComplete", 0);
        if (toturial == 1)
        {
            Toturial.isOn = false;
        }
        else
        {
            Toturial.isOn = true;
        }


        if (FacebookFunctions.Instance.isLogIn()) {
            FBLogOut.SetActive(true);
            GBLogIn.SetActive(false);
        }
        else {
            GBLogIn.SetActive(true);
            FBLogOut.SetActive(false);
        }

        FacebookFunctions.OnFinishLogIn += HandleOnFinishLogIn;
    }

    void OnDisable() {
        FacebookFunctions.OnFinishLogIn -= HandleOnFinishLogIn;
    }

    void HandleOnFinishLogIn(bool isFrish) {
        print("=============== FB Log In ================");
        if (isFrish) {
            FBLogOut.SetActive(true);
            GBLogIn.SetActive(false);
        }
    }

    public void TurnOnOffMusic() {

        // Toggle on writes 0 to both flags and starts audio; off writes 1 and stops it, matching
        // how OnEnable reads them.
        if (Sound.isOn) {

            P31Prefs.setInt("playFx", 0);
            P31Prefs.setInt("playSound", 0);

            AudioManager.Instance.StartAudio();
        }
        else {

            P31Prefs.setInt("playFx", 1);
            P31Prefs.setInt("playSound", 1);

            AudioManager.Instance.StopAllAudio();
        }
    }

    public void TutorialOnOFF()
    {

        if (!Toturial.isOn)
        {
            PlayerPrefs.SetInt("IsTutComplete", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsTutComplete", 0);
        }
    }

    public void FBookLogOut() {
        FB.Logout();

        FBLogOut.SetActive(false);
        GBLogIn.SetActive(true);
    }

    public void FBookLogIn() {
        // The button swap happens later, through HandleOnFinishLogIn.
        FacebookFunctions.Instance.LogIN(null, null);
    }
}
