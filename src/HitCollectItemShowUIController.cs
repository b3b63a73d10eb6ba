/*
 * Animates collected items and rewards from their 3D world position onto the UI canvas. A
 * collected item goes through a state machine: MoveToMiddleState projects CollectItemObj onto the
 * canvas and tweens the image to the screen middle. The tween's completion enters MiddleState,
 * where Run waits CollectshowTime seconds, then FlyState tweens the image to MoveTargetImage and
 * returns to NoneState. BloodFly and GoldFly instead spawn pooled "FlyItem" objects at the same
 * projected spot and pass a UI target to CollectFlyItem.Init. All three paths read
 * CollectItemObj's transform, and NoneState sets it to null, so callers must assign it again each
 * time.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class HitCollectItemShowUIController : MonoBehaviour
{
    /// <summary>
    /// Tween callbacks and the MiddleState timer move the states forward; nothing else advances
    /// them.
    /// </summary>
    public enum AnimState
    {
        NoneState,
        MoveToMiddleState,
        MiddleState,
        FlyState
    }

    private GameingUIController m_gameingUIController;
    public Canvas canvas;
    public Camera camera3d;
    public RectTransform ScreenMiddleRectTransform;
    private float timer;
    public Image MoveTargetImage;

    /// <summary>
    /// Index into CollectTypes that picks the sprite shown for the collected item.
    /// </summary>
    [HideInInspector] public int CollectID;

    /// <summary>
    /// Tween durations and the pause, in seconds: CollectflyTime1 moves the item to the middle,
    /// CollectshowTime holds it there, and CollectflyTime2 flies it to the target.
    /// </summary>
    public float CollectflyTime1;
    public float CollectflyTime2;
    public float CollectshowTime;
    public float BloodFlyTime;

    public static HitCollectItemShowUIController Instance = null;

    public AnimState curState;
    public Image CollectItemImage;
    public GameObject CollectItemObj;
    private MyActor myActor;
    private Image im;

    /// <summary>
    /// Setting Instance in the constructor makes it available before Initlization runs, and
    /// Initlization sets it again.
    /// </summary>
    public HitCollectItemShowUIController()
    {
        Instance = this;
    }

    public void Initlization(GameingUIController gameingUIController)
    {
        m_gameingUIController = gameingUIController;
        Instance = this;
        CollectItemImage.gameObject.SetActive(false);
        SetState(AnimState.NoneState);
    }

    private void Update()
    {
        Run();
    }

    /// <summary>
    /// SetState runs each state's entry action once, while Run does the per-frame work.
    /// </summary>
    public void SetState(AnimState _state)
    {
        curState = _state;

        switch (curState)
        {
            case AnimState.NoneState:
                CollectItemImage.gameObject.SetActive(false);
                CollectItemObj = null;
                break;
            case AnimState.MoveToMiddleState:
                if (camera3d == null || camera3d == null)
                {
                    // When no camera is assigned, the first child Camera of the game's 3D camera
                    // object is used.
                    camera3d = BearMainController.s_bearMainController.GameingControllerMemory.camera3dObjectMemory.transform.GetChild(0).GetComponent<Camera>();
                }

                Debug.Log("MoveToMiddleState");

                CollectItemImage.gameObject.SetActive(true);
                Vector2 pos;

                // The world point goes to the screen through camera3d, then into canvas-local
                // space through canvas.worldCamera. The sprite and position change only when this
                // conversion succeeds.
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, camera3d.WorldToScreenPoint((CollectItemObj).transform.position), canvas.worldCamera, out pos))
                {
                    CollectItemImage.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[CollectID];
                    CollectItemImage.GetComponent<RectTransform>().anchoredPosition = new Vector3(pos.x, pos.y, 0);
                }

                // The item grows from 0.43 to 0.8 while it moves, and the move targets the middle
                // rect's world position.
                CollectItemImage.transform.localScale = new Vector3(0.43f, 0.43f, 1);
                CollectItemImage.transform.DOScale(new Vector3(0.8f, 0.8f, 1), CollectflyTime1);
                CollectItemImage.transform.DOMove(ScreenMiddleRectTransform.transform.position, CollectflyTime1).OnComplete(() => { MoveToMiddleEnd(); });


                break;

            case AnimState.MiddleState:

                // The timer restarts on entry, so each item stays for the full CollectshowTime.
                timer = 0;
                break;

            case AnimState.FlyState:
                // The item shrinks to 0.15 on the way to MoveTargetImage, and the completion
                // returns to NoneState, which hides the image.
                CollectItemImage.transform.DOScale(new Vector3(0.15f, 0.15f, 1), CollectflyTime2);
                CollectItemImage.transform.DOMove(MoveTargetImage.transform.position, CollectflyTime2).OnComplete(() => { FlyEnd(); });
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    public void Run()
    {
        switch (curState)
        {
            case AnimState.NoneState:
                break;
            case AnimState.MoveToMiddleState:

                break;
            case AnimState.MiddleState:

                timer += Time.deltaTime;

                // Example: with CollectshowTime 1.5 and about 60 frames per second, the item
                // switches to FlyState after about 90 frames.
                if (timer >= CollectshowTime)
                {
                    MiddleStateEnd();
                }


                break;
            case AnimState.FlyState:
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    private void MoveToMiddleEnd()
    {
        SetState(AnimState.MiddleState);
    }

    private void MiddleStateEnd()
    {
        SetState(AnimState.FlyState);
    }

    private void FlyEnd()
    {
        SetState(AnimState.NoneState);
    }

    /// <summary>
    /// The spawned item ends with sprite CollectTypes[29] and flies to the HP image at index
    /// maxHpPoint when that slot exists, or else to slot maxHpPoint-1. Example: with 5 images,
    /// maxHpPoint 3 targets index 3 and maxHpPoint 5 targets index 4.
    /// </summary>
    internal void BloodFly()
    {
        if (camera3d == null || camera3d == null)
        {
            camera3d = BearMainController.s_bearMainController.GameingControllerMemory.camera3dObjectMemory.transform.GetChild(0).GetComponent<Camera>();
        }

        GameObject go = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("FlyItem");
        im = go.GetComponent<Image>();
        Vector2 pos;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, camera3d.WorldToScreenPoint((CollectItemObj).transform.position), canvas.worldCamera, out pos))
        {
            im.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[CollectID];
        }
        im.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[29];

        // Parenting to CollectItemImage's parent puts the item in the same rect space in which pos
        // was computed.
        go.transform.SetParent(CollectItemImage.transform.parent);
        go.GetComponent<Image>().rectTransform.anchoredPosition3D = new Vector3(pos.x, pos.y, 0);
        if (GameingUIController.Instance.hpUiContr.maxHpPoint < GameingUIController.Instance.hpUiContr.hpImageList.Count())
        { go.GetComponent<CollectFlyItem>().Init(GameingUIController.Instance.hpUiContr.hpImageList[GameingUIController.Instance.hpUiContr.maxHpPoint].transform.position, 0); }
        else
        {
            go.GetComponent<CollectFlyItem>().Init(GameingUIController.Instance.hpUiContr.hpImageList[GameingUIController.Instance.hpUiContr.maxHpPoint - 1].transform.position, 0);
        }
        go.GetComponent<CollectFlyItem>().isBlood = true;
    }

    /// <summary>
    /// type 0 flies a CollectTypes[32] icon to m_gold and passes score to Init. type 1 flies a
    /// CollectTypes[31] icon to m_icon and shrinks it from 0.4 to 0.15 over one second. Any other
    /// type is only placed, with no Init call.
    /// </summary>
    internal void GoldFly(int score, int type)
    {
        if (camera3d == null || camera3d == null)
        {
            camera3d = BearMainController.s_bearMainController.GameingControllerMemory.camera3dObjectMemory.transform.GetChild(0).GetComponent<Camera>();
        }

        GameObject go = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("FlyItem");
        im = go.GetComponent<Image>();
        Vector2 pos;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, camera3d.WorldToScreenPoint((CollectItemObj).transform.position), canvas.worldCamera, out pos))
        {
        }
        // When CollectItemImage is missing, the spawned image takes its place, so SetParent below
        // keeps the item under its current parent.
        if (CollectItemImage == null)
        {
            CollectItemImage = im;
        }

        go.transform.SetParent(CollectItemImage.transform.parent);
        go.transform.localPosition = new Vector3(3f, 3f, 1f);
        go.GetComponent<Image>().rectTransform.anchoredPosition3D = new Vector3(pos.x, pos.y, 0);

        switch (type)
        {
            case 0:
                im.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[32];
                go.GetComponent<CollectFlyItem>().Init(GameingUIController.Instance.m_gold.transform.position, 2, score);
                break;

            case 1:
                im.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[31];
                im.transform.localScale = Vector3.one * 0.4f;
                im.transform.DOScale(Vector3.one * 0.15f, 1f);
                go.GetComponent<CollectFlyItem>().Init(GameingUIController.Instance.m_icon.transform.position, 1);
                break;
        }

        go.GetComponent<CollectFlyItem>().isBlood = true;
    }
}
