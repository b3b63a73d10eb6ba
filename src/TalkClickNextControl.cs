/*
 * Each mouse press on this collider calls tc.setTalkNext; ignored when tc is unset.
 */
using UnityEngine;

public class TalkClickNextControl : MonoBehaviour {
    public TalkControl tc;
    public void OnMouseDown() {
        if (tc == null)
            return;
        tc.setTalkNext();
    }
}
