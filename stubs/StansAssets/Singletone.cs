// Stands in for the Android/iOS native and Google Play plugin: its one-per-game objects, made on first use
// and kept across scene loads.
using UnityEngine;

public class Singletone<T> : EventDispatcher where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool IsDestroyed
	{
		get { return _instance == null; }
	}
}
