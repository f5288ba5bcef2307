/*
 * Decides when the invite and rating pop-ups appear and handles their buttons, recording choices
 * in PlayerPrefs and analytics events. It listens to FacebookFunctions.OnFinishLogIn so that a
 * login started from LoadFaceBook ends in a friend request. It grants 1000 through
 * MyEventDelegate.ItemCollected when a request reached anyone.
 */
using UnityEngine;
using Facebook.MiniJSON;
using SimpleJSON;


public class FriendAndRateUs : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start; each new instance overwrites it.
    /// </summary>
    public static FriendAndRateUs Instance;

    public GameObject FacebookPopUP;
    public GameObject RateUsPopUp;
    public GameObject GameOverRoot;    
    public GUIScriptUPdate GuiS;
    
    public int MisstionNo = 3;
    public int ShowRateUsAfter = 5;

    [HideInInspector]
    public bool isFaceBookReadyShowUp = false;
      [HideInInspector]
    public bool isRateUsReadyToShowUp = false;

    public string AppUrl = "http://www.google.com";
    public string AndroidAppID = "http://www.google.com";
    public string SupportUrl = "http://www.google.com";

    void OnEnable()
    {
        FacebookFunctions.OnFinishLogIn += HandleOnFinishLogIn;
    }
   void OnDisable()
    {
        FacebookFunctions.OnFinishLogIn -= HandleOnFinishLogIn;
    }
	// Use this for initialization
	void Start () {
        Instance = this;
        // Counts how many times this component has started, persisted across runs under
        // GameStartTimes.
        int PkastTiemsGameRun = PlayerPrefs.GetInt("GameStartTimes", 0);
        PkastTiemsGameRun++;
        PlayerPrefs.SetInt("GameStartTimes", PkastTiemsGameRun);
	}

    public bool CheckFaceBookPopUP()
    {
        if (isFaceBookReadyShowUp)
        {
            FacebookPopUP.SetActive(true);
            return true;
        }
        return false;
    }

    public bool CheckRateUsPopUp()
    {
        // The rate prompt shows once the current mission index equals NextRateUsShowUp, defaulting
        // to MisstionNo; with nothing stored and MisstionNo 3, it appears at mission index 3 until
        // isRateUsComplete is set.
        int InxNo=PlayerPrefs.GetInt("NextRateUsShowUp", MisstionNo);
        int isComplete=PlayerPrefs.GetInt("isRateUsComplete",0);
        if (MissionEngine.Instance.CurrentMisstionIndex ==InxNo
            &&isComplete==0){
  
            RateUsPopUp.SetActive(true);
                return true;
        }
        return false;
    }



    public void FaceBookRemindMeLater()
    {
    }


    /// <summary>
    /// Opens SupportUrl rather than the store page, marks the prompt done and logs both the RateUs
    /// and RateUS_Not_Really events.
    /// </summary>
    public void RateUsRemindMeLater ()
    {
        Application.OpenURL(SupportUrl);
        PlayerPrefs.SetInt("isRateUsComplete", 1);

        GA.API.Design.NewEvent("RateUs",1);
		MyFlurry.Instance.LogEvent("RateUs");
        GameOverRoot.SetActive(true);
        RateUsPopUp.SetActive(false);
		
		GA.API.Design.NewEvent("RateUS_Not_Really",1);
		MyFlurry.Instance.LogEvent("RateUS_Not_Really");
    }
    
    public void DontRemindMe()
    {
       PlayerPrefs.SetInt("isRateUsComplete", 1);
        
	    GA.API.Design.NewEvent("RateUS_DontRemiendMe",1);
		MyFlurry.Instance.LogEvent("RateUS_DontRemiendMe");
        GameOverRoot.SetActive(true);
        RateUsPopUp.SetActive(false);
    }


    public void LoadFaceBook()
    {        
     // When not logged in, only login starts here; HandleOnFinishLogIn sends the request once the
     // login event arrives.
     if (!FacebookFunctions.Instance.isLogIn())
     {
         FacebookFunctions.Instance.LogIN();
     }
     else
     {
         FB.AppRequest("Run through different cities in City Rush", null, null, null, null, string.Empty,
             string.Empty, this.CallbackFriensInvite);
         GA.API.Design.NewEvent("Invite_Friend",1);
		 MyFlurry.Instance.LogEvent ("Invite_Friend");
     }
    }

    public void LoadRateUs()
    {     

        Application.OpenURL("market://details?id=" + AndroidAppID);
        PlayerPrefs.SetInt("isRateUsComplete", 1);

        GA.API.Design.NewEvent("RateUs",1);
		MyFlurry.Instance.LogEvent("RateUs");
        GameOverRoot.SetActive(true);
        RateUsPopUp.SetActive(false);
    }

    /// <summary>
    /// Runs on every login event, including a session restored at startup, and sends a request
    /// whenever isLogIn reports true.
    /// </summary>
    void HandleOnFinishLogIn(bool isFrish)
    {
        if (FacebookFunctions.Instance.isLogIn())
        {
            FB.AppRequest("Run through different cities in City Rush", null, null, null, null, string.Empty,
                string.Empty, this.CallbackFriensInvite);
        }
    }

    void LogCallback(FBResult response)
    {
        GameOverRoot.SetActive(true);
        FacebookPopUP.SetActive(false);
    }
    void CallbackFriensInvite(FBResult response)
    {
        // The reward is given only when the request went out to at least one friend.
        if (response.Error == null && JSON.Parse(response.Text)["to"].Count > 0)
            MyEventDelegate.ItemCollected(1000);     
    }
}
