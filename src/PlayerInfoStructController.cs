/*
 * Holds a player's account data as a tree of nested value-type structs rooted at
 * m_playerInfoStruct, plus the nested types that tree and the bear data use. Initialization stores
 * the owning PlayerInfoController and resets everything; ClearAllStruct runs the same reset. The
 * reset builds each sub-struct through an Ini helper that also overwrites a matching protected
 * cache field and returns a copy. Because the structs are values, those copies and the account
 * struct stay separate, but any List inside them is one shared object. PlayerInfoStructMemory
 * hands out and replaces the whole account struct.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoStructController
{
    /*****************************************************结构体******************************************/

    #region UserPlayerCacheInfo - 玩家账号信息类
    public PlayerInfoStruct m_playerInfoStruct; //玩家账号信息结构体
    /// <summary>
    /// Root of the account data; copying it copies the strings and nested structs by value, but
    /// both copies keep pointing at the same prop and bear lists.
    /// </summary>
    public struct PlayerInfoStruct 
    {
        public string userRegisterName; //用户的用户名
        public string userRegisterPassword; //用户的密码
        public bool userLoginFlag; //用户是否登录
        public UserPlayerInfoStruct userPlayerInfoStruct; //用户游戏信息类
        public UserPlayerCurrencyStruct userPlayerCurrenyStruct; //用户货币信息类
        public UserPlayerFTGStruct userPlayerFTGStruct; //用户体力信息类
        public UserPlayerLevelStruct userPlayerLevelStruct; //用户关卡信息类
        public UserPlayerDeviceStruct userPlayerDeviceStruct; //用户设备信息类
        public List<UserPlayerPropInfoStruct> userPlayerPropInfoStructList; //用户的道具列表
        public List<BearInfoStruct> userPlayerBearInfoStructList; //包含所有熊的基本信息类
    }

    #region UserPlayerInfoStruct - 玩家游戏信息
    /// <summary>
    /// Cache field written by IniUserPlayerInfoStruct; the account struct holds its own copy of it.
    /// </summary>
    protected UserPlayerInfoStruct m_userPlayerInfoStruct;
    public struct UserPlayerInfoStruct
    {
        public string userNickName; //用户的昵称
        public int userRoleSex; //用户的角色性别
        public string userDeviceMacCoded; //用户设备MacCode
    }
    #endregion

    #region UserPlayerCurrencyStruct - 玩家货币信息
    protected UserPlayerCurrencyStruct m_userPlayerCurrencyStruct;
    public struct UserPlayerCurrencyStruct
    {
        public int userGameCurrency; //用户的货币数额
        public int userDiamond; //用户的钻石数额
    }
    #endregion

    #region UserPlayerFTGStruct - 玩家体力值基本信息结构体
    protected UserPlayerFTGStruct m_userPlayerFTGStruct;
    public struct UserPlayerFTGStruct
    {
        public int userFTG; //用户的体力值
        public int userFTGMax; //用户体力的最大值
        public long userFTGSystemTime; //开始计算的系统时间
        public int userFTGCountDownTimer;
    }
    #endregion

    #region UserPlayerLevelStruct - 玩家关卡信息
    protected UserPlayerLevelStruct m_userPlayerLevelStruct;
    public struct UserPlayerLevelStruct
    {
        /*** 游戏场景关卡信息 ***/
        public int userPassMaxLevel; //玩家最大通行关卡
        /*** 游戏大厅关卡信息 ***/
        public List<int> userPlayerLevelStar; //已完成的关卡的星级列表
        public List<int> userPlayerLevelScore; //已完成的关卡的分数列表
    }
    #endregion

    #region UserPlayerDeviceStruct - 玩家登录设备信息
    protected UserPlayerDeviceStruct m_userPlayerDeviceStruct;
    public struct UserPlayerDeviceStruct
    {
        public string userOS; //用户的操作系统
        public string userDeviceManufactory; //用户的设备生产厂商
        public string userDeviceMacCode; //用户的设备应答码
        public string userDeviceModel; //用户的设备机型
        public string userOSVersion; //用户的操作系统版本
        public string userOSKernelVersion; //用户的操作系统内核版本
        public string userOSSDKVersion; //用户的操作系统SDK版本
    }
    #endregion

    #region UserPlayerPropInfoStruct - 玩家道具信息
    protected UserPlayerPropInfoStruct m_userPlayerPropInfoStruct;
    public struct UserPlayerPropInfoStruct
    {
        public int userPropTypeIndex; //玩家的道具的索引值
        public int userPropQuantitu; //玩家的道具的数量
    }
    #endregion

    #region UserPlayerGameingCacheStruct - 游戏局内临时信息
    /// <summary>
    /// Per-match values; its currency member is a full UserPlayerCurrencyStruct copy, not a link to
    /// the account's currency.
    /// </summary>
    public struct UserPlayerGameingCacheStruct
    {
        public int sorce; //得分
        public int hp;  //生命值
        public int diamond; //宝石值
        public UserPlayerCurrencyStruct currency; //货币值
    }
    #endregion

    #region UserPlayerCharacterInfoStruct - 游戏角色信息值
    public struct UserPlayerCharacterInfoStruct
    {
        public int characterID; //角色的ID
        public int characterHP; //角色的血量
        public float attackCoe; //攻击系数
        public string characterDescription; //角色的描述信息
    }
    #endregion

    #endregion

    #region BearInfo - 角色信息类
    public struct BearInfoStruct //角色的计算属性
    {
        public int id; //角色 ID
        public string name; //昵称
        public int attack;//角色基本攻击
        public int openCost;//获取此角色所需的花费
        public string characterDescription; //角色的描述信息
        public int animationID; //角色动画的参考ID
        public List<BearSkillStruct> bearSkillStrctList; //技能列表
    }
    #endregion

    #region 技能左右参考
    public struct BearSkillStruct//技能信息类
    {
        public string nameEN;//技能的英文名称
        public string nameCN;//技能的中文名称
        public int level;//所持有的此技能的级别
        public List<BearSkillLevelStruct> bearSkillLevelStructList; //座身技能的级别信息
    }
    /// <summary>
    /// One entry of a skill's level table, with its coefficient and upgrade cost.
    /// </summary>
    public struct BearSkillLevelStruct //此技能可提升的级别信息
    {
        public int levelNum;//该技能的当前等级
        public float coefficient;//此等级之上,该技能与主属性直接关联的系数
        public int upgradeCost;//升级技能直接所需的花费
    }
    #endregion

    /*****************************************************结构体******************************************/

    public PlayerInfoStruct PlayerInfoStructMemory
    {
        // Returns a copy: setting a field on the result leaves m_playerInfoStruct unchanged,
        // though adding to one of its lists changes the stored lists too.
        get { return m_playerInfoStruct; }
        // Replaces the whole account struct at once; this is the way to write edited fields back.
        set { m_playerInfoStruct = value; }
    }

    /// <summary>
    /// Reset entry point shared by Initialization and ClearAllStruct.
    /// </summary>
    protected void IniAllStruct()//初始化所有结构体
    {
        IniPlayerInfoStruct();
    }
    protected void IniPlayerInfoStruct()//初始化玩家账户信息结构体
    {
        // A fresh struct starts with null strings and lists; every member is filled below.
        m_playerInfoStruct = new PlayerInfoStruct();
        m_playerInfoStruct.userRegisterName = string.Empty; //玩家用户的用户名初始化为空值
        m_playerInfoStruct.userRegisterPassword = string.Empty; //玩家用户的密码初始化为空值
        m_playerInfoStruct.userLoginFlag = false; //用户默认为 未登录状态
        // Each helper also rewrites its own cache field, so after a reset the field and this
        // member hold equal but separate values.
        m_playerInfoStruct.userPlayerInfoStruct = IniUserPlayerInfoStruct(); //初始化玩家游戏信息
        m_playerInfoStruct.userPlayerCurrenyStruct = IniUserPlayerCurrencyStruct(); //初始化玩家货币信息
        m_playerInfoStruct.userPlayerFTGStruct = IniUserPlayerFTGStruct(); //初始化玩家体力信息
        // The star and score lists here are the same List objects held in m_userPlayerLevelStruct.
        m_playerInfoStruct.userPlayerLevelStruct = IniUserPlayerLevelStruct(); //初始化玩家关卡信息
        m_playerInfoStruct.userPlayerDeviceStruct = IniUserPlayerDeviceStruct(); //初始化设备信息
        m_playerInfoStruct.userPlayerPropInfoStructList = new List<UserPlayerPropInfoStruct>(); //初始化玩家道具列表

        // These three cache fields are reset to default values, not through the IniBear helpers,
        // so their strings and skill lists are null until those helpers run.
        m_bearInfoStruct = new BearInfoStruct();//重置熊信息
        m_bearSkillStruct = new BearSkillStruct();//重置熊技能
        m_bearSillLevelStruct = new BearSkillLevelStruct();//重置熊技能的等级
        // The bear list starts empty; no bear entries are created by the reset.
        m_playerInfoStruct.userPlayerBearInfoStructList = new List<BearInfoStruct>(); 

    }

    /// <summary>
    /// Default profile: empty nickname and device code, role sex 0.
    /// </summary>
    protected UserPlayerInfoStruct IniUserPlayerInfoStruct()//获取玩家游戏信息
    {
        m_userPlayerInfoStruct = new UserPlayerInfoStruct();
        m_userPlayerInfoStruct.userNickName = string.Empty; //初始化用户游戏昵称为空值
        m_userPlayerInfoStruct.userRoleSex = 0; //初始化用户的性别
        m_userPlayerInfoStruct.userDeviceMacCoded = string.Empty;
        return m_userPlayerInfoStruct;
    }
    protected UserPlayerCurrencyStruct IniUserPlayerCurrencyStruct() //获取玩家的货币信息
    {
        m_userPlayerCurrencyStruct = new UserPlayerCurrencyStruct();
        m_userPlayerCurrencyStruct.userDiamond = 0; //初始化用户的宝石数额为 0
        m_userPlayerCurrencyStruct.userGameCurrency = 0; //初始化用户的游戏货币数额为 0
        return m_userPlayerCurrencyStruct;
    }
    /// <summary>
    /// All stamina values start at 0, including the max and the start time.
    /// </summary>
    protected UserPlayerFTGStruct IniUserPlayerFTGStruct() //获取玩家的体力信息
    {
        m_userPlayerFTGStruct = new UserPlayerFTGStruct();
        m_userPlayerFTGStruct.userFTG = 0; //初始化用户的体力值为 0
        m_userPlayerFTGStruct.userFTGMax = 0; //初始化用户体力的最大值为 0
        m_userPlayerFTGStruct.userFTGCountDownTimer = 0;
        m_userPlayerFTGStruct.userFTGSystemTime = 0; //初始化体力开始计算的系统时间为 0
        return m_userPlayerFTGStruct;
    }
    protected UserPlayerLevelStruct IniUserPlayerLevelStruct() //初始化玩家关卡信息
    {
        m_userPlayerLevelStruct = new UserPlayerLevelStruct();
        /*** 游戏场景关卡信息 ***/
        m_userPlayerLevelStruct.userPassMaxLevel = 0; //初始化用户的最大通行关卡为 0
        /*** 游戏大厅关卡信息 ***/
        m_userPlayerLevelStruct.userPlayerLevelStar = new List<int>(); //用户关卡星级列表
        m_userPlayerLevelStruct.userPlayerLevelScore = new List<int>(); //用户关卡得分列表   
        return m_userPlayerLevelStruct;
    }
    protected UserPlayerDeviceStruct IniUserPlayerDeviceStruct() //初始化玩家登录设备信息结构体
    {
        m_userPlayerDeviceStruct = new UserPlayerDeviceStruct();
        m_userPlayerDeviceStruct.userOS = string.Empty;
        m_userPlayerDeviceStruct.userDeviceManufactory = string.Empty; //初始化设备生产厂商为空串
        m_userPlayerDeviceStruct.userDeviceMacCode = string.Empty; //初始化用户的MACCODE为空串
        m_userPlayerDeviceStruct.userDeviceModel = string.Empty; //初始化用户登录的设备型号信息为空串  
        m_userPlayerDeviceStruct.userOSVersion = string.Empty;
        m_userPlayerDeviceStruct.userOSKernelVersion = string.Empty;
        m_userPlayerDeviceStruct.userOSSDKVersion = string.Empty;
        return m_userPlayerDeviceStruct;
    }
    internal PlayerInfoController m_playerInfoController;
    /// <summary>
    /// Until this runs, m_playerInfoStruct is a default struct whose strings and lists are null.
    /// </summary>
    public void Initialization(PlayerInfoController playerInfoController)
    {
        m_playerInfoController = playerInfoController;
        IniAllStruct();
    }
    /// <summary>
    /// Discards all data by building new structs and lists; code still holding the old lists keeps
    /// them, and the controller reference is kept.
    /// </summary>
    internal void ClearAllStruct()
    {
        IniAllStruct();
    }

    #region BearInfo - 小熊综合信息

    protected BearInfoStruct m_bearInfoStruct;
    protected BearSkillStruct m_bearSkillStruct;
    protected BearSkillLevelStruct m_bearSillLevelStruct;
    /// <summary>
    /// Builds a blank bear (id 0, empty name and description, empty skill list), stores it in
    /// m_bearInfoStruct and returns a copy that shares that skill list.
    /// </summary>
    protected BearInfoStruct IniBearInfoStruct()
    {
            m_bearInfoStruct = new BearInfoStruct();
            m_bearInfoStruct.id = 0;
            m_bearInfoStruct.name = string.Empty;
            m_bearInfoStruct.attack = 0;
            m_bearInfoStruct.openCost =0;
            m_bearInfoStruct.characterDescription = string.Empty;
            m_bearInfoStruct.animationID = 0;
            m_bearInfoStruct.bearSkillStrctList = new List<BearSkillStruct>();
        return m_bearInfoStruct;
    }
    /// <summary>
    /// Blank skill at level 0 with an empty level table, cached the same way.
    /// </summary>
    protected BearSkillStruct IniBearSkillStruct()
    {
        m_bearSkillStruct = new BearSkillStruct();
        m_bearSkillStruct.nameEN = string.Empty;
        m_bearSkillStruct.nameCN = string.Empty;
        m_bearSkillStruct.level = 0;
        m_bearSkillStruct.bearSkillLevelStructList = new List<BearSkillLevelStruct>();
        return m_bearSkillStruct;
    }
    /// <summary>
    /// Blank level entry with zero coefficient and cost; it has no list, so the copy shares
    /// nothing.
    /// </summary>
    protected BearSkillLevelStruct IniBearSkillLevelStruct()
    {
        m_bearSillLevelStruct = new BearSkillLevelStruct();
        m_bearSillLevelStruct.levelNum = 0;
        m_bearSillLevelStruct.coefficient = 0f;
        m_bearSillLevelStruct.upgradeCost = 0;
        return m_bearSillLevelStruct;
    }
    #endregion
}
