using UnityEngine;

/// <summary>
/// The game's analytics log: the one in the scene, or else one made on first use and kept across
/// scenes. Events go to the analytics service (GA), a parameter joined to the name after a colon.
/// </summary>
public class MyFlurry : MonoBehaviour {

	static MyFlurry instance;

	public static MyFlurry Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("MyFlurry").AddComponent<MyFlurry> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}

	public void LogEvent (string eventName)
	{
		GA.API.Design.NewEvent (eventName, 1f);
	}

	public void LogEvent (string eventName, string value)
	{
		GA.API.Design.NewEvent (eventName + ":" + value, 1f);
	}
}
