/*
 * Holds the loaded game tables and the local save, turns reward codes into changes of the player's
 * saved values, and advances achievement and daily-mission progress. Initlization must run first:
 * it registers the static s_gameDataController that other controllers call, and attaches and
 * initialises a LocalDataController. InitData and InitBean then build the GameData tables and the
 * GameBean save. Rewards go from string or array form through the showReward overloads into the
 * RewardShow coroutine, which grants one entry every half second through RwardWithTypeID. Each
 * grant ends by calling SaveLocalBean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GameDataController : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Initlization. GameingCacheController reaches AddChengjiu and
    /// AddDayMission through it, so it is null until Initlization has run.
    /// </summary>
    public static GameDataController s_gameDataController;
    internal MainController mainController;
    public static string UID = "123456";
   
    public GameData gamedata;//数据表
    public GameBean gamebean;//本地存档表
    public GameDataController()
    {
    }
    protected ConnectController m_connectController;
    public LocalDataController localDataController;//保存游戏数据
    
    /// <summary>
    /// Reuses a LocalDataController already on this GameObject or adds one, so a repeated call does
    /// not add a second component. The component is then initialised with this controller as its
    /// owner.
    /// </summary>
    internal void Initlization(MainController bearMainController)
    {
        mainController = bearMainController;
        s_gameDataController = this;

        if (this.GetComponent<LocalDataController>() == null)
        {
            this.gameObject.AddComponent<LocalDataController>();
        }
        localDataController = this.GetComponent<LocalDataController>();
        localDataController.Initlization(this);
    }

    public void InitData()
    {
        // Builds and loads the data tables, then moves the loading UI on one step. InitBean does
        // the same for the save, so each completed load counts as a separate loading step.
        gamedata = new GameData();
       
        gamedata.loadData();
        LoadingUiController.Instance.NextStep();
    }
    public void InitBean()
    {
        gamebean = new GameBean();
        gamebean.init();
        LoadingUiController.Instance.NextStep();
    }
    /// <summary>
    /// Adds up the state values of every level in chapter zhangIndex whose state is 1 or more. For
    /// example, states 3, 0 and 2 give 5. zhangIndex must be a valid index into GameBean.beanZhang.
    /// </summary>
    internal int getStarNum(int zhangIndex)
    {
       
            int num = 0;
            for (int j = 0; j < GameBean.beanZhang[zhangIndex].guan.Count; j++)
            {
                if(GameBean.beanZhang[zhangIndex].guan[j].state >= 1)
                {
                    num += GameBean.beanZhang[zhangIndex].guan[j].state;
                }
                    
            }

            return num;
        
    }
    /// <summary>
    /// Daily mission IDs are drawn from 0 to maxMisson inclusive, with curMisson draws per roll.
    /// </summary>
    private int maxMisson = 10;
    private int curMisson = 5;
    private List<int> dayMissonInts;
    private void Start()
    {
        RandomDayMissonID();
    }
    /// <summary>
    /// Makes curMisson draws. Random.Range with int arguments excludes its upper bound, so the +1
    /// lets maxMisson itself be drawn. A repeated draw is dropped rather than redrawn, so the list
    /// ends with between 1 and curMisson distinct IDs. Start calls this once.
    /// </summary>
    public void RandomDayMissonID()
    {
        dayMissonInts = new List<int>();
        for (int i = 0; i < curMisson; i++)
        {
            int temp = Random.Range(0, maxMisson+1);
           
            if (!isExist(dayMissonInts, temp))
            {
                dayMissonInts.Add(temp);
            }
           
        }
    }
    /// <summary>
    /// Linear search that returns true on the first match. An empty list or no match returns false.
    /// </summary>
    private bool isExist(List<int> _list, int cur)
    {
        bool flag = false;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] == cur)
            {
                return true;
            }
            else
            {
                flag = false;
            }
        }
        return flag;
    }
    

    /// <summary>
    /// Copies the parallel arrays into lists and starts the staggered grant at index 0. _num is
    /// read at the positions of _type, so it must be at least as long as _type.
    /// </summary>
    public void showReward(int[] _type, int[] _num, bool isOpen)
    {
        List<int> tempType = new List<int>();
        List<int> tempTime = new List<int>();
        for (int i = 0; i < _type.Length; i++)
        {
            tempType.Add(_type[i]);
            tempTime.Add(_num[i]);
        }
        StartCoroutine(RewardShow(tempType, tempTime, isOpen,0));
    }
    /// <summary>
    /// Parses entries of the form type,count separated by semicolons. For example, "0,100;1,5"
    /// gives types {0,1} and counts {100,5}. Both string arrays then go to the parsing overload.
    /// Every entry needs a comma, or reading its second part fails.
    /// </summary>
    public void showReward(string rewardStr)
    {
        string[] split = rewardStr.Split(';');

        string[] rewardType = new string[split.Length];
        string[] xuHao = new string[rewardType.Length];
        string[] rewardNum = new string[rewardType.Length];
        for (int i = 0; i < xuHao.Length; i++)
        {
            xuHao[i] = string.Empty;
            rewardNum[i] = string.Empty;
            rewardType[i] = string.Empty;
        }
        for (int i = 0; i < split.Length; i++)
        {
            xuHao[i] = split[i].Split(',')[0];
            rewardNum[i] = split[i].Split(',')[1];
        }
        showReward(xuHao, rewardNum);
    }

    /// <summary>
    /// Parses every entry before granting anything, so text that int.Parse rejects stops the whole
    /// reward before any value changes. This path always shows the popup.
    /// </summary>
    public void showReward(string[] rewardType, string[] rwardNum)
    {
        int[] tempType = new int[rewardType.Length];
        int[] tempNum = new int[rewardType.Length];
        for (int i = 0; i < rewardType.Length; i++)
        {
            tempType[i] = int.Parse(rewardType[i]);
            tempNum[i] = int.Parse(rwardNum[i]);
        }
        showReward(tempType, tempNum, true);
    }
    /// <summary>
    /// Grants the entry at index, waits half a second, then starts a new coroutine for the next
    /// index instead of looping. Three rewards are therefore granted at 0, 0.5 and 1 seconds. The
    /// chain runs on this MonoBehaviour, so deactivating its GameObject or destroying it stops the
    /// remaining grants.
    /// </summary>
    public IEnumerator RewardShow(List<int> type,List<int> num,bool isOpen,int index)
    {
        RwardWithTypeID(type[index], num[index], isOpen);
        yield return new WaitForSeconds(0.5f);
        index++;
        if (index < type.Count)
        {

            StartCoroutine(RewardShow(type, num, isOpen, index));
        }
    }
    /// <summary>
    /// Text of the most recent grant. It is a field, so a type that sets no text (6, 8, 10) shows
    /// whatever text the previous grant left.
    /// </summary>
    string awardDesc;
    public void RwardWithTypeID(int awardType,int awardNum,bool isOpen)//0金币，1钻石，2体力，3，4，5，6，7，8
    {
        switch (awardType) 
        {
            case 0:
                GameBean.player_gold += awardNum;
                awardDesc = "领取金币" + awardNum + "个";
                break;
            case 1:
                GameBean.player_diamond += awardNum;
                awardDesc = "领取钻石" + awardNum + "个";
                break;
            case 2:
                GameBean.player_power += awardNum;
                awardDesc = "领取体力" + awardNum + "个";
                break;
            case 3:
                GameBean.player_propNum [0]+= awardNum;
                awardDesc = "领取巨熊之力" + awardNum + "个";
                // While the process state is Setting, the lobby's achievement items are rebuilt
                // after the prop count changes.
                if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory == (int)ProcessController.ProcessState.Setting)
                {
                    LobbyUIController.s_lobbyUIController.InitChengjiuItem();
                }
                break;
            case 4:
                GameBean.player_propNum [1]+= awardNum;
                awardDesc = "领取无敌道具" + awardNum + "个";
                if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory == (int)ProcessController.ProcessState.Setting)
                {
                    LobbyUIController.s_lobbyUIController.InitChengjiuItem();
                }
                break;
            case 5:
                GameBean.player_propNum [2]+= awardNum;
                awardDesc = "领取生命血瓶" + awardNum + "个";
                if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory == (int)ProcessController.ProcessState.Setting)
                {
                    LobbyUIController.s_lobbyUIController.InitChengjiuItem();
                }
                break;
            case 6:
                break;
            case 7:
				SDKControl._Instance.successCallBack(0);
                awardDesc = "解锁蜘蛛熊成功";
                break;
            case 8:
                break;
            case 9:
				SDKControl._Instance.successCallBack(1);
                awardDesc = "解锁钢铁熊成功";
                break;
            case 10:
                MarketingController.Instance.unlockPet(0);
                break;
            case 11:
                MarketingController.Instance.unlockPet(1);
                awardDesc = "解锁宠物卡库拉成功";
                break;
            case 12:
                MarketingController.Instance.unlockPet(2);
                awardDesc = "解锁宠物小小狗成功";
                break;
            case 13:
                MarketingController.Instance.unlockPet(3);
                awardDesc = "解锁宠物小白成功";
                break;
            case 14:
                awardDesc = "活跃度增加" + awardNum;
                break;
        }
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_UI_rewardClip);
        // The popup appears only when isOpen is true; the save below runs either way.
        if (isOpen)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText(awardDesc);
        }
       
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
    }
    //成就 
    public void AddChengjiu(int _type,int num) 
    {
        
        // Adds num to the progress of every achievement whose configured type equals _type. Type 8
        // always adds 1 and type 9 adds nothing. The loop runs over the save's achievement list
        // but indexes the data table at the same position, so the two lists must line up.
        for (int i = 0; i < GameBean.beanChengjiu.Count; i++) 
        {
            if (_type == GameData.DATA_Chengjiu[i].type)
            {
                switch (GameData.DATA_Chengjiu[i].type)
                {
                    case 0:
                        GameBean.beanChengjiu[i].progress += num;
                        break;
                    case 1:
                        GameBean.beanChengjiu[i].progress += num;
                        break;
                    case 2:
                        GameBean.beanChengjiu[i].progress += num;
                        break;
                    case 3:
                        GameBean.beanChengjiu[i].progress += num;
                   
                        break;
                    case 4:
                        GameBean.beanChengjiu[i].progress += num;
                        break;
                    case 5:
                        GameBean.beanChengjiu[i].progress += num;
                        break;
                    case 6:
                        GameBean.beanChengjiu[i].progress += num;
                
                        break;
                    case 7:
                        GameBean.beanChengjiu[i].progress += num;
                        break;
                    case 8:
                        GameBean.beanChengjiu[i].progress += 1;
                        break;
                    case 9:
                        break;
                   
                }
               
              // Completion happens once: state goes from 0 to 1 and the prompt is shown, and later
              // calls leave state 1 alone. For example, target 10, progress 8 and num 3 give 11,
              // which completes it.
              if (GameData.DATA_Chengjiu[i].num <= GameBean.beanChengjiu[i].progress && GameBean.beanChengjiu[i].state == 0)
                {
                    GameBean.beanChengjiu[i].state = 1;
                     AchievementTaskPrompt.Instance.show(GameData.DATA_Chengjiu[i].name);
                }
                 
            }
        }
    }
    //每日任务
    public void AddDayMission(int _type, int num)
    {
        // Every daily mission of type _type gains 1 whatever num is, and type 3 gains nothing.
        // int.Parse(_type.ToString()) yields _type itself. GameBean.beanDayMission is indexed at
        // the same position as GameData.ToDayMissions.
        for (int i = 0; i < GameData.ToDayMissions .Count; i++)
        {
            if (GameData.ToDayMissions[i].type == int.Parse(_type.ToString()))
            {
                switch (_type)
                {
                    case 0:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                    case 1:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                    case 2:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                    case 3:
                        break;
                    case 4:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                    case 5:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                    case 6:
                        GameBean.beanDayMission[i].progress +=1;
                        break;
                    case 7:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                    case 8:
                        GameBean.beanDayMission[i].progress += 1;
                        break;
                }
                // Uses the same once-only completion rule as achievements: when progress reaches
                // targetNum with state 0, state becomes 1 and the mission name is announced.
                if (GameData.ToDayMissions[i].targetNum <= GameBean.beanDayMission[i].progress && GameBean.beanDayMission[i].state==0)
                {
                    GameBean.beanDayMission [i].state = 1;
                    AchievementTaskPrompt.Instance.show(GameData.ToDayMissions[i].name);
                }
            }
        }
    }
   
}
