/*
 * Fetches a server message each time the component is enabled and shows it as an Android dialog
 * when ShowMessage is called. LoadMessage waits 4 seconds, then downloads one line and splits it
 * on '|' into ID, title, message and link. The message is marked ready unless that ID was already
 * saved as answered. ShowMessage pauses time outside the editor and limits repeats using
 * startDealy. The close handler restores time, opens the link on YES and records the ID, so that
 * message is never offered again.
 */
using UnityEngine;
using System.Collections;

public class MessagePopup : MonoBehaviour {


	public static bool isMessageReady = false;
	public float startDealy;
	public static string title;
	public static string message;
	public static string link;
	public static string messageID;
	public static MessagePopup Instance;
	public static float nextShowTime;

	// Use this for initialization
	void Start () {
		Instance = this;
	}

	void OnEnable()
	{
		isMessageReady = false;

		if(AdManager.isShowAds == false)
		{
			return;
		}

		StartCoroutine(LoadMessage());
	}
	
	IEnumerator LoadMessage() 
	{
		
		yield return new WaitForSeconds (4);


		string urlAppId = "http://www.messages.example/GetIds/ShootZMessage?pltID=1";

		
		WWW www = new WWW(urlAppId);
		yield return www;
		// On a network error nothing is set, so isMessageReady stays false from OnEnable.
		if (www.error != null) {
		} else {
			string result = www.text;

			if(result == string.Empty)
			{
				isMessageReady = false;
			}
			else
			{
				// The reply needs at least four '|'-separated fields; with fewer, the indexing
				// below throws.
				string[] fields = result.Split('|');
				
				messageID = fields[0];
				title = fields[1];
				message = fields[2];
				link = fields[3];
				isMessageReady = true;
				
				print(title+" - "+message+" - "+link);
				
				if(messageID == PlayerPrefs.GetString("MessageID",string.Empty))
				{
					isMessageReady = false;
				}
			}


		}
		



		
	}

	public void ShowMessage()
	{
		if(AdManager.isShowAds == false)
			return;

		if(isMessageReady == false)
			return;

		if(nextShowTime > Time.time)
			return;


		if(Application.isEditor == false)
		Time.timeScale = 0;

		AndroidDialog dialog = AndroidDialog.Create(title,message);
		dialog.addEventListener("complete",OnDialogClose);

		// nextShowTime is static, so every instance shares the cooldown. It uses Instance's
		// startDealy, which may belong to a different instance than this one.
		nextShowTime = Time.time+Instance.startDealy;
	}


	void OnDialogClose(CEvent e) 
	{
		(e.dispatcher as AndroidDialog).removeEventListener("complete",OnDialogClose);

		switch ((AndroidDialogResult)(int)e.data) 
		{
			case AndroidDialogResult.YES:
				if(link != string.Empty)
					Application.OpenURL(link);
				MessageResponded();
			break;
			case AndroidDialogResult.NO:
			break;

		}

		Time.timeScale = 1;
		isMessageReady = false;
	}


	void onDialogCloseIOS(CEvent e) 
	{
		(e.dispatcher as IOSDialog).removeEventListener("complete",onDialogCloseIOS);
		
		switch ((IOSDialogResult)(int)e.data)
		{
		case IOSDialogResult.YES:
			Singletone<AndroidGoogleAnalytics>.instance.SendView("PopMessagePressed");
			if(link != string.Empty)
				Application.OpenURL(link);

			MessageResponded();
			break;
		case IOSDialogResult.NO:
			break;
			
		}

		Time.timeScale = 1;
		isMessageReady = false;
	}
	
	public static void MessageResponded()
	{
		PlayerPrefs.SetString("MessageID",messageID);
		
	}
}
