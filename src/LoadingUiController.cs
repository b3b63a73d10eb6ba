using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加载界面. Sits on the main object beside BearMainController. While it runs (isRun) it starts the
/// loading steps one by one; each step reports its end through NextStep, and the bar shows how
/// many steps are done. The last steps end inside the lobby (DataBeanSelectUI.init and
/// menuMapController.Init report them), so the loading screen covers boot, login and the lobby
/// build-up of the first entry.
/// </summary>
public class LoadingUiController : MonoBehaviour
{
    /// <summary>
    /// 单件.
    /// </summary>
    public static LoadingUiController Instance;

    /// <summary>
    /// 加载界面物体.
    /// </summary>
    public GameObject LoadinGameObject;

    /// <summary>
    /// 加载进度条.
    /// </summary>
    public Slider m_loadingSlider;

    /// <summary>
    /// 提示文字.
    /// </summary>
    public Text m_tipsText;

    /// <summary>
    /// 提示文字列表.
    /// </summary>
    public string[] m_tips;

    /// <summary>
    /// 每条提示显示的时间.
    /// </summary>
    public float m_tipsTime = 3f;

    /// <summary>
    /// 是否正在加载.
    /// </summary>
    public bool isRun;

    /// <summary>
    /// Time since the current tip was shown.
    /// </summary>
    public float timer;

    /// <summary>
    /// 加载步骤, in the order they run.
    /// </summary>
    public enum LoadingStep
    {
        /// <summary>BearMainController.InitGameData (reports itself).</summary>
        InitGameData,
        /// <summary>BearMainController.IniModule (reports itself).</summary>
        IniModule,
        /// <summary>BearMainController.InitAudioController.</summary>
        InitAudioController,
        /// <summary>GameSystemController.getCs: the marketing switches from the server.</summary>
        MarketingSwitches,
        /// <summary>GameDataController.InitData (reports itself).</summary>
        InitData,
        /// <summary>GameDataController.InitBean (reports itself).</summary>
        InitBean,
        /// <summary>LocalDataController.InitLocalBean.</summary>
        InitLocalBean,
        /// <summary>Waits for LocalDataController.getIsLoadFinish() == 1 (server thread done).</summary>
        WaitLocalBean,
        /// <summary>LocalDataController.setDataInGame_serviceDownLoadFinish.</summary>
        LocalBeanFinish,
        /// <summary>BootPorcess.IniUI.</summary>
        BootUI,
        /// <summary>BootUIController.EndCurProcess: boot -> login -> lobby; DataBeanSelectUI.init reports it.</summary>
        EnterLobby,
        /// <summary>Waits for the lobby map: menuMapController.Init reports it.</summary>
        LobbyMap,
        Count,
    }

    protected BearMainController m_bearMainController;

    /// <summary>
    /// Steps done (raised by NextStep).
    /// </summary>
    protected int m_finishStep;

    /// <summary>
    /// Last step started.
    /// </summary>
    protected int m_runStep = -1;

    internal void Initlization(BearMainController bearMainController)
    {
        Instance = this;
        m_bearMainController = bearMainController;
        isRun = false;
        timer = 0;
        m_finishStep = 0;
        m_runStep = -1;
        ShowProgress();
    }

    /// <summary>
    /// 显示一条随机提示.
    /// </summary>
    public void InitTips()
    {
        if (m_tips == null || m_tips.Length == 0)
        {
            return;
        }
        m_tipsText.text = m_tips[Random.Range(0, m_tips.Length)];
    }

    /// <summary>
    /// 当前步骤结束. Ignored when no loading runs (the lobby reports again on every return).
    /// </summary>
    public void NextStep()
    {
        if (!isRun)
        {
            return;
        }
        m_finishStep++;
        ShowProgress();
    }

    void Update()
    {
        if (!isRun)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= m_tipsTime)
        {
            timer = 0;
            InitTips();
        }

        if (m_finishStep >= (int)LoadingStep.Count)
        {
            EndLoading();
            return;
        }
        // One step starts per frame, once the step before has reported its end.
        if (m_runStep < m_finishStep)
        {
            m_runStep = m_finishStep;
            RunStep((LoadingStep)m_runStep);
        }
        else if (m_runStep == (int)LoadingStep.WaitLocalBean)
        {
            if (m_bearMainController.GameDataControllerMemory.localDataController.getIsLoadFinish() == 1)
            {
                NextStep();
            }
        }
    }

    protected void RunStep(LoadingStep step)
    {
        switch (step)
        {
            case LoadingStep.InitGameData:
                m_bearMainController.InitGameData();
                break;
            case LoadingStep.IniModule:
                m_bearMainController.IniModule();
                break;
            case LoadingStep.InitAudioController:
                m_bearMainController.InitAudioController();
                NextStep();
                break;
            case LoadingStep.MarketingSwitches:
                GameSystemController.Instance.getCs();
                NextStep();
                break;
            case LoadingStep.InitData:
                m_bearMainController.GameDataControllerMemory.InitData();
                break;
            case LoadingStep.InitBean:
                m_bearMainController.GameDataControllerMemory.InitBean();
                break;
            case LoadingStep.InitLocalBean:
                m_bearMainController.GameDataControllerMemory.localDataController.InitLocalBean();
                NextStep();
                break;
            case LoadingStep.WaitLocalBean:
                break;
            case LoadingStep.LocalBeanFinish:
                m_bearMainController.GameDataControllerMemory.localDataController.setDataInGame_serviceDownLoadFinish();
                NextStep();
                break;
            case LoadingStep.BootUI:
                BootPorcess.Instance.IniUI();
                NextStep();
                break;
            case LoadingStep.EnterLobby:
                BootUIController.Instance.EndCurProcess();
                break;
            case LoadingStep.LobbyMap:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 加载完成: the loading screen goes away and later lobby entries are no longer the first.
    /// </summary>
    protected void EndLoading()
    {
        isRun = false;
        LoadinGameObject.SetActive(false);
        BearMainController.isFirstInGame = 1;
        Debug.Log("Loading finished");
    }

    protected void ShowProgress()
    {
        m_loadingSlider.value = (float)m_finishStep / (float)LoadingStep.Count;
    }
}
