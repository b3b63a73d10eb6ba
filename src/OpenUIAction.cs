/*
 * Pops a shop panel open while toggling the shared Shop backdrop. Enabling shows the black image
 * and scales the panel in. Disabling hides the image and calls closeZifeiInfor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class OpenUIAction : MonoBehaviour
{




    public bool isShowZifei;
    public void OnEnable()
    {
        Shop.Instance.blackImage.SetActive(true);
        this.gameObject.SetActive(true);
        // When the process state is 5, the panel appears at full size at once. Otherwise it grows
        // from zero with a 0.5 s bouncing tween.
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != 5)
        {
            this.rectTransform().localScale = Vector3.zero;
            this.rectTransform().DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
        }
        else
        {
            this.rectTransform().localScale = Vector3.one;
        }



        // The true branch is empty, so only a false flag acts: it hides both zifeishuoming texts.
        if (isShowZifei)
        {

        }
        else
        {
            Shop.Instance.t_zifeishuomingMohu.gameObject.SetActive(false);
            Shop.Instance.t_zifeishuomingQingxi.gameObject.SetActive(false);
        }

    }
    public void OnDisable()
    {
        Shop.Instance.blackImage.SetActive(false);
        Shop.Instance.closeZifeiInfor();
    }
}
