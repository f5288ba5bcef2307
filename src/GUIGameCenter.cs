/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GUIGameCenter : MonoBehaviour
{
	
}
