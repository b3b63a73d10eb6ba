using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡UI. The level's screen: HP, gold and gem counters, the countdown, the screen masks of the
/// skills, the target and collectible hints, pause, and the end panels (game over, level clear,
/// contest end, arena end). GameingProcess builds it from GameingUI.prefab and calls
/// Initialization before the level controller starts.
/// </summary>
public class GameingUIController : MonoBehaviour
{
    public static GameingUIController Instance;

    internal GameingProcess m_gameingProcess;

    public HitCollectItemShowUIController m_hitCollectItemShowUIController;

    public TiaozhanTipPanel m_tiaozhanTipPanel;

    /// <summary>
    /// 血量
    /// </summary>
    public HpUiController hpUiContr;

    public TouchController m_touchController;
    internal TouchController TouchControllerMemory
    {
        get { return m_touchController; }
    }

    #region 金币 宝石
    /// <summary>
    /// Gold counter (the level's score); gold flies to it.
    /// </summary>
    public Text m_gold;

    /// <summary>
    /// Gem counter; gems fly to it.
    /// </summary>
    public Text m_icon;
    #endregion

    #region 遮罩
    /// <summary>
    /// Screen masks darkened by the skills, by the type argument of CloseScreen/OpenScreen.
    /// </summary>
    public Image[] m_screenMasks;

    /// <summary>
    /// Full-screen effect of pet 2's skill.
    /// </summary>
    public GameObject pet2ScreenEffect;

    /// <summary>
    /// Dark background behind the end panels.
    /// </summary>
    public Image BackImage;

    /// <summary>
    /// Film bars shown while a boss or an enemy wave is introduced.
    /// </summary>
    public GameObject p_maskUI;
    #endregion

    #region 倒计时
    public Image m_shoutDownBack;
    public Text m_shoutDown;
    public Color m_shoutDownOriginColor = Color.white;
    public Color m_shoutDownWarningColor = Color.red;
    /// <summary>
    /// Under this many seconds the countdown shows the warning colour.
    /// </summary>
    public float m_shoutDownWarningtime = 10f;
    /// <summary>
    /// "Time is up" notice, and the times of its shrink and of the camera shake after it.
    /// </summary>
    public Image passTimeIsover;
    public float shoutDownAnimTime = 0.5f;
    public float ShoutDownAnimCamShakeTime = 0.2f;
    #endregion

    #region 目标提示
    public GameObject p_targetTip;
    public Text[] m_targetTipTexts;
    public float targetTipTime = 3f;
    #endregion

    #region 暂停
    public GameObject p_suspended;
    private bool m_suspended = false;
    internal bool suspendedMemory
    {
        get { return m_suspended; }
    }
    #endregion

    #region 结束
    public GameObject p_gameOver;
    /// <summary>
    /// Reason shown on the game over panel: 0 the bear died, 1 the time ran out.
    /// </summary>
    public GameObject[] gameOverReasons;
    /// <summary>
    /// 复活按钮 of the game over panel, shown after a death while revives are left.
    /// </summary>
    public GameObject b_resurgence;

    public GameObject p_succeed;
    public TiaoZhanInfoItem[] m_tiaozhanInfoItems;
    public Text m_succeedGold;

    /// <summary>
    /// Set when the bear reaches the level's end point; a game over can no longer follow.
    /// </summary>
    [HideInInspector]
    public bool isHitPassLevelPoint = false;

    [HideInInspector]
    public bool LuckPanelIsOpen = false;
    #endregion

    #region 争霸赛
    public Text t_cengNum;
    [HideInInspector]
    public int zbs_scores = 0;
    public GameObject p_tiaozhanEnd;
    public Text t_tiaozhanEndScores;
    /// <summary>
    /// Shown when the score upload failed.
    /// </summary>
    public GameObject p_retry;
    #endregion

    #region 擂台赛
    public GameObject p_jinbileitai;
    public Image m_jinbileitaiFoeHp;
    public Image m_jinbileitaiFoeHpBg;
    public GameObject p_jinbileitaiEnd;
    /// <summary>
    /// Result shown at the arena's end: 0 the opponent lost, 1 the player lost.
    /// </summary>
    public GameObject[] jinbileitaiEndResults;
    #endregion

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    internal void Initialization(GameingProcess gameingProcess)
    {
        m_gameingProcess = gameingProcess;
        Instance = this;
        m_hitCollectItemShowUIController.Initlization(this);
        m_tiaozhanTipPanel.Initlization(this);
        // The pet button's cooldown is the chosen pet's row at its level.
        PetButton petButton = GetComponentInChildren<PetButton>(true);
        if (petButton != null)
        {
            petButton.m_petSkill = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        }

        isHitPassLevelPoint = false;
        LuckPanelIsOpen = false;
        m_suspended = false;
        zbs_scores = 0;
        for (int i = 0; i < m_screenMasks.Length; i++)
        {
            m_screenMasks[i].gameObject.SetActive(false);
        }
        pet2ScreenEffect.SetActive(false);
        p_maskUI.SetActive(false);
        BackImage.gameObject.SetActive(false);
        m_shoutDownBack.gameObject.SetActive(false);
        passTimeIsover.gameObject.SetActive(false);
        p_targetTip.SetActive(false);
        p_suspended.SetActive(false);
        p_gameOver.SetActive(false);
        p_succeed.SetActive(false);
        p_tiaozhanEnd.SetActive(false);
        p_retry.SetActive(false);
        p_jinbileitaiEnd.SetActive(false);
        // The score (floors) shows in the contest only, the opponent's bar in the arena only.
        t_cengNum.gameObject.SetActive(UIActivity.isPlayZBS);
        t_cengNum.text = zbs_scores + "";
        p_jinbileitai.SetActive(UIActivity.isPlayLeiTaiSai);
        m_touchController.SetOptionButtonState(false);

        // The prop bar's buttons, in shopItem order (grow, invincible, heal).
        CombatShop combatShop = GetComponentInChildren<CombatShop>(true);
        if (combatShop != null)
        {
            for (int i = 0; i < combatShop.propBtn.Length; i++)
            {
                PropButton propButton = combatShop.propBtn[i].GetComponent<PropButton>();
                propButton.shopItem = GameData.DATA_ShopItem[i];
                propButton.InitUI();
            }
            CombatShop.UpdatePropNum();
        }
    }

    /// <summary>
    /// The level's values exist once the level controller has started, which is after
    /// Initialization.
    /// </summary>
    private void Start()
    {
        if (GameingCacheController.Instance == null)
        {
            return;
        }
        UpdateHp();
        UpdateIconInfo();
        // The beginner guide of the first level (guide 1); any other guide due leaves it shut.
        GuideController.Instance.OpenGuide(1);
        if (UIActivity.isPlayLeiTaiSai)
        {
            GameingCacheController.Instance.setLTS_AI_HP();
            setJinbieleitaiFoeHp(GameingCacheController.Instance.gameDataMemory.bearCurHP_LTS, GameingCacheController.Instance.gameDataMemory.bearMaxHP_LTS);
        }
    }

    #region 数值
    public void UpdateHp()
    {
        hpUiContr.SetHpUI((int)GameingCacheController.Instance.gameDataMemory.bearCurHP);
        // The heal button can be used only below full HP.
        CombatShop.UpdatePropNum();
    }

    public void UpdateIconInfo()
    {
        m_gold.text = GameingCacheController.Instance.gameDataMemory.CurScore.ToString();
        m_icon.text = GameingCacheController.Instance.gameDataMemory.CurGem.ToString();
    }

    /// <summary>
    /// 争霸赛加分
    /// </summary>
    public void addScores(int score)
    {
        zbs_scores += score;
        t_cengNum.text = zbs_scores + "";
    }

    /// <summary>
    /// Fills one row per challenge of the level (target, progress, reward); rows without a
    /// challenge are hidden.
    /// </summary>
    public void UpdateTiaozhanInfo()
    {
        DataGuanZhang guan = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex];
        for (int i = 0; i < m_tiaozhanInfoItems.Length; i++)
        {
            if (i >= guan.tzTargetID.Length)
            {
                m_tiaozhanInfoItems[i].gameObject.SetActive(false);
                continue;
            }
            m_tiaozhanInfoItems[i].gameObject.SetActive(true);
            int id = int.Parse(guan.tzTargetID[i]);
            int max = int.Parse(guan.tzTargetNum[i]);
            m_tiaozhanInfoItems[i].SetValue(max, GetTiaozhanCur(id), GetTiaozhanInfo(id, max), int.Parse(guan.tzAwardType[i]), int.Parse(guan.tzAwardNum[i]));
        }
    }

    /// <summary>
    /// Progress of a challenge by its id: 0 pass, 1 score, 2 gems, 3 kills, 4 boss.
    /// </summary>
    private int GetTiaozhanCur(int id)
    {
        GameingCacheController.GameDataCacheStruct data = GameingCacheController.Instance.gameDataMemory;
        switch (id)
        {
            case 0:
                return data.curPassLevel;
            case 1:
                return data.CurScore;
            case 2:
                return data.CurGem;
            case 3:
                return data.CurKillEnemyNum;
            case 4:
                return data.curKillBoss;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Text of a challenge from the tiaozhan table, with the needed amount for counted ones, for
    /// example "得分达到 500".
    /// </summary>
    private string GetTiaozhanInfo(int id, int max)
    {
        string info = string.Empty;
        for (int i = 0; i < GameData.DATA_TiaoZhan.Count; i++)
        {
            if (GameData.DATA_TiaoZhan[i].id == id)
            {
                info = GameData.DATA_TiaoZhan[i].infor;
            }
        }
        if (id >= 1 && id <= 3)
        {
            info += " " + max;
        }
        return info;
    }
    #endregion

    #region 遮罩
    /// <summary>
    /// Darkens the screen: mask type fades to alpha within time.
    /// </summary>
    public void CloseScreen(float time, float alpha, int type)
    {
        Image mask = m_screenMasks[type];
        mask.DOKill();
        mask.gameObject.SetActive(true);
        mask.DOFade(alpha, time);
    }

    /// <summary>
    /// Lightens the screen again: mask type fades to alpha within time and is then hidden.
    /// </summary>
    public void OpenScreen(float time, float alpha, int type)
    {
        Image mask = m_screenMasks[type];
        mask.DOKill();
        mask.DOFade(alpha, time).OnComplete(() => { mask.gameObject.SetActive(false); });
    }

    /// <summary>
    /// Shows or hides the film bars of an intro.
    /// </summary>
    public void setMaskUI(bool is_mask_bool)
    {
        p_maskUI.SetActive(is_mask_bool);
    }
    #endregion

    #region 提示
    /// <summary>
    /// Called when the bear's opening animation ends: the collectible hint, then (through it)
    /// the targets, and the countdown starts.
    /// </summary>
    public void initCollectTips()
    {
        m_tiaozhanTipPanel.IniFunc();
        GameingController.Instance.JudgeIsShoutDown();
        // The combat panels (CombatUiItem) start parked off the screen and come in with the countdown.
        GameingController.Instance.HideCombatUi(false, 0.3f, Ease.OutQuad);
    }

    /// <summary>
    /// Shows the level's targets for targetTipTime seconds.
    /// </summary>
    public void PopTargetTipPanel()
    {
        DataGuanZhang guan = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex];
        for (int i = 0; i < m_targetTipTexts.Length; i++)
        {
            if (i < guan.tzTargetID.Length)
            {
                m_targetTipTexts[i].gameObject.SetActive(true);
                m_targetTipTexts[i].text = GetTiaozhanInfo(int.Parse(guan.tzTargetID[i]), int.Parse(guan.tzTargetNum[i]));
            }
            else
            {
                m_targetTipTexts[i].gameObject.SetActive(false);
            }
        }
        p_targetTip.SetActive(true);
        CancelInvoke("CloseTargetTipPanel");
        Invoke("CloseTargetTipPanel", targetTipTime);
    }

    private void CloseTargetTipPanel()
    {
        p_targetTip.SetActive(false);
    }
    #endregion

    #region 暂停
    /// <summary>
    /// 暂停按钮
    /// </summary>
    public void OnClickSuspended()
    {
        m_suspended = true;
        Time.timeScale = 0;
        p_suspended.SetActive(true);
    }

    /// <summary>
    /// 继续按钮
    /// </summary>
    public void OnClickContinue()
    {
        m_suspended = false;
        Time.timeScale = 1;
        p_suspended.SetActive(false);
    }
    #endregion

    #region 结束
    /// <summary>
    /// 失败: type 0 the bear died, 1 the time ran out.
    /// </summary>
    public void OpenGameOverUI(int type)
    {
        if (isHitPassLevelPoint)
        {
            return;
        }
        if (GameingController.Instance != null)
        {
            GameingController.Instance.isShoutDown = false;
        }
        // 争霸赛: the score is uploaded instead; the reply opens the contest's end.
        if (UIActivity.isPlayZBS)
        {
            MySeverData.Instance().http_getNewScore(zbs_scores.ToString(), UIActivity.Instance.getCheck());
            return;
        }
        BackImage.gameObject.SetActive(true);
        p_gameOver.SetActive(true);
        for (int i = 0; i < gameOverReasons.Length; i++)
        {
            gameOverReasons[i].SetActive(i == type);
        }
        GameingCacheController.GameDataCacheStruct data = GameingCacheController.Instance.gameDataMemory;
        b_resurgence.SetActive(type == 0 && data.resurgenceCount < data.resurgenceCountMax);
        TalkingDataControl.onFailed((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1), type == 0 ? "die" : "timeout");
    }

    /// <summary>
    /// 通关: the challenges are evaluated and the level's gold is paid (GameingCacheController.GameEnd),
    /// then the results and the lucky draw show.
    /// </summary>
    public void OpenSucceedPanel()
    {
        GameingCacheController.Instance.GameEnd();
        SaveLevelResult();
        BackImage.gameObject.SetActive(true);
        p_succeed.SetActive(true);
        m_succeedGold.text = GameingCacheController.Instance.gameDataMemory.CurScore.ToString();
        TalkingDataControl.onCompleted((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1));
        if (LuckyDrawUiController.Instance != null)
        {
            LuckyDrawUiController.Instance.Open();
        }
        if (TuiJieController.Instance != null)
        {
            TuiJieController.Instance.Init(true);
        }
    }

    /// <summary>
    /// The clear's lasting result: each challenge reached for the first time is marked and pays its
    /// award, the level pays its own award on its first clear and gets its stars (the challenges
    /// reached, at least 1), and the next level opens (the next chapter's first after a chapter's
    /// last).
    /// </summary>
    private void SaveLevelResult()
    {
        BeanGuan guan = GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex];
        DataGuanZhang data = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex];
        List<int> types = new List<int>();
        List<int> nums = new List<int>();
        if (guan.state <= 0)
        {
            for (int i = 0; i < data.awardType.Length; i++)
            {
                types.Add(int.Parse(data.awardType[i]));
                nums.Add(int.Parse(data.awardNum[i]));
            }
        }
        int stars = 0;
        for (int i = 0; i < data.tzTargetID.Length; i++)
        {
            if (GameingCacheController.Instance.isReched[i] && guan.tiaozhanState[i] == 0)
            {
                guan.tiaozhanState[i] = 1;
                types.Add(int.Parse(data.tzAwardType[i]));
                nums.Add(int.Parse(data.tzAwardNum[i]));
            }
            stars += guan.tiaozhanState[i];
        }
        guan.state = Mathf.Max(stars, 1);

        List<BeanGuan> levels = GameBean.beanZhang[GameBean.zhangIndex].guan;
        BeanGuan next = null;
        if (GameBean.guanIndex + 1 < levels.Count)
        {
            next = levels[GameBean.guanIndex + 1];
        }
        else if (GameBean.zhangIndex + 1 < GameBean.beanZhang.Count)
        {
            next = GameBean.beanZhang[GameBean.zhangIndex + 1].guan[0];
        }
        if (next != null && next.state < 0)
        {
            next.state = 0;
        }
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        if (types.Count > 0)
        {
            GameDataController.s_gameDataController.StartCoroutine(GameDataController.s_gameDataController.RewardShow(types, nums, true, 0));
        }
    }

    /// <summary>
    /// 复活按钮 (free): the bear back at the last checkpoint (the birth point when none) with full HP,
    /// the pet reset, the camera placed and the countdown going on.
    /// </summary>
    public void OnClickResurgence()
    {
        GameingCacheController.GameDataCacheStruct data = GameingCacheController.Instance.gameDataMemory;
        data.resurgenceCount++;
        data.bearCurHP = data.bearMaxHP;
        GameingController level = GameingController.Instance;
        MyBear bear = level.PlayerControllerMemory;
        bear.transform.position = GameingCacheController.checkpoint != Vector3.zero ? GameingCacheController.checkpoint : ItemSceneController.Instance.birthOfPlace.transform.position;
        bear.InitBear();
        bear.enabled = true;
        bear.setPlayerState(MyBear.ActionState.Idle);
        level.PenguinControllerMemory.Reset();
        level.CameraControllerMemory.initPos(bear.transform.position + new Vector3(0, GameBean.player_selectPlayerID != 2 ? 12 : 0, 35));
        TalkingDataControl.onReborn((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1));
        UpdateHp();
        BackImage.gameObject.SetActive(false);
        p_gameOver.SetActive(false);
        level.JudgeIsShoutDown();
    }

    /// <summary>
    /// 争霸赛结束 (after the score upload).
    /// </summary>
    public void openTiaozhanEnd()
    {
        p_retry.SetActive(false);
        BackImage.gameObject.SetActive(true);
        p_tiaozhanEnd.SetActive(true);
        t_tiaozhanEndScores.text = zbs_scores + "";
    }

    /// <summary>
    /// 擂台赛结束: over_type 0 the opponent lost, 1 the player lost.
    /// </summary>
    public void openJinbileitaiEnd(int over_type)
    {
        BackImage.gameObject.SetActive(true);
        p_jinbileitaiEnd.SetActive(true);
        for (int i = 0; i < jinbileitaiEndResults.Length; i++)
        {
            jinbileitaiEndResults[i].SetActive(i == over_type);
        }
    }

    /// <summary>
    /// The arena opponent's HP bar.
    /// </summary>
    public void setJinbieleitaiFoeHp(float cur, float max)
    {
        float value = max > 0 ? cur / max : 0;
        m_jinbileitaiFoeHp.fillAmount = value < 0 ? 0 : value;
    }

    /// <summary>
    /// Length of the opponent's bar background (0 to 1), by its max HP.
    /// </summary>
    public void setJinbieleitaiFoeHpBg(float value)
    {
        m_jinbileitaiFoeHpBg.fillAmount = value;
    }

    /// <summary>
    /// 重新开始: ends the level and loads it again.
    /// </summary>
    public void OnClickRetry()
    {
        EndLevel();
        m_gameingProcess.m_mainController.ProcessControllerMemory.SetProcess((byte)BearProcessController.BearProcessState.gameStart);
    }

    /// <summary>
    /// 返回大厅
    /// </summary>
    public void OnClickBackLobby()
    {
        EndLevel();
        // The lobby opens on the level map.
        menuMapController.isFirstInGame = 1;
        m_gameingProcess.m_mainController.ProcessControllerMemory.SetProcess((byte)BearProcessController.BearProcessState.lobby);
    }

    /// <summary>
    /// Removes the level's bear, pet, camera, drops and scene; the process change then removes
    /// this UI.
    /// </summary>
    private void EndLevel()
    {
        Time.timeScale = 1;
        m_suspended = false;
        UIActivity.isPlayStart = false;
        // GameEnd also destroys the level scene, so it runs only once the scene is there.
        if (GameingController.Instance != null && ItemSceneController.Instance != null)
        {
            GameingController.Instance.CurrentGameStateMemory = GameingController.gameState.gameEnd;
            GameingController.Instance.ChangeLevelState();
        }
    }
    #endregion
}
