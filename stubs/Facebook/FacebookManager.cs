// Stands in for the game's Facebook SDK manager plugin: a local sign-in that the host or a test
// chooses to accept or refuse, and an in-memory graph of users, friends, scores, pictures and app
// requests that answers the graph paths the game asks for with JSON, each answer on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public class GraphUser
	{
		public string Id, FirstName, LastName, Location;
		public int? Score;
		public byte[] Picture;
		public List<string> Friends = new List<string>();
		public List<string> Feed = new List<string>();
		public string Name { get { return FirstName + " " + LastName; } }
	}

	public class AppRequestRecord
	{
		public string Id;
		public List<string> To;
	}

	static FacebookManager _instance;
	public static FacebookManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("FacebookManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<FacebookManager>();
			}
			return _instance;
		}
	}

	// Chosen by the host or a test: the account on the device, whether its login is accepted, whether
	// the SDK kept its session from an earlier run, and the friends picked in the request dialog.
	public string DeviceUserId;
	public bool AcceptLogin;
	public bool SessionKept;
	public List<string> InvitePicks = new List<string>();

	public Dictionary<string, GraphUser> Users = new Dictionary<string, GraphUser>();
	public List<AppRequestRecord> AppRequests = new List<AppRequestRecord>();

	public bool InitCalled { get; private set; }
	public bool LoggedIn { get; private set; }
	public string UserID { get; private set; } = "";

	public void AddUser(string id, string firstName, string lastName, string location = null, int? score = null, byte[] picture = null)
	{
		Users[id] = new GraphUser { Id = id, FirstName = firstName, LastName = lastName, Location = location, Score = score, Picture = picture };
	}

	public void AddFriend(string a, string b)
	{
		Users[a].Friends.Add(b);
		Users[b].Friends.Add(a);
	}

	public void Later(Action answer)
	{
		StartCoroutine(NextFrame(answer));
	}

	IEnumerator NextFrame(Action answer)
	{
		yield return null;
		answer();
	}

	public void Initialize(Callback onInit)
	{
		InitCalled = true;
		Later(() =>
		{
			if (SessionKept && DeviceUserId != null && Users.ContainsKey(DeviceUserId))
				SignIn();
			onInit();
		});
	}

	public void Login(string scope, Callback onSuccess, Callback<string> onFail)
	{
		Later(() =>
		{
			if (AcceptLogin && DeviceUserId != null && Users.ContainsKey(DeviceUserId))
			{
				SignIn();
				onSuccess();
			}
			else
				onFail("Login cancelled");
		});
	}

	void SignIn()
	{
		LoggedIn = true;
		UserID = DeviceUserId;
		SessionKept = true;
	}

	public void Logout()
	{
		LoggedIn = false;
		UserID = "";
		SessionKept = false;
	}

	public void RequestPicture(string userId, int width, int height, bool square, Callback<Texture2D> onLoaded, Callback<string> onFail)
	{
		Later(() =>
		{
			GraphUser u;
			Texture2D tex = new Texture2D(width, height);
			if (LoggedIn && userId != null && Users.TryGetValue(userId, out u) && tex.LoadImage(u.Picture))
				onLoaded(tex);
			else
				onFail("No picture for " + userId);
		});
	}

	public void PostToWall(int distance)
	{
		if (LoggedIn)
			Users[UserID].Feed.Add("Ran " + distance + " m");
	}

	// Answers "me" (fields=...), "me/scores" (GET, POST score) and "app/scores" (limit(n)).
	public FBResult AnswerGraph(string query, HttpMethod method, Dictionary<string, string> form)
	{
		if (!LoggedIn)
			return new FBResult(null, "An active access token must be used");
		string[] parts = query.TrimStart('/').Split('?');
		string args = parts.Length > 1 ? parts[1] : "";
		GraphUser me = Users[UserID];
		string text;
		int score;
		if (parts[0] == "app/scores" && method == HttpMethod.GET)
		{
			Match limit = Regex.Match(args, @"limit\((\d+)\)");
			IEnumerable<GraphUser> players = new[] { me }.Concat(me.Friends.Select(f => Users[f]))
				.Where(u => u.Score != null).OrderByDescending(u => u.Score.Value);
			if (limit.Success)
				players = players.Take(int.Parse(limit.Groups[1].Value));
			return Answer(new { data = players.Select(ScoreRow).ToList() });
		}
		if (parts[0] == "me" && method == HttpMethod.GET)
			return Answer(Profile(me, args));
		if (parts[0] == "me/scores" && method == HttpMethod.GET)
			return Answer(new { data = me.Score == null ? new List<object>() : new List<object> { ScoreRow(me) } });
		if (parts[0] == "me/scores" && method == HttpMethod.POST
			&& form != null && form.TryGetValue("score", out text) && int.TryParse(text, out score))
		{
			me.Score = score;
			return Answer(new { success = true });
		}
		// Any other path or verb fails here, though the Graph API serves many more.
		return new FBResult(null, "Unsupported " + method + " request: " + query);
	}

	public FBResult AnswerRequest()
	{
		if (!LoggedIn)
			return new FBResult(null, "An active access token must be used");
		GraphUser me = Users[UserID];
		List<string> picked = InvitePicks.Where(id => me.Friends.Contains(id)).ToList();
		if (picked.Count == 0)
			return Answer(new { cancelled = true });
		AppRequestRecord request = new AppRequestRecord { Id = (AppRequests.Count + 1).ToString(), To = picked };
		AppRequests.Add(request);
		return Answer(new { request = request.Id, to = picked });
	}

	static object ScoreRow(GraphUser u)
	{
		return new { score = u.Score.Value, user = new { id = u.Id, name = u.Name } };
	}

	// The fields asked for that the profile has.
	static Dictionary<string, object> Profile(GraphUser u, string args)
	{
		Dictionary<string, object> all = new Dictionary<string, object> {
			{ "id", u.Id }, { "first_name", u.FirstName }, { "last_name", u.LastName } };
		if (u.Location != null)
			all["location"] = new { name = u.Location };
		// With no fields= argument the answer here is an empty object, while the Graph API gives
		// its default fields; a field not listed above, such as name, is dropped without an error.
		return Regex.Match(args, @"fields=([^&]*)").Groups[1].Value.Split(',').Where(all.ContainsKey).ToDictionary(f => f, f => all[f]);
	}

	static FBResult Answer(object json)
	{
		return new FBResult(Json.Serialize(json));
	}
}
