using UnityEngine;

/// <summary>
/// Marks an obstacle that bullets cannot destroy; the bullet is used up on it.
/// </summary>
public class DontDestroyeByBullet : MonoBehaviour {

}
