using UnityEngine;

/// <summary>
/// 登录流程. Shows the login UI; when the login ends the lobby follows.
/// </summary>
public class LoginProcess : ProcessBase
{
    internal MainController m_mainController;

    private GameObject m_loginUIObj;

    protected LoginUIController m_loginUIController;

    public override void Initialization(MainController mainController)
    {
        base.Initialization(mainController);

        m_mainController = mainController;

        IniUI();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    void IniUI()
    {
        m_loginUIObj = BearMainController.s_bearMainController.XMLResourcesControllerMemory.GetIniPrefabResourceByName("LoginUI.prefab");
        m_loginUIObj.transform.parent = this.transform;
        m_loginUIController = m_loginUIObj.GetComponent<LoginUIController>();
        m_loginUIController.Initialization(this);
    }

    protected override void ChangeProcess()
    {
        base.ChangeProcess();

        // Login always moves on to the lobby.
        m_mainController.ProcessControllerMemory.SetProcess((int)BearProcessController.BearProcessState.lobby);
    }

    /// <summary>
    /// 登录结束.
    /// </summary>
    internal void EndProcss()
    {
        ChangeProcess();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_mainController = null;

        m_loginUIObj = null;

        m_loginUIController = null;
    }
}
