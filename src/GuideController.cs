/*
 * Runs the step-by-step tutorial dialog for one guide id at a time. OpenGuide starts a guide only
 * if it matches GameBean.curGuideId. NextStep then reads that guide's per-step codes to show a
 * line, slide the character Duoduo in or out, or highlight an object. On the last step it ends the
 * guide, advances GameBean.curGuideId and saves. DOTween completion callbacks advance curStepNum,
 * Update types the current line one character per frame, and other objects react through the
 * static events.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;


public class GuideController : MonoBehaviour
{
    public static GuideController Instance;
    public GameObject guidePanel;
    public GameObject btnNextStep;
    public GameObject talkBack;
    public GameObject Duoduo;
    private GuideTalkData data;
    //打字机效果
    public GameObject talkPanel;
    public Text talkDescription;
    public bool isCanClick3DObj;
    public bool isGuide;
    /// <summary>
    /// The guide being shown; it must equal GameBean.curGuideId for any step to run.
    /// </summary>
    private int curGuideId = 0;

    /// <summary>
    /// Stays -1 until OpenGuide sets it to 0; after that it indexes data.talks and the per-step
    /// code arrays.
    /// </summary>
    private int curStepNum = -1;

    //动画入场速度
    public float duoduoEntrySpeed = 0.5f;
    /// <summary>
    /// This field and duoduoEntrySpeed are tween durations in seconds, so larger values animate
    /// more slowly.
    /// </summary>
    public float talkBackEntrySpeed = 0.5f;
    public float talkSpeed = 10;

    #region 事件
    //显示高亮的物体
    public delegate void ShowHightLightObject(int curStepNum);

    public static event ShowHightLightObject ShowHightLightEvent;

    //隐藏高亮的物体
    public delegate void HideHightLightObject();

    public static event HideHightLightObject HideHightLightEvent;
    //引导暗化
    public delegate void HideHightLightDim();

    public static event HideHightLightDim dimEvent;
    //隐藏全部
    public delegate void HideAllDelegate();

    public static event HideAllDelegate HideAllEvent;


    //引导结束后触发
    public delegate void GuideEnd();

    public static event GuideEnd GuideEndEvent;
    //高亮物体初始化
    public delegate void GuideHightLightObjContInit();

    public static event GuideHightLightObjContInit GuideHightLightContInitEvent;
    //能否下一步,判断是否为点击物体
    public delegate void CanNext(bool isCan);

    /// <summary>
    /// False tells listeners to block next-step input; the highlight controller shows its input
    /// mask then.
    /// </summary>
    public static event CanNext CanNextEvent;
    #endregion

    void Awake()
    {    
      
        Instance = this;
        guidePanel.SetActive(false);
    }

   
    void Update()
    {
        run();
    }

  
    /// <summary>
    /// 开始引导
    /// </summary>
    /// <param name="guideId"></param>
    public void OpenGuide(int guideId)
    {
        if (!isGuide) return;
      
        curGuideId = guideId;
        // A guide other than the stored one is not shown. The panel is hidden instead, and on the
        // first such call, while the counter is still 0, the marketing popup opens before the
        // counter is bumped.
        if (GameBean.curGuideId != curGuideId)
        {
            isCanClick3DObj = true;
            //不是相应的引导id，不初始化

            guidePanel.SetActive(false);
            //营销弹窗检测
            if (GameBean.player_isCurrentGameFirstlogin==0)
            {
                MarketingController.Instance.OpenYingXiaoAtFirstEnterGame();
            }
            GameBean.player_isCurrentGameFirstlogin = GameBean.player_isCurrentGameFirstlogin + 1;
            return;

        }

        guidePanel.SetActive(true);
        curStepNum = 0;
        guidePanel.SetActive(true);
        talkBack.SetActive(false);
      
        data = GameData.Data_GuideTalk[curGuideId];
        Debug.Log("开始引导第" + (curGuideId + 1) + "个引导任务");
        if (dimEvent != null)
        {
            dimEvent();
        }
        NextStep();
    }

    public void NextStep()
    { 
        if (GameBean.curGuideId != curGuideId)
        {
            isCanClick3DObj = true;
           
            return;
        }

        if (!isGuide) return;
        // The typewriter in run reads talkIndex, so it is set to this step before any branch below
        // advances curStepNum.
        talkIndex = curStepNum;
        if (curStepNum >= data.talks.Length)
        {
            //引导结束
            isCanClick3DObj = true;
            Debug.Log("guide is end" + name);
            guidePanel.SetActive(false);
            if (GuideEndEvent != null)
            {
                GuideEndEvent();
            }
            if (HideAllEvent != null)
            {
                HideAllEvent();
            }
            // Advanced only after GuideEndEvent and HideAllEvent, because listeners check
            // GameBean.curGuideId to decide whether the guide is theirs; advancing earlier would
            // make them skip their cleanup.
            GameBean.curGuideId++;
            //进入游戏live为false关闭引导页面
            guidePanel.SetActive(false);
            Debug.Log("新手引导结束、保存当前进度");
            GameDataController.s_gameDataController.localDataController.SaveLocalBean();
            return;
            
        }

        // Codes 1 (Duoduo enters) and 2 (Duoduo leaves) block next-step input until their
        // animation ends.
        switch (data.isShowDuoD[curStepNum])
        {
            case "0":                //不出现多多
                break;
            case "1":               //多多入场
                if (CanNextEvent != null)
                {
                    CanNextEvent(false);
                }
                break;
            case "2":               //多多出场
                if (CanNextEvent != null)
                {
                    CanNextEvent(false);
                }
                break;
            default:
                break;
        }
        // Code 1 highlights an object for this step, and code 2 hides all highlights.
        switch (data.isShowObject[curStepNum])
        {
            case "0":
                break;
            case "1":
                Hight();
                break;
            case "2":
                if (HideAllEvent != null)
                {
                    HideAllEvent();
                }
                break;
            default:
                break;
        }
        // Code 0 or an unknown code shows the line at once and advances the step here. Codes 1 and
        // 2 start an animation and advance the step only in its completion callback, so the step
        // stays put while it plays.
        switch (data.isShowDuoD[curStepNum])
        {
            case "0":             //对话框入场
                SetTalkPanel();
                curStepNum = curStepNum + 1;
                break;
            case "1":             //多多入场
                Debug.Log("多多开始入场");
                Duoduo.SetActive(true);
                //入场动画
                Duoduo.transform.localPosition = new Vector3(-293, -462, -10);
                // Slides Duoduo up from y -462 to -219.6, then opens the dialog in
                // DuoDuoEntryScreen.
                Duoduo.transform.DOLocalMove(new Vector3(-293, -219.6f, -10), duoduoEntrySpeed).SetEase(Ease.InBack).
                    OnComplete(() =>
                    {
                        DuoDuoEntryScreen();
                    });
                break;
            case "2":
                //出场动画       
                talkBack.transform.DOScale(Vector3.zero, duoduoEntrySpeed).SetEase(Ease.InBack).
                    OnComplete(() =>
                    {
                        DUoDuoExitScreen();
                    });
                break;
            default:                     //对话框入场
                SetTalkPanel();
                curStepNum = curStepNum + 1;
                break;
        }
   }

    /// <summary>
    /// 多多入场完成
    /// </summary>
    void DuoDuoEntryScreen()
    {
        Debug.Log("多多已经入场");
        if (!isGuide) return;
        // Ignored if the guide changed while the tween played.
        if (curGuideId != GameBean.curGuideId) return;
        Debug.Log("对话界面打开");
        // 3D clicks stay blocked while the dialog is up.
        isCanClick3DObj = false;
        talkBack.SetActive(true);
        talkDescription.text = string.Empty;
        btnNextStep.SetActive(true);
        talkBack.transform.localScale = Vector3.zero;
        talkBack.transform.DOScale(Vector3.one, talkBackEntrySpeed).SetEase(Ease.InBack).OnComplete(() =>
        {
            TalkPanelEntry();
        });
        talkBack.transform.DOScale(Vector3.one, duoduoEntrySpeed);
        //btnNextStep按钮入场动画
        btnNextStep.transform.localScale = Vector3.zero;
        // The next button grows from zero to full size over one second.
        btnNextStep.transform.DOScale(Vector3.one, 1);
    }

    void TalkPanelEntry()
    {
        Debug.Log("对话界面已经打开");
        SetTalkPanel();
        //文字动画
        if (CanNextEvent != null)
        {
            CanNextEvent(true);
        }
        // A step with code 1 advances here.
        curStepNum = curStepNum + 1;
    }



    void SetTalkPanel()
    {
       
        // The full line is set here, but msgIndex restarts at 0, so run replaces it with a growing
        // prefix from the next Update.
        talkDescription.text = data.talks[curStepNum].ToString();
        msgIndex = 0;
        isRunTimer = true;
        if (dimEvent != null)
        {
            dimEvent();
        }
    }
    /// <summary>
    /// 多多退场
    /// </summary>
    void DUoDuoExitScreen()
    {
        if (!isGuide) return;
        if (curGuideId != GameBean.curGuideId) return;
        isCanClick3DObj = true;
        Duoduo.transform.DOLocalMove(new Vector3(-293, -462, -10), talkBackEntrySpeed).SetEase(Ease.InBack)
            .OnComplete(() =>
            {
                ExitActionEnd();
            });
    }

    /// <summary>
    /// 退出动画播放完成
    /// </summary>
    void ExitActionEnd()
    {
        Duoduo.SetActive(false);
        Debug.Log("出场动画播放结束");
        guidePanel.SetActive(false);
        btnNextStep.SetActive(false);
        isCanClick3DObj = true;
        //动画播放完成，可以继续点击
        if (CanNextEvent != null)
        {
            CanNextEvent(true);
        }
        // A step with code 2 advances here, after Duoduo, the panel and the button are hidden and
        // input is unblocked.
        curStepNum = curStepNum + 1;
    }

    void Hight()
    {

        if (!isGuide) return;
        btnNextStep.SetActive(false);
        // The old highlight is hidden and next-step input is blocked before the new highlight is
        // shown.
        if (HideHightLightEvent != null)
        {
            HideHightLightEvent();
        }
        if (CanNextEvent != null)
        {
            CanNextEvent(false);
        }
        if (ShowHightLightEvent != null)
        {
            ShowHightLightEvent(curStepNum);
        }

    }
    /// <summary>
    /// 隐藏全部
    /// </summary>
    public void HideAll()
    {
        if (!isGuide) return;
    }

    #region 计时器
    private bool isRunTimer = false;
    private int msgIndex;
    private int talkIndex;
    /// <summary>
    /// Per frame: msgIndex grows by one, and the text shows the first msgIndex characters. For a
    /// 5-char line the frames show 1,2,3,4,5 chars; then the else branch stops the timer.
    /// </summary>
    void run()
    {
        if (isRunTimer)
        {
            if (talkIndex >= data.talks.Length)
            {
                isRunTimer = false;
            }
            if (talkIndex < data.talks.Length)
            {
                if (msgIndex < data.talks[talkIndex].Length)
                {

                    msgIndex++;
                }
                else if (msgIndex >= data.talks[talkIndex].Length)
                {
                    Debug.Log("文字出现结束");
                    // Snaps msgIndex to the shown text length so the last Substring below shows
                    // the whole line.
                    msgIndex = talkDescription.text.Length;
                    isRunTimer = false;
                }
            }
            if (talkIndex < data.talks.Length)
            {
                // This guard keeps Substring within the line's length.
                if (msgIndex <= data.talks[talkIndex].Length)
                {
                    talkDescription.text = data.talks[talkIndex].Substring(0, msgIndex);
                }
            }

        }
    }
    #endregion
}
