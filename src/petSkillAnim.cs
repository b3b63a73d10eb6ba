/*
 * Drives a pet skill animation and reports its stages to PetSkillController. Each enable resets
 * the position and plays the ready clip. readyEnd switches to a ping-pong jump clip, lifts the pet
 * slightly, notifies the controller and raises atcEvent. Update then moves the pet toward a point
 * 50 units up, reports the attack moment once and reports the end from 3 seconds on.
 */
using UnityEngine;

public class petSkillAnim : MonoBehaviour {


    private Animation anim;
    private bool isRedayEnd=false;
    private float timer=0;
    private Vector3 flyTargetPos = Vector3.zero;
    private Vector3 orignVector3 = Vector3.zero;
    private bool isAttack = true;

    void Awake()
    {
        anim = GetComponent<Animation>();
        isRedayEnd = false;
        isAttack = true;
        timer = 0;
    }
    void OnEnable()
    {
        // The position is reset on every enable so a reused instance always starts from the same
        // local spot.
        transform.localPosition = new Vector3(15.4f, 21, -8);
        anim.CrossFade("penguin_SkillReady", 0.1f);
        isRedayEnd = false;
        isAttack = true;
    }
	// Use this for initialization
    void Start()
    {
        GetComponent<Animation>();
        transform.localPosition = new Vector3(15.4f, 21, -8);
    }
    public void readyEnd()
    {
        anim.wrapMode = WrapMode.PingPong;
        anim.CrossFade("Penguin_Jump2_0");

        // At 3 units per second the 50-unit climb would take about 16.7 seconds, so the 3-second
        // end report comes well before the pet reaches the point.
        flyTargetPos = transform.position + new Vector3(0, 50, 0);
        orignVector3 = transform.position + new Vector3(-58, 34, -58);
        transform.position = transform.position + new Vector3(0, 0.2f, 0);
        isRedayEnd = true;
        timer = 0;
        PetSkillController.s_petSkillController.ReadyEnd();
        if (atcEvent!=null)
        {
            atcEvent();
        }
    }
    public delegate void petSkillAtk();
    /// <summary>
    /// The event is static, so subscribers hear readyEnd from every instance. The null check skips
    /// the call when nobody has subscribed.
    /// </summary>
    public static event  petSkillAtk atcEvent;
	
	void Update()
    {
        if (isRedayEnd)
        {
            transform.position = Vector3.MoveTowards(transform.position, flyTargetPos, 3 * Time.deltaTime);
            timer += Time.deltaTime;
            // Once timer reaches 3, SkillAnimEnd is called on every frame for as long as
            // isRedayEnd stays true.
            if (timer>=3)
            {
                PetSkillController.s_petSkillController.SkillAnimEnd();
            }
            // isAttack makes SkillAnimAttackTime fire only on the first Update after readyEnd,
            // until OnEnable resets it.
            if (isAttack)
            {
                isAttack = false;
                PetSkillController.s_petSkillController.SkillAnimAttackTime();
            }
        }
	}


    public void AnimEnd()
    {
        PetSkillController.s_petSkillController.StartAnimEnd();
    }

}
