/// <summary>
/// 关卡信息.
/// </summary>
public class LevelStruct
{
    /// <summary>
    /// 关卡名称.
    /// </summary>
    public string levelNameCN = string.Empty;

    /// <summary>
    /// 消耗体力.
    /// </summary>
    public int needFTG;
}
