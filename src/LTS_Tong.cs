using UnityEngine;

/// <summary>
/// 擂台赛的桶. Sits on an arena barrel (BarrelItem): knows its manager and which bear carries it, and
/// hurts the other bear when it is thrown into it.
/// </summary>
public class LTS_Tong : MonoBehaviour
{
    internal LTS_TongManager m_manager;

    private MyBear m_bear;

    /// <summary>
    /// This throw has hurt a bear already; a new lift (setBear) clears it.
    /// </summary>
    private bool m_hasHit;

    /// <summary>
    /// The bear that lifted this barrel, or null.
    /// </summary>
    public MyBear getBear()
    {
        return m_bear;
    }

    public void setBear(MyBear bear)
    {
        m_bear = bear;
        m_hasHit = false;
    }

    /// <summary>
    /// A thrown barrel (IdleThrow or RunThrow) that touches a bear other than the one that threw it
    /// hurts that bear by the barrel's attackDamage, once per throw.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        BarrelItem barrel = GetComponent<BarrelItem>();
        MyBear bear = other.GetComponent<MyBear>();
        if (m_hasHit || barrel == null || bear == null || bear == m_bear)
        {
            return;
        }
        if (barrel.curState == MyThron.BoxState.IdleThrow || barrel.curState == MyThron.BoxState.RunThrow)
        {
            m_hasHit = true;
            bear.UnderAttack(barrel.attackDamage);
        }
    }

    /// <summary>
    /// The barrel broke: its manager counts num barrels fewer and may make new ones.
    /// </summary>
    public void setSubtractManagerNum(int num)
    {
        if (m_manager != null)
        {
            m_manager.subtractNum(num);
        }
    }
}
