/*
 * Holds the per-level run state and judges the level's challenge targets when the level ends.
 * IniFunc must run at the start of each level. It rebuilds the cache from the chapter and level
 * selected in GameBean, fills both HP pools, and reads the level's challenge types with their
 * targets. During play, the Add, Kill and Update methods move counters, and several also forward
 * to GameDataController for achievements and daily missions. The Reched methods compare those
 * counters with their targets. GameEnd writes best results, collection progress and gold into
 * GameBean and saves it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameingCacheController
{
    internal MainController m_mainController;
    /// <summary>
    /// Static handle assigned in Initlization.
    /// </summary>
    public static GameingCacheController Instance;

    //关卡结束时需要清除 开始新的时需要初始化
    protected GameDataCacheStruct m_gameData = new GameDataCacheStruct();//关卡的本地数据
    internal GameDataCacheStruct gameDataMemory
    {
        get
        {
            return m_gameData;
        }
        set
        {
            m_gameData = value;
        }
    }

    /// <summary>
    /// Static, so it lives outside the cache object; IniFunc resets it to zero for each new level.
    /// </summary>
    public static Vector3 checkpoint = Vector3.zero;
    public void Initlization(MainController mainController)
    {
        m_mainController = mainController;
        Instance = this;
       
    }
    internal AsyncOperation op;
    /// <summary>
    /// One flag per challenge slot, set by GameEnd for each target that was met. IniFunc sizes it
    /// to 3, so a level can list at most three challenges.
    /// </summary>
    public bool[] isReched;
    private List<List<int>> process;
  
    public void IniFunc()
    {
        isReched = new bool[3];
        m_gameData = new GameDataCacheStruct();
        m_gameData.CollectNumList = new List<int>();
        // Twelve collection slots indexed by collect ID. AddCollectNumByID indexes this list
        // directly.
        for (int i = 0; i < 12; i++)
        {
            m_gameData.CollectNumList.Add(0);
        }
        checkpoint = Vector3.zero;//设置角色重生点
        m_gameData.TiaozhanIdInts = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetID;
        // Max HP comes from the selected player's row at that player's current level in the player
        // table, and current HP starts full.
        m_gameData.bearMaxHP = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv[GameBean.player_Lv[GameBean.player_selectPlayerID]].hp;//用最大血量
        m_gameData.bearCurHP = m_gameData.bearMaxHP;
        Debug.Log("m_gameData.bearMaxHP=" + m_gameData.bearMaxHP + " GameBean.player_selectPlayerID=" + GameBean.player_selectPlayerID + " GameBean.player_Lv[GameBean.player_selectPlayerID]=" + GameBean.player_Lv[GameBean.player_selectPlayerID]);


        // The arena opponent's pool is filled the same way, from GameData.LTS_AI_ID at level
        // LTS_AI_Lv.
        m_gameData.bearMaxHP_LTS = GameData.DATA_PlayerBase[GameData.LTS_AI_ID].dataPlayerLv[GameData.LTS_AI_Lv].hp;//用最大血量
        m_gameData.bearCurHP_LTS = m_gameData.bearMaxHP_LTS;
        Debug.Log("m_gameData.bearMaxHP_LTS=" + m_gameData.bearMaxHP_LTS + " GameData.LTS_AI_ID=" + GameData.LTS_AI_ID + " GameData.LTS_AI_Lv=" + GameData.LTS_AI_Lv);


        m_gameData.CurScore = 0;//设置每条目标进度
        m_gameData.CurGem = 0;//设置每条目标进度
        m_gameData.usePorpNum = 0;
        // The boss target defaults to 1 even when no boss challenge is listed, so KillBossReched
        // stays false until KillBoss runs.
        m_gameData.NeedKillBoss = 1;
        m_gameData.curKillBoss = 0;
        m_gameData.resurgenceCount = 0;
        m_gameData.resurgenceCountMax = 5;
        // Each entry of tzTargetID names a challenge type, and tzTargetNum at the same index holds
        // its target. For example, IDs {1,3} with numbers {500,20} need a score of 500 and 20
        // kills. Types 0 and 4 ignore the number and need one level pass or one boss kill. Other
        // types are skipped.
        for (int i = 0; i < m_gameData.TiaozhanIdInts.Length; i++)
        {
            switch (int.Parse(m_gameData.TiaozhanIdInts[i]))
            {
                case 0:
                    m_gameData.NeedPassLevel = 1;

                    m_gameData.curPassLevel = 0;
                    break;
                case 1:
                    m_gameData.NeedScore = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetNum[i]);

                    m_gameData.CurScore = 0;
                    break;
                case 2:
                    m_gameData.NeedGem= int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetNum[i]);

                    m_gameData.CurGem = 0;
                    break;
                case 3:
                    m_gameData.NeedKillEnemyNum = int.Parse(GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tzTargetNum[i]);
                    m_gameData.CurKillEnemyNum = 0;
                    break;
                case 4:
                    m_gameData.NeedKillBoss = 1;

                    m_gameData.curKillBoss = 0;//击杀boss
                    break;
                default:
                    break;

            }
        }
        
    }
    /// <summary>
    /// The bar fill is the opponent's max HP divided by 50, times 0.1, capped at 1. A max of 300
    /// gives 0.6, and a max of 600 gives 1.2, which is capped to 1. Nothing happens unless the
    /// arena flag is set.
    /// </summary>
    public void setLTS_AI_HP()
    {
        if (UIActivity.isPlayLeiTaiSai)
        {
            float temp = (m_gameData.bearMaxHP_LTS / 50) * 0.1f;
            GameingUIController.Instance.setJinbieleitaiFoeHpBg(temp > 1 ? 1 : temp);
            Debug.Log("num============" + temp);
        }
    }
    public void UpdateHPL()
    {
        UpdateHp();
    }
    public void UpdateHp()
    {
        GameingUIController.Instance.UpdateHp();
    }

    public void UpdateConi()
    {
        m_gameData.CurGem = 20;
    }
    public void UpdateScore(int addScore)
    {
        m_gameData.CurScore +=addScore;
    }
    internal bool ScoreReched()
    {
        if (m_gameData.CurScore >= m_gameData.NeedScore)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts one gem for the level and forwards type 2 to both achievements and daily missions.
    /// AddGold forwards type 1, AddKillEnemyNum forwards type 0, and KillBoss uses achievement type
    /// 4 with daily mission type 6.
    /// </summary>
    internal void AddGem()
    {
        m_gameData.CurGem += 1;
        GameDataController.s_gameDataController.AddChengjiu(2, 1);
        GameDataController.s_gameDataController.AddDayMission(2, 1);
      

    }
    internal bool GemReched()
    {
        if (m_gameData.CurGem >= m_gameData.NeedGem)
        {
            return true;
        }
        return false;
    }
    internal void AddGold()
    {
        m_gameData.GoldNum += 1;
        GameDataController.s_gameDataController.AddChengjiu(1, 1);
        GameDataController.s_gameDataController.AddDayMission(1, 1);
       
    }
    /// <summary>
    /// Sets rather than increments, so several calls still count as a single pass.
    /// </summary>
    internal void PassLevel()
    {
        m_gameData.curPassLevel = 1;
    }
    internal bool PassLevelReched()
    {
        if (m_gameData.curPassLevel >= m_gameData.NeedPassLevel)
        {
            
                return true;
            
        }
        return false;
    }
    internal void AddKillEnemyNum()
    {
        m_gameData.CurKillEnemyNum += 1;
        GameDataController.s_gameDataController.AddChengjiu(0, 1);
        GameDataController.s_gameDataController.AddDayMission(0,1);
    }
    internal bool KillEnemyNumReched()
    {
        if (m_gameData.CurKillEnemyNum >= m_gameData.NeedKillEnemyNum)
        {
            return true;
        }
        return false;
    }
    internal void KillBoss()//杀死
    {
        Debug.Log("杀死boss ");
        // Also set rather than incremented, so it never exceeds the boss target of 1.
        m_gameData.curKillBoss = 1;
        GameDataController.s_gameDataController.AddChengjiu(4, 1);
        GameDataController.s_gameDataController.AddDayMission(6, 1);
    }
    internal bool KillBossReched()
    {
        if (m_gameData.curKillBoss >= m_gameData.NeedKillBoss)
        {
            return true;
        }
        return false;
    }
    
    internal void AddKillEnemy1()//杀死
    {
        m_gameData.TotalCurdKillEnemyNum1 += 1;
    }
    internal void AddKillEnemy2()//杀死
    {
        m_gameData.TotalCurdKillEnemyNum2 += 1;
    }
    internal void AddKillEnemy3()//杀死
    {
        m_gameData.TotalCurdKillEnemyNum3 += 1;
    }
   
    internal void AddNeedNum3()
    {
        m_gameData.curNum3 += 1;
    }
    internal bool NeedNumReched3()
    {
        Debug.Log("第三个挑战任务数值： "+m_gameData.needNum3+"/"+m_gameData.curNum3);    
        if (m_gameData.curNum3 >= m_gameData.needNum3)
        {
            return true;
        }
        return false;
    }
    //阿司匹林
    internal void Aspirine()
    {
        // Heals by shop item 2's addValue times the base HP unit, clamped at max HP. For example,
        // addValue 2 and hpBase 50 heal 100, so 450 of 500 becomes 500. Afterwards both the HP bar
        // and the icon info are refreshed.
        int addNum = 0;
        addNum += GameData.DATA_ShopItem[2].addValue * GameData.DATA_Gamebase.hpBase;
        if (addNum + m_gameData.bearCurHP >= m_gameData.bearMaxHP)
        {
            m_gameData.bearCurHP = m_gameData.bearMaxHP;
        }
        else
        {
            m_gameData.bearCurHP += addNum;
        }
        UpdateHp();
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
    }
    /// <summary>
    /// Guard shared by the two float overloads. It is set on a heal and cleared by addLogic after
    /// 0.05 seconds, so a second heal inside that window is dropped.
    /// </summary>
    bool isAdd = false;//是不是回血了
    //阿司匹林
    internal void Aspirine(float value)
    {
       
        // A zero value returns before the guard is set. The value is truncated to int, so 12.9
        // heals 12.
        if (value == 0 || isAdd)
        {
            return;
        }
        int addNum = 0;
        isAdd = true;
        // This class is not a MonoBehaviour, so the guard-clearing coroutine runs on
        // m_mainController.
        m_mainController.StartCoroutine(addLogic());
        addNum += (int)value;
        if (addNum + m_gameData.bearCurHP >= m_gameData.bearMaxHP)
        {
            m_gameData.bearCurHP = m_gameData.bearMaxHP;
        }
        else
        {
            m_gameData.bearCurHP += addNum;
        }
        UpdateHp();
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
    }
    //阿司匹林
    internal void Aspirine(float value,PlayerType playerType)
    {
        if (value == 0 || isAdd)
        {
            return;
        }
        int addNum = 0;
        isAdd = true;
        m_mainController.StartCoroutine(addLogic());
        addNum += (int)value;
        // Any player type other than BEAR heals the arena opponent's pool and updates that bar
        // instead of the player's.
        if (playerType == PlayerType.BEAR)
        {
            if (addNum + m_gameData.bearCurHP >= m_gameData.bearMaxHP)
            {
                m_gameData.bearCurHP = m_gameData.bearMaxHP;
            }
            else
            {
                m_gameData.bearCurHP += addNum;
            }
            UpdateHp();
        }
        else
        {
            if (addNum + m_gameData.bearCurHP_LTS >= m_gameData.bearMaxHP_LTS)
            {
                m_gameData.bearCurHP_LTS = m_gameData.bearMaxHP_LTS;
            }
            else
            {
                m_gameData.bearCurHP_LTS += addNum;
            }
            GameingUIController.Instance.setJinbieleitaiFoeHp(m_gameData.bearCurHP_LTS, m_gameData.bearMaxHP_LTS);
        }
    }
    IEnumerator addLogic()
    {
        yield return new WaitForSeconds(0.05f);
        isAdd = false;
    }

    public void AddCollectNumByID(int _collectID)
    {
        // IDs 30 and 31 are ignored. Every other ID indexes CollectNumList directly, and IniFunc
        // sizes that list to 12 slots. tempNew refers to the same list object, so the increment
        // lands in the cache itself.
        if (_collectID == 30 || _collectID == 31)
        {
            Debug.Log("8  是钻石 不收集");
            return;
        }
        List<int> tempNew = new List<int>();
        tempNew = m_gameData.CollectNumList;
        tempNew[_collectID] += 1;
        m_gameData.CollectNumList = tempNew;
    }
    internal void GameEnd()
    {
        process = new List<List<int>>();
        for (int i= 0;i < 4;i++)
        {
            List<int> temp = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                temp.Add(0);
            }
            process.Add(temp);
        }

        // For each challenge slot i, sets isReched[i] when the target is met and records progress
        // in the save's tiaozhanProgress[i]. Pass and boss types store 1 when met. Score, gem and
        // kill types keep the larger of the stored value and this run's count, whether or not the
        // target was met: stored 300 with 450 this run stores 450.
        for (int i = 0; i < m_gameData.TiaozhanIdInts.Length; i++)
        {
            switch (int.Parse(m_gameData.TiaozhanIdInts[i]))
            {
                case 0:
                    if (PassLevelReched())
                    {
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] = 1;
                        isReched[i] = true;
                    }
                    break;
                case 1:
                    if (ScoreReched())
                    {
                        isReched[i] = true;
                        
                    }
                    if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] < m_gameData.CurScore)
                    {
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] = m_gameData.CurScore;
                    }
                    break;
                case 2:
                    if (GemReched())
                    {
                        isReched[i] = true;
                     
                    }
                    if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] < m_gameData.CurGem)
                    {
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] = m_gameData.CurGem;
                    }
                    break;
                case 3:
                    if (KillEnemyNumReched())
                    {
                        isReched[i] = true;
                        
                    }
                    if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] < m_gameData.CurKillEnemyNum)
                    {
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] = m_gameData.CurKillEnemyNum;
                    }
                    break;
                case 4:
                    if (KillBossReched())
                    {
                        isReched[i] = true;
                        GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].tiaozhanProgress[i] = 1;
                    }
                    break;
                default:
                    break;

            }
        }
        //add chengjiu
        for (int i = 0; i < GameBean.beanChengjiu.Count; i++)
        {

            // Type 3 achievements add the level's needPower every run, and type 4 achievements add
            // 1 when the boss target is met. The other types are counted during play through
            // AddChengjiu. Any achievement at or past its target with state 0 moves to 1 here,
            // without the prompt that AddChengjiu shows.
            switch (GameData.DATA_Chengjiu[i].type)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    GameBean.beanChengjiu[i].progress += GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].needPower;
                    //当日消耗的体力
                    break;
                case 4:
                    if (KillBossReched())
                    {
                        GameBean.beanChengjiu[i].progress += 1;
                    }
                    //当日完成击杀Boss并通关的次数  
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
            }
            if (GameData.DATA_Chengjiu[i].num <= GameBean.beanChengjiu[i].progress && GameBean.beanChengjiu[i].state == 0)
            {
                GameBean.beanChengjiu[i].state = 1;
            }
        }
        // Second completion pass with the same rule, bounded by the data table's length instead of
        // the save list's.
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            if (GameData.DATA_Chengjiu[i].num <= GameBean.beanChengjiu[i].progress && GameBean.beanChengjiu[i].state == 0)
            {
                GameBean.beanChengjiu[i].state = 1;
            }
        }
        //add day mission
        for (int i = 0; i < GameData.ToDayMissions.Count; i++)
        {
            // Only the completion check below acts; progress was added during play through
            // AddDayMission.
            switch (GameData.ToDayMissions[i].type)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;

            }
            if (GameData.ToDayMissions[i].targetNum <= GameBean.beanDayMission[i].progress && GameBean.beanDayMission[i].state == 0)
            {
                GameBean.beanDayMission[i].state = 1;
            }
        }
        int collectItemID = 0;
        bool isModel = true;
        // For each of the chapter's three collect items, adds this run's count to the chapter's
        // progress. If at least one item was picked up, it marks the entry in that item's
        // getGuanID list that matches the current level. temp stays 0 when no entry matches and
        // takes the last match if several do.
        for (int i = 0; i < 3; i++)
        {
         
            collectItemID = int.Parse(GameBean.beanZhang[GameBean.zhangIndex].dataZhang.collectItemID[i]);
            GameBean.beanZhang[GameBean.zhangIndex].collectProgress[i] +=  m_gameData.CollectNumList [collectItemID];
            int temp = 0;
            for (int j = 0; j < GameData.DATA_Collect[collectItemID].getGuanID.Length;j++ )
            {
                if (GameBean.guanIndex == int.Parse(GameData.DATA_Collect[collectItemID].getGuanID[j]))
                {
                    temp = j;
                }
            }
            Debug.Log("所在关id：  "+temp+"/"+collectItemID);
            if (m_gameData.CollectNumList[collectItemID] >0)
            {
                GameBean.beanCollect[collectItemID].process[temp]= 1;
            }
          
        }
        // Gold earned is the score scaled by the selected pet's first skill value taken as a
        // percent, then truncated. A skill value of 20 and a score of 500 give (0.2 + 1) * 500 =
        // 600. The bean is saved once all the updates above are done.
        DataPet tempDataPet = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        int addgold = (int)((tempDataPet.skillValues[0] *0.01f + 1) *m_gameData.CurScore);
        GameBean.player_gold += addgold;
         BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        

    }

    /// <summary>  进行中的数据缓存 关卡开始后清空</summary>
    public class GameDataCacheStruct
    {
        /// <summary>
        /// Challenge type IDs kept as strings and parsed with int.Parse wherever they are used.
        /// Position i pairs with isReched[i] and with tiaozhanProgress[i] in the save.
        /// </summary>
        public string[] TiaozhanIdInts ;//挑战id
       
        public float bearMaxHP ;//最大血量
        public float bearCurHP ;//当前血量

        public float bearMaxHP_LTS;//最大血量
        public float bearCurHP_LTS;//当前血量
        //-------------------
        public int curNum3 ;//当前任务值
        public int needNum3 ;//需求的任务值
       
        //--------------------
        public int curStar ;//当前星级
        public int chengjiuID ;
        //--------------------
        public int NeedPassLevel;// 需要完成关卡数
        public int curPassLevel ;// 已经完成关卡数

        public int CurScore ;//当前分数
        public int NeedScore ;//需求的分数

        public int CurGem ;//当前宝石数
        public int GoldNum;//当前金币数
        public int NeedGem ;//需求的宝石数

        public int CurKillEnemyNum ;//当前击杀敌人数
        public int NeedKillEnemyNum ;//需求的击杀敌人数

        public int NeedKillBoss ;//需要击杀Boss 0 /1
        public int curKillBoss ;//当前完成击杀Boss

        public int TotalCurdKillEnemyNum1 ;//当前击杀敌人1数
        public int TotalNeedKillEnemyNum1 ;//总共需要击杀敌人数

        public int TotalCurdKillEnemyNum2 ;//当前击杀敌人2数
        public int TotalNeedKillEnemyNum2 ;//总共需要击杀敌人数

        public int TotalCurdKillEnemyNum3 ;//当前击杀敌人3数
        public int TotalNeedKillEnemyNum3 ;//总共需要击杀敌人数

        public int usePorpNum ;//使用道具数

        public List<int> CollectNumList;//收集物集

        //-------------

        /// <summary>  重生剩余执行次数</summary>
        public int resurgenceCount ;
        /// <summary>  复活次数上限</summary>
        public int resurgenceCountMax = 5;

    }
}
