using UnityEngine;

/// <summary>
/// 关卡收集品. A collectible placed under the scene's collectible parent (Pet3SceneShoujiParent).
/// Touching it counts it for the chapter collection and flies its icon across the screen.
/// </summary>
public class CollectItem : MonoBehaviour
{
    /// <summary>
    /// Collect id, the index into RwardTypeSpritControl.CollectTypes and into the level's
    /// CollectNumList (0 to 11).
    /// </summary>
    public int CurCollectType;

    private bool isCollected = false;

    private void Awake()
    {
        tag = TagLayerManager.Tag_Scene_Collect;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isCollected || !other.CompareTag("Player"))
        {
            return;
        }
        isCollected = true;
        BearMainController.s_bearMainController.BearGameCacheControllerMemory.AddCollectNumByID(CurCollectType);
        // The icon flies from this object's position, so the object is hidden only after the fly
        // has read it.
        if (HitCollectItemShowUIController.Instance != null)
        {
            HitCollectItemShowUIController.Instance.CollectID = CurCollectType;
            HitCollectItemShowUIController.Instance.CollectItemObj = gameObject;
            HitCollectItemShowUIController.Instance.SetState(HitCollectItemShowUIController.AnimState.MoveToMiddleState);
        }
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_get_goldClip);
        gameObject.SetActive(false);
    }
}
