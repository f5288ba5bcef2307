using UnityEngine;

/// <summary>
/// One level's block on the level map: CameraLevelMoving finds it by levelNo, moves over it and
/// then shows its SubLevel.
/// </summary>
public class LevelBlocks : MonoBehaviour {
    public int levelNo;
    public GameObject SubLevel;
}
