/*
 * Builds the player data at startup. Initlialization stores BearMainController, creates a
 * PlayerInfoStructController bound to this instance and fills a default player record. It then
 * parses Character.txt into bear records with their skills and per-level values. The bear text is
 * fetched in a field initializer, so BearMainController.s_bearMainController and its JSON
 * resources must exist before an instance is constructed. Parsed bears are appended through
 * m_playerInfoStructController.m_playerInfoController rather than directly.
 */
using UnityEngine;
using System.Collections;

using MiniJSON;
using System.Collections.Generic;

public class PlayerInfoController
{
    protected BearMainController m_BearMainController;

    protected PlayerInfoStructController m_playerInfoStructController;

    protected string userSelectLevelNumber = string.Empty;

    protected string userSelectChapterNumber = string.Empty;

    /// <summary>
    /// Runs when the object is constructed, before Initlialization.
    /// </summary>
    TextAsset bearInfoJson = BearMainController.s_bearMainController.JsonResourcesControllerMemory.GetJsonTextByName("Character.txt");

    /// <summary>
    /// Filled by IniBearInfo with one entry per element of the Character.txt array.
    /// </summary>
    List<PlayerInfoStructController.BearInfoStruct> bearList = new List<PlayerInfoStructController.BearInfoStruct>();

    /// <summary>
    /// These three are scratch values used during parsing; every loop pass assigns a fresh instance
    /// before filling it.
    /// </summary>
    PlayerInfoStructController.BearInfoStruct bear;

    PlayerInfoStructController.BearSkillStruct skill;

    PlayerInfoStructController.BearSkillLevelStruct skillLevel;

    internal BearMainController BearMainControllerMemory
    {
        get { return m_BearMainController; }
        set
        {
            m_BearMainController = value;
        }

    }

    internal PlayerInfoStructController PlayerInfoStructControllerMemory
    {
        get
        {
            return m_playerInfoStructController;
        }
        set
        {
            m_playerInfoStructController = value;
        }
    }

    /// <summary>
    /// The struct controller has to be created and initialized with this before IniFunc, because
    /// IniFunc writes through it and IniBearInfo reads its m_playerInfoController.
    /// </summary>
    public void Initlialization(BearMainController bearMainController)
    {
        BearMainControllerMemory = bearMainController;

        m_playerInfoStructController = new PlayerInfoStructController();

        m_playerInfoStructController.Initialization(this);

        IniFunc();
    }

    /// <summary>
    /// Sets the default nickname, sex and device string, and a starting FTG of 20, which
    /// getFtgIsEnough and minusFTG later read. The whole struct is then stored through
    /// PlayerInfoStructMemory.
    /// </summary>
    void IniFunc()
    {
        PlayerInfoStructController.PlayerInfoStruct infoStruct;

        infoStruct = new PlayerInfoStructController.PlayerInfoStruct();

        infoStruct = new PlayerInfoStructController.PlayerInfoStruct();

        infoStruct.userPlayerInfoStruct.userNickName = "Lalala";
        infoStruct.userPlayerInfoStruct.userRoleSex = 0;
        infoStruct.userPlayerInfoStruct.userDeviceMacCoded = "fdjsklajfklds";

        infoStruct.userPlayerFTGStruct.userFTG = 20;

        m_playerInfoStructController.PlayerInfoStructMemory = infoStruct;

        IniBearInfo();
    }

    /// <summary>
    /// The text is a JSON array of bears. Each bear has a "skills" array, and each skill has a
    /// "level" array of levelNum, coefficient and upgradeCost. A missing key makes ToString fail on
    /// null and stops the parse. For example, a level
    /// {"levelNum":2,"coefficient":1.5,"upgradeCost":300} gives levelNum 2, coefficient 1.5 and
    /// cost 300.
    /// </summary>
    void IniBearInfo()
    {
        IList jsonArr = MiniJSON.Json.Deserialize(bearInfoJson.text) as IList;

        for (int index = 0; index < jsonArr.Count; index++)
        {
            bear = new PlayerInfoStructController.BearInfoStruct();

            IDictionary jsonDic = jsonArr[index] as IDictionary;

            bear.id = int.Parse(jsonDic["id"].ToString());
            bear.name = jsonDic["name"].ToString();
            bear.attack = int.Parse(jsonDic["attack"].ToString());
            bear.openCost = int.Parse(jsonDic["openCost"].ToString());
            bear.characterDescription = jsonDic["characterDescription"].ToString();
            bear.animationID = int.Parse(jsonDic["animationID"].ToString());

            bear.bearSkillStrctList = new List<PlayerInfoStructController.BearSkillStruct>();

            // A bear's skills list starts empty and is filled in JSON order; the same holds for
            // each skill's level list below.
            IList bearSkillList = jsonDic["skills"] as IList;

            for (int inIndex = 0; inIndex < bearSkillList.Count; inIndex++)
            {
                skill = new PlayerInfoStructController.BearSkillStruct();

                IDictionary bearSkillDic = bearSkillList[inIndex] as IDictionary;

                skill.nameEN = bearSkillDic["nameEN"].ToString();
                skill.nameCN = bearSkillDic["nameCN"].ToString();
                skill.bearSkillLevelStructList = new List<PlayerInfoStructController.BearSkillLevelStruct>();

                IList bearLevelList = bearSkillDic["level"] as IList;

                for (int levelIndex = 0; levelIndex < bearLevelList.Count; levelIndex++)
                {
                    skillLevel = new PlayerInfoStructController.BearSkillLevelStruct();

                    IDictionary levelDic = bearLevelList[levelIndex] as IDictionary;

                    skillLevel.levelNum = int.Parse(levelDic["levelNum"].ToString());
                    skillLevel.coefficient = float.Parse(levelDic["coefficient"].ToString());
                    skillLevel.upgradeCost = int.Parse(levelDic["upgradeCost"].ToString());

                    skill.bearSkillLevelStructList.Add(skillLevel);
                }
                bear.bearSkillStrctList.Add(skill);
            }
            // The bear is added through the struct controller's reference to its owning info
            // controller.
            m_playerInfoStructController.m_playerInfoController.bearList.Add(bear);
        }
        ShowBearsInfo();
    }

    /// <summary>
    /// Builds a multi-line text listing each bear's name, id and cost, then each skill's names and
    /// level count, and for every level its number, coefficient and upgrade cost.
    /// </summary>
    void ShowBearsInfo()
    {
        string tempMessage = string.Empty;

        for (int bearIndex = 0; bearIndex < m_playerInfoStructController.m_playerInfoController.bearList.Count; bearIndex++)
        {
            tempMessage += "熊名字 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].name + "\n";
            tempMessage += "熊id " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].id + "\n";
            tempMessage += "熊攻击 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].openCost + "\n";

            for (int bearSkillIndex = 0; bearSkillIndex < m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList.Count; bearSkillIndex++)
            {
                tempMessage += "技能中文名称 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].nameCN + "\n";
                tempMessage += "技能英文名称 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].nameEN + "\n";
                tempMessage += "技能等级数量 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].bearSkillLevelStructList.Count + "\n";

                for (int SkillLevelIndex = 0; SkillLevelIndex < m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].bearSkillLevelStructList.Count; SkillLevelIndex++)
                {
                    tempMessage += "熊的技能等级 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].bearSkillLevelStructList[SkillLevelIndex].levelNum + "\n";
                    tempMessage += "伤害加成系数 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].bearSkillLevelStructList[SkillLevelIndex].coefficient + "\n";
                    tempMessage += "升级花销 " + m_playerInfoStructController.m_playerInfoController.bearList[bearIndex].bearSkillStrctList[bearSkillIndex].bearSkillLevelStructList[SkillLevelIndex].upgradeCost + "\n";

                }

            }

        }
    }





}
