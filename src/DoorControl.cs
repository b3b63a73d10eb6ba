/*
 * Door organ whose Animator bool isOpen follows activation. Awake tags it Map and sets isOpen only
 * when state starts as open, leaving a closed door at the Animator's default. setActivation and
 * setDeactivation write both isOpen and isActivation.
 */
using UnityEngine;

public class DoorControl : OrganBase
{

    /// <summary>
    /// open   密室打开  动画停
    /// close  门关  动画播放
    /// </summary>
    public enum State
    {
        open,
        close
    };
    public State state = State.close;
    public Animator anim;

    public void Awake()
    {
        tag = "Map";
        switch (state)
        {
            case State.open:
                anim.SetBool("isOpen", true);
                break;
            case State.close:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 调用开启
    /// </summary>
    public override void setActivation()
    {
        isActivation = true;
        anim.SetBool("isOpen", true);
    }
    /// <summary>
    /// 调用关闭
    /// </summary>
    public override void setDeactivation()
    {
        isActivation = false;
        anim.SetBool("isOpen",false);
    }
}
