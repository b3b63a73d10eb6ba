/*
 * Root game controller that is kept alive across scene loads and exposed as the static
 * s_bearMainController. Initialization registers the singleton, sets up the loading UI and the
 * system module, and then either plays an opening CG or shows the loading screen, depending on a
 * PlayerPrefs key, before running the base MainController start-up. The other Init methods each
 * create a group of sub-controllers, as components added to this object, as prefabs parented under
 * it, or as plain objects, and pass this controller to their initializers. InitGameData and
 * IniModule then call NextStep on the loading UI to advance it.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 熊游戏主控制器.
/// </summary>
public class BearMainController : MainController
{

    #region 公共方法

    public bool isFirstLogin;
    /// <summary>
    /// 是否是第一次进入游戏 
    /// </summary>
    public static int isFirstInGame;
    /// <summary>
    /// These properties give internal access to the protected fields below. Most of them stay null
    /// until the Init method that creates them has run.
    /// </summary>
    internal GameingController GameingControllerMemory { get { return this.m_gameingController; } set { this.m_gameingController = value; } }

    internal GameDataController GameDataControllerMemory { get { return this.m_gameDataController; } set { this.m_gameDataController = value; } }

    internal AudioController AudioControllerMemory { get { return this.m_audioController; } set { this.m_audioController = value; } }

    internal LoadingUiController loadingUiController;

    internal PromptOptionInfomationController PromptOptionInfomationControllerMemory { get { return this.m_promptOptionInfomationController; } set { this.m_promptOptionInfomationController = value; } }

    internal GameObject ItemScemeObjectMemory { get { return this.m_ItemSceneObject; } set { this.m_ItemSceneObject = value; } }

    internal PlayerInfoController PlayerInfoControllerMemory { get { return this.m_playerInfoController; } set { this.m_playerInfoController = value; } }

    internal PlayerFTGInfoController PlayerFTGInfoControllerMemory { get { return this.m_playerFTGInfoController; } set { this.m_playerFTGInfoController = value; } }

    internal LevelStructController LevelStructControllerMemory { get { return this.m_levelStructController; } set { this.m_levelStructController = value; } }

    internal GameSystemController GameSystemControllerMemory { get { return this.m_gameSystemController; } set { this.m_gameSystemController = value; } }

    internal GameingCacheController BearGameCacheControllerMemory { get { return this.m_bearGameCacheController; } set { this.m_bearGameCacheController = value; } }

    internal CutTextureManager CutTextureManagerMemory { get { return this.m_cutTextureManager; } set { this.m_cutTextureManager = value; } }

    GUIStyle bb = new GUIStyle();



    #endregion

    #region 变量

    /// <summary>
    /// 单件.
    /// </summary>
    public static BearMainController s_bearMainController = null;

    #endregion
    #region 初始化
    /// <summary>
    /// 游戏信息管理器--------
    /// </summary>
    protected GameingController m_gameingController;

    /// <summary>
    /// 游戏数据管理器--------
    /// </summary>
    protected GameDataController m_gameDataController;

    /// <summary>
    /// 声音管理器--------
    /// </summary>
    protected AudioController m_audioController;

    /// <summary>
    /// 选择提示框管理器---------
    /// </summary>
    protected PromptOptionInfomationController m_promptOptionInfomationController;
    /// <summary>
    /// 道具购买场景物体-------------
    /// </summary>
    protected GameObject m_ItemSceneObject;

    /// <summary>
    /// 玩家信息管理器------------
    /// </summary>
    protected PlayerInfoController m_playerInfoController;

    /// <summary>
    /// 玩家防坑管理器------------
    /// </summary>
    protected PlayerFTGInfoController m_playerFTGInfoController;

    /// <summary>
    /// 关卡管理器-------------------
    /// </summary>
    protected LevelStructController m_levelStructController;

    /// <summary>
    /// 游戏系统管理器------------------
    /// </summary>
    protected GameSystemController m_gameSystemController;

    /// <summary>
    /// 游戏缓存管理器-------------
    /// </summary>
    protected GameingCacheController m_bearGameCacheController;

    /// <summary>
    /// 贴图切割管理器.
    /// </summary>
    protected CutTextureManager m_cutTextureManager;

    /// <summary>
    /// Set only in InitCGOrLoading when the CG path is taken; otherwise both stay null.
    /// </summary>
    internal GameObject m_CGPanel;
    internal CGController m_cgController;

    /// <summary>
    /// 是否连网.
    /// </summary>
    public bool isConnect = false;

    /// <summary>
    /// 页面显示多少钱(RMB).
    /// </summary>
    public bool isShowRmbInShop = false;

    /// <summary>
    /// 乱码判断字典.
    /// </summary>
    public bool isConfusion = false;

    /// <summary>
    /// 接收渠道方的SDK回调.

    /// </summary>
    public bool isSucceedSdk = false;

    /// <summary>
    /// 开启所有关卡.
    /// </summary>
    public bool isOpenAllLevel = false;

    public string gameUid = "LL";

    public string channelUid = "00000010";

    public string gameVer = "1.0";

    /// <summary>
    /// 主角初始的大小.
    /// </summary>
    public Vector3 bearOriginalScale;
    /// <summary>
    /// 宠物初始的大小.
    /// </summary>
    public Vector3 petOriginalScale;

    public float bearProp1ScaleOffese;

    public float SlopeLimit;

    public float SetpOffset;

    public float MinMoveDistance;


    public Vector3 Center;

    public float Radius;

    public float Height;

    public string loggerr;

    /// <summary>
    /// 游戏主控制器初始化.
    /// </summary>
    internal override void Initialization()
    {
        // The singleton must be set first, because InitCGOrLoading below and
        // AudioController.PlayGameSound both reach this controller through s_bearMainController.
        s_bearMainController = this;
        // Keeps this object alive when scenes change, together with the components added to it and
        // the objects parented under it.
        DontDestroyOnLoad(this.gameObject);
        // Appends a newline and the device's unique identifier to the loggerr text.
        this.loggerr = loggerr + "\n" + SystemInfo.deviceUniqueIdentifier;
        this.loadingUiController = GetComponent<LoadingUiController>();
        this.loadingUiController.Initlization(this);
        // Runs before base.Initialization, so the system module and the CG or loading screen are
        // in place first.
        this.InitCGOrLoading();
        //加载初始资源.
        base.Initialization();
    }

    internal void InitFunc()
    {
       
        bb.normal.background = null;    //这是设置背景填充的
        bb.normal.textColor = new Color(1, 0, 0);   //设置字体颜色的
        bb.fontSize = 20;       //设置字体大小

    }
    #endregion

    void Update()
    {
       
    }

    public void InitCGOrLoading()
    {
        this.InitGameSystem();
        // When PlayerPrefs has no localbean key, the CG prefab is loaded from Resources, parented
        // here, given this controller, started on its Begin clip with the click-anywhere prompt
        // shown, and the loading screen is hidden. Otherwise the loading screen is shown straight
        // away.
        if (!PlayerPrefs.HasKey("localbean"))
        {
            
            m_CGPanel = (GameObject)Instantiate(Resources.Load("Prefabs/CG/CGController", typeof(GameObject)));
            m_CGPanel.transform.parent = this.transform;
            m_cgController = m_CGPanel.GetComponent<CGController>();
            m_cgController.Initlization(this);
            s_bearMainController.m_cgController.PlayCG(CGController.CGName.Begin);
            s_bearMainController.m_cgController.m_clickAnywhere.gameObject.SetActive(true);
            loadingUiController.LoadinGameObject.SetActive(false);
        }
        else
        {
            InitLoadingUI();
        }
    }

    public void InitGameSystem()
    {
        //系统模块.
        this.m_gameSystemController = this.gameObject.AddComponent(typeof(GameSystemController)) as GameSystemController;
        // Added as a component, so it lives and is destroyed together with this object.
        this.m_gameSystemController.Initlization(this);
    }

    internal void InitGameData()
    {
        this.GameDataControllerMemory = this.gameObject.AddComponent(typeof(GameDataController)) as GameDataController;
        this.GameDataControllerMemory.Initlization(this);
        // Advances the loading UI by one step once the data controller is initialized; IniModule
        // does the same after its modules are set up.
        this.loadingUiController.NextStep();
    }

    public void InitLoadingUI()
    {
        // Restarts the loading screen: it is shown and set running, its timer goes back to zero
        // and its tips are refreshed.
        loadingUiController.LoadinGameObject.SetActive(true);
        loadingUiController.isRun = true;
        loadingUiController.timer = 0;
        loadingUiController.InitTips();
    }

    public void InitAudioController()
    {
        // The prefab comes from the base class's XMLResourcesControllerMemory and is parented here
        // so it survives scene loads with this object. Its Initialization sets
        // AudioController.Instance.
        GameObject tempObj = this.XMLResourcesControllerMemory.GetIniPrefabResourceByName("AudioController.prefab");
        tempObj.transform.parent = this.transform;
        this.AudioControllerMemory = tempObj.GetComponent<AudioController>();
        this.AudioControllerMemory.Initialization(this);
    }

    /// <summary>
    /// 初始化模块.
    /// 提示框管理器,玩家信息管理器,关卡管理器,游戏数据管理器.
    /// </summary>
    public void IniModule()
    {
        Debug.developerConsoleVisible = false;
        // Caps the frame rate at 40 frames per second; the line above hides the development
        // console.
        Application.targetFrameRate = 40;
        //提示框管理器.
        GameObject tempObject = this.XMLResourcesControllerMemory.GetIniPrefabResourceByName("PromptInfomationController.prefab");
        // The prompt controller is a prefab instance under this object, while the player, level,
        // anti-pit and cache controllers below are plain objects created with new and held only
        // through these properties.
        tempObject.transform.parent = this.transform;
        this.PromptOptionInfomationControllerMemory = tempObject.GetComponent<PromptOptionInfomationController>();
        this.PromptOptionInfomationControllerMemory.Initlization(this);

        //玩家信息管理器.
        this.PlayerInfoControllerMemory = new PlayerInfoController();
        this.PlayerInfoControllerMemory.Initlialization(this);

        //关卡管理器.
        this.LevelStructControllerMemory = new LevelStructController();
        this.LevelStructControllerMemory.Initliazition(this);
        //玩家防坑管理器------

        this.PlayerFTGInfoControllerMemory = new PlayerFTGInfoController();
        this.PlayerFTGInfoControllerMemory.Initlization(this);

        //游戏缓存数据控制器--------
        this.BearGameCacheControllerMemory = new GameingCacheController();
        this.BearGameCacheControllerMemory.Initlization(this);

        this.loadingUiController.NextStep();

    }


    private void OnGUI()
    {
    }
    public IEnumerator postUserInfo(string json)
    {
        // Builds a GET request to syncUser.do under Contant.serverUrl and Contant.gameName,
        // passing the given text wrapped in braces as the json query value. The coroutine only
        // waits for the request to finish and never reads the response.
        WWW www = new WWW(Contant.serverUrl + "/" + Contant.gameName + "/user/syncUser.do?" +
                "json={"+json+"}");
        Debug.LogError("开始推送用户信息给服务器");
        yield return www;
    }
}
