
/// <summary>
/// 网络连接管理器. Held by GameDataController as a field only; nothing uses it yet.
/// </summary>
public class ConnectController
{
}
