/*
 * Controls a pushable, liftable box that is moved by a CharacterController rather than by
 * rigidbody physics. LateUpdate waits until the player bear is known, then keeps the box unrotated
 * on the z = 0 plane and calls run. run applies gravity and the current velocity for curState.
 * SetBoxState sets each state up once, giving throws their starting velocity. run then moves the
 * box toward the bear's carry points, applies gravity in flight and returns it to None on landing.
 * The box loses one hit point per accepted bear attack or per enemy it strikes in flight. Die, or
 * a fatal enemy hit, can respawn it after two seconds when isResurgence is set.
 */
using UnityEngine;
public class BoxAI : Sceneitem
{
    public MyBear m_playerController;
    public Rigidbody m_rigidbody;



    private int PlayerLayer;
    private int OptLayer;
    public int attackDamage;
    public bool isLook;
    /// <summary>
    /// When set, a broken box respawns after two seconds instead of being deactivated.
    /// </summary>
    public bool isResurgence;

    public CharacterController controller;


    public float moveSpeed;
    /// <summary>
    /// Gravity used by the throw states. The None state scales it by eight.
    /// </summary>
    public int m_gravity = 65;

    float lastY;
    Vector3 down;
    RaycastHit hit;
    Ray ray;


    int defaultLayer;
    int mapLayer;

    public Vector3 idleThrow;
    public Vector3 runThrow;

    Vector3 orignVector3;
    public float timer;
    /// <summary>
    /// Seconds after landing during which a thrown box can still damage enemies. run counts timer
    /// up to this value in None.
    /// </summary>
    public float exitAttackState = 0.3f;
    public bool isCanAttack;

    public BoxCollider[] m_boxCollider;

    public MeshRenderer m_mesh;

    Color originColor;

    float dis;

    /// <summary>
    /// run calls controller.Move only while this is true. RaiseIdle clears it, so a carried box is
    /// positioned directly.
    /// </summary>
    bool isController = true;

    /// <summary>
    /// Set on entering Raise, and cleared in RaiseIdle once the box is within 0.1 units of
    /// raiseBox3.
    /// </summary>
    private bool isRaise;

    /// <summary>
    /// Respawn spot used when resurrParent is unset: the start position raised by three units.
    /// </summary>
    private Vector3 ResurrectionPoints;

    public Transform resurrParent;
    public Transform showTarget;
    private Vector3 dropForcetTemp;
    void Start()
    {
        tag = MyTools.tagType.Box1.ToString();
        ResurrectionPoints = transform.position + Vector3.up * 3;
        gameObject.layer = TagLayerManager.Layer_OperationBox;
        down = Vector3.down;
        curState = MyThron.BoxState.None;
        gameObject.layer = TagLayerManager.Layer_OperationBox;

        MyActor.atcEvent += UnderAttackByBear;
        m_boxCollider = GetComponents<BoxCollider>();
        if (m_mesh == null)
        {
            // Falls back to the first child's MeshRenderer. The hit flash and the broken effect
            // both act on this renderer.
            m_mesh = transform.GetChild(0).GetComponent<MeshRenderer>();
        }
    }

    private void OnDestroy()
    {
        MyActor.atcEvent -= UnderAttackByBear;
    }

    /// <summary>
    /// The frame in which the bear is looked up returns early, so run starts a frame later.
    /// </summary>
    void LateUpdate()
    {
        if (m_playerController == null)
        {
            if (BearMainController.s_bearMainController.GameingControllerMemory != null)
            {
                m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            }
            return;
        }
        // Rotation and z are reset every frame, which keeps the box upright and on the z = 0 plane
        // whatever collisions did.
        transform.rotation = Quaternion.Euler(0, 0, 0);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        run();
    }
   
    /// <summary>
    /// Flashes the material white for 0.1 seconds. CancelInvoke makes a repeated hit restart the
    /// timer rather than queue a second restore.
    /// </summary>
    public void IsAttack()
    {
        originColor = m_mesh.material.color;
        m_mesh.material.color = Color.white;
        CancelInvoke("HideAttackEffect");
        Invoke("HideAttackEffect", 0.1f);
    }

    public void HideAttackEffect()
    {
        m_mesh.material.color = originColor;
    }

    /// <summary>
    /// Uses the same range and player checks as the barrel. The white flash plays before the facing
    /// check, so a hit rejected for facing still flashes.
    /// </summary>
    public override void UnderAttackByBear(int atkNum, float dis, Vector2 attPower, bool isDir)
    {

        if (m_hp <= 0)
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

        if (Vector3.Distance(transform.position, m_playerObj.transform.position) > dis)
        {
            return;
        }

        IsAttack();

        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        int thisDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;

        // Same facing rule: a player left of the box (thisDir -1) must face right (bearDir 1) for
        // the hit to count.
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

        // Each accepted hit removes exactly one hit point, whatever atkNum is.
        m_hp -= 1;
        if (m_hp <= 0)
        {
            Die();
        }

    }
    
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

                // Reparents the box under ItemSceneController and re-enables the controller after
                // it has been carried or thrown.
                transform.parent = ItemSceneController.Instance.transform;
                isRaise = false;
                isController = true;
                controller.enabled = true;

                break;
            case MyThron.BoxState.SetPlayer:
                isController = true;
                break;
            case MyThron.BoxState.ReadyOption:
                break;
            case MyThron.BoxState.Push:
                break;
            case MyThron.BoxState.Raise:
                isRaise = true;
                m_velocity = Vector3.zero;
                // Moves to the player layer while lifted. run in None puts it back on the
                // operation-box layer every frame.
                gameObject.layer = TagLayerManager.Layer_Player;
                break;
            case MyThron.BoxState.RaiseIdle:

                // Controller and both colliders are off while held, so only run's direct position
                // writes move the box.
                isController = false;
                controller.enabled = false;
                m_boxCollider[0].enabled = false;
                m_boxCollider[1].enabled = false;
                break;
            case MyThron.BoxState.IdleThrow:
                controller.enabled = true;
                m_boxCollider[0].enabled = true;
                m_boxCollider[1].enabled = true;
                isController = true;
                isCanAttack = true;
                timer = 0;
                // Starting velocity for the throw. For example, an idleThrow of (8, 6, 0) with dir
                // -1 gives (-8, 6, 0). run then subtracts gravity each frame until landing.
                m_velocity = new Vector3(idleThrow.x * m_playerController.dir, idleThrow.y, 0);
                break;
            case MyThron.BoxState.RunThrow:
                m_boxCollider[0].enabled = true;
                m_boxCollider[1].enabled = true;
                controller.enabled = true;
                isController = true;
                isCanAttack = true;
                timer = 0;
                m_velocity = new Vector3(runThrow.x * m_playerController.dir, runThrow.y, 0);

                break;
            case MyThron.BoxState.Drop:
                m_boxCollider[0].enabled = true;
                m_boxCollider[1].enabled = true;
                isController = true;
                controller.enabled = true;
               // Drop sets a velocity and then switches straight to None, so curState is None when
               // this call returns.
               m_velocity = new Vector3(m_dropForce.x * m_playerController.dir, m_dropForce.x, 0);
                SetBoxState(MyThron.BoxState.None);
                break;
            default:
                break;
        }
    }

    void run()
    {
        switch (curState)
        {
            case MyThron.BoxState.None:
                // Velocity is cleared every frame in None, so the fall step does not accumulate.
                // With the default gravity of 65 at 50 fps, y is -10.4, and Move lowers the box by
                // about 0.21 units per frame.
                m_velocity = Vector3.zero;
                                if (controller.isGrounded)
                                {
                                    m_velocity.y = 0;
                                }
                                else
                                {
                                    m_velocity.y -= Time.deltaTime * m_gravity * 8;
                                }
                gameObject.layer = TagLayerManager.Layer_OperationBox;

                // A thrown box keeps hurting enemies for about exitAttackState seconds after it
                // lands in None.
                if (isCanAttack)
                {
                    timer += Time.deltaTime;
                    if (timer > exitAttackState)
                    {
                        isCanAttack = false;
                        timer = 0;
                    }
                }

                if (controller && isController)
                {
                    controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);
                }

                break;
            case MyThron.BoxState.Push:

                if (controller.isGrounded)
                {
                    m_velocity.y = 0;
                }
                // Push subtracts only one unit per second squared, a much weaker pull than the
                // throw states.
                m_velocity.y -= Time.deltaTime;
                if (controller && isController)
                {
                    controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);
                }

                break;
            case MyThron.BoxState.Raise:

                // Lifts toward raiseBox1 at raiseBox1Time units per second. Within 0.1 units it
                // snaps, puts the bear in RaiseIdle and clears isRaiseBox. Velocity was zeroed on
                // entering Raise, so the Move below adds nothing.
                transform.position = Vector3.MoveTowards(transform.position, m_playerController.raiseBox1.transform.position, m_playerController.raiseBox1Time * Time.deltaTime);

                if (Vector3.Distance(transform.position, m_playerController.raiseBox1.transform.position) < 0.1f)
                {
                    m_playerController.setPlayerState(MyBear.ActionState.RaiseIdle);
                    transform.position = m_playerController.raiseBox1.transform.position;
                    m_playerController.isRaiseBox = false;

                }

                if (controller && isController)
                {
                    controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);
                }

                break;
            case MyThron.BoxState.RaiseIdle:

                // isRaise was set on entering Raise, and clears once the box is within 0.1 units
                // of raiseBox3.
                if (isRaise)
                {
                    if (Vector3.Distance(transform.position, m_playerController.raiseBox3.transform.position) > 0.1f)
                    {

                        transform.position = Vector3.MoveTowards(transform.position, m_playerController.raiseBox3.transform.position, m_playerController.raiseBox1Time * Time.deltaTime);
                    }
                    else
                    {
                        isRaise = false;
                    }
                }
                else
                {

                }

                // The box ends every frame on raiseBox2, following the bear while held.
                transform.position = m_playerController.raiseBox2.position;

                if (controller && isController)
                {
                    controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);
                }

                break;
            case MyThron.BoxState.RunThrow:
                // Gravity lowers the vertical speed each frame. On landing, the player returns to
                // Idle if under control, and the box switches to None, which clears its velocity.
                m_velocity.y -= Time.deltaTime * m_gravity;

                if (controller.isGrounded)
                {
                   
                    if (GameingController.Instance.PlayerControllerMemory.m_isController)
                    {
                        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.setPlayerState(MyBear.ActionState.Idle);
                    }
                    SetBoxState(MyThron.BoxState.None);

                }
                if (controller && isController)
                {
                    controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);
                }
                break;
            case MyThron.BoxState.IdleThrow:

                // The gravity step here scales with frame time: with the default gravity of 65 it
                // subtracts 1.3 per frame at 50 fps.
                m_velocity.y -= Time.deltaTime * m_gravity;

                // Landing is read from the previous Move's isGrounded, as in RunThrow.
                if (controller.isGrounded)
                {

                    if (GameingController.Instance.PlayerControllerMemory.m_isController)
                    {
                        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.setPlayerState(MyBear.ActionState.Idle);
                    }
                    SetBoxState(MyThron.BoxState.None);

                }
                if (controller && isController)
                {
                    controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);
                }
                break;
            case MyThron.BoxState.Drop:

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays the break sound and effect. With isResurgence the object stays active and Resurrection
    /// runs after two seconds; otherwise the object is deactivated.
    /// </summary>
    public override void Die()
    {
        m_hp = 0;
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_kill_barrelClip);

        BrokeEffect();
        HideBox();
        if (isResurgence)
        {
            Invoke("Resurrection", 2);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Resurrection()
    {
        // A box still held when the timer fires is left alone. Otherwise it gets three hit points,
        // returns to None, optionally points the camera at showTarget and moves to a respawn
        // point.
        if (curState != MyThron.BoxState.RaiseIdle)
        {
            m_hp = 3;
            SetBoxState(MyThron.BoxState.None);
            if (isLook)
            {
                lookTarget();
            }
            if (isResurgence)
            {
                Res();
            }
        }

    }

    void Res()
    {
        if (resurrParent)
        {
            // The loop does not stop at the first free point, so the last child with isNull set
            // wins: free children 0 and 2 give child 2. If no child is free, the box respawns
            // where it is.
            for (int i = 0; i < resurrParent.childCount; i++)
            {
                if (resurrParent.transform.GetChild(i).GetComponent<BoxResurgencePoint>().isNull)
                {
                    transform.position = resurrParent.transform.GetChild(i).transform.position;
                }
            }
        }
        else
        {
            transform.position = ResurrectionPoints;
        }
        m_mesh.enabled = true;
        ShowBox();
    }

    void lookTarget()
    {
        MyTools.setCamTarget(BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory, showTarget, this);
    }

    void HideBox()
    {
        // Disables every BoxCollider and the CharacterController, so the broken box neither
        // collides nor triggers.
        for (int i = 0; i < m_boxCollider.Length; i++)
        {
            m_boxCollider[i].enabled = false;
            controller.enabled = false;
        }

    }

    void ShowBox()
    {

        for (int i = 0; i < m_boxCollider.Length; i++)
        {
            m_boxCollider[i].enabled = true;
            controller.enabled = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {

        // Base trigger handling runs before the enemy and Hua checks.
        OnTriggerEnterBase(other);

        // Only a box within its attack window hurts enemies. If it keeps hit points, it bounces
        // with m_dropForce and enters Drop. The hit that empties them breaks it as Die does, but
        // without the sound or deactivation, and it respawns after two seconds with isResurgence.
        if (other.tag == "Enemy" && isCanAttack)
        {
            m_hp--;
            if (m_hp > 0)
            {
                dropForcetTemp.Set(m_dropForce.x * m_playerController.dir, m_dropForce.y, 0);
                m_velocity = dropForcetTemp;
			
                other.GetComponent<MyActor>().UnderAttackBySkill(attackDamage);
                isCanAttack = false;
                SetBoxState(MyThron.BoxState.Drop);
                Debug.Log("箱子碰到其他物体 " + other.collider.name);
            }
            else
            {
                other.GetComponent<MyActor>().UnderAttackBySkill(attackDamage);
                isCanAttack = false;
                Debug.Log("箱子碰到其他物体 " + other.collider.name);

                BrokeEffect();
                HideBox();

                if (isResurgence)
                {
                    Invoke("Resurrection", 2);
                }
            }
        }
        else if (other.CompareTag(MyTools.tagType.Player.ToString()) &&  m_playerController.state == MyBear.ActionState.Hua)
        {
            // Breaks the box when the bear touches it in the Hua state. The state is read from the
            // tracked bear, not from the touching collider.
            Die();
        }
    }

    void BrokeEffect()
    {
        m_mesh.enabled = false;
        // Takes the named broken-box effect from the spawn pool and places it at the box. With the
        // mesh hidden, only the effect remains visible.
        GameObject effect = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("mutongBroken");
        effect.transform.position = transform.position;

    }
}
