using UnityEngine;

/// <summary>
/// 场景物品. Base of the breakable and carryable scene items: grass, cacti, barrels, boxes and
/// pet 0's loot box. A hit reaches them through UnderAttackByBear, which each subclass overrides
/// (with the same arguments as MyActor.atcDelegate, so they can subscribe to MyActor.atcEvent).
/// </summary>
public class Sceneitem : MyThron
{
    /// <summary>
    /// 生命
    /// </summary>
    public int m_hp = 1;

    [HideInInspector]
    public bool m_isDie = false;

    /// <summary>
    /// The bear's facing (1 or -1) when it hit this item.
    /// </summary>
    protected int bearDir;

    protected GameObject m_playerObj;

    protected MyActor m_myAction;

    public Animation m_anim;

    /// <summary>
    /// 破碎特效
    /// </summary>
    public GameObject brokenEffect;

    public MeshRenderer m_meshRender;

    public SkinnedMeshRenderer m_skinnedMesReader;

    /// <summary>
    /// 被熊攻击
    /// </summary>
    public virtual void UnderAttackByBear(int atkNum, float dis, Vector2 attPower, bool isDir)
    {
    }

    /// <summary>
    /// A hit taken as an organ (the grown bear, bullets) is a hit by the bear.
    /// </summary>
    public override void UnderAttack(int atkNum, float dis, Vector2 attPower, bool isDir)
    {
        UnderAttackByBear(atkNum, dis, attPower, isDir);
    }
}
