/*
 * Polls each frame until ItemSceneController.Instance exists, then adds this object to its
 * far-item list once. The non-null reference stops any further registration.
 */
using UnityEngine;

public class FarItem : MonoBehaviour
{
    internal ItemSceneController m_itemSceneController;

    private int id;

    private void Initlization(ItemSceneController itemSceneController)
    {
        m_itemSceneController = itemSceneController;
    }

    private void Update()
    {
        if (m_itemSceneController == null)
        {
            if (ItemSceneController.Instance == null)
            {
                return;
            }
            m_itemSceneController = ItemSceneController.Instance;
            m_itemSceneController.SceneFarItemListMemory.Add(base.gameObject);
            // id is the list count after the add, so the first object registered gets 1.
            id = ItemSceneController.Instance.SceneFarItemListMemory.Count;
        }
    }
}
