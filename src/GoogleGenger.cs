/// <summary>
/// Lists gender values, with Female 0, Male 1 and Unknown 2.
/// </summary>
public enum GoogleGenger
{
    Unknown = 2,
    Male = 1,
    Female = 0
}
