/*
 * Skips a running talk: it freezes the TalkControl, hides the button, moves under the
 * ItemSceneController, fades to black, ends the talk, then fades back and destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TalkSkipControl : MonoBehaviour
{
    public TalkControl c_talk;
    public Image i_black;
    public GameObject b_skip;

    public void skip()
    {
        c_talk.setIsDo(false);
        b_skip.SetActive(false);
        this.transform.SetParent(ItemSceneController.Instance.transform);
        i_black.DOFade(1, 0.5f).OnComplete(endAlpha);
    }

    void endAlpha()
    {
        if (c_talk.gameObject)
        {
            c_talk.end(false);
        }
        i_black.DOFade(0, 0.5f).OnComplete(() => { Destroy(gameObject); });
    }

}
