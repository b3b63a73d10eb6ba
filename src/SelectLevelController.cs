using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关: the chapter map screen. Keeps the chapter shown (tempZhangIndex), opens the level info
/// panel for a tapped level button and starts the level.
/// </summary>
public class SelectLevelController : MonoBehaviour
{
    public static SelectLevelController instince;

    internal LobbyUIController m_lobbyUIControllerMemory;

    /// <summary>
    /// Chapter shown on the map.
    /// </summary>
    public int tempZhangIndex;

    public GameObject m_levelInfoPanel;
    public bool isOpenLevelInfoPanel;
    public Text m_levelName;
    public Text m_needPower;

    /// <summary>
    /// Monthly card's one entry: shown while the card can be bought, or is bought and this month's
    /// gift is open.
    /// </summary>
    public GameObject b_yueka;

    private int selectGuanIndex;

    void Awake()
    {
        instince = this;
    }

    internal void Initialization(LobbyUIController lobbyUIController)
    {
        instince = this;
        m_lobbyUIControllerMemory = lobbyUIController;
        tempZhangIndex = Mathf.Clamp(GameBean.zhangIndex, 0, Mathf.Max(GameBean.beanZhang.Count - 1, 0));
        isOpenLevelInfoPanel = false;
        m_levelInfoPanel.SetActive(false);
        b_yueka.SetActive(GameBean.payYuekalibao != 1 || Shop.getYueDays());
    }

    /// <summary>
    /// Shows chapter zhangIndex: its map, star total, chests and collection.
    /// </summary>
    public void ShowZhang(int zhangIndex)
    {
        if (zhangIndex < 0 || zhangIndex >= GameBean.beanZhang.Count)
        {
            return;
        }
        tempZhangIndex = zhangIndex;
        DataBeanSelectUI selectUI = DataBeanSelectUI.s_dataBeanSelectUI;
        if (selectUI != null)
        {
            for (int i = 0; i < selectUI.map.Length; i++)
            {
                selectUI.map[i].gameObject.SetActive(i == zhangIndex);
            }
            selectUI.setLevelStarNum(zhangIndex);
            selectUI.setChestsProcess();
        }
        m_lobbyUIControllerMemory.SetSelectEffect();
        m_lobbyUIControllerMemory.collectUIController.InitFunc();
    }

    /// <summary>
    /// Map arrows: offset -1 previous chapter, 1 next chapter.
    /// </summary>
    public void ChangeZhang(int offset)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        ShowZhang(tempZhangIndex + offset);
    }

    /// <summary>
    /// A level button was tapped (name "Map_&lt;chapter&gt;_&lt;level&gt;", id = level): opens its
    /// info panel.
    /// </summary>
    public void SelectLevelItem(string name, int id)
    {
        string[] parts = name.Split('_');
        int zhang;
        if (parts.Length > 1 && int.TryParse(parts[1], out zhang))
        {
            tempZhangIndex = zhang;
        }
        selectGuanIndex = id;
        m_levelName.text = "第" + (tempZhangIndex + 1) + "章 第" + (id + 1) + "关";
        m_needPower.text = GameData.DATA_Zhang[tempZhangIndex][id].needPower.ToString();
        isOpenLevelInfoPanel = true;
        m_levelInfoPanel.SetActive(true);
    }

    public void CloseLevelInfoPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        isOpenLevelInfoPanel = false;
        m_levelInfoPanel.SetActive(false);
    }

    /// <summary>
    /// Start button of the info panel: spends the level's power and leaves the lobby for the
    /// level. Without enough power the power shop opens instead.
    /// </summary>
    public void StartLevel()
    {
        int needPower = GameData.DATA_Zhang[tempZhangIndex][selectGuanIndex].needPower;
        if (GameBean.player_power < needPower)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("体力不足！");
            Shop.Instance.OpenPowerShop();
            return;
        }
        GameBean.player_power -= needPower;
        GameBean.setUsePowerTimer();
        GameBean.zhangIndex = tempZhangIndex;
        GameBean.guanIndex = selectGuanIndex;
        // A selected bear the player does not own falls back to bear 0, as UIActivity.enterGame does.
        if (GameBean.player_Lv[GameBean.player_selectPlayerID] < 0)
        {
            GameBean.player_selectPlayerID = 0;
        }
        UIActivity.isPlayZBS = false;
        UIActivity.isPlayLeiTaiSai = false;
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();

        isOpenLevelInfoPanel = false;
        m_levelInfoPanel.SetActive(false);
        m_lobbyUIControllerMemory.m_selectLevelControllerMemory = null;
        m_lobbyUIControllerMemory.m_lobbyProcessMemory.EndProcess();
    }

    /// <summary>
    /// Arena button of the menu: starts the arena (Level_LeiTaiSai) as StartLevel starts a level,
    /// against one of the other bears at random, at the level of the player's bear.
    /// </summary>
    public void StartLeiTaiSai()
    {
        if (GameBean.player_Lv[GameBean.player_selectPlayerID] < 0)
        {
            GameBean.player_selectPlayerID = 0;
        }
        // A draw among the other bears: ids from the player's own on move up by one.
        GameData.LTS_AI_ID = Random.Range(0, GameBean.player_Lv.Length - 1);
        if (GameData.LTS_AI_ID >= GameBean.player_selectPlayerID)
        {
            GameData.LTS_AI_ID++;
        }
        GameData.LTS_AI_Lv = GameBean.player_Lv[GameBean.player_selectPlayerID];
        UIActivity.isPlayZBS = false;
        UIActivity.isPlayLeiTaiSai = true;

        m_lobbyUIControllerMemory.m_selectLevelControllerMemory = null;
        m_lobbyUIControllerMemory.m_lobbyProcessMemory.EndProcess();
    }
}
