using UnityEngine;

/// <summary>
/// 滑竿管理器. Holds the level's rails; when the bear drops down (JumpDown) every rail is set
/// back to waiting.
/// </summary>
public class HuagansController : MonoBehaviour
{
    public SliderLineRayCaseFire[] m_huaganList;

    public void rest()
    {
        for (int i = 0; i < m_huaganList.Length; i++)
        {
            if (m_huaganList[i] != null)
            {
                m_huaganList[i].SetHuaGanState(SliderLineRayCaseFire.actionState.Wait);
            }
        }
    }
}
