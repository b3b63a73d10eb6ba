/// <summary>
/// Process state value of the scene-loading screen, in the same byte state space as
/// BearProcessController.BearProcessState (1..5) and ProcessController.ProcessState, compared
/// directly with ProcessController.ProcessStateMemory.
/// </summary>
public class ProcessState
{
    /// <summary>
    /// 加载场景.
    /// </summary>
    public const byte LoadingScene = 6;
}
