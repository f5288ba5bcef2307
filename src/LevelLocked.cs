using UnityEngine;

/// <summary>
/// Whether the level button this sits on is open; the menu's Mission script sets it from the
/// mission reached.
/// </summary>
public class LevelLocked : MonoBehaviour {

	public bool isUnLocked;
}
