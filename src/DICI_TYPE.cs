/// <summary>
/// Lists three DiCi states: idle, attacking down, and resetting.
/// </summary>
public enum DICI_TYPE
{
    type_idle,
    type_attackDown,
    type_reset,
}
