/*
 * Caches the BoxCollider of each entry in m_diaohuanGameobj so resetCollider can enable or disable
 * them all at once. Initlization must run first, since the cache array is built there.
 */
using UnityEngine;

public class DiaohuanController : MonoBehaviour
{
    internal ItemSceneController m_itemSceneController;

    public GameObject[] m_diaohuanGameobj;

    private BoxCollider[] m_diaoHuanBoxCollider;

    internal void Initlization(ItemSceneController itemSceneController)
    {
        Debug.Log("初始化吊环管理器");
        m_itemSceneController = itemSceneController;
        m_diaoHuanBoxCollider = new BoxCollider[m_diaohuanGameobj.Length];
        for (int i = 0; i < m_diaohuanGameobj.Length; i++)
        {
            m_diaoHuanBoxCollider[i] = m_diaohuanGameobj[i].GetComponent<BoxCollider>();
            // An entry without a BoxCollider only raises an on-screen prompt; its slot stays null.
            if (m_diaoHuanBoxCollider[i] == null)
            {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("吊环数组空了！");
            }
        }
    }

    public void resetCollider(bool isopen)
    {
        for (int i = 0; i < m_diaoHuanBoxCollider.Length; i++)
        {
            m_diaoHuanBoxCollider[i].enabled = isopen;
        }
    }
}
