/*
 * Slides a UI element between its authored position and a hide point whenever the game controller
 * raises its hide-combat-UI event; the element starts hidden.
 */
using UnityEngine;
using DG.Tweening;

public class CombatUiItem : MonoBehaviour
{
    public Transform HidePoint;
    Vector2 ShowPos;
    Vector2 HidePos;
    public float moveTime;
    bool isMove;

    private CombatUiItem()
    {
    }

    void Awake()
    {

    }

    void Start()
    {
        GameingController.hideCombatUiEvent += ShowHideMe;
        // Both positions are read before the element is moved, so ShowPos keeps its authored
        // placement while the element starts at HidePos.
        HidePos = HidePoint.rectTransform().anchoredPosition;//坐标点以父物体中心为原点
        ShowPos = this.transform.rectTransform().anchoredPosition;
        this.transform.rectTransform().anchoredPosition = HidePos;
    }

    public void ShowHideMe(bool isHide, float time, DG.Tweening.Ease type)
    {
        // A request that arrives while a tween is running is dropped, not queued; MoveCallBack
        // clears the flag when the tween completes.
        if (isMove)
            return;
        if (isHide)
        {
            isMove = true;
            this.transform.rectTransform().DOAnchorPos(HidePos, time).SetEase(type).OnComplete(() => { MoveCallBack(); });
        }
        else
        {
            isMove = true;
            this.transform.rectTransform().DOAnchorPos(ShowPos, time).SetEase(type).OnComplete(() => { MoveCallBack(); });
        }
    }

    private void MoveCallBack()
    {
        isMove = false;
    }

    void OnDestroy()
    {
        GameingController.hideCombatUiEvent -= ShowHideMe;
    }
}
