/*
 * Keeps one Chartboost object alive across scenes. Awake initialises the SDK with the Android IDs,
 * and an interstitial stays cached under the "Default" location, because Show re-caches right
 * after each display.
 */
using UnityEngine;

public class ChartBoostManager : MonoBehaviour {
	

	
	public string AppleAppID;
	public string AppleSignatureID;
	public string AndroideAppID;
	public string AndroideSignatureID;
	
	
	public static ChartBoostManager instance = null;
	public static bool isGameStarted;
	void Awake( )
	{
		// isGameStarted is static, so a copy created by a later scene load destroys itself before
		// it touches the SDK.
		if(isGameStarted)
		{
			Destroy(gameObject);
			return;
		}
		instance=this;
		isGameStarted = true;
		
		DontDestroyOnLoad(transform.gameObject);
		
		Chartboost.CBBinding.init( AndroideAppID , AndroideSignatureID );
		
		Cash();
		
		
	}
	// Use this for initialization
	void Start () {
		
	}
	
	
	
	
	
	void OnEnable()
	{
		
		
	}
	
	
	void OnApplicationPause( bool paused ) {
		Chartboost.CBBinding.pause( paused );
	}

	
	public void Cash()
	{
		Chartboost.CBBinding.cacheInterstitial( "Default" );
	}
	
	public bool isCached()
	{
		return Chartboost.CBBinding.hasCachedInterstitial( null );
	
	}
	
	public void Show()
	{
		Chartboost.CBBinding.showInterstitial( "Default" );
		Cash();
	}
	

}
