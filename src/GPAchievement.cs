/// <summary>
/// Lists achievement states and types, each numbered from zero.
/// </summary>
public enum GPAchievementState { STATE_UNLOCKED = 0, STATE_REVEALED = 1, STATE_HIDDEN = 2 }
public enum GPAchievementType { TYPE_STANDARD = 0, TYPE_INCREMENTAL = 1 }
