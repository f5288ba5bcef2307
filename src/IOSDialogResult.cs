/// <summary>
/// Dialog answers; YES is zero, so unassigned fields read YES.
/// </summary>
public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
