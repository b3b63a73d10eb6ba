using UnityEngine;

/// <summary>
/// 擂台赛的桶. Sits on an arena barrel (BarrelItem): knows its manager and which bear carries it.
/// </summary>
public class LTS_Tong : MonoBehaviour
{
    internal LTS_TongManager m_manager;

    private MyBear m_bear;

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
