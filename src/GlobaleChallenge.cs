using UnityEngine;

/// <summary>
/// Holds the global challenge the player is in. myParseFunction starts it once the player's row and
/// the challenges are loaded, and clears isGlobaleChallengeLoaded when the round is decided.
/// </summary>
public class GlobaleChallenge : MonoBehaviour
{
    public static GlobaleChallenge Instance;
    public static bool isGlobaleChallengeLoaded = false;

    public clsGlobaleChallenge CurrentChallenge;

    void Awake()
    {
        Instance = this;
    }

    public void StartGlobaleChallenge(clsGlobaleChallenge challenge)
    {
        CurrentChallenge = challenge;
        isGlobaleChallengeLoaded = true;
    }
}
