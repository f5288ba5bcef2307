using System;

/// <summary>
/// One round of a global challenge as read from the Challenges table: ItemCode says what is counted
/// (1, 2 distance; 3, 4 coins) and ItemValue the places (1, 3) or total (2, 4) that win it.
/// </summary>
public class clsGlobaleChallenge
{
    public int ChallengeIndex;
    public int RoundNo;
    public int ItemCode;
    public int ItemValue;
    public string Title;
    public DateTime ExpDate;

    public clsGlobaleChallenge(int challengeIndex, int roundNo, bool isActive, int itemCode, int itemValue,
                               string title, DateTime startDate, DateTime expDate)
    {
        ChallengeIndex = challengeIndex;
        RoundNo = roundNo;
        ItemCode = itemCode;
        ItemValue = itemValue;
        Title = title;
        ExpDate = expDate;
    }
}
