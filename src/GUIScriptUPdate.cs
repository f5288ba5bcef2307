using UnityEngine;

/// <summary>
/// The in-run GUI script that FriendAndRateUs is given in the scene; FriendAndRateUs only keeps the
/// reference.
/// </summary>
public class GUIScriptUPdate : MonoBehaviour {
}
