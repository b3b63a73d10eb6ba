using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 血量UI. The bear's HP as a row of hearts: one heart holds hpBase HP (GameData.DATA_Gamebase),
/// so the bear has maxHpPoint hearts, and the last one fills only in part.
/// </summary>
public class HpUiController : MonoBehaviour
{
    /// <summary>
    /// Heart slots, left to right; more slots than hearts stay hidden.
    /// </summary>
    public List<Image> hpImageList = new List<Image>();

    /// <summary>
    /// 回血动画
    /// </summary>
    public SkeletonAnimation m_skel;

    /// <summary>
    /// Number of hearts of the bear's max HP, set by SetHpUI.
    /// </summary>
    internal int maxHpPoint;

    public void SetHpUI(int curHp)
    {
        int hpBase = GameData.DATA_Gamebase.hpBase > 0 ? GameData.DATA_Gamebase.hpBase : 1;
        float maxHp = GameingCacheController.Instance.gameDataMemory.bearMaxHP;
        maxHpPoint = Mathf.CeilToInt(maxHp / hpBase);
        for (int i = 0; i < hpImageList.Count; i++)
        {
            hpImageList[i].gameObject.SetActive(i < maxHpPoint);
            // Example: hpBase 50 and 120 HP give hearts of 1, 1 and 0.4.
            float fill = (curHp - i * hpBase) / (float)hpBase;
            if (fill < 0)
            {
                fill = 0;
            }
            if (fill > 1)
            {
                fill = 1;
            }
            hpImageList[i].fillAmount = fill;
        }
    }

    /// <summary>
    /// Plays the heal animation once over the hearts.
    /// </summary>
    public void PlaySkel()
    {
        if (m_skel == null)
        {
            return;
        }
        m_skel.gameObject.SetActive(true);
        m_skel.AnimationName = "action_0";
        m_skel.loop = false;
        m_skel.Reset();
    }
}
