using UnityEngine;

/// <summary>
/// 藤蔓管理器. Holds the level's vines (tag Scene_Tengman); like the ring manager
/// (DiaohuanController) it switches their colliders, so a vine the bear jumped off can be
/// grabbed again.
/// </summary>
public class TengwanController : MonoBehaviour
{
    public GameObject[] m_tengwanGameobj;

    private BoxCollider[] m_tengwanBoxCollider;

    internal void Initlization(ItemSceneController itemSceneController)
    {
        m_tengwanBoxCollider = new BoxCollider[m_tengwanGameobj.Length];
        for (int i = 0; i < m_tengwanGameobj.Length; i++)
        {
            m_tengwanBoxCollider[i] = m_tengwanGameobj[i].GetComponent<BoxCollider>();
        }
    }

    /// <summary>
    /// Enables or disables every vine collider; vines without one are skipped.
    /// </summary>
    public void restCollider(bool isopen)
    {
        if (m_tengwanBoxCollider == null)
        {
            return;
        }
        for (int i = 0; i < m_tengwanBoxCollider.Length; i++)
        {
            if (m_tengwanBoxCollider[i] != null)
            {
                m_tengwanBoxCollider[i].enabled = isopen;
            }
        }
    }
}
