/*
 * On click, posts a fixed promotional message and link to Twitter through EasySocial when posting
 * is possible, and otherwise prints a note.
 */
using UnityEngine;

public class TwitterPost : MonoBehaviour {
	
	void OnEnable()
	{
		EasySocial.twitterPostEvent+=HandletwitterPostEvent;
	}
	
	void OnDisable()
	{
		EasySocial.twitterPostEvent-=HandletwitterPostEvent;
	}
	
	void HandletwitterPostEvent (SocialResult result)
	{
	}
	
	void OnClick()
	{
		if ( EasySocial.CanPostToTwitter() )
		{
			EasySocial.PostToTwitter("Play this Grate Game youll Love it",null,"http://www.google.com");
		}
		else
		{
			print("Cannot post");
		}
		
	}
}
