using UnityEngine;

/// <summary>
/// 关卡流程. Builds the level UI and starts the level controller and the skill controllers.
/// </summary>
public class GameingProcess : ProcessBase
{
    internal MainController m_mainController;

    private GameObject m_gameingUIObj;

    protected GameingUIController m_gameingUIController;
    internal GameingUIController m_gameingUIControllerMemory { get { return m_gameingUIController; } }

    protected GameingController m_gameingController;
    internal GameingController m_gameingControllerMemory { get { return m_gameingController; } }

    /// <summary>
    /// 熊技能管理器 (the same object as BearSkillController.s_skillController).
    /// </summary>
    internal BearSkillController BearSkillControllerMemory { get { return BearSkillController.s_skillController; } }

    public override void Initialization(MainController mainController)
    {
        base.Initialization(mainController);

        m_mainController = mainController;

        ProcessController.curUiState = ProcessController.UiState.Gaming;

        IniUI();
    }

    /// <summary>
    /// 初始化UI
    /// The level UI first (the bear spawned by the level controller reports to it), then the
    /// level controller, then the skill controllers, which read the camera it spawns.
    /// </summary>
    void IniUI()
    {
        m_gameingUIObj = BearMainController.s_bearMainController.XMLResourcesControllerMemory.GetIniPrefabResourceByName("GameingUI.prefab");
        m_gameingUIObj.transform.parent = this.transform;
        m_gameingUIController = m_gameingUIObj.GetComponent<GameingUIController>();
        m_gameingUIController.Initialization(this);

        m_gameingController = this.GetComponentInChildren<GameingController>(true);
        m_gameingController.Initilization(this);

        this.GetComponentInChildren<SkillController>(true).Initlization(this);

        this.GetComponentInChildren<PetSkillController>(true).Initlization(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_mainController = null;

        m_gameingUIObj = null;

        m_gameingUIController = null;

        m_gameingController = null;
    }
}
