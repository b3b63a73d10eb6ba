/// <summary>
/// 关卡管理器.
/// </summary>
public class LevelStructController
{
    /// <summary>
    /// 游戏主控制器.
    /// </summary>
    protected MainController m_mainController;

    internal void Initliazition(MainController mainController)
    {
        m_mainController = mainController;
    }
}
