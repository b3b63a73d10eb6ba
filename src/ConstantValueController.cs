using UnityEngine;
/// <summary>
/// 变量录.
/// </summary>
public class ConstantValueController
{
    #region 变量
    /// <summary>
    /// 游戏主控制器.
    /// </summary>
    internal MainController m_mainController;

    /// <summary>
    /// bear攻击力.
    /// </summary>
    public readonly int bear_attack = 10;

    /// <summary>
    /// bear奔跑速度.
    /// </summary>
    public readonly float runSpeed = 6;

    /// <summary>
    /// 重力.
    /// </summary>
    public readonly float gravity = 40;

    /// <summary>
    /// 跳跃速度.
    /// </summary>
    public readonly float jumpSpeed = 15;

    /// <summary>
    /// 喷气侨速度.
    /// </summary>
    public readonly float bengChuangJumpSpeed = 20;

    /// <summary>
    /// 跳跃持续时间.
    /// </summary>
    public readonly float jumpDuration = 0.5f;

    /// <summary>
    /// 抬起后盾持续时间.
    /// </summary>
    public readonly float forceCrouchDuration = 0.5f;

    /// <summary>
    /// 攻击距离.
    /// </summary>
    public readonly float attackDis = 3.5f;

    /// <summary>
    /// 受到攻击的冷却时间.
    /// </summary>
    public readonly float Bear_UnderAttackColdTime = 1f;

    /// <summary>
    /// bear待机动作1.
    /// </summary>
    public readonly string Bear_Idle1 = "Bear_Idle";

    /// <summary>
    /// bear待机动作2.
    /// </summary>
    public readonly string Bear_Idle2 = "Bear_Idle2";

    /// <summary>
    /// bear待机动作3.
    /// </summary>
    public readonly string Bear_Idle3 = "Bear_Idle3";

    /// <summary>
    /// Fourth idle animation name; the names must match the animation clips exactly.
    /// </summary>
    public readonly string Bear_Idle4 = "Bear_Idle4";
    /// <summary>
    /// bear奔跑动作.
    /// </summary>
    public readonly string Bear_Run = "Bear_Run";

    /// <summary>
    /// bear第一跳.
    /// </summary>
    public readonly string Bear_FirstJump = "Bear_FirstJump";

    /// <summary>
    /// bear第二跳.
    /// </summary>
    public readonly string Bear_SecondJump = "Bear_SecondJump";

    /// <summary>
    /// bear第环顾四周.
    /// </summary>
    public readonly string Bear_LookAround = "Bear_LookAround";

    /// <summary>
    /// bear攻击的动作名称.
    /// </summary>
    public readonly string Bear_UnderAttack = "Bear_UnderAttack";

    /// <summary>
    /// 左攻击.
    /// </summary>
    public readonly string Bear_LeftAttack = "Bear_LeftAttack";

    /// <summary>
    /// 右攻击.
    /// </summary>
    public readonly string Bear_RightAttack = "Bear_RightAttack";

    /// <summary>
    /// Animation name for the last hit of the attack combo.
    /// </summary>
    public readonly string Bear_LastAttack = "Bear_LastAttack";

    /// <summary>
    /// 死亡.
    /// </summary>
    public readonly string Bear_Die = "Bear_Die";

    /// <summary>
    /// 打呵欠.
    /// </summary>
    public readonly string Bear_Sleepy = "Bear_Sleepy";

    /// <summary>
    /// 掉下去.
    /// </summary>
    public readonly string Bear_DropDown = "Bear_DropDown";

    /// <summary>
    /// //钩爪.
    /// </summary>
    public readonly string Bear_HuaGan = "Bear_HuaGan";

    /// <summary>
    /// Timings in seconds for the right attack, the combo window and the hit reaction.
    /// </summary>
    public readonly float Bear_RightAttackTime = 0.55f;

    public readonly float Bear_ComboInterval = 0.8f;

    public readonly float Bear_UnderAttackTime = 0.24f;

    /// <summary>
    /// Speed and duration of the third attack's dash; at 30 for 0.5 s that is about 15 units.
    /// </summary>
    public readonly float Bear_thirdAttackSpeed = 30;

    public readonly float Bear_thirdAttackDuration = 0.5f;


    public readonly string GrassFlap = "Grass_flap";

    /// <summary>
    /// Grass breaks after one hit.
    /// </summary>
    public readonly int grassHP = 1;


    //企鹅.
    public readonly string Penguin_FirstJump = "";

    /// <summary>
    /// The penguin animation names are empty strings and refer to no clip.
    /// </summary>
    public readonly string Penguin_SecondJump = "";

    public readonly string Penguin_Idle = "";

    public readonly string Penguin_Idle2 = "";

    public readonly string Penguin_Run = "";

    public readonly string Penguin_DropDown = "";
    #endregion

    #region 公共函数

    /// <summary>
    /// 设置游戏主控制器.
    /// </summary>
    /// <param name="mainController"></param>
    public void Initlization(MainController mainController)
    {
        this.m_mainController = mainController;
    }
    #endregion

    #region 保护函数

    public void IniFunc()
    {
        // Loads the player parameter JSON by name through the main controller's JSON resources.
        this.playerParamterConfigJson = BearMainController.s_bearMainController.JsonResourcesControllerMemory.GetJsonTextByName("");
    }

    private TextAsset playerParamterConfigJson;

    public readonly string TestStr = "啦啦啦";

    #endregion
}
