using UnityEngine;

/// <summary>
/// 流程管理器基类.
/// Holds the current process object. SetProcess tears the current one down and calls the virtual
/// ChangeProcess, in which the subclass picks the prefab for the new state.
/// </summary>
public class ProcessController
{
    /// <summary>
    /// Process states of the base controller, in the same byte space as the subclass states.
    /// </summary>
    public enum ProcessState : byte
    {
        /// <summary>
        /// 设置.
        /// </summary>
        Setting = 7,
    }

    /// <summary>
    /// 当前显示的界面.
    /// </summary>
    public enum UiState
    {
        Lobby,
        LevelMap,
        Gaming,
    }

    /// <summary>
    /// 当前显示的界面.
    /// </summary>
    public static UiState curUiState = UiState.Lobby;

    /// <summary>
    /// 游戏主控制器.
    /// </summary>
    protected MainController m_mainController;

    /// <summary>
    /// 当前流程.
    /// </summary>
    protected ProcessBase m_currentProcess;

    protected byte m_processState;

    public virtual byte ProcessStateMemory
    {
        get { return m_processState; }
    }

    /// <summary>
    /// Starts the process of the current state.
    /// </summary>
    internal virtual void Initialization(MainController mainController)
    {
        m_mainController = mainController;
        ChangeProcess();
    }

    /// <summary>
    /// Records the state, removes the current process and creates the next one.
    /// </summary>
    internal virtual void SetProcess(byte state)
    {
        m_processState = state;
        if (m_currentProcess != null)
        {
            Object.Destroy(m_currentProcess.gameObject);
            m_currentProcess = null;
        }
        ChangeProcess();
    }

    /// <summary>
    /// Creates the process for ProcessStateMemory; the subclass maps states to prefabs.
    /// </summary>
    internal virtual void ChangeProcess()
    {
    }

    /// <summary>
    /// Builds the process object from its prefab ("BootProcess.prefab" ...) under the main
    /// controller and initialises it.
    /// </summary>
    internal virtual void CreateProcessByProcessPrefabName(string prefabName)
    {
        GameObject processObject = m_mainController.XMLResourcesControllerMemory.GetIniPrefabResourceByName(prefabName);
        processObject.transform.parent = m_mainController.transform;
        // Recorded before Initialization: a process may end at once (login does) and the next
        // process, created inside that call, must stay the current one.
        m_currentProcess = processObject.GetComponent<ProcessBase>();
        m_currentProcess.Initialization(m_mainController);
    }
}
