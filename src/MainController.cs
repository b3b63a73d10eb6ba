using UnityEngine;

/// <summary>
/// 游戏主控制器基类.
/// Creates the framework objects that the game reaches through the main controller: the process
/// controller, the XML and JSON resource controllers, the spawn pool, the constant values and the
/// parent object of everything spawned in a level.
/// </summary>
public abstract class MainController : MonoBehaviour
{
    #region 公共方法

    /// <summary>
    /// 流程管理器.
    /// </summary>
    internal ProcessController ProcessControllerMemory { get { return this.m_processController; } }

    /// <summary>
    /// XML资源管理器.
    /// </summary>
    internal XMLResourcesController XMLResourcesControllerMemory { get { return this.m_xmlResourcesController; } }

    /// <summary>
    /// Json资源管理器.
    /// </summary>
    internal JsonResourcesController JsonResourcesControllerMemory { get { return this.m_jsonResourcesController; } }

    /// <summary>
    /// 对象池管理器.
    /// </summary>
    internal SpawnPoolManagerController SpawnPoolManagerControllerMemory { get { return this.m_spawnPoolManagerController; } }

    /// <summary>
    /// 变量录.
    /// </summary>
    internal ConstantValueController ConstantValueControllerMemory { get { return this.m_constantValueController; } }

    /// <summary>
    /// 动态生成物体的父物体.
    /// </summary>
    internal GameObject InitObjParent { get { return this.m_initObjParent; } }

    #endregion

    #region 变量

    protected ProcessController m_processController;

    protected XMLResourcesController m_xmlResourcesController;

    protected JsonResourcesController m_jsonResourcesController;

    protected SpawnPoolManagerController m_spawnPoolManagerController;

    protected ConstantValueController m_constantValueController;

    protected GameObject m_initObjParent;

    #endregion

    #region 初始化

    /// <summary>
    /// Unity's start message starts the whole game. The server address setting is read here, at
    /// the start of each run (Contant.setURL with no address).
    /// </summary>
    void Start()
    {
        Contant.setURL(null);
        this.Initialization();
    }

    /// <summary>
    /// 加载初始资源.
    /// The resource side comes first; the process controller comes last because creating it
    /// starts the first process, which already loads prefabs through the resource controllers.
    /// </summary>
    internal virtual void Initialization()
    {
        //XML资源管理器.
        this.m_xmlResourcesController = new XMLResourcesController();

        //Json资源管理器.
        this.m_jsonResourcesController = new JsonResourcesController();

        //动态生成物体的父物体, kept under this object so it lives as long as the main controller.
        this.m_initObjParent = new GameObject("InitObjParent");
        this.m_initObjParent.transform.parent = this.transform;

        //对象池管理器.
        this.m_spawnPoolManagerController = new SpawnPoolManagerController();
        this.m_spawnPoolManagerController.Initialization(this);

        //变量录.
        this.m_constantValueController = new ConstantValueController();
        this.m_constantValueController.Initlization(this);

        //流程管理器: starts the boot process.
        this.m_processController = new BearProcessController();
        this.m_processController.Initialization(this);
    }

    #endregion
}
