/// <summary>
/// 关卡管理器.
/// </summary>
public class LevelStructController
{
    internal void Initliazition(MainController mainController)
    {
    }
}
