/// <summary>
/// One entry of BlockSetHelper's Inspector list; nothing reads its content at run time.
/// </summary>
[System.Serializable]
public class StageBlocks
{
}
