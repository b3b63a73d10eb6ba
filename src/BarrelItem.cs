/*
 * Drives a breakable barrel that the bear can hit, lift and throw. Start reads its hit points from
 * shared constants and subscribes UnderAttackByBear to MyActor.atcEvent, and Die unsubscribes it
 * again. SetBoxState makes one-off changes when the carry state changes: physics goes off while
 * the barrel is carried, and a throw force is applied on release. Update calls Run every frame,
 * which moves the barrel toward the bear's carry point or keeps it there. Trigger contacts and
 * accepted hits both lead to Die, which drops loot or updates the LTS_Tong counter, plays the
 * broken effect and destroys the object 0.8 seconds later. Much of the behaviour branches on
 * UIActivity.isPlayLeiTaiSai.
 */
using UnityEngine;
using DG;
using DG.Tweening;
public class BarrelItem : Sceneitem
{
    public GameObject m_barrel;
    public GameObject m_barrelBrokenEffectObj;

    public float m_bearAttackDis;
    /// <summary>
    /// Starts from the shared grassHP constant. Outside isPlayLeiTaiSai mode any accepted hit
    /// breaks the barrel whatever this value is. In that mode hits only lower it, and
    /// UnderAttackByBear ignores further hits once it is at or below zero.
    /// </summary>
    public int m_barrelHP;
    private bool m_isUnderAttack;
    public int attackDamage;


    public Rigidbody m_rigidbody;

    /// <summary>
    /// Throw forces are applied once through Rigidbody.AddForce. The x component is multiplied by
    /// the bear's facing (+1 or -1), and y lifts the barrel.
    /// </summary>
    public Vector3 runThrowForce = new Vector3(1000, 800, 0);
    public Vector3 idleThrowForce = new Vector3(500, 400, 0);

    BoxCollider[] boxColliders;

    /// <summary>
    /// True only while the barrel is in flight after IdleThrow or RunThrow. It lets trigger
    /// contacts with enemies, or with the map in isPlayLeiTaiSai mode, break the barrel. Entering
    /// None clears it.
    /// </summary>
    bool isCanAtk = false;

    private Vector3 raisePos;
    [HideInInspector]
    public Vector3 curThrowForce;
    /// <summary>
    /// Guards DropItem so the LTS_Tong counter is lowered once, even if Die runs more than once.
    /// </summary>
    private bool isSubTong = false;

    /// <summary>
    /// The bear that supplies throw direction and the carry point. Update looks it up lazily.
    /// </summary>
    private MyBear player = null;
    private void OnEnable()
    {
       
    }
    /// <summary>
    /// A static event keeps a reference to each subscribed handler, so unsubscribing here stops
    /// calls into a destroyed barrel when Die never ran.
    /// </summary>
    private void OnDestroy()
    {
        MyActor.atcEvent -= UnderAttackByBear;
    }
    void Start()
    {
        tag = MyTools.tagType.Box2.ToString();
        m_barrel.SetActive(true);
        m_barrelBrokenEffectObj.SetActive(false);

        m_bearAttackDis = BearMainController.s_bearMainController.ConstantValueControllerMemory.attackDis;
        m_barrelHP = BearMainController.s_bearMainController.ConstantValueControllerMemory.grassHP;
        
        m_isDie = false;
        boxColliders = new BoxCollider[2];
        boxColliders = GetComponents<BoxCollider>();
        MyActor.atcEvent += UnderAttackByBear;
        if (!m_rigidbody)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }
        // Indexes 0 and 1 require the object to carry at least two BoxColliders.
        boxColliders[0].enabled = true;
        boxColliders[1].enabled = true;
        m_rigidbody.useGravity = true;
        m_rigidbody.isKinematic = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // A bear touching the barrel while in the Hua state breaks it on contact.
        if (other.CompareTag(MyTools.tagType.Player.ToString()))
        {
            m_isUnderAttack = true;

            MyBear temp = other.GetComponent<MyBear>();
            if (temp != null)
            {
                if (temp.state == MyBear.ActionState.Hua)
                {
                    Die();
                }
            }
        }else if (isCanAtk && other.CompareTag(MyTools.tagType.Enemy.ToString()))
        {
            // A thrown barrel hitting an enemy deals attackDamage to it and then breaks itself.
            // Subtracting 999 empties its HP first.
            other.gameObject.GetComponent<MyActor>().UnderAttackBySkill(attackDamage);
            m_barrelHP -= 999;
            Die();

        }else if(UIActivity.isPlayLeiTaiSai){
            if (isCanAtk)
            {
                if (other.tag=="Map" || other.tag=="Lts_daoju")
                {
                    Die();
                    Debug.Log("33333333333333333333333333333");
                }
            }
        }

    }

    void OnTriggerExit(Collider other)
    {

        // When the barrel stops touching a Map object, it returns to None, which restores physics
        // and ends its ability to damage.
        if (other.collider.tag == MyTools.tagType.Player.ToString())
        {
            m_isUnderAttack = false;
        }
        else if (other.collider.tag == MyTools.tagType.Map.ToString())
        {
            SetBoxState(MyThron.BoxState.None);
            isCanAtk = false;
        }
    }

    /// <summary>
    /// Ignores hits once HP is gone or the barrel is dead, and when no player object can be found.
    /// The player object is cached in m_playerObj on first use.
    /// </summary>
    public override void UnderAttackByBear(int atkNum,float dis,Vector2 attPower,bool isDir)
    {
        if (m_barrelHP <= 0)
        {
            return;
        }
        if (m_isDie)
        {
            return;
        }

        if (m_playerObj == null)
        {
            m_playerObj = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj;
        }
        if (m_playerObj == null)
        {
            return;
        }
        // A hit counts only within the range carried by the event, measured from the player
        // object.
        if (Vector3.Distance(transform.position, m_playerObj.transform.position) > dis)
        {
            return;
        }

        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        // thisDir is -1 when the player stands left of the barrel. With isDir set, the hit counts
        // only if the bear faces the barrel. For example, a player at x=2 and a barrel at x=5 give
        // thisDir -1, so bearDir must be 1; a bearDir of -1 returns without damage.
        int thisDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1:1;
        
        if (isDir)
        {
            if (thisDir == -1)
            {
                if (bearDir == 1)
                {
                }
                else
                {
                    return;
                }

            }
            else
            {
                if (bearDir == -1)
                {

                }
                else
                {
                    return;
                }
            }
        }
       

        barrelShake();
        m_barrelHP -= atkNum;
        // Outside isPlayLeiTaiSai mode one accepted hit is enough to break the barrel. In that
        // mode this method only lowers HP.
        if (!UIActivity.isPlayLeiTaiSai)
        {
            Die();
        }

    }

    void barrelShake()
    {
      

    }

    /// <summary>
    /// The 0.8-second delay lets the broken effect play before HideEffect removes the object from
    /// SceneNearitemList and destroys it.
    /// </summary>
    void playEffect()
    {
        m_barrelBrokenEffectObj.SetActive(true);
        Invoke("HideEffect", 0.8f);
    }

    void HideEffect()
    {
        m_barrelBrokenEffectObj.SetActive(false);
        gameObject.SetActive(false);
        ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
        Destroy(gameObject);

    }

    /// <summary>
    /// Breaks the barrel: drop or counter update, effect, hidden mesh, then both colliders disabled
    /// so no further triggers fire.
    /// </summary>
    void Die()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_kill_barrelClip);
        DropItem();

        playEffect();
        HideBarrel();
        boxColliders[1].isTrigger = true;
        boxColliders[0].enabled = false;
        boxColliders[1].enabled = false;

        // If the barrel was being held (bear in RaiseIdle), the bear is returned to Idle. In
        // isPlayLeiTaiSai mode the bear comes from LTS_Tong, otherwise from the main player
        // controller. The player controller is set to Idle in both cases, and the bear itself only
        // when it has no m_boxAI.
        if (UIActivity.isPlayLeiTaiSai)
        {
            LTS_Tong temp = GetComponent<LTS_Tong>();
            MyBear bear = temp.getBear();

            if (bear != null)
            {
                if (bear.state == MyBear.ActionState.RaiseIdle)
                {
                    if (bear.m_boxAI == null)
                    {

                        bear.setPlayerState(MyBear.ActionState.Idle);
                    }

                    GameingController.Instance.PlayerControllerMemory.setPlayerState(MyBear.ActionState.Idle);
                }
            }

        }
        else
        {
            MyBear temp = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;

            if (temp != null)
            {
                if (temp.state == MyBear.ActionState.RaiseIdle)
                {
                    if (temp.m_boxAI == null)
                    {

                        temp.setPlayerState(MyBear.ActionState.Idle);
                    }

                    GameingController.Instance.PlayerControllerMemory.setPlayerState(MyBear.ActionState.Idle);
                }
            }
        }
        




        // Unsubscribing stops attack events from reaching the broken barrel during the 0.8 seconds
        // before it is destroyed.
        MyActor.atcEvent -= UnderAttackByBear;
        m_playerObj = null;
    }

    void HideBarrel()
    {
        m_barrel.SetActive(false);
    }

    void DropItem()
    {

        // Outside isPlayLeiTaiSai mode the drop is chosen by this object's tag, which Start set to
        // Box2.
        if (UIActivity.isPlayLeiTaiSai)
        {
            if (!isSubTong)
            {
                LTS_Tong temp = GetComponent<LTS_Tong>();
                temp.setSubtractManagerNum(1);
                isSubTong = true;
            }
        }
        else
        {
            GameingController.Instance.dropItem(tag, transform.position);
        }
        
    }

    /// <summary>
    /// Outside isPlayLeiTaiSai mode, the frame in which the bear is first found returns early, so
    /// Run starts on the next frame. In that mode Run follows in the same frame.
    /// </summary>
    void Update()
    {
        if (UIActivity.isPlayLeiTaiSai)
        {
            if (player == null)
            {
                LTS_Tong temp = GetComponent<LTS_Tong>();
                player = temp.getBear();
            }
        }
        else
        {
            if (player == null)
            {
                if (BearMainController.s_bearMainController.GameingControllerMemory != null)
                {
                    player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                }

                return;
            }

        }

        Run();
    }

    /// <summary>
    /// Applies one-off changes on entering a state. A repeat of the current state returns at once,
    /// so a throw force is never added twice.
    /// </summary>
    public override void SetBoxState(MyThron.BoxState state)
    {
        if (state == curState)
        {
            return;
        }
        curState = state;
        switch (curState)
        {
            case MyThron.BoxState.None:
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                isCanAtk = false;
		
                break;
          
            case MyThron.BoxState.SetPlayer:
                break;
            case MyThron.BoxState.ReadyOption:
                break;
            case MyThron.BoxState.Push:
                break;
            case MyThron.BoxState.Raise:

                // raisePos set here is only the first target; Run refreshes it every frame while
                // in Raise.
                if (!UIActivity.isPlayLeiTaiSai)
                {
                    raisePos = GameingController.Instance.PlayerControllerMemory.raiseBox2.position;
                }
                else
                {
                    LTS_Tong temp = GetComponent<LTS_Tong>();
                    if (temp!=null)
                    {
                        raisePos = temp.getBear().raiseBox2.position;
                    }
                }
              

                // Kinematic with both colliders off, the barrel is moved only by Run and neither
                // falls nor triggers while carried.
                m_rigidbody.useGravity = false;
                m_rigidbody.isKinematic = true;
                boxColliders[0].enabled = false;
                boxColliders[1].enabled = false;
                Debug.Log("举起箱子111111111111111111111");

                break;
            case MyThron.BoxState.RaiseIdle:

                break;
            case MyThron.BoxState.IdleThrow:

                // With bear dir -1 and the default idleThrowForce this gives (-500, 400, 0).
                // AddForce in its default mode applies it over a single physics step.
                curThrowForce = new Vector3(player.dir * idleThrowForce.x, idleThrowForce.y, 0);
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                m_rigidbody.AddForce(curThrowForce);
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;
                isCanAtk = true;

                break;
            case MyThron.BoxState.RunThrow:
                // In the Hua state the throw goes against the bear's facing with thirty times the
                // horizontal force. For example, dir 1 and the default runThrowForce give (-30000,
                // 800, 0).
                if (player.state == MyBear.ActionState.Hua)
                {
                    curThrowForce = new Vector3(-player.dir * runThrowForce.x * 30, runThrowForce.y, 0);
                }
                else
                {
                    curThrowForce = new Vector3(player.dir * runThrowForce.x, runThrowForce.y, 0);
                }
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                m_rigidbody.AddForce(curThrowForce);
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;
                isCanAtk = true;
                break;
            case MyThron.BoxState.Drop:

                // Drop uses the idle force with the same Hua reversal, but leaves isCanAtk
                // unchanged.
                if (player.state == MyBear.ActionState.Hua)
                {
                    curThrowForce = new Vector3(-player.dir * idleThrowForce.x * 30, idleThrowForce.y, 0);
                }
                else
                {
                    curThrowForce = new Vector3(player.dir * idleThrowForce.x, idleThrowForce.y, 0);
                }
                m_rigidbody.useGravity = true;
                m_rigidbody.isKinematic = false;
                m_rigidbody.AddForce(curThrowForce);
                boxColliders[0].enabled = true;
                boxColliders[1].enabled = true;

                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Per-frame movement for the states that need it: lifting in Raise and following the bear in
    /// RaiseIdle.
    /// </summary>
    void Run()
    {

        switch (curState)
        {
            case MyThron.BoxState.None:
                break;
            case MyThron.BoxState.SetPlayer:
                break;
            case MyThron.BoxState.ReadyOption:
                break;
            case MyThron.BoxState.Push:
                break;
            case MyThron.BoxState.Raise:

                if (!UIActivity.isPlayLeiTaiSai)
                {
                    raisePos = GameingController.Instance.PlayerControllerMemory.raiseBox2.position;

                }
                else
                {
                    LTS_Tong temp = GetComponent<LTS_Tong>();
                    if (temp != null)
                    {
                        raisePos = temp.getBear().raiseBox2.position;
                    }
                }


                // Moves at raiseBox1Time units per second toward raisePos. Within 0.1 units it
                // snaps to raiseBox2, puts the bear in RaiseIdle and clears isRaiseBox.
                transform.position = Vector3.MoveTowards(transform.position, raisePos, player.raiseBox1Time * Time.deltaTime);

                if (Vector3.Distance(transform.position, raisePos) < 0.1f)
                {
                    player.setPlayerState(MyBear.ActionState.RaiseIdle);
                    transform.position = player.raiseBox2.transform.position;
                    player.isRaiseBox = false;
                }
                break;
            case MyThron.BoxState.RaiseIdle:
                // While held, the barrel is placed on the carry point every frame, so it follows
                // the bear.
                transform.position = player.raiseBox2.position;
                break;
            case MyThron.BoxState.IdleThrow:

                break;
            case MyThron.BoxState.RunThrow:
                break;
            case MyThron.BoxState.Drop:

                break;
            default:
                break;
        }
    }
}
