/*
 * Object that waits in place, shakes and falls when activated, then returns and regrows. State 0
 * is idle and kinematic, 1 is shaking or regrowing, and 2 is falling. Boss3CiGroup only activates
 * items in state 0.
 */
using UnityEngine;
using DG.Tweening;

public class Boss3CiItem : MonoBehaviour {

    public float shakeTime = 0.2f;
    public float rebornTimeMax = 3;

    private Vector3 initPoint = Vector3.zero;
    private Vector3 initScale = Vector3.zero;

    public void Awake(){
        initPoint = transform.position;
        initScale = transform.localScale;

        tag = "DropOrgan";
        data = GameData.getOrganData("ci2_"+GameBean.zhangIndex+"_"+GameBean.guanIndex);
        // The cast to int drops any fraction of data.att times hpBase.
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);

        rebornFinish();
    }
    private int m_attack = 10;
    private DataOrgan data;
    private float rebornTime;
    [HideInInspector]
    public int state;
    public void FixedUpdate(){
        if (state == 2)
        {
            rebornTime += Time.deltaTime;
            // After rebornTimeMax seconds in state 2, the item jumps back to its start, shrinks to
            // zero and regrows over 0.5 s. State 1 during that time keeps the group from
            // activating it again.
            if (rebornTime >= rebornTimeMax)
            {
                state = 1;
                rebornTime = 0;
                transform.position = initPoint;
                transform.localScale = Vector3.zero;
                transform.DOScale(initScale, 0.5f).OnComplete(rebornFinish);
            }
        }
    }
    void Attack()
    {
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    void rebornFinish(){
        state = 0;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
    }
    
    public void OnTriggerStay(Collider other){
        // Runs each physics step while the player overlaps, in any state, so the player loses
        // m_attack repeatedly while touching it.
        if (other.tag == "Player")
        {
            Attack();
        }
        if (other.tag == "Map")
        {
            // Landing on Map freezes it where it lies until the reborn timer moves it back.
            rigidbody.isKinematic = true;
        }
    }

    public void jihuo() {
        state = 1;
        transform.DOShakePosition(shakeTime, 0.2f, 10, 90, false).OnComplete(xialuo);
    }
    void xialuo(){
        state = 2;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
    }
}
