using UnityEngine;

/// <summary>
/// Marks a block that holds items, so StageSpawner destroys it without spreading the work over
/// frames.
/// </summary>
public class ItemsGroup : MonoBehaviour {

}
