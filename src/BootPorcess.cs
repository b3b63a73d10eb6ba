/*
 * Boot step. Initialization keeps the main controller and publishes this object through the static
 * Instance. IniUI builds the boot UI under this object, and EndCurProcess moves the game on to the
 * login step.
 */
using UnityEngine;

public class BootPorcess : ProcessBase
{

    /// <summary>
    /// Set in Initialization, so it points at the most recently initialized boot process.
    /// </summary>
    public static BootPorcess Instance;
   
	public MainController m_mainController;
	
	private GameObject m_bootUIObj;

    protected BootUIController m_bootUIController;
    internal BootUIController m_bootUIControllerMemory { get { return m_bootUIController; } }
		

	public override void Initialization(MainController mainController)
	{
		base.Initialization(mainController);
	
        m_mainController = mainController;

        Instance=this;

    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    internal  void IniUI()
    {
        BearMainController.s_bearMainController.InitFunc();
        m_bootUIObj = BearMainController.s_bearMainController.XMLResourcesControllerMemory.GetIniPrefabResourceByName("BootUI.prefab");
		// Parented here so the UI is destroyed together with the process object.
		m_bootUIObj.transform.parent=this.transform;
        m_bootUIController = m_bootUIObj.GetComponent<BootUIController>();
        m_bootUIController.Initialization(this);        
    }
	
	protected override void ChangeProcess ()
	{
		base.ChangeProcess ();
				
		m_mainController.ProcessControllerMemory.SetProcess((int)BearProcessController.BearProcessState.login);
	}

    //手动载入
    public void EndCurProcess()
    {
        // Public entry point, since ChangeProcess itself is protected.
        ChangeProcess();
    }

   
    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        m_mainController = null;

        m_bootUIObj = null;

        m_bootUIController = null;
    }
}
