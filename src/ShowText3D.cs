using UnityEngine;

/// <summary>
/// 3D提示文字. The pooled "ShowText3d": shows m_showString (for example "血量 - 10") in the scene;
/// it floats up for showTime seconds and goes back to the pool as a damage number does.
/// </summary>
public class ShowText3D : UnderAttackFont
{
    /// <summary>
    /// Set by the caller before Initlization.
    /// </summary>
    public string m_showString;

    public ShowText3D()
    {
        showTime = 1f;
        upSpeed = 2f;
    }

    public void Initlization()
    {
        showString = m_showString;
        IniFunc();
    }
}
