/*
 * Keeps one lasting object that links the game to the Parse backend for a Facebook user. When the
 * profile loads, it finds or creates the user's "GameScore" row, loads every "Challenges" row and
 * works out which challenge the player is on. Submitted challenge values are merged into
 * "Challenge_Records" according to the challenge's ItemCode, and CheckWinnning raises
 * OnChallengeResult, which this same object handles to move the progress stored in Po forward. A
 * top-30 leaderboard is cached in GlobaleScore and drawn into Grid. Each step runs in a
 * ContinueWith callback, so the next query starts only after the previous Parse task completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;
using System;
public class myParseFunction : MonoBehaviour
{
    /// <summary>
    /// Set by the first object to run Start; any later copy destroys itself.
    /// </summary>
    public static myParseFunction instance;
    /// <summary>
    /// Up to 30 "GameScore" rows, highest Score first; filled by GetGloableScoreLimits and read by
    /// HandleonLoadGlobaleScore and CheckIsThropy.
    /// </summary>
    public List<ParseObject> GlobaleScore = new List<ParseObject>();
    /// <summary>
    /// Replaced in full on each LoadChallenge and searched by each row's "ID" field.
    /// </summary>
    public List<ParseObject> Challenges = new List<ParseObject>();
    /// <summary>
    /// Only the first sprite is used, as the badge for any row whose Trophy is above zero.
    /// </summary>
    public List<Sprite> Trophies = new List<Sprite>();
    /// <summary>
    /// The current user's "GameScore" row, set by LoadProfile or UploadData; all challenge progress
    /// (Trophy, LastPlayedChallenge, CurrentPlayingChallenge, Round) is written here.
    /// </summary>
    ParseObject Po;

    public GameObject Grid, Template;
    public delegate void LoadGloableScoreDelegate();
    public static event LoadGloableScoreDelegate onLoadGlobaleScore;

    public delegate void CheckGlobleChallengeDelegateResult(bool isGood,bool isUpdateFailChanges);
    /// <summary>
    /// isGood means the player won; isUpdateFailChanges asks the handler to store the challenge's
    /// Round after a loss.
    /// </summary>
    public static event CheckGlobleChallengeDelegateResult OnChallengeResult;

    [HideInInspector]
    public clsGlobaleChallenge globaleChallenge;
    [HideInInspector]
    public bool isGlobaleChallengeOn;
    bool isLoadFinish=false;

    void Start()
    {
        // A duplicate returns before querying, so only the kept instance loads the leaderboard.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else { Destroy(this.gameObject); return; }
        GetGloableScoreLimits();
    }

    void OnEnable()
    {
        FacebookFunctions.OnFinishLogIn += HandleOnFinishLogIn;
        FacebookFunctions.onFinishLoadingProfile += HandleonFinishLoadingProfile;
        // Subscribing to its own event routes results from Case1 and Case2 back into
        // HandleOnChallengeResult.
        OnChallengeResult += HandleOnChallengeResult;
    }

    void OnDisable()
    {
        FacebookFunctions.OnFinishLogIn -= HandleOnFinishLogIn;
        FacebookFunctions.onFinishLoadingProfile -= HandleonFinishLoadingProfile;
        OnChallengeResult -= HandleOnChallengeResult;
    }

    /// <summary>
    /// On a win, the next challenge is the one whose ID is one above the current index. For
    /// example, winning ID 3 stores LastPlayedChallenge 3 and moves to ID 4 with that row's Round.
    /// If there is no ID 4, CurrentPlayingChallenge becomes -100, which CheckWhichChallengePlaying
    /// resolves later. Both paths add one trophy and clear the loaded flags so the challenge is set
    /// up again.
    /// </summary>
    void HandleOnChallengeResult(bool isGood,bool isUpdateFailChanges)
    {
        if (isGood)
        {
            int nextLevelNo = globaleChallenge.ChallengeIndex + 1;
            if (Challenges.Exists(m => m.Get<int>("ID") == nextLevelNo))
            {
                ParseObject po = Challenges.Find(m => m.Get<int>("ID") == nextLevelNo);
                Po["Trophy"] = Po.Get<int>("Trophy") + 1;
                Po["LastPlayedChallenge"] = nextLevelNo-1;
                Po["CurrentPlayingChallenge"] = nextLevelNo;
                Po["Round"] = po.Get<int>("Round");
                // The save is not awaited; globaleChallenge is updated straight away.
                Po.SaveAsync();

                globaleChallenge.ChallengeIndex = nextLevelNo;
                globaleChallenge.RoundNo = po.Get<int>("Round");
                isGlobaleChallengeOn = false;
                GlobaleChallenge.isGlobaleChallengeLoaded = false;


            }
            else // No challenge To load
            {
                Po["Trophy"] = Po.Get<int>("Trophy") + 1;
                Po["LastPlayedChallenge"] = nextLevelNo - 1;
                Po["CurrentPlayingChallenge"] = -100;
                Po["Round"] = 1;
                Po.SaveAsync();

                globaleChallenge.ChallengeIndex = -100;
                globaleChallenge.RoundNo = 1;

                isGlobaleChallengeOn = false;
                GlobaleChallenge.isGlobaleChallengeLoaded = false;
            }
        }
        else if(isUpdateFailChanges)
        {
            // Copying the challenge's Round into Po makes the next CheckWhichChallengePlaying see
            // equal rounds and start the challenge again.
            ParseObject po = Challenges.Find(m => m.Get<int>("ID") == globaleChallenge.ChallengeIndex);
            Po["Round"] = po.Get<int>("Round");
            Po.SaveAsync();
            isGlobaleChallengeOn = false;
            GlobaleChallenge.isGlobaleChallengeLoaded = false;
        }
    }

    void HandleOnFinishLogIn(bool isFrish)
    {
       
    }

    /// <summary>
    /// A count of zero rows for this user means a first login, so a row is created; otherwise the
    /// existing row is loaded.
    /// </summary>
    void HandleonFinishLoadingProfile()
    {
        MessageDebog.message += "1 Event Received " + Environment.NewLine;
        ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").WhereEqualTo("FBUserID", FacebookManager.Instance.UserID);
        query.CountAsync().ContinueWith(t =>
        {
            int count = t.Result;
            if (count == 0)
                UploadData();
            else
                LoadProfile();
        });
    }

    void LoadProfile()
    {
        ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").WhereEqualTo("FBUserID", FB.UserId);
        query.FirstAsync().ContinueWith(t1 =>
        {
            // Po must be set before LoadChallenge, because CheckWhichChallengePlaying reads its
            // progress fields.
            Po = t1.Result;
            LoadChallenge();
        });
    }

    /// <summary>
    /// New rows start with LastPlayedChallenge -1, CurrentPlayingChallenge 1 and Round 1, so the
    /// player begins on the challenge with ID 1.
    /// </summary>
    void UploadData()
    {
        MessageDebog.message += "2 Update Data " + Environment.NewLine;
        string FBId = FB.UserId;
        Texture2D picture = FacebookFunctions.Instance.ProfilePIcture;
        byte[] PIctureBytes = FacebookFunctions.Instance.pictureBytes;
        ParseFile pf = new ParseFile(FBId + ".jpg", PIctureBytes);
        Task saving = pf.SaveAsync();
        MessageDebog.message += "3 Update Data " + Environment.NewLine;
        Po = new ParseObject("GameScore");
        Po["FBUserID"] = FBId;
        Po["FirstName"] = FacebookFunctions.Instance.FirstName;
        Po["LastName"] = string.Empty;
        Po["Country"] = string.Empty;
        Po["Score"] = 0;
        Po["Photo"] = pf;
        Po["Trophy"] = 0;
        Po["LastPlayedChallenge"] = -1;
        Po["CurrentPlayingChallenge"] = 1;
        Po["Round"] = 1;
        // The photo file is saved first because the row refers to it. Unwrap turns the nested save
        // into one task, so LoadChallenge waits until the row itself is stored.
        Task t = saving.ContinueWith(s => Po.SaveAsync()).Unwrap().ContinueWith(m =>
        {
            print("Finish Saving");
            LoadChallenge();
        });
        MessageDebog.message += "4 Update Data " + Environment.NewLine;

    }

    /// <summary>
    /// Needs Po to be loaded, since its continuation ends in CheckWhichChallengePlaying.
    /// </summary>
    public void LoadChallenge()
    {
        ParseQuery<ParseObject> query = ParseObject.GetQuery("Challenges");
        query.FindAsync().ContinueWith(t =>
{
    IEnumerable<ParseObject> gameScores = t.Result;
    Challenges.Clear();
    foreach (var gameScore in gameScores)
    {
        Challenges.Add(gameScore);
    }

    CheckWhichChallengePlaying();
});

    }

    /// <summary>
    /// Finds the challenge whose ID equals CurrentPlayingChallenge. If Po's Round matches that
    /// challenge's Round, the challenge starts now; otherwise CheckWinnning settles the earlier
    /// attempt. The value -100 means waiting for a new challenge. For example, with
    /// LastPlayedChallenge 4 the method looks for ID 5. If ID 5 exists, it stores 5 and runs again,
    /// and this time it finds the row. If not, nothing changes.
    /// </summary>
    public void CheckWhichChallengePlaying()
    {
        

        int CH = Po.Get<int>("CurrentPlayingChallenge");
        int Round = Po.Get<int>("Round");

        ParseObject po =Challenges.Find(m=>m.Get<int>("ID")==CH);
        if (po != null)
        {
           
           
            // The round passed in comes from Po, not from the challenge row.
            clsGlobaleChallenge Chall= new clsGlobaleChallenge(po.Get<int>("ID"),Po.Get<int>("Round"),
                                                                true,po.Get<int>("ItemCode"),po.Get<int>("Value"),
                                                                po.Get<string>("Challenge_Title"),po.Get<DateTime>("Started_Date_Time"),
                                                                po.Get<DateTime>("Expired_Date_Time"));

            if (Po.Get<int>("Round") == po.Get<int>("Round")) // if Player Started From Challenge From The beginning
            {
                globaleChallenge = Chall;
                GlobaleChallenge.Instance.StartGlobaleChallenge(Chall);
                isGlobaleChallengeOn = true;
            }
            else // if Player Playing again after loss
            {
                globaleChallenge = Chall;
                CheckWinnning();
                isGlobaleChallengeOn = false;
            }
        }
        else if (CH == -100)
        {
            int ReviousPlayed = Po.Get<int>("LastPlayedChallenge");
            ReviousPlayed++;

            ParseObject nextChallenge = Challenges.Find(m => m.Get<int>("ID") == ReviousPlayed);
            if (nextChallenge != null)
            {
                Po["CurrentPlayingChallenge"] = ReviousPlayed;
                Po.SaveAsync();
                CheckWhichChallengePlaying();
            }

        }

    }

    /// <summary>
    /// Runs only for a logged-in user; it fetches that user's row before comparing scores.
    /// </summary>
    public void SubmitScore(int Score)
    {
        if (FacebookFunctions.Instance.isLogIn())
        {
            ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").WhereEqualTo("FBUserID", FB.UserId);
            query.FirstAsync().ContinueWith(t =>
            {
                SubmitScore(Score, t.Result);
            });
        }
    }

    /// <summary>
    /// The stored score only rises. With 120 stored, a score of 90 is ignored, while 150 is saved
    /// and then the leaderboard reloads.
    /// </summary>
    void SubmitScore(int score, ParseObject PO)
    {
        if (PO == null) return;
        int lastScore = PO.Get<int>("Score");
        if (lastScore < score)
        {
            PO["Score"] = score;
            Task saving = PO.SaveAsync().ContinueWith(t =>
            {
                GetGloableScoreLimits();

            });
        }
    }
    
    void GetGloableScoreLimits()
    {
        // The list is emptied at once but refilled only when the query returns, so readers can
        // briefly see it empty.
        GlobaleScore.Clear();

        ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").OrderByDescending("Score");
        query = query.Limit(30);
        query.FindAsync().ContinueWith(t =>
        {
            IEnumerable<ParseObject> gameScores = t.Result;

            foreach (var gameScore in gameScores)
            {
                GlobaleScore.Add(gameScore);
            }

            if (onLoadGlobaleScore != null)
                onLoadGlobaleScore();

            isLoadFinish = true;
        });
    }

    void Update()
    {

    }

    /// <summary>
    /// Rebuilds the grid: the old rows are destroyed, then one row is added per cached entry in
    /// descending score order.
    /// </summary>
    public void HandleonLoadGlobaleScore()
    {
        foreach (Transform item in Grid.transform)
        {
            Destroy(item.gameObject);
        }

        int NoUnLock = 0;
        foreach (var GLobaleSc in GlobaleScore)
        {
            string FirstName = GLobaleSc.Get<string>("FirstName");
            string LastName = GLobaleSc.Get<string>("LastName");
            int score = GLobaleSc.Get<int>("Score");
            ParseFile pf = GLobaleSc.Get<ParseFile>("Photo");
            GetParseFile(FirstName + " " + LastName, score,GLobaleSc.Get<int>("Trophy"),pf);
           

            NoUnLock += 1;
        }
    }
    /// <summary>
    /// Creates one leaderboard row from Template, fills in the name and score, shows the badge when
    /// TPIndex is above zero, and then loads the photo asynchronously.
    /// </summary>
    void GetParseFile(string Name,int score,int TPIndex,ParseFile PF)
    {
        GameObject g = (GameObject)Instantiate(Template);
        g.transform.parent = Grid.transform;
        // Assigning parent keeps the world transform, so the local scale is reset to 1.
        g.transform.localScale = new Vector3(1,1,1);

        LeaugeStatsTemplate LST = g.GetComponent<LeaugeStatsTemplate>();
        LST.Name.text = Name;
        LST.Score.text = score.ToString();

        if (TPIndex > 0)
        {
            LST.Thropy.sprite = Trophies[0];
            LST.Thropy.gameObject.SetActive(true);
        }
        else
        {
            LST.Thropy.gameObject.SetActive(false);
        }
        
        StartCoroutine(LoadPIcture(PF,LST));
    }

    /// <summary>
    /// Downloads the photo from its file URL. LoadImage resizes the 64x64 texture to the image's
    /// size, and if decoding fails the row keeps its existing picture.
    /// </summary>
    System.Collections.IEnumerator LoadPIcture(ParseFile PF,LeaugeStatsTemplate LST)
    {
        WWW resumeTextRequest = new WWW(PF.Url.AbsoluteUri);
        yield return resumeTextRequest;

        byte[] imageByteArray = resumeTextRequest.bytes;
        Texture2D tx = new Texture2D(64, 64);
        bool isEncode = tx.LoadImage(imageByteArray);

        if (isEncode)
        {
            LST.Picture.texture = tx;
        }
    }

    /// <summary>
    /// Checks only the cached top 30, so a player outside it returns false even with trophies.
    /// </summary>
    public bool CheckIsThropy(string FbId)
    {
        ParseObject po = GlobaleScore.Find(m => m.Get<string>("FBUserID") == FbId);
        if (po != null)
        {
            if (po.Get<int>("Trophy") > 0)
                return true;
            else
                return false;
        }

        return false;
    }
    /// <summary>
    /// Once the challenge has expired, no value is recorded and only the winner check runs.
    /// Otherwise the user's record for this challenge and round is created or fetched, then merged.
    /// </summary>
    public void SubmitGloableChallenge(int Value)
    {
        // Get Challenge ID
        // now insert or Update Into Table[ Challenge_Records] with [UserID,ChallengeID,Value]
        if (globaleChallenge.ExpDate < DateTime.UtcNow)
        {
            CheckWinnning();
            return;
        }
        else
        {
            int CIde = globaleChallenge.ItemCode;

            ParseQuery<ParseObject> query = ParseObject.GetQuery("Challenge_Records")
                .WhereEqualTo("UserID", FacebookManager.Instance.UserID)
                .WhereEqualTo("ChallengeID", globaleChallenge.ChallengeIndex)
                .WhereEqualTo("Round", globaleChallenge.RoundNo);

            query.CountAsync().ContinueWith(t =>
            {
                int count = t.Result;
                if (count == 0)
                {
                    AddChallengeRecord(Value);
                }
                else
                {
                    GetChallengeRecord(Value);
                }

            });
        }

    }

    void AddChallengeRecord(int Value)
    {
        // A new record starts at Value 0, so the first submission goes through the same merge as
        // later ones.
        ParseObject PO = new ParseObject("Challenge_Records");
        PO["UserID"] = FB.UserId;
        PO["ChallengeID"] = globaleChallenge.ChallengeIndex;
        PO["Round"] = globaleChallenge.RoundNo;
        PO["Value"] = 0;

        UpdateChallengeRecord(PO, Value);
    }

    void GetChallengeRecord(int Value)
    {
        ParseQuery<ParseObject> query = ParseObject.GetQuery("Challenge_Records")
               .WhereEqualTo("UserID", FacebookManager.Instance.UserID)
               .WhereEqualTo("ChallengeID", globaleChallenge.ChallengeIndex)
               .WhereEqualTo("Round", globaleChallenge.RoundNo);

        ParseObject CR = null;
        query.FirstAsync().ContinueWith(t =>
        {
            CR = t.Result;
            UpdateChallengeRecord(CR, Value);
        });

    }

    /// <summary>
    /// ItemCode 1 and 3 keep the highest value; 2 and 4 add to a running total. For example, with
    /// 40 stored and Value 25, code 1 keeps 40 and code 2 stores 65. Any other code saves the
    /// record unchanged. The winner check runs after the save completes.
    /// </summary>
    void UpdateChallengeRecord(ParseObject _CR, int Value)
    {
        int CH1 = globaleChallenge.ItemCode;
        switch (CH1)
        {
            case 1: // What The Player Scored The most in one Shout
                if (_CR.Get<int>("Value") < Value)
                    _CR["Value"] = Value;
                break;
            case 2:// the total number of kills without dying
                _CR["Value"] = _CR.Get<int>("Value") + Value;
                break;
            case 3: //The most coins in one run.
                if (_CR.Get<int>("Value") < Value)
                    _CR["Value"] = Value;
                break;
            case 4:// Accumulated time to finish all levels without restart
                _CR["Value"] = _CR.Get<int>("Value") + Value;
                break;
        }

        _CR.SaveAsync().ContinueWith(t =>
        {
            CheckWinnning();
        });
    }

    /// <summary>
    /// Codes 1 and 3 are ranked against other players, so nothing is decided before ExpDate. Codes
    /// 2 and 4 compare only the player's own total, so they are checked at any time, with
    /// isUpdateFail true only after expiry.
    /// </summary>
    public void CheckWinnning()
    {
        int CH = globaleChallenge.ItemCode;
        switch (CH)
        {
            case 1:
                if (globaleChallenge.ExpDate > DateTime.UtcNow) return;
                Case1();
                break;
            case 2:
                if (globaleChallenge.ExpDate > DateTime.UtcNow) Case2(false);
                else Case2(true);
                break;
            case 3:
                if (globaleChallenge.ExpDate > DateTime.UtcNow) return;
                Case1();
                break;
            case 4:
                if (globaleChallenge.ExpDate > DateTime.UtcNow) Case2(false);
                else Case2(true);
                break;
        }

    }

    /// <summary>
    /// Takes the top ItemValue records for this challenge and round by Value. The player wins only
    /// if their record is among them; for example, with ItemValue 10, an 11th-place record loses.
    /// </summary>
    public void Case1() // for Challenge 1,3
    {
        ParseQuery<ParseObject> query = ParseObject.GetQuery("Challenge_Records")
                              .WhereEqualTo("ChallengeID", globaleChallenge.ChallengeIndex)
                              .WhereEqualTo("Round", globaleChallenge.RoundNo)
                              .OrderByDescending("Value");
        query = query.Limit(globaleChallenge.ItemValue);

        query.FindAsync().ContinueWith(t =>
        {
            IEnumerable<ParseObject> gameScores = t.Result;

            foreach (var gameScore in gameScores)
            {
                print("=================== Looped ===============");
                if (gameScore.Get<string>("UserID") == FB.UserId)
                {
                    if (OnChallengeResult != null) OnChallengeResult(true,true);
                    return;
                }
            }

            OnChallengeResult(false,true);
        });
    }

    /// <summary>
    /// Looks only at the user's own records. The player wins when a Value is strictly above
    /// ItemValue; for example, with ItemValue 50, a total of exactly 50 does not win.
    /// </summary>
    public void Case2(bool isUpdateFail) // for Challenge 2,4
    {
        ParseQuery<ParseObject> query = ParseObject.GetQuery("Challenge_Records")
                              .WhereEqualTo("ChallengeID", globaleChallenge.ChallengeIndex)
                              .WhereEqualTo("Round", globaleChallenge.RoundNo)
                              .WhereEqualTo("UserID", FB.UserId)
                              .OrderByDescending("Value");
        query.FindAsync().ContinueWith(t =>
        {
            IEnumerable<ParseObject> gameScores = t.Result;

            foreach (var gameScore in gameScores)
            {
                if (gameScore.Get<string>("UserID") == FB.UserId && gameScore.Get<int>("Value") > globaleChallenge.ItemValue)
                {
                    OnChallengeResult(true,isUpdateFail);
                    return;
                }

            }

            OnChallengeResult(false,isUpdateFail);
        });


    }
}
