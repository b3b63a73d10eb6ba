/*
 * Drives one daily-mission row. setData copies text and reward icons from the mission definition,
 * then setBeanProgress applies the player's progress record. The record's state (0 in progress, 1
 * claimable, 2 claimed) picks which button child is shown, the backgrounds, the color set and the
 * button sprite. ClickRenwuBtn either navigates away (state 0) or claims the reward (state 1).
 * Every click saves local data afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenwuControl : MonoBehaviour
{

    DataDayMission data;
    BeanDayMission m_bean;

    public Text t_infor;                                        //描述ui

    public Text t_progress;                                     //进度ui

    public Transform award;                                     //奖品ui

    public Transform button;                                    //按钮ui

    public Image[] AwardImages;

    public Text[] awardDesc;

    public GameObject back1;
    public GameObject back2;

    public Sprite[] m_spriteType;  
    public Button clickBtn;
    public Image ClickBtnImage;
    public RectTransform rectTran;
    public Color finishedColor;
    public Color unFinishedColor;
    public Color[] titleTextColor;
    public Color[] rwardTextColor;
    public Color[] processTextColor;

    /// <summary>
    /// 设置任务数据
    /// </summary>
    /// <param name="task"></param>
    public void setData(DataDayMission task, int temp)
    {
        data = task;

        t_infor.text = data.infor;

        // AwardImages and awardDesc need at least as many entries as rwardNum. Each rwardType
        // string is parsed into an index into the shared type sprites.
        for (int i = 0; i < data.rwardNum.Length; i++)
        {
            AwardImages[i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[int.Parse(data.rwardType[i])];
            awardDesc[i].text = "X" + data.rwardNum[i];
        }
        // temp selects this row's progress record from GameBean.beanDayMission.
        setBeanProgress(GameBean.beanDayMission[temp]);
    }

    /// <summary>
    /// 设置BEAN数据
    /// </summary>
    /// <param name="bean"></param>
    public void setBeanProgress(BeanDayMission bean)
    {
        m_bean = bean;

        // A finished mission leaves t_progress untouched here. States 1 and 2 below then write
        // target/target.
        if (bean.progress >= data.targetNum)
        {
            t_infor.color = finishedColor;
        }
        else
        {
            t_progress.text = bean.progress + "/" + data.targetNum;
            t_infor.color =unFinishedColor;
        }

        //控制按钮(显示/隐藏）
        button.GetChild(0).gameObject.SetActive(false);
        // button must have at least three children, one per state. All three are hidden first so
        // exactly one can be shown below.
        button.GetChild(1).gameObject.SetActive(false);
        button.GetChild(2).gameObject.SetActive(false);

        if (bean.state == 0)        //进行中
        {
            button.GetChild(0).gameObject.SetActive(true);
            back1.SetActive(true);
            back2.SetActive(false);
            SetColor(0);
        }
        else if (bean.state == 1)   //可领取
        {
            // Moving a claimable row to sibling index 0 puts it first in its parent layout.
            rectTran.SetSiblingIndex(0);
            DayMissionController.s_dayMissionController.renwuRedTip.gameObject.SetActive(true);
            button.GetChild(1).gameObject.SetActive(true);
            back1.SetActive(false);
            back2.SetActive(true);
            t_progress.text = data.targetNum + "/" + data.targetNum;
            SetColor(1);
        }
        else if (bean.state == 2)   //已领取
        {
            button.GetChild(2).gameObject.SetActive(true);
            back1.SetActive(false);
            back2.SetActive(true);
            t_progress.text = data.targetNum + "/" + data.targetNum;
            SetColor(1);
        }

        // The button container itself ends up hidden. The state is shown through ClickBtnImage, so
        // m_spriteType needs one sprite for each state 0 to 2.
        button.gameObject.SetActive(false);
        ClickBtnImage.sprite = m_spriteType[m_bean.state];
        ClickBtnImage.SetNativeSize();

        DayMissionController.s_dayMissionController.InitRedTip();
    }

    public void ClickRenwuBtn(GameObject btn)
    {
        Debug.Log(data.gotoUiId + "//  " + m_bean.state);
        switch (m_bean.state)
        {
            case 0:
                // gotoUiId 0 leaves the current panel and opens level selection 0.8 seconds later
                // through Invoke. That call relies on the method name string matching
                // GotoSelectLevel.
                switch (data.gotoUiId)
                {
                    case 0:
                        LobbyUIController.s_lobbyUIController.backChengjiu();
                        Invoke("GotoSelectLevel", 0.8f);
                        break;
                    case 1:
                        LobbyUIController.s_lobbyUIController.backChengjiu();
                        break;

                    default:
                        break;
                }
                break;
            case 1:
                // The state is set to claimed before the refresh below. setProgress reads
                // rwardNum[1], so this mission needs at least two reward entries.
                m_bean.state = 2;
                DayMissionController.s_dayMissionController.setProgress(int.Parse(data.rwardNum[1]));
                rectTran.SetAsLastSibling();
                // Turning the object off and on again re-runs OnEnable on its components.
                gameObject.SetActive(false);
                gameObject.SetActive(true);

                // The granted rewards come from GameData.DATA_DayMission looked up by the bean's
                // id, not from the cached data field.
                string[] rwardType = GameData.DATA_DayMission[m_bean.id].rwardType;
                string[] rwardNum = GameData.DATA_DayMission[m_bean.id].rwardNum;

                GameDataController.s_gameDataController.showReward(rwardType, rwardNum);
                LobbyUIController.s_lobbyUIController.InitChengjiuItem();
                TalkingDataControl.onDayMission(data.infor);
                break;
            case 2:
                break;

            default:
                break;
        }
        // The sprite is refreshed from the possibly updated state.
        ClickBtnImage.sprite = m_spriteType[m_bean.state];
        ClickBtnImage.SetNativeSize();
        DayMissionController.s_dayMissionController.InitRedTip();
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
    }

    void GotoSelectLevel()
    {
        LobbyUIController.s_lobbyUIController.OpenSelectLevelPanel();
    }

    /// <summary>
    /// Index 0 is the in-progress palette and 1 the claimable or claimed one, so each color array
    /// needs two entries.
    /// </summary>
    void SetColor(int index)
    {
        t_infor.color = titleTextColor[index];
        t_progress.color = processTextColor[index];
        for (int i = 0; i < data.rwardNum.Length; i++)
        {
            awardDesc[i].color = rwardTextColor[index];
        }
    }
}
