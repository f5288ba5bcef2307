/*
 * Wraps login, score posting, leaderboard and friend-request calls behind one persistent component
 * reached through the static Instance. A login runs AfterLogIn, whether a session was restored at
 * startup or made through LogIN. AfterLogIn raises OnFinishLogIn and chains profile details, the
 * profile picture and the leaderboard request. The leaderboard request raises
 * OnFinishLoadingFriends, which this component handles by requesting each entry's picture. The
 * static LeaderBord list is the shared state: each leaderboard load replaces it, and PostScore and
 * GetNextHigherScore read it expecting highest score first. The PlayerPrefs key FBLogIN remembers
 * a past login so enabling or resuming can reconnect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using System;
using System.Linq;
using Facebook.MiniJSON;
using SimpleJSON;
using UnityEngine.UI;


public class FacebookFunctions : MonoBehaviour {
	
    /// <summary>
    /// Set by the first Start that runs; later copies destroy themselves, so every static caller
    /// reaches this object.
    /// </summary>
    static public FacebookFunctions Instance;
    public bool isTestGUI = true;
    public bool isShowDebugMessage = true;

    /// <summary>
    /// Shared status text written by most callbacks and drawn in OnGUI when isShowDebugMessage is
    /// set.
    /// </summary>
    static public string ReturnMessage;
	/// <summary>
	/// Backs the test GUI text field; its value is only used when it parses as an int.
	/// </summary>
	string num="0";	

    /// <summary>
    /// When set, OnEnable fills LeaderBord with three fixed entries and isLogIn reports true
    /// without any session.
    /// </summary>
    public bool isLoadDummyData;
    public Texture2D h1;
    public Texture2D h2;
    public Texture2D h3;

    public string FirstName;
    public string LastName;
    public string Loacation;
    public int MyScore;
    public Texture2D ProfilePIcture;
    public byte[] pictureBytes;
    public GameObject FriendConformationWindow;

    [HideInInspector]
    public bool isFinishLogIn = false;
    public bool isLoginInProgress = false;
    /// <summary>
    /// Position of the next picture LoadPictureRec requests; it is kept between calls and advances
    /// only on a successful download.
    /// </summary>
    int picIndex = 0;

    /// <summary>
    /// Static so it survives scene loads and is shared by every caller; most writers assign a new
    /// list rather than editing this one in place.
    /// </summary>
    public static List<LeaderboardEntry> LeaderBord = new List<LeaderboardEntry>();

    public delegate void FinishLogInDelegate(bool isFrish);
    /// <summary>
    /// Raised with true after a login made through LogIN, and with false after a restored session
    /// or a failed initialization.
    /// </summary>
    public static event FinishLogInDelegate OnFinishLogIn;

    public delegate void FinishLoadingFriendsDelegate();
    public static event FinishLoadingFriendsDelegate OnFinishLoadingFriends;

    public delegate void FinishLoadingProfileDelegate();
    /// <summary>
    /// Raised once the profile picture has arrived and been encoded, just before the leaderboard
    /// request starts.
    /// </summary>
    public static event FinishLoadingProfileDelegate onFinishLoadingProfile;
    

	void Start(){

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        // If instance already exists and it's not this:
        else if (Instance != this)
        {
            //then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance.
            Destroy(gameObject);
            // Returning keeps the duplicate from running SDK initialization a second time.
            return;
        }
        
        ReturnMessage = " Debug Message ";        
        //Initialize FB SDK
        FacebookManager fbMgr = FacebookManager.Instance;
        // Initialization runs only when not yet called; its callback treats an already logged-in
        // session as a login and records it in FBLogIN.
        if (!fbMgr.InitCalled)
        {
            fbMgr.Initialize(() =>
            {
                if (fbMgr.LoggedIn)
                {
                    PlayerPrefs.SetInt("FBLogIN",1);
                    AfterLogIn();
                }
                else
                {
                    FailToLOgIn();
                }
            });
        }
    }    
    /// <summary>
    /// Subscribes to its own friends-loaded event and, when a past login was recorded but no
    /// session is active, initializes again to restore it.
    /// </summary>
    void OnEnable()
    {
        FacebookFunctions.OnFinishLoadingFriends += HandleOnFinishLoadingFriends; 
        //Ckheck if facebook Accont LogIn Before
        int isFBlogIn = PlayerPrefs.GetInt("FBLogIN", 0);
        if (isFBlogIn == 1 && (!FacebookManager.Instance.LoggedIn))
        {
            FacebookManager fbMgr = FacebookManager.Instance;
            fbMgr.Initialize(() =>
            {
                if (fbMgr.LoggedIn)
                {
                    PlayerPrefs.SetInt("FBLogIN", 1);
                    AfterLogIn();
                }
                else
                {
                    FailToLOgIn();
                }
            });
        }        
        //AddTestValue
        if(isLoadDummyData)
        {
            AddTestValue();
        }
    }


    void OnDisable()
    {
        // Unsubscribing matches OnEnable so the static event no longer calls a disabled or
        // destroyed object.
        FacebookFunctions.OnFinishLoadingFriends -= HandleOnFinishLoadingFriends;
    }

    void HandleOnFinishLoadingFriends()
    {
        // When raised from the leaderboard callback, LeaderBord already refers to the list that
        // callback just filled, because the assignment happened when the request was sent.
        LoadPitrures(LeaderBord);
    }    
	/// <summary>
	/// pauseStatus false means the app has resumed; the session is then checked again after a short
	/// wait.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (!pauseStatus)
        {
        StartCoroutine(LoadFbWithDelay());
        }                       
	}
    IEnumerator LoadFbWithDelay()
    {
        // Waits about three frames' worth of time based on the current frame length, roughly 0.05
        // seconds at 60 frames per second.
        yield return new WaitForSeconds(Time.deltaTime * 3);
        //Ckheck if facebook Accont LogIn Before
        int PvLogIn = PlayerPrefs.GetInt("FBLogIN", 0);
        if (PvLogIn == 1 && (!FacebookManager.Instance.LoggedIn))
        {
            FacebookManager fbMgr = FacebookManager.Instance;            
            fbMgr.Initialize(() =>
            {
                if (fbMgr.LoggedIn)
                {
                    PlayerPrefs.SetInt("FBLogIN", 1);
                    AfterLogIn();
                }
                else
                {
                    FailToLOgIn();
                }
            });
        }
    }
	/// <summary>
	/// Immediate-mode debug panel; every button below sits inside the isTestGUI block, while the
	/// status text depends only on isShowDebugMessage.
	/// </summary>
	void OnGUI(){		
	    GUILayout.BeginVertical();
        if (isTestGUI)
        {
		// The nested if hides only the login button once logged in; the other buttons show
		// regardless of session state.
		if(FacebookManager.Instance.LoggedIn==false)
		if (GUILayout.Button("FaceBook LogIn")){
            LogIN();
		}		
		
		if (GUILayout.Button("Post Score")){
			// Posts a random score from 200 up to 5999, since the int overload of Random.Range
			// excludes its upper bound.
			PostScore(UnityEngine.Random.Range(200,6000));
		}
		
		if (GUILayout.Button("Get My Score")){
			GetMyScore();
		}
		
		if (GUILayout.Button("Get Friens are Playing")){
            // Replaces LeaderBord with the list that the request fills later; it is empty right
            // after this line.
            LeaderBord = GetListOfPlayer(50);
		}
		
		if (GUILayout.Button("Get Friens Not Playing")){
            GetFriensNotPlaingGame();
		}
		
		if (GUILayout.Button("Share Score")){
		}		
        
		num = GUILayout.TextField (num);
        if (GUILayout.Button("What is Next Score i need to Beat"))
        {
            int NextScore;
            // Input that does not parse as an int is ignored.
            if (int.TryParse(num, out NextScore))
                GetNextHigherScore(NextScore);
		}
        
        if (GUILayout.Button("Reload Scene"))
        {
            // Reloads the first scene in the build settings.
            Application.LoadLevel(0);
        }
        if (GUILayout.Button("LogOut"))
        {
			FacebookLogOut();
            
        }
        }//End Test
        if (isShowDebugMessage)
        {
            GUILayout.TextArea(ReturnMessage);
        }
        
		GUILayout.EndVertical();
	}

    void FailToLOgIn()
    {
        FinishLogIn(false);
    }
    /// <summary>
    /// isFrish is true only for a login made through LogIN; restored sessions pass the default
    /// false.
    /// </summary>
    void AfterLogIn(bool isFrish = false)
    {
        FinishLogIn(isFrish);
        GetProfileDetails();
    }

    public bool isLogIn()
    {
        if (isLoadDummyData)
        {
            return true;
        }
        else 
        {
            return FacebookManager.Instance.LoggedIn;
        }
    }
    
    /// <summary>
    /// After a successful login Sender is hidden and Activator shown. Activator also gets
    /// FinishLogin on failure, so a button can reset itself either way.
    /// </summary>
    public void LogIN(GameObject Sender = null, GameObject Activator = null)
    {        
        //if the isfinishLogIn from previose LogIN retuen void
        if (isFinishLogIn)
        {
            return;
        }
        
        isFinishLogIn = true;
        // Asks for the email, publish_actions and user_friends permissions; the first callback can
        // still run without a session, in which case only the busy flag is cleared.
        FacebookManager.Instance.Login("email,publish_actions,user_friends",
           () => {
               if (FacebookManager.Instance.LoggedIn)
               {
                   // Sends OnFacebookLogin once to every active GameObject in the loaded scenes.
                   System.Object[] objs = GameObject.FindObjectsOfType(typeof(GameObject));
                   foreach (GameObject item in objs)
                   {
                       item.SendMessage("OnFacebookLogin", SendMessageOptions.DontRequireReceiver);

                   }
                   // Recording the login here lets OnEnable and resume restore the session on
                   // later runs.
                   PlayerPrefs.SetInt("FBLogIN", 1);
                   ReturnMessage = "Facebook Loged In";
                   AfterLogIn(true);

                   if (Sender != null)
                   {
                       Sender.SetActive(false);
                   }

                   if (Activator != null)
                   {
                       Activator.SetActive(true);
                       Activator.BroadcastMessage("FinishLogin");
                   }

               }

               // Cleared on every outcome of the first callback, logged in or not.
               isFinishLogIn = false;
           },
           (reason) => {
               if (Activator != null)
               {
                   Activator.BroadcastMessage("FinishLogin");
               }
               ReturnMessage = reason;
               isFinishLogIn = false;
           }
        );
        
    }

    /// <summary>
    /// Does nothing without an active session.
    /// </summary>
    public void PostScore(int Score)
    {
        if (!FacebookManager.Instance.LoggedIn) { 
        return;
        }

        Dictionary<string, string> myDic = new Dictionary<string, string>();
        // The score is sent as a string under the score key.
        myDic["score"] = Score.ToString();
        FB.API("me/scores", HttpMethod.POST, delegate(FBResult result)
        {
            // Once the post succeeded, the local copy of this player's entry is updated and the list
            // is re-sorted with the highest score first.
            if (result.Error != null)
            {
                return;
            }
            LeaderboardEntry myIndo=LeaderBord.Find(m => m.Id == FB.UserId);
            if (myIndo != null)
            {
                myIndo.Score = Score;              
            }          

            LeaderBord = LeaderBord.OrderByDescending(m=>m.Score).OfType<LeaderboardEntry>().ToList();
        }, myDic);
    }

    public int GetMyScore()
    {
        // Without a session the cached MyScore is not returned; the result is 0.
        if (!FB.IsLoggedIn)
        {
            return 0;
        }
        FB.API("me/scores", HttpMethod.GET, delegate(FBResult result)
        {
            if (result.Error == null)
            {
                JSONNode jsondata = JSON.Parse(result.Text);
                // Only the first element of data is read; an empty array means no stored score and
                // resets MyScore to 0.
                JSONNode ScroreArrary = jsondata["data"];
                int i = ScroreArrary.Count;
                if (i == 0)
                {
                    MyScore = 0;
                }
                else
                {
                    ReturnMessage = (string)ScroreArrary[0]["score"];
                    
                    MyScore =int.Parse((string)ScroreArrary[0]["score"]);
                }
            }
            else
            {
                ReturnMessage = result.Error;
                MyScore = 0;
            }
        });
        // FB.API answers asynchronously, so this returns the score that an earlier call fetched;
        // this call's answer lands in MyScore and ReturnMessage on a later frame.
        return MyScore;
    }
    
	/// <summary>
	/// Requests id, names and location, then on success starts LoadProfilePicture, which in turn
	/// starts the leaderboard load.
	/// </summary>
	public void GetProfileDetails(){

        MessageDebog.message += "Get Profile Started" + System.Environment.NewLine;
		FB.API("/me?fields=id,first_name,last_name,location", HttpMethod.GET, delegate(FBResult result)
        {
            if (result.Error == null)
            {
                JSONNode jsondata = JSON.Parse(result.Text);

                FirstName = (string)jsondata["first_name"];
                LastName = (string)jsondata["last_name"];
                Loacation = (string)jsondata["location"]["name"];
                MessageDebog.message += "Passed Loading Prifle" + System.Environment.NewLine;
                LoadProfilePicture();
            }
            else
            {
                    MessageDebog.message += "Profile Error :"+ result.Error + System.Environment.NewLine;
                ReturnMessage = result.Error;
                
            }
        });
    }

    /// <summary>
    /// The reply is handled in FinishAppRequest, which rewards and reports the result.
    /// </summary>
    public void AppRequset()
    {
        FB.AppRequest("Play This Grate Game", null, null, null, null, string.Empty, string.Empty, this.FinishAppRequest);
    }

    void FinishAppRequest(FBResult response)
    {      
        GameObject popUp = ReferenceObject.Instance.referenceObjects.Find(m => m.name == "FriendConformationWindow");

        if (response.Error != null)
        {
            if (popUp)
            {
                popUp.SetActive(true);
                popUp.GetComponentInChildren<Text>().text = "Friend Invitation Faile";
            }
        }
        else
        {            
            JSONNode jsondata = JSON.Parse(response.Text);
            // Counts the recipients listed in the reply's to array; three ids still give one
            // 500-coin reward, not 1500.
            int FriendNumber = jsondata["to"].Count;
            if (FriendNumber >= 1)
            {
                ShopData.Instance.BuyCoins(500, enumProductType.none);
            }
            if (FriendNumber > 0)
            {
                if (popUp)
                {
                    popUp.SetActive(true);
                    popUp.GetComponentInChildren<Text>().text = "Friend Invitation Complete";
                    GA.API.Design.NewEvent("Invite_Friend", FriendNumber);
				 MyFlurry.Instance.LogEvent ("Invite_Friend", FriendNumber.ToString ());
                }
            }
        }


    }

    /// <summary>
    /// MinNum is inserted into the user.limit part of the request path, so 50 gives user.limit(50).
    /// </summary>
    public List<LeaderboardEntry> GetListOfPlayer(int MinNum)
    {
        List<LeaderboardEntry> leaderboard = new List<LeaderboardEntry>();
        // Entries are filled in later by the callback, so the returned list starts empty and fills
        // (sorted highest first) in the background while the caller keeps its reference.
        FB.API("/app/scores?fields=score,user.limit(" + MinNum.ToString() + ")", HttpMethod.GET, delegate(FBResult result)
        {
            if (result.Error != null)
            {
                ReturnMessage = result.Error;
            }
            else
            {
                Debug.Log(result.Text);
                
                JSONNode jsondata =  JSON.Parse(result.Text);
                JSONNode ScroreArrary = jsondata["data"];
                for (int i =0 ; i < ScroreArrary.Count; i++ )
                {

                    LeaderboardEntry entry = new LeaderboardEntry();

                    entry.Id =(string) ScroreArrary[i]["user"]["id"];
                    entry.Name = (string)ScroreArrary[i]["user"]["name"];
                    entry.Score = ScroreArrary[i]["score"].AsInt;

                    leaderboard.Add(entry);

                    // For the local player's row, the stored HigherScore and the server score are
                    // reconciled: with 900 stored and 700 returned, PostScore(900) is sent; with
                    // 700 stored and 900 returned, 900 is saved locally.
                    if (FacebookManager.Instance.UserID == entry.Id)
                    {
                        int prScore = P31Prefs.getInt("HigherScore");
                        if (entry.Score < prScore)
                        {
                            PostScore(prScore);
                        }
                        else
                        {
                            P31Prefs.setInt("HigherScore", entry.Score);
                        }

                    }
                }
                // Sorted highest first before the event fires, so handlers and GetNextHigherScore
                // see the final order.
                leaderboard.Sort((a, b) => b.Score.CompareTo(a.Score));

                if (OnFinishLoadingFriends != null)
                {
                    OnFinishLoadingFriends();
                }

                ReturnMessage = "Number Of Players : " + leaderboard.Count.ToString();
            }

        });

        // This runs before the callback, so it copies an empty list; the callback fills this new
        // list because the lambda captures the variable, not the earlier list object.
        leaderboard = leaderboard.OrderByDescending(m => m.Score).OfType<LeaderboardEntry>().ToList();

        return leaderboard;
    }

    /// <summary>
    /// Starts one picture request per entry at once; each success writes that entry's Picture, and
    /// a failure leaves it unchanged.
    /// </summary>
    public void LoadPitrures(List<LeaderboardEntry> LeaderBordList)
    {
              
        foreach (LeaderboardEntry CurP in LeaderBordList)
        {
            // A per-iteration copy so each callback writes to its own entry.
            LeaderboardEntry Le = CurP;
                FacebookManager.Instance.RequestPicture(Le.Id, 64, 64, false,

                   (Texture2D _Texture) =>
                   {
                       Le.Picture = _Texture;
                   },
                   (string error) =>
                   {
                   }
                );
        }
    }

    public void LoadProfilePicture()
    {
        FacebookManager.Instance.RequestPicture(FB.UserId, 64, 64, false,
                (Texture2D _Texture) =>
                {
                    ProfilePIcture = _Texture;
                    // The encoded JPG bytes are kept in pictureBytes alongside the texture.
                    pictureBytes = _Texture.EncodeToJPG();
                    MessageDebog.message += "Passed Loading Profile Picture" + System.Environment.NewLine;
                    if (onFinishLoadingProfile != null)
                    {
                        onFinishLoadingProfile();
                    }
                    // The leaderboard loads after the profile picture, whether it came or not.
                    LeaderBord = GetListOfPlayer(50);
                },
                (string error) =>
                {
                    ReturnMessage = error;
                    LeaderBord = GetListOfPlayer(50);
                }
         );
    }


    /// <summary>
    /// Loads pictures one at a time: each success advances picIndex and calls itself again,
    /// stopping when picIndex reaches the list length; a failed download ends the chain at that
    /// entry.
    /// </summary>
    public void LoadPictureRec()
    {
        if (picIndex >= LeaderBord.Count())
        {
            return;
        }
        FacebookManager.Instance.RequestPicture(LeaderBord[picIndex].Id, 64, 64, false,

           (Texture2D _Texture) =>
           {
               LeaderBord[picIndex].Picture = _Texture;
               picIndex++;
               LoadPictureRec();
           },
           (string error) =>
           {
           }
        );
    }
    
    /// <summary>
    /// Sender receives FinishChallenegeFriend either way: with no argument on error, with the
    /// recipient count on success.
    /// </summary>
    public void GetFriensNotPlaingGame(GameObject Sender=null)
    {
        FacebookDelegate callback = delegate(FBResult resul)
        {
            if (resul.Error != null)
            {
                ReturnMessage = resul.Error;
                if (Sender != null)
                {
                    Sender.SendMessage("FinishChallenegeFriend", SendMessageOptions.RequireReceiver);
                }
            }
            else
            {
                JSONNode jsondata = JSON.Parse(resul.Text);
                JSONNode to = jsondata["to"];


                ReturnMessage = to.Count.ToString();
                if (Sender != null)
                {
                    Sender.SendMessage("FinishChallenegeFriend", to.Count);
                }

            }
        };

        FB.AppRequest("Come and Play this Grate Game", null, null, null, null, string.Empty,
            string.Empty, callback);
    }

    /// <summary>
    /// Relies on LeaderBord being sorted highest first, so LastOrDefault picks the lowest score
    /// still above CurrentScore. With 600, 400, 200 and CurrentScore 300, the 400 entry is
    /// returned; with 700 nothing is higher and null comes back.
    /// </summary>
    public LeaderboardEntry GetNextHigherScore(int CurrentScore)
    {
        LeaderboardEntry temp = LeaderBord.LastOrDefault(m => m.Score > CurrentScore);
        
        if (temp == null)
        {            
            return null;
        }
        ReturnMessage = temp.Score.ToString();
        return temp;

    }

    /// <summary>
    /// Raises OnFinishLogIn only when something is subscribed.
    /// </summary>
    public void FinishLogIn(bool isFrish)
    {
        if (OnFinishLogIn != null)
        {
            OnFinishLogIn(isFrish);
        }
    }


    /// <summary>
    /// Lets other code raise OnFinishLoadingFriends, which also starts this object's picture
    /// loading while it is enabled.
    /// </summary>
    public void FinishLogInFirends()
    {
        if (OnFinishLoadingFriends != null)
        {
            OnFinishLoadingFriends();
        }
    }

	/// <summary>
	/// Clearing FBLogIN stops OnEnable and resume from reconnecting on later runs.
	/// </summary>
	public void FacebookLogOut(){
            FacebookManager.Instance.Logout();
            PlayerPrefs.SetInt("FBLogIN", 0);            
	}

    //Only For Dummy data

    void AddTestValue()
    {      

        // Entries are added in descending score order, matching what GetNextHigherScore expects.
        LeaderBord = new List<LeaderboardEntry>();

        LeaderboardEntry F1 = new LeaderboardEntry();
        F1.Name = "Test One";
        F1.Score = 600;
        F1.Id = "101";
        F1.Picture = h1;

        LeaderboardEntry F2 = new LeaderboardEntry();
        F2.Name = "Test Two";
        F2.Score = 400;
        F2.Id = "102";
        F2.Picture = h2;

        LeaderboardEntry F3 = new LeaderboardEntry();
        F3.Name = "Test Three";
        F3.Score = 200;
        F3.Id = "103";
        F3.Picture = h3;


        LeaderBord.Add(F1);
        LeaderBord.Add(F2);
        LeaderBord.Add(F3);

    }
}
