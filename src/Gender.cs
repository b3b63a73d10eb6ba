/// <summary>
/// Gender choices; UNKNOW is first, so it is the default value (0).
/// </summary>
public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE
}
