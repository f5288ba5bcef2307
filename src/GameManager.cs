/*
 * Handles the end of a run. Start restores the input type and key index from PlayerPrefs and finds
 * the scene's StateController and Player, and Update then polls their flags every frame. When
 * GameOver or WinGame is set and its IsSafe flag is not, Update starts KeyControl. After two
 * seconds, KeyControl either spawns key and coin prefabs or calls GamePlay_UI's destroy methods,
 * then sets the IsSafe flag so this work happens once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HexaBeatz;
/// <summary>
/// This Script Manage Overall Gameplay.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The Inspector value is only the fallback for when no input type is saved; Start overwrites
    /// it from PlayerPrefs.
    /// </summary>
    public enumInputType CurrentInputType;
    public static GameManager instance;

    public bool isSceneEdit;
    private StateController stateController;
    private Player player;
    private bool isCreateKey = false;
    public KeyCoinController keyCoinController;
    public AudioSource AudioSourceFootStep;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        CurrentInputType = (enumInputType)PlayerPrefs.GetInt(Constents.PlayerPrefsAlnovan.KeyInputType, (int)CurrentInputType);
        stateController = GameObject.FindObjectOfType<StateController>();
        player = GameObject.FindObjectOfType<Player>();
        // Forced false just before the check, so Start always loads the saved KeyCheckIndex, which
        // defaults to 0.
        isSceneEdit = false;
        if (isSceneEdit == false)
        {
            keyCoinController.KeyCheckIndex = PlayerPrefs.GetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex, 0);
        }
    }
    void Update()
    {
        if (stateController.GameOver == true)
        {

            if (stateController.IsSafeGameOver == false)
            {
                if (isCreateKey == false)
                {
                    StartCoroutine(KeyControl());
                    // This loop runs once. KeyControl sets isCreateKey only after its two-second
                    // wait, so the flag is still false in the frame that starts it.
                    while (true)
                    {
                        if (isCreateKey == true)
                        {
                            this.enabled = false;
                        }
                        break;
                    }
                }
            }
        }
        if (stateController.WinGame == true)
        {
            if (stateController.IsSafeWinGame == false)
            {
                if (isCreateKey == false)
                {
                    StartCoroutine(KeyControl());
                    while (true)
                    {
                        if (isCreateKey == true)
                        {
                            this.enabled = false;
                        }
                        break;
                    }
                }
            }
        }

        // Clearing the flag right after the call makes the wall-collision handling run once per
        // return from an ad.
        if (FullScreenAdController.instance.isBackFromAd == true)
        {
            GamePlay_UI.instance.OnCollisionWithWall();
            FullScreenAdController.instance.isBackFromAd = false;
        }

    }
    public void CallEditRunTime()
    {
        isSceneEdit =!isSceneEdit;
        LevelModelController.ins.isSceneEdit = isSceneEdit;
        // Leaving edit mode restores the saved index, keeping the current one if none is saved.
        // Entering edit mode zeroes it, which sends KeyControl to its spawning branch.
        if (isSceneEdit == false)
        {
            keyCoinController.KeyCheckIndex = PlayerPrefs.GetInt(Constents.PlayerPrefsAlnovan.KeyCheckIndex, keyCoinController.KeyCheckIndex);
        }
        else
        {
            keyCoinController.KeyCheckIndex = 0;
        }
        GamePlay_UI.instance.MakeRunTimeEditing();
    }

    private IEnumerator KeyControl()
    {
        yield return new WaitForSeconds(2);
        // Update can start this coroutine on every frame until an IsSafe flag is set, so only the
        // first one to finish waiting proceeds.
        if (isCreateKey == true) yield break;
        isCreateKey = true;
        GameObject mainCharater = player.GetComponent<Player>().MainCharacter;
        // Zero selects spawning the key and coins; any other index goes to the destroy calls.
        // GameOver is checked first, so it takes precedence when both flags are set.
        if (keyCoinController.KeyCheckIndex == 0)
        {
            if (stateController.GameOver == true)
            {
                GameObject KeyObject = Instantiate(Resources.Load("Prefab/Key")) as GameObject;
                // TransformDirection rotates the local offset by the character's rotation. Facing
                // +Z at (0,0,100), the key lands at (0,4,108) and the CoinPos object at (0,0,92).
                KeyObject.transform.position = mainCharater.transform.position + mainCharater.transform.TransformDirection(new Vector3(0, 4, 8));
                keyCoinController.ActivateDropKeyAndCoints();
                GameObject CoinPosObject = Instantiate(Resources.Load("Prefab/CoinPos")) as GameObject;
                CoinPosObject.transform.position = mainCharater.transform.position - mainCharater.transform.TransformDirection(new Vector3(0, 0, 8));
                stateController.IsSafeGameOver = true;
                AlnovanAd.instance.ShowFullScreenAd();
            }
            else if (stateController.WinGame == true)
            {
                GameObject KeyObject = Instantiate(Resources.Load("Prefab/Key")) as GameObject;
                KeyObject.transform.position = mainCharater.transform.position + mainCharater.transform.TransformDirection(new Vector3(0, 4, 3));
                stateController.isKeyFound = true;
                keyCoinController.ActivateDropKeyAndCoints();
                GameObject KeyCompleteObject = Instantiate(Resources.Load("Prefab/KeyCollectEffect")) as GameObject;
                KeyCompleteObject.transform.position = mainCharater.transform.position + mainCharater.transform.TransformDirection(new Vector3(0, 14, 15));
                GameObject CoinCompleteObject = Instantiate(Resources.Load("Prefab/CoinWin")) as GameObject;
                // Subtracting (0,-10,175) places the object 10 units above and 175 units behind
                // the character along its facing.
                CoinCompleteObject.transform.position = mainCharater.transform.position - mainCharater.transform.TransformDirection(new Vector3(0, -10, 175));
                stateController.IsSafeWinGame = true;
                AlnovanAd.instance.ShowFullScreenAd();
            }

        }
        else
        {
            if (stateController.GameOver == true)
            {
                stateController.IsSafeGameOver = true;
                GameLaunchController.instance.gamePlay_UI.DestroyKeyCoinSpawnController(true);
            }
            else if (stateController.WinGame == true)
            {
                stateController.IsSafeWinGame = true;
                GameLaunchController.instance.gamePlay_UI.DestroyLevelSpawnController();
            }
            // Started on GamePlay_UI, so this cleanup coroutine is tied to that object, not to
            // this component.
            GamePlay_UI.instance.StartCoroutine(GamePlay_UI.instance.DestroyRemainingGameObjects());
        }
    }

    /// <summary>
    /// Sets KeyCheckIndex without saving it, and that value picks KeyControl's branch.
    /// </summary>
    public void ChangeInputValue(int curentKeyValue)
    {
        keyCoinController.KeyCheckIndex = curentKeyValue;
    }

    public void OnFootStepPlay()
    {
        GameLaunchController.instance.OnPlaySound(AudioSourceFootStep, "Footstep");
    }
    public void OnFootStepPause()
    {
          AudioSourceFootStep.Stop();

    }

}
