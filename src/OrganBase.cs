using UnityEngine;

/// <summary>
/// 机关基类. Base of the level's traps, doors, spawners and boxes. The virtual members do nothing
/// here (activation and deactivation hand on to setActivation and setDeactivation), so a subclass
/// overrides only what it uses.
/// </summary>
public class OrganBase : MonoBehaviour
{
    /// <summary>
    /// 机关类型
    /// </summary>
    public enum OrganType
    {
        Dici,           // 地刺
        Axe,            // 斧头
        Fir,            // 火
        xianrenzhang,   // 仙人掌
        guanzi,         // 罐子
    }

    public OrganType m_curType;

    /// <summary>
    /// True while the organ is switched on; subclasses set and read it.
    /// </summary>
    [HideInInspector]
    public bool isActivation = false;

    /// <summary>
    /// Where pet 2's skill puts its "ShoutDown" clock while this organ is paused.
    /// </summary>
    public Transform ShoutDownTran;

    public void InitBase()
    {
        isActivation = false;
    }

    /// <summary>
    /// Per-frame work of a child organ, driven by its parent spawner while it is active.
    /// </summary>
    public virtual void act()
    {
    }

    /// <summary>
    /// Called by the camera once it looks at the organ that is being opened.
    /// </summary>
    public virtual void activation()
    {
        setActivation();
    }

    /// <summary>
    /// Called by the camera once it looks at the organ that is being closed.
    /// </summary>
    public void deactivation()
    {
        setDeactivation();
    }

    /// <summary>
    /// 开启
    /// </summary>
    public virtual void setActivation()
    {
        isActivation = true;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public virtual void setDeactivation()
    {
        isActivation = false;
    }

    /// <summary>
    /// 暂停 (pet 2's skill freezes every organ in ItemSceneController.OrganList)
    /// </summary>
    public virtual void setPause()
    {
    }

    /// <summary>
    /// 继续
    /// </summary>
    public virtual void setPlay()
    {
    }

    /// <summary>
    /// Knocked down by the grown bear (organs tagged DropOrgan); it stays switched off.
    /// </summary>
    public virtual void Drop()
    {
        isActivation = false;
    }

    /// <summary>
    /// Hit by the bear or its bullets, with the same arguments as MyActor.UnderAttack: damage,
    /// reach, knockback and whether the bear must face the target. Organs take no damage here.
    /// </summary>
    public virtual void UnderAttack(int atkNum, float dis, Vector2 attPower, bool isDir)
    {
    }
}
