/*
 * Maps each button's enumClickType to one action, run when the button receives OnClick after its
 * sound plays. Most actions load scenes or toggle GUIUpdate panels. The revive, continue and gate
 * actions spend 5 keys through ShopData, and the pause shop actions spend 500 coins, before
 * calling the character controller.
 */
using UnityEngine;

public class GUIClick : MonoBehaviour
{
    /// <summary>
    /// Selects the branch OnClick runs; Parent is the panel some branches hide.
    /// </summary>
    public enumClickType ButtonType;
    public GameObject Parent;
    public clsAudio audioClip;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        AudioManager.PlaySoundFx(audioClip);
        switch (ButtonType)
        {
            case enumClickType.Restart:                
                Application.LoadLevel("Enviroment_Test");
                break;
            case enumClickType.Revive:
                // Revive costs 5 keys; with fewer, the buy-pack pop-up opens and Review progress
                // stops until ClosePopUpBuyPack restarts it.
                if (ShopData.Keys >= 5)
                {
                    Review tempReview = Parent.GetComponent<Review>();
                    // A loss at a gate needs the recover animation flags set before ReviewAtGate;
                    // any other loss uses Review.
                    if (!MyCharacterController2.Instacne.isLostAtGate)
                    {
                        MyCharacterController2.Instacne.Review();
                        ShopData.Instance.UseKey(5);
                    }
                    else
                    {
                        MyCharacterController2.Instacne.animatior.SetBool("IsRecover", true);
                        MyCharacterController2.Instacne.animatior.SetBool("isLoss", false);
                        MyCharacterController2.Instacne.ReviewAtGate();
                        ShopData.Instance.UseKey(5);
                        
                    }
                    // Marks the Review component as started before its panel is hidden.
                    tempReview.isReviewStarted = true;
                    Parent.SetActive(false);

                }
                else
                {
                    GUIUpdate.Instance.isRevive = false;
                    GUIUpdate.Instance.BuyPackPopUp.SetActive(true);
                    Review.Instance.StopProgress();
                }

                break;
            case enumClickType.StartGame:
                Application.LoadLevel("Loading");
                break;
            case enumClickType.Shop:
                Application.LoadLevel("Shop");
                break;

            case enumClickType.MainMenue:
                Application.LoadLevel("MainMenue");
                // Pause sets timeScale to 0, and timeScale is global, so it is reset here when
                // leaving for the menu.
                Time.timeScale = 1;
                break;
            case enumClickType.Share:
                FacebookManager.Instance.PostToWall(DataCenter.totlMetersRun);
                break;

            case enumClickType.Buy3Key:
                buyKey(3);
                break;

            case enumClickType.Buy10key:
                buyKey(10);
                break;
            case enumClickType.buy20Key:
                buyKey(20);
                break;

            case enumClickType.HeadStart:
                // Uses the first controller type when its instance exists and the second
                // otherwise; the button then hides and one head start is consumed.
                if (MyCharacterController.instance)
                    MyCharacterController.instance.StartHeadStart(500);
                else
                    MyCharacterController2.Instacne.StartHeadStart(500);
                gameObject.SetActive(false);
                ShopData.Instance.UseHeadStart();
                break;

            case enumClickType.Pause:
                GUIUpdate.Instance.pauseRoot.SetActive(true);
                // Freezes time-based updates; Resume does not reset this and only shows the
                // countdown panel.
                Time.timeScale = 0;
                break;
            case enumClickType.Resume:
                GUIUpdate.Instance.CountDown.SetActive(true);
                GUIUpdate.Instance.pauseRoot.SetActive(false);
                break;
            case enumClickType.CloseBuyCoinPause:
                GUIUpdate.Instance.ShopRoot.SetActive(false);
                break;
            case enumClickType.BuyCoinPause:
                GUIUpdate.Instance.ShopRoot.SetActive(true);
                break;
            case enumClickType.FaceBookNotSelectedPause:
                break;
            case enumClickType.MissionNotSelectedPause:
                break;
            case enumClickType.FaceBookNotSelectedPauseGO:

                break;
            case enumClickType.MissionNotSelectedPauseGO:

                break;
            case enumClickType.BuyCoinGO:

                break;
            case enumClickType.ConnectFacebook:
                // Passes this button as Activator, so LogIN shows it and broadcasts FinishLogin to
                // it after success, and also broadcasts on failure.
                FacebookFunctions.Instance.LogIN(null, gameObject);
                break;
            case enumClickType.RootDeactivate:
                // Hides the parent object of this button's transform, not the Parent field.
                gameObject.transform.parent.gameObject.SetActive(false);
                break;
            case enumClickType.DeActivateParent:
                Parent.SetActive(false);
                break;
            case enumClickType.ClosePopUpBuyPack:
                // Closes through the pop-up's animator trigger and restarts the Review progress
                // stopped in the Revive branch.
                GUIUpdate.Instance.BuyPackPopUp.GetComponentInChildren<Animator>().SetTrigger("ClosePopUp");
                Review.Instance.StartUpdateProgress();
                break;
            case enumClickType.LevelBaseRestart:
                Application.LoadLevel("Enviroment_Test");
                break;
            case enumClickType.LoadNextLevel:
                // Advances the stage before reloading the same play scene.
                StageSpawner.Instance.LoadNext();
                Application.LoadLevel("Enviroment_Test");
                break;

            case enumClickType.Continue:
                if (ShopData.Keys >= 5)
                {
                    MyCharacterController2.Instacne.Review();
                    ShopData.Instance.UseKey(5);
                    GUIUpdate.Instance.ReviveRoot.SetActive(false);
                }
                else
                {
                    GUIUpdate.Instance.isRevive = false;
                    GUIUpdate.Instance.BuyPackPopUp.SetActive(true);
                }

                break;
            case enumClickType.ReviewAtGate:
                 // Unlike Revive and Continue, nothing happens here when fewer than 5 keys are
                 // held.
                 if (ShopData.Keys >= 5)
                {
                     MyCharacterController2.Instacne.animatior.SetBool("IsRecover", true);
                     MyCharacterController2.Instacne.animatior.SetBool("isLoss", false);
                     MyCharacterController2.Instacne.ReviewAtGate();
                     ShopData.Instance.UseKey(5);
                     GUIUpdate.Instance.LostAtGate.SetActive(false);
                 }
                break;
            case enumClickType.BuyShiedInPause:
                // Each pause purchase costs 500 coins and passes 15 to the controller's start
                // method. It then restores timeScale to 1 and hides Parent if set, or this button
                // otherwise. With fewer than 500 coins nothing happens.
                if (ShopData.NumberOfCoins >= 500)
                {
                    ShopData.Instance.UseCoin(500);
                    MyCharacterController2.Instacne.StartShield(15);
                    Time.timeScale = 1;
                    if (Parent)
                    {
                        Parent.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }

                break;
            case enumClickType.BuyMagnetInPause:
                if (ShopData.NumberOfCoins >= 500)
                {
                    ShopData.Instance.UseCoin(500);
                    MyCharacterController2.Instacne.StartMagent(15);
                    Time.timeScale = 1;

                    if (Parent)
                    {
                        Parent.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
                break;
            case enumClickType.BuyValishGunInPause:
                if (ShopData.NumberOfCoins >= 500)
                {
                    ShopData.Instance.UseCoin(500);
                    MyCharacterController2.Instacne.StartWeapon(15);
                    Time.timeScale = 1;

                    if (Parent)
                    {
                        Parent.SetActive(false);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
                break;
            case enumClickType.Facebook:
                    FacebookFunctions.Instance.LogIN();
                break;
			case enumClickType.LevelToMainMenue:
				break;


        }
    }

    /// <summary>
    /// Stops the revive function on GUIUpdate when an instance exists.
    /// </summary>
    void buyKey(int KeyNo)
    {
        if (GUIUpdate.Instance)
            GUIUpdate.Instance.StopReviveFunction();
    }

}
