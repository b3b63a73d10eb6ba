using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lobby screens on top of the 3D lobby (menuMapController): cover, main menu, bear/pet choice,
/// tasks and achievements (成就), and the level map (SelectLevelController).
/// LobbyProcess creates it from LobbyUI.prefab and calls Initialization.
/// </summary>
public class LobbyUIController : MonoBehaviour
{
    public static LobbyUIController s_lobbyUIController;

    internal LobbyProcess m_lobbyProcessMemory;
    internal SelectLevelController m_selectLevelControllerMemory;

    public SelectLevelController selectLevelController;
    public DayMissionController dayMissionController;
    public CollectUIController collectUIController;

    public GameObject coverUI;
    /// <summary>
    /// Main menu; its parent carries the UI Canvas.
    /// </summary>
    public GameObject menuUI;
    public GameObject chooseUI;
    public GameObject chengjiuUI;
    public GameObject selectLevelUI;

    /// <summary>
    /// Blocks the bear/pet tabs while a model moves or swaps.
    /// </summary>
    public GameObject chooseToggleMask;

    /// <summary>
    /// "Read" mark of the notice; its grandparent is the notice shown on the cover.
    /// </summary>
    public GameObject yiyuedu;

    /// <summary>
    /// Name labels, one child per bear / pet, in playerList / petList order.
    /// </summary>
    public Transform playerNameList;
    public Transform petNameList;

    /// <summary>
    /// Parents of the task rows (pool "renwuItem") and achievement rows (pool "chengjiuItem").
    /// </summary>
    public Transform renwuContent;
    public Transform chengjiuContent;

    /// <summary>
    /// Marks the newest open level on the map.
    /// </summary>
    public GameObject selectEffect;

    public Text m_powerTime;

    public float selectLevelMoveTime = 1f;

    /// <summary>
    /// -1 no tab, 0 bear tab, 1 pet tab.
    /// </summary>
    private int labelIndex = -1;

    private List<GameObject> renwuItems = new List<GameObject>();
    private List<GameObject> chengjiuItems = new List<GameObject>();

    internal void Initialization(LobbyProcess lobbyProcess)
    {
        s_lobbyUIController = this;
        m_lobbyProcessMemory = lobbyProcess;
        m_selectLevelControllerMemory = selectLevelController;
        m_selectLevelControllerMemory.Initialization(this);
        dayMissionController.Initlization(this);
        collectUIController.Initlization(this);

        labelIndex = -1;
        chooseUI.SetActive(false);
        chengjiuUI.SetActive(false);
        selectLevelUI.SetActive(false);
        chooseToggleMask.SetActive(false);
        if (menuMapController.isFirstInGame == 0)
        {
            showCover();
        }
        else
        {
            coverUI.SetActive(false);
            menuUI.SetActive(false);
        }
    }

    void Start()
    {
        // Back from a level: the lobby opens on the level map.
        if (menuMapController.isFirstInGame == 1 && menuMapController.s_menuMapContrl != null)
        {
            menuMapController.s_menuMapContrl.gameBackToMenu(1);
        }
    }

    void Update()
    {
        GameBean.updataPowerTimer();
        if (GameBean.isPowerDate)
        {
            m_powerTime.text = GameBean.getPowerTime();
        }
        else
        {
            m_powerTime.text = string.Empty;
        }
    }

    public void showCover()
    {
        labelIndex = -1;
        coverUI.SetActive(true);
        menuUI.SetActive(false);
        chooseUI.SetActive(false);
        chengjiuUI.SetActive(false);
        selectLevelUI.SetActive(false);
    }

    /// <summary>
    /// Cover tapped: the camera moves to the menu and the bear wakes; the menu shows when it
    /// arrives (showMenuUI).
    /// </summary>
    public void StartFromCover()
    {
        coverUI.SetActive(false);
        menuMapController.s_menuMapContrl.camMoveStart();
    }

    public void showMenuUI()
    {
        labelIndex = -1;
        coverUI.SetActive(false);
        chooseUI.SetActive(false);
        chengjiuUI.SetActive(false);
        selectLevelUI.SetActive(false);
        menuUI.SetActive(true);
        dayMissionController.InitRedTip();
        // Guide step 0: the first main menu. The menu's guide is the shop's (2); another one due
        // leaves it shut, and the first of a run opens the first-login offer instead.
        if (GameBean.talkingDataYinDaoStep == 0)
        {
            TalkingDataControl.onStep();
        }
        GuideController.Instance.OpenGuide(2);
    }

    public void BackToCover()
    {
        menuUI.SetActive(false);
        menuMapController.s_menuMapContrl.backToCover();
    }

    //任务/成就
    public void OpenChengjiu()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        menuUI.SetActive(false);
        menuMapController.s_menuMapContrl.showChengjiuUI();
    }

    public void showChengjiuUI()
    {
        menuUI.SetActive(false);
        chengjiuUI.SetActive(true);
        dayMissionController.Init();
        GuideController.Instance.OpenGuide(3);
    }

    public void backChengjiu()
    {
        chengjiuUI.SetActive(false);
        menuMapController.s_menuMapContrl.backToMenu();
    }

    /// <summary>
    /// Builds the task rows for today's missions, then the achievement rows.
    /// </summary>
    public void initRenwuChengjiu()
    {
        ClearItems(renwuItems);
        for (int i = 0; i < GameData.ToDayMissions.Count && i < GameBean.beanDayMission.Count; i++)
        {
            GameObject item = SpawnItem("renwuItem", renwuContent);
            renwuItems.Add(item);
            item.GetComponent<ItemRenwuControl>().setData(GameData.ToDayMissions[i], i);
        }
        InitChengjiuItem();
    }

    /// <summary>
    /// Rebuilds the achievement rows from the saved progress.
    /// </summary>
    public void InitChengjiuItem()
    {
        ClearItems(chengjiuItems);
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            GameObject item = SpawnItem("chengjiuItem", chengjiuContent);
            chengjiuItems.Add(item);
            item.GetComponent<ItemChengjiuControl>().setData(GameData.DATA_Chengjiu[i]);
        }
        dayMissionController.InitRedTip();
    }

    /// <summary>
    /// Claim button of a task row (the row is passed).
    /// </summary>
    public void awardRenwu(GameObject renwuItem)
    {
        ItemRenwuControl item = renwuItem.GetComponent<ItemRenwuControl>();
        if (item != null)
        {
            item.ClickRenwuBtn(renwuItem);
        }
    }

    private GameObject SpawnItem(string poolName, Transform parent)
    {
        GameObject item = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName(poolName);
        item.transform.SetParent(parent);
        item.transform.localScale = Vector3.one;
        return item;
    }

    private void ClearItems(List<GameObject> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(items[i]);
        }
        items.Clear();
    }

    //熊/宠物选择
    public void OpenChoosePlayer()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        labelIndex = 0;
        menuUI.SetActive(false);
        chooseUI.SetActive(true);
        menuMapController.s_menuMapContrl.selectPlayer();
    }

    public void OpenChoosePet()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        labelIndex = 1;
        menuUI.SetActive(false);
        chooseUI.SetActive(true);
        menuMapController.s_menuMapContrl.selectPet();
    }

    public void CloseChoose()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        labelIndex = -1;
        chooseUI.SetActive(false);
        menuMapController.s_menuMapContrl.backToMenu();
    }

    public int getLabelIndex()
    {
        return labelIndex;
    }

    /// <summary>
    /// Tab left when the lobby goes back to the cover; the tab closes.
    /// </summary>
    public int getChooseLabelIndex()
    {
        int index = labelIndex;
        labelIndex = -1;
        return index;
    }

    public void enableChooseToggle()
    {
        chooseToggleMask.SetActive(true);
    }

    public void disableChooseToggle()
    {
        chooseToggleMask.SetActive(false);
    }

    /// <summary>
    /// Plays with bear id when owned; a locked bear opens its offer instead.
    /// </summary>
    public void ChoosePlayer(int id)
    {
        if (id == GameBean.player_selectPlayerID || id < 0 || id >= GameBean.player_Lv.Length)
        {
            return;
        }
        if (GameBean.player_Lv[id] < 0)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("尚未解锁");
            switch (id)
            {
                case 1:
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.bear1_0);
                    break;
                case 2:
                    Shop.Instance.OpenBear3Panel(false);
                    break;
                case 3:
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.bear2_1);
                    break;
            }
            return;
        }
        GameBean.player_selectPlayerID = id;
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        menuMapController.s_menuMapContrl.playerJumpOut();
    }

    /// <summary>
    /// Plays with pet id when owned; a locked pet opens its panel instead.
    /// </summary>
    public void ChoosePet(int id)
    {
        if (id == GameBean.player_selectPetID || id < 0 || id >= GameBean.player_petLv.Length)
        {
            return;
        }
        if (GameBean.player_petLv[id] < 0)
        {
            MarketingController.Instance.OpenPetPanel(id);
            return;
        }
        GameBean.player_selectPetID = id;
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        menuMapController.s_menuMapContrl.petJumpOut();
    }

    //选关
    public void OpenSelectLevelPanel()
    {
        menuUI.SetActive(false);
        chengjiuUI.SetActive(false);
        selectLevelUI.SetActive(true);
        ProcessController.curUiState = ProcessController.UiState.LevelMap;
        menuMapController.s_menuMapContrl.openSelectLevel(selectLevelMoveTime);
        Invoke("SelectLevelMoveDone", selectLevelMoveTime);
        m_selectLevelControllerMemory.ShowZhang(m_selectLevelControllerMemory.tempZhangIndex);
        OpenMapGuide();
    }

    /// <summary>
    /// Guide step 1: the first level map, where the first guide (0) leads to a level.
    /// </summary>
    private void OpenMapGuide()
    {
        if (GameBean.talkingDataYinDaoStep == 1)
        {
            TalkingDataControl.onStep();
        }
        GuideController.Instance.OpenGuide(0);
    }

    private void SelectLevelMoveDone()
    {
        menuMapController.s_menuMapContrl.openSelectDone();
    }

    public void CloseSelectLevelPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        selectLevelUI.SetActive(false);
        ProcessController.curUiState = ProcessController.UiState.Lobby;
        menuMapController.s_menuMapContrl.closeSelectLevel(selectLevelMoveTime);
        showMenuUI();
    }

    /// <summary>
    /// Back from a level to the level map: the map opens at once.
    /// </summary>
    public void gameBackSelectMap()
    {
        coverUI.SetActive(false);
        menuUI.SetActive(false);
        selectLevelUI.SetActive(true);
        menuMapController.s_menuMapContrl.openSelectLevel(0);
        menuMapController.s_menuMapContrl.openSelectDone();
        m_selectLevelControllerMemory.ShowZhang(m_selectLevelControllerMemory.tempZhangIndex);
        OpenMapGuide();
    }

    /// <summary>
    /// Puts selectEffect on the first open level without stars of the chapter shown; hidden when
    /// every level there has stars.
    /// </summary>
    public void SetSelectEffect()
    {
        selectEffect.SetActive(false);
        DataBeanSelectUI selectUI = DataBeanSelectUI.s_dataBeanSelectUI;
        int zhang = m_selectLevelControllerMemory != null ? m_selectLevelControllerMemory.tempZhangIndex : 0;
        if (selectUI == null || zhang >= GameBean.beanZhang.Count || zhang >= selectUI.map.Length)
        {
            return;
        }
        List<BeanGuan> guans = GameBean.beanZhang[zhang].guan;
        for (int i = 0; i < guans.Count; i++)
        {
            if (guans[i].state == 0)
            {
                Transform btn = selectUI.map[zhang].Find("Map_" + zhang + "_" + i);
                if (btn != null)
                {
                    selectEffect.transform.position = btn.position;
                    selectEffect.SetActive(true);
                }
                return;
            }
        }
    }
}
