using UnityEngine;

/// <summary>
/// 大厅流程. Builds the lobby UI and the 3D lobby map; ending it starts a level.
/// </summary>
public class LobbyProcess : ProcessBase
{
    /// <summary>
    /// 单件.
    /// </summary>
    public static LobbyProcess m_lobby;

    internal MainController m_mainController;

    private GameObject m_lobbyUIObj;

    protected LobbyUIController m_lobbyUIController;
    internal LobbyUIController m_lobbyUIControllerMemory { get { return m_lobbyUIController; } }

    protected menuMapController m_menuMapController;
    internal menuMapController m_menuMapControllerMemory { get { return m_menuMapController; } }

    public override void Initialization(MainController mainController)
    {
        base.Initialization(mainController);

        m_mainController = mainController;

        m_lobby = this;

        IniUI();
    }

    /// <summary>
    /// 初始化UI
    /// The lobby UI controller first (the screens below use LobbyUIController.s_lobbyUIController),
    /// then the 3D map and the chapter-select screen found under this process.
    /// </summary>
    void IniUI()
    {
        m_lobbyUIObj = BearMainController.s_bearMainController.XMLResourcesControllerMemory.GetIniPrefabResourceByName("LobbyUI.prefab");
        m_lobbyUIObj.transform.parent = this.transform;
        m_lobbyUIController = m_lobbyUIObj.GetComponent<LobbyUIController>();
        m_lobbyUIController.Initialization(this);

        m_menuMapController = this.GetComponentInChildren<menuMapController>(true);
        m_menuMapController.Initialization(this);

        this.GetComponentInChildren<DataBeanSelectUI>(true).init();
    }

    /// <summary>
    /// The login calendar, once the lobby's panels have started (their Start hides them), so that
    /// the notice or QQ-coin panel it asks the server for stays shown.
    /// </summary>
    void Start()
    {
        this.GetComponentInChildren<LoginControl>(true).setData();
    }

    protected override void ChangeProcess()
    {
        base.ChangeProcess();

        // The lobby always moves on to loading the chosen level.
        m_mainController.ProcessControllerMemory.SetProcess((int)BearProcessController.BearProcessState.gameStart);
    }

    /// <summary>
    /// 离开大厅, 进入关卡.
    /// </summary>
    internal void EndProcess()
    {
        ChangeProcess();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_lobby == this)
        {
            m_lobby = null;
        }

        m_mainController = null;

        m_lobbyUIObj = null;

        m_lobbyUIController = null;

        m_menuMapController = null;
    }
}
