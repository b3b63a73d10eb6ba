/// <summary>
/// Identifies the three DaoJu kinds: DiCi, HuDun and JiaXue.
/// </summary>
public enum DaoJuType
{
    type_DiCi,
    type_HuDun,
    type_JiaXue,
}
