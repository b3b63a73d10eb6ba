/*
 * Runs a boss enemy as a per-frame state machine whose stats, clip speeds and timers come from
 * game data and inspector fields. Awake loads hp and attack, sets clip speeds and enters the
 * starting state. Update binds the player, runs act (or actScript when isScript is set), then adds
 * knockback and gravity to velocity before moving the CharacterController. act checks contact
 * spheres and zone boxes against the player to choose transitions, and setState stores the state,
 * cross-fades the clip named enemyname plus the state name, and does entry work. The damage
 * methods lower hp and enter Die at zero, and three of them then recheck the one-time enrage that
 * shortens waits and speeds up clips.
 */
using UnityEngine;
using DG.Tweening;

public class Boss2 : MyEnemy
{
    /// <summary>
    /// Each name is appended to enemyname to form an Animation clip key, so with the default prefix
    /// Run plays "Boss2_Run"; every state passed to setAnimation or setAnimationSpeed needs a
    /// matching clip.
    /// </summary>
    public enum StateName
    {
        Idle,
        Die,
        UnderAttack,
        Attack,
        Run,
        MoveBack,
        Skill1,
        Skill2,
        Skill2Ready,
        Skill3,
        UnderAttackByPetSkill,
        ShowAtt,
        Wait,
        WakeUp,
        Wait2
    }

    /// <summary>
    /// Prefix for both the data key read in Awake and every clip name, so renaming it means
    /// renaming the data entries and clips as well.
    /// </summary>
    public string enemyname = "Boss2_";
    public Animation playerAnimation;
    public GameObject m_mesh;

    public GameObject showSpine;

    /// <summary>
    /// Current state; the value set in the inspector is the starting state that Awake applies.
    /// </summary>
    public StateName state;
    public float moveSpeed = 2f;
    public float skill2Speed = 3f;
    public Transform centerPosition;
    public Transform leftHandPos;
    public Transform rightHandPos;
    /// <summary>
    /// Radius around centerPosition; while the player's point is inside it, act calls attPlayer
    /// every frame.
    /// </summary>
    public float attRadius = 1.6f;

    public GameObject skill1Ci;

    public Transform attZoneNear;
    public Transform attZoneFar;
    /// <summary>
    /// Only its x extent is used, as the left and right edges for Run turns and the MoveBack stop.
    /// </summary>
    public Transform moveZone;
    public Vector3 attZoneNearSize = Vector3.zero;
    public Vector3 attZoneFarSize = Vector3.zero;
    public Vector3 moveZoneSize = Vector3.zero;
    /// <summary>
    /// Contact radius around each hand, checked only when the body sphere missed.
    /// </summary>
    public float handAttRadius = 0.8f;

    /// <summary>
    /// Seconds Idle waits before acting, multiplied by baozouCD: 1 normally, baozouValue after
    /// enrage.
    /// </summary>
    public float attWaitTimeMax = 1.5f;
    public float moveTimeMin = 0.6f;
    public float moveTimeMax = 1.2f;
    public float moveBackTimeMin = 0.6f;
    public float moveBackTimeMax = 1.2f;
    /// <summary>
    /// Length of the Skill2 dash before the boss returns to Idle.
    /// </summary>
    public float skill2RunTimeMax = 2f;

    /// <summary>
    /// Idle accumulator; it keeps its value between Idle visits and is zeroed only when Idle acts.
    /// </summary>
    private float attWaitTime;
    private float moveTime;  //前进时间
    private float moveBackTime;  //后退时间
    private float skill2RunTime;

    /// <summary>
    /// Per-clip playback speeds applied in Awake; on enrage the baozou_ set replaces all of them
    /// except Skill2Ready, WakeUp and Wait2.
    /// </summary>
    public float aSpeed_Idle = 0.5f;
    public float aSpeed_Attack = 0.5f;
    public float aSpeed_Die = 0.5f;
    public float aSpeed_Run = 0.5f;
    public float aSpeed_MoveBack = 0.5f;
    public float aSpeed_UnderAttack = 0.5f;
    public float aSpeed_Skill1 = 0.5f;
    public float aSpeed_Skill2 = 0.5f;
    public float aSpeed_Skill2Ready = 0.5f;
    public float aSpeed_Skill3 = 0.5f;
    public float aSpeed_WakeUp = 0.5f;
    public float unAttSpeed = 1f;   //打击后退的速度
    /// <summary>
    /// Length of the knockback slide; with the defaults 1 unit/s for 0.3 s, the boss slides about
    /// 0.3 units.
    /// </summary>
    public float unAttBackTimeMax = 0.3f;

    /// <summary>
    /// Cycled in order by nearAtt: 0 Attack, 1 Skill1, 2 Skill2Ready, 3 Skill3, any other value
    /// Attack. It needs at least one entry, since nearAtt indexes it directly.
    /// </summary>
    public int[] attOrderNear;   //近战攻击方式
    private int attCountNear;
    public int[] attOrderFar;    //远程攻击方式
    private int attCountFar;

    /// <summary>
    /// Set once the death clip ends; Update then blinks the mesh until the parent object is
    /// destroyed.
    /// </summary>
    private bool isDead;
    private bool isFlash;
    private int flashCount;

    /// <summary>
    /// Knockback timer and flag; the damage methods raise the flag and Update runs the slide until
    /// the timer reaches unAttBackTimeMax.
    /// </summary>
    private float unAttBackTime;
    private bool isUnAttBack;

    /// <summary>
    /// Raised on each entry to Skill1 and zeroed when the Skill1 chain ends.
    /// </summary>
    private int skill1Count;
    //大招狂暴
    public ParticleSystem wudi;
    /// <summary>
    /// Enrage starts when hp as a percentage of hpMax drops below this; with hpMax 1000 and 40, hp
    /// 390 gives 39 &lt; 40 and triggers it.
    /// </summary>
    [Range(0f, 100f)]
    public int baozouHpBaifenbi = 40;
    /// <summary>
    /// Becomes baozouCD on enrage; 0.3 × 1.5 s shrinks the Idle wait to 0.45 s.
    /// </summary>
    [Range(0f, 1f)]
    public float baozouValue = 0.3f;
    //狂暴标志
    private bool isBaozou;
    /// <summary>
    /// Multiplies moveSpeed once on enrage, and it multiplies the Skill2 dash speed at all times,
    /// so the default dash runs 3 × 2 = 6 units/s even before enrage.
    /// </summary>
    public float baozouSudu = 2f;
    public float baozou_Idle = 1f;
    public float baozou_Attack = 1f;
    public float baozou_Die = 1f;
    public float baozou_Run = 1f;
    public float baozou_MoveBack = 1f;
    public float baozou_UnderAttack = 1f;
    public float baozou_Skill1 = 1f;
    public float baozou_Skill2 = 1f;
    public float baozou_Skill3 = 1f;
    /// <summary>
    /// 1 until enrage, then baozouValue.
    /// </summary>
    private float baozouCD = 1f;
    /// <summary>
    /// The Skill1 clip plays skill1CountMax + 1 times in a row: with 3, entries raise the count
    /// from 1 to 4, and the check 4 &gt; 3 ends the chain.
    /// </summary>
    public int skill1CountMax = 3;
    /// <summary>
    /// Time the player has spent grounded more than 2 units above the boss; when it passes
    /// skill3TimeMax, act forces Skill3.
    /// </summary>
    private float skill3Time;
    public float skill3TimeMax = 3f;

    //变身前血量
    private Vector2 tempHP = Vector2.zero;

    /// <summary>
    /// Accumulated by updateFire until it passes fireTimeS.
    /// </summary>
    private float fireTime;
    /// <summary>
    /// Raised by skill3Att and cleared by Boss2DestroyFutai when its recovery time runs out.
    /// </summary>
    [HideInInspector]
    public bool isSkill3 = false;
    public float fireTimeMin = 2f;
    public float fireTimeMax = 5f;
    /// <summary>
    /// Current random interval between forced Skill3 casts in updateFire, drawn from fireTimeMin to
    /// fireTimeMax.
    /// </summary>
    private float fireTimeS = 4f;

    /// <summary>
    /// Share of hpMax removed by a hit carrying the 99999 value; 0.1 with hpMax 1000 removes 100
    /// hp.
    /// </summary>
    [Range(0f, 1f)]
    public float dazhaofeixuebaifenbi = 0.1f;

    /// <summary>
    /// z scale given to every skill1Ci instance that skill1Fire spawns.
    /// </summary>
    public float ciHeight = 1.5f;

    /// <summary>
    /// Returns early only when centerPosition is unassigned; every other transform is read as it
    /// is.
    /// </summary>
    public void OnDrawGizmos()  //可视化编辑器
    {
        if (centerPosition == null)
            return;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);

        Gizmos.color = Color.cyan;  //攻击死区
        Gizmos.DrawWireCube(attZoneNear.position, attZoneNearSize);

        Gizmos.color = Color.red; //攻击范围
        Gizmos.DrawWireCube(attZoneFar.position, attZoneFarSize);
        
        Gizmos.DrawWireSphere(leftHandPos.position, handAttRadius);
        Gizmos.DrawWireSphere(rightHandPos.position, handAttRadius);

        Gizmos.color = Color.green;  //活动范围
        Gizmos.DrawWireCube(moveZone.position, moveZoneSize);
    }

    void Awake()
    {

        // The data key joins the prefix and the two indices, for example "Boss2_1_3" when
        // zhangIndex is 1 and guanIndex is 3.
        DataEnemy dataenemy = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);

        hpMax = dataenemy.hp;
        hp = dataenemy.hp;
        // Only attack is scaled by hpBase; hp and hpMax are taken from the data unscaled.
        att = (int)(dataenemy.att * GameData.DATA_Gamebase.hpBase);

        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        // Speeds are set before setState so that the first cross-fade already plays at the
        // configured speed.
        initAnimationSpeed();
        resetMoveTime();
        resetMoveBackTime();
        setDir(-1);
        // Keeps the effect off until UnderAttackBySkill(int) restarts it.
        wudi.Stop();
        gameObject.tag = "Enemy";

        initFireTime();
        // Applies the inspector starting state so that its clip and entry work run.
        setState(state);

    }

    /// <summary>
    /// Wait2 reuses the Idle speed.
    /// </summary>
    private void initAnimationSpeed()  //设置动作速度
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.MoveBack, aSpeed_MoveBack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
        setAnimationSpeed(StateName.Skill1, aSpeed_Skill1);
        setAnimationSpeed(StateName.Skill2, aSpeed_Skill2);
        setAnimationSpeed(StateName.Skill2Ready, aSpeed_Skill2Ready);
        setAnimationSpeed(StateName.Skill3, aSpeed_Skill3);
        setAnimationSpeed(StateName.WakeUp, aSpeed_WakeUp);
        setAnimationSpeed(StateName.Wait2, aSpeed_Idle);
    }

    private void initAnimationSpeedBaozou()  //设置狂暴动作速度
    {
        setAnimationSpeed(StateName.Idle, baozou_Idle);
        setAnimationSpeed(StateName.Attack, baozou_Attack);
        setAnimationSpeed(StateName.Die, baozou_Die);
        setAnimationSpeed(StateName.Run, baozou_Run);
        setAnimationSpeed(StateName.MoveBack, baozou_MoveBack);
        setAnimationSpeed(StateName.UnderAttack, baozou_UnderAttack);
        setAnimationSpeed(StateName.Skill1, baozou_Skill1);
        setAnimationSpeed(StateName.Skill2, baozou_Skill2);
        setAnimationSpeed(StateName.Skill3, baozou_Skill3);
    }

    private void resetMoveTime()
    {
        // Float Random.Range includes both ends, so moveTime lies in [moveTimeMin, moveTimeMax].
        moveTime = UnityEngine.Random.Range(moveTimeMin, moveTimeMax);
    }
    private void resetMoveBackTime()
    {
        moveBackTime = UnityEngine.Random.Range(moveBackTimeMin, moveBackTimeMax);
    }
    private void randomDir()
    {
        // Integer Random.Range leaves out the max, so 0 and 1 pick left or right with equal odds.
        setDir(UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);
    }

    void Update()
    {
        // The player is looked up on the first frame it exists, and UnderAttack joins atcEvent at
        // that same moment, so it subscribes once per binding.
        if (m_playerController == null && BearMainController.s_bearMainController != null
            && BearMainController.s_bearMainController.GameingControllerMemory != null)
        {
            m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            atcEvent += this.UnderAttack;
        }
        // With no player the whole frame is skipped, gravity and movement included.
        if (m_playerController == null)
        {
            Debug.LogError("m_playerController is null");
            return;
        }

        // Scripted mode handles only Run and Idle and skips all zone and contact checks.
        if (isScript)
        {
            actScript();
        }
        else
        {
            act();
        }

        //后退特效
        if (isUnAttBack)
        {
            // Knockback pushes opposite to the facing and overwrites whatever x velocity act set
            // this frame.
            velocity.x = unAttSpeed * -dir;
            unAttBackTime += Time.deltaTime;
            if (unAttBackTime >= unAttBackTimeMax)
            {
                unAttBackTime = 0;
                isUnAttBack = false;
                velocity.x = 0f;
            }
        }

        // Gravity builds up on velocity.y across frames until the grounded reset below.
        velocity.y -= gravity * Time.deltaTime;
        tempMove.Set(velocity.x, velocity.y, 0f);

        //碰撞检测
        if (hp > 0)
            controller.Move(tempMove * Time.deltaTime);

        //碰撞回调
        if (controller.isGrounded)  //是否着地
        {
            // One frame of gravity instead of zero keeps the next Move pressing into the ground,
            // so isGrounded stays true.
            velocity.y = (-gravity) * Time.deltaTime;  //防止浮空
        }

        if (isDead)
        {
            flashCount++;
            // Toggling every 5 frames shows the mesh for 5 frames, then hides it for 5.
            if (flashCount % 5 == 0)
            {
                isFlash = !isFlash;
            }
            if (isFlash)
            {
                m_mesh.SetActive(false);
            }
            else
            {
                m_mesh.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Facing is frozen during Skill2, so the dash keeps its direction.
    /// </summary>
    private void lookAtPlayer()
    {
        if (state != StateName.Skill2)
        {
            if (m_playerController.transform.position.x < transform.position.x)
            {
                setDir(-1);
            }
            else
            {
                setDir(1);
            }
        }
    }

    private void actScript()
    {
        switch (state)
        {
            case StateName.Run:
                velocity.x = moveSpeed * dir;
                break;
            case StateName.Idle:
                velocity = Vector2.zero;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Because the contact checks form an else-if chain, an overlap deals at most one attPlayer hit
    /// per frame, even when the body and a hand both touch.
    /// </summary>
    private void act()
    {
        if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            attPlayer();
        }
        else if (Vector3.Distance(m_playerController.oPointPlayer.position, leftHandPos.position) <= handAttRadius)
        {
            attPlayer();
        }
        else if (Vector3.Distance(m_playerController.oPointPlayer.position, rightHandPos.position) <= handAttRadius)
        {
            attPlayer();
        }

        bool flagNear = false;
        bool flagFar = false;
        bool flagAir = false;

        // flagNear and flagFar come from MyTools.collisions tests of the player's position against
        // the two zone boxes.
        if (MyTools.collisions(attZoneNear.position, attZoneNearSize, m_playerController.transform.position))
        {
            flagNear = true;
        }
        if (MyTools.collisions(attZoneFar.position, attZoneFarSize, m_playerController.transform.position))
        {
            flagFar = true;
            // While the player is in the far zone, the boss turns to face them each frame, in any
            // state but Skill2.
            lookAtPlayer();
        }
        // This check comes before the switch, so it forces Skill3 from any living state, Wait and
        // WakeUp included. skill3Time is not zeroed when the player comes down, so separate stays
        // above the boss add up.
        if (hp > 0)
        {
            if (transform.position.y + 2f < m_playerController.transform.position.y && m_playerController.m_controller.isGrounded)
            {
                skill3Time += Time.deltaTime;
                if (skill3Time > skill3TimeMax)
                {
                    skill3Time = 0f;
                    setState(StateName.Skill3);
                    return;
                }
            }
        }

        // A player in DiaoHuan sets flagAir, which Idle handles before near and far.
        if (m_playerController.state == MyBear.ActionState.DiaoHuan)
        {
            flagAir = true;
        }

        switch (state)
        {
            // Example: with attWaitTimeMax 1.5 and baozouCD 1, a player in a zone is attacked
            // after 1.5 s of Idle; with no one in range the timer grows twice as fast, so the boss
            // wanders off after 0.75 s.
            case StateName.Idle:
                velocity.x = 0f;
                if (flagNear || flagAir || flagFar)
                {
                    attWaitTime += Time.deltaTime;
                    if (attWaitTime >= attWaitTimeMax * baozouCD)
                    {
                        attWaitTime = 0f;
                        if (flagAir)
                        {
                            setState(StateName.Skill1);
                        }
                        else if (flagNear)
                        {
                            nearAtt();
                        }
                        else if (flagFar)
                        {
                            // A far-only target starts a Run without a new moveTime or random
                            // direction, heading the way lookAtPlayer just turned the boss.
                            setState(StateName.Run);
                        }
                    }
                }
                else
                {
                    attWaitTime += Time.deltaTime * 2;
                    if (attWaitTime >= attWaitTimeMax * baozouCD)
                    {
                        attWaitTime = 0f;
                        resetMoveTime();
                        randomDir();
                        setState(StateName.Run);
                    }
                }
                break;
            // Entering the near zone ends the run at once; otherwise it lasts moveTime seconds.
            case StateName.Run:
                velocity.x = moveSpeed * dir;
                if (flagNear)
                {
                    resetMoveTime();
                    setState(StateName.Idle);
                }
                else
                {
                    moveTime -= Time.deltaTime;
                    if (moveTime <= 0)
                    {
                        resetMoveTime();
                        setState(StateName.Idle);
                    }

                    // Reaching an edge flips the direction and restarts the timer, and the boss
                    // stays in Run.
                    if (transform.position.x <= moveZone.position.x - moveZoneSize.x / 2f) //回转前后进
                    {
                        resetMoveTime();
                        setDir(1);
                    }
                    else if (transform.position.x >= moveZone.position.x + moveZoneSize.x / 2f)
                    {
                        resetMoveTime();
                        setDir(-1);
                    }
                }
                break;
            // Retreats opposite to the facing; only the right edge of moveZone is checked as a
            // stop.
            case StateName.MoveBack:
                velocity.x = moveSpeed * -dir;
                if (flagNear)
                {
                    resetMoveBackTime();
                    setState(StateName.Idle);
                }
                else
                {
                    moveBackTime -= Time.deltaTime;
                    if (moveBackTime <= 0f)
                    {
                        resetMoveBackTime();
                        setState(StateName.Idle);
                    }

                    if (transform.position.x >= moveZone.position.x + moveZoneSize.x / 2f)
                    {
                        resetMoveBackTime();
                        setState(StateName.Idle);
                    }
                }
                break;
            // Waits for the death clip to end, then removes the parent from the scene list,
            // schedules its destruction 1 s later and starts the blink.
            case StateName.Die:
                if (!playerAnimation.isPlaying)
                {
                    ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                    Destroy(transform.parent.gameObject, 1f);
                    isDead = true;
                }
                break;
            case StateName.UnderAttack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            // With the defaults the dash runs 3 × 2 = 6 units/s for 2 s, about 12 units, and
            // moveZone does not limit it.
            case StateName.Skill2:
                velocity.x = skill2Speed * dir * baozouSudu;
                skill2RunTime += Time.deltaTime;
                if (skill2RunTime >= skill2RunTimeMax)
                {
                    skill2RunTime = 0f;
                    velocity.x = 0f;
                    setState(StateName.Idle);
                }
                break;
            // The windup clip plays in place, and the dash begins when it ends.
            case StateName.Skill2Ready:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Skill2);
                }
                break;
            case StateName.Skill1:  //Skill1放多大招
                // Each replay goes back through setState, which counts the entry toward
                // skill1CountMax.
                if (!playerAnimation.isPlaying)
                {
                    if (skill1Count > skill1CountMax)
                    {
                        skill1Count = 0;
                        setState(StateName.Idle);
                    }
                    else
                    {
                        setState(StateName.Skill1);
                    }
                }
                break;
            case StateName.Attack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            // The boss holds still during the clip, then turns to the player and follows with
            // Skill1 if the player is in DiaoHuan, otherwise with the Skill2 windup.
            case StateName.Skill3:
                velocity = Vector2.zero;
                if (!playerAnimation.isPlaying)
                {
                    skill3Time = 0f;
                    lookAtPlayer();

                    if (m_playerController.state == MyBear.ActionState.DiaoHuan)
                    {
                        setState(StateName.Skill1);
                    }
                    else
                    {
                        setState(StateName.Skill2Ready);
                    }
                }
                break;
            // setState sets buffTime to 4 on entry, so the boss stays here about 4 s.
            case StateName.UnderAttackByPetSkill:
                buffTime -= Time.deltaTime;
                if (buffTime <= 0f)
                {
                    setState(StateName.Idle);
                }
                break;
            // act leaves Wait and Wait2 only through the forced Skill3 above; otherwise an outside
            // setState call is needed. Wait also makes the four-argument UnderAttack ignore hits.
            case StateName.Wait:
                break;
            case StateName.Wait2:
                break;
            // Intro chain: WakeUp, then ShowAtt, then the Wait2 hold; showBossInfor freezes the
            // ShowAtt clip so the pose stays.
            case StateName.WakeUp:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.ShowAtt);
                }
                break;
            case StateName.ShowAtt:
                if (!playerAnimation.isPlaying)
                {
                    showBossInfor();
                    setState(StateName.Wait2);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Steps through attOrderNear one entry per call and wraps to the start; for example {0,2}
    /// alternates Attack and the Skill2 windup.
    /// </summary>
    private void nearAtt()
    {
        switch (attOrderNear[attCountNear])
        {
            case 0:
                setState(StateName.Attack);
                break;
            case 1:
                setState(StateName.Skill1);
                break;
            case 2:
                setState(StateName.Skill2Ready);
                break;
            case 3:
                setState(StateName.Skill3);
                break;
            default:
                setState(StateName.Attack);
                break;
        }
        attCountNear++;
        if (attCountNear >= attOrderNear.Length)
        {
            attCountNear = 0;
        }
    }

    private void setAnimationSpeed(StateName statename, float speed)
    {
        // The clip key is the prefix plus the enum's name, for example "Boss2_" plus "Skill1".
        playerAnimation[enemyname + statename + string.Empty].speed = speed;
    }

    /// <summary>
    /// Calling it again with the current state restarts the clip and repeats the entry work, which
    /// is how the Skill1 chain replays and counts.
    /// </summary>
    public void setState(StateName statename)
    {
        state = statename;
        setAnimation(statename);

        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0f;
                break;
            case StateName.Die:
                Die();
                atcEvent -= this.UnderAttack;
                // With the controller off, and Update skipping Move once hp is 0 or less, the body
                // no longer moves.
                controller.enabled = false;
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                break;
            case StateName.Attack:
                break;
            case StateName.Run:
                break;
            case StateName.MoveBack:
                break;
            case StateName.Skill1:
                skill1Count++;
                break;
            case StateName.Skill2:
                break;
            case StateName.Skill2Ready:
                break;
            case StateName.Skill3:
                break;
            case StateName.UnderAttackByPetSkill:
                velocity.x = 0f;
                buffTime = 4;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// setState assigns state before calling this, so the check sees the new state: entering
    /// UnderAttackByPetSkill keeps the previous clip, and any other state cross-fades over 0.1 s.
    /// </summary>
    private void setAnimation(StateName statename)
    {
        if (state != StateName.UnderAttackByPetSkill)
        {
            if (playerAnimation)
            {
                playerAnimation.CrossFade(enemyname + statename + string.Empty, 0.1f);
            }
        }
    }
    /// <summary>
    /// Sets the facing by turning the yaw to ±90°; any value other than -1 or 1 changes dir without
    /// rotating.
    /// </summary>
    public override void setDir(int d)
    {
        dir = d;
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
    }

    /// <summary>
    /// isBaozou makes this a one-time switch, so moveSpeed is multiplied once and the Idle wait and
    /// clip speeds change for good.
    /// </summary>
    private void updateBaozouState()  //boss的狂暴状态
    {
        if (!isBaozou)
        {
            if ((hp / hpMax) * 100 < baozouHpBaifenbi)
            {
                isBaozou = true;
                baozouCD = baozouValue;
                moveSpeed *= baozouSudu;
                initAnimationSpeedBaozou();
            }
        }
    }
    /// <summary>
    /// Each call adds one frame's deltaTime; once the total passes fireTimeS, it forces Skill3 and
    /// draws a new interval.
    /// </summary>
    public void updateFire()  //波次，特殊大招
    {
        if (hp <= 0)
        {
            return;
        }
        fireTime += Time.deltaTime;
        if (fireTime > fireTimeS)
        {
            fireTime = 0f;
            initFireTime();
            setState(StateName.Skill3);
        }
    }
    public void initFireTime()  //选取波次攻击
    {
        fireTimeS = UnityEngine.Random.Range(fireTimeMin, fireTimeMax);
    }

    /// <summary>
    /// Lowers hp with only the red flash, and no hit effect, number or knockback.
    /// </summary>
    public void updateFireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= att;
        unAttChangedColor();
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        updateBaozouState();
    }

    /// <summary>
    /// Hits are ignored in Wait, after death, or when the player is farther away than dis. The two
    /// branches differ only in how the damage amount is worked out.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)  //人物攻击Boss
    {
        if (state == StateName.Wait)
        {
            return;
        }
        if (hp <= 0)
        {
            return;
        }
        if (Vector3.Distance(transform.position, m_playerController.transform.position) > dis)
        {
            return;
        }

        // The 99999 value becomes a fixed share of hpMax, for example 0.1 × 1000 = 100, whatever
        // the attacker's stat.
        if (bearAtk == 99999)  //雷神大招
        {
            bearAtk = (int)(hpMax * dazhaofeixuebaifenbi);

            hp -= bearAtk;
            MyEffect.myEffect.show_Beiji(this.transform.position + Vector3.up * 2, 4f);
            showAttNum(bearAtk);
            if (hp <= 0)  //血量少于0
            {
                setState(StateName.Die);
            }
            else
            {
                isUnAttBack = true;
                unAttChangedColor();
            }
        }
        else  //普通攻击
        {
            hp -= bearAtk;
            MyEffect.myEffect.show_Beiji(this.transform.position + Vector3.up * 2, 4f);
            showAttNum(bearAtk);

            if (hp <= 0)  //血量少于0
            {
                setState(StateName.Die);
            }
            else
            {
                isUnAttBack = true;
                unAttChangedColor();
            }
        }
        updateBaozouState();
    }

    /// <summary>
    /// Only Box damage changes hp here, and the damage number shows only when the boss survives;
    /// the enrage check runs for every type.
    /// </summary>
    public override void UnderAttack(int damage, AttackType atkType)  //攻击和后退，分类型攻击
    {
        if (hp <= 0)
        {
            return;
        }
        switch (atkType)
        {
            case AttackType.Bear:

                break;
            case AttackType.Box:  //玩家装备战斗
                hp -= damage;
                MyEffect.myEffect.show_Beiji(this.transform.position + Vector3.up * 0.5f, 2f);
                if (hp <= 0)
                {
                    setState(StateName.Die);
                }
                else
                {
                    unAttChangedColor();
                    showAttNum(damage);
                }
                break;
            case AttackType.Ememy:

                break;
            default:
                break;
        }
        updateBaozouState();
    }
    /// <summary>
    /// Deals no damage; Stop followed by Play restarts the wudi effect from its beginning.
    /// </summary>
    public override void UnderAttackBySkill(int damage1)  //亮眼技能攻击boss
    {
        if (hp < 0)
        {
            return;
        }
        wudi.Stop();
        wudi.Play();
    }
    /// <summary>
    /// Flashes the mesh material to red and then to white over 0.1 s each; it ends on white, not on
    /// the material's earlier color.
    /// </summary>
    private void unAttChangedColor()
    {
        DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.Append(m_mesh.renderer.material.DOColor(Color.red, 0.1f));
        seq.Append(m_mesh.renderer.material.DOColor(Color.white, 0.1f));
        seq.Play();
    }

    /// <summary>
    /// Damage depends on CurEnemyType: all of hpMax, half or a quarter, so a Boss with hpMax 1000
    /// loses 250. It also lifts the boss with velocity.y 3.
    /// </summary>
    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        velocity.y = 3f;
        int att = 0;
        switch (CurEnemyType)
        {
            case enemyType.Ordinary:
                att = (int)hpMax;
                break;
            case enemyType.Elite:
                att = (int)(hpMax * 0.5f);
                break;
            case enemyType.Boss:
                att = (int)(hpMax * 0.25f);
                break;
            default:
                break;
        }
        hp -= att;
        showAttNum(att);
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            isUnAttBack = true;
        }
    }

    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }

    /// <summary>
    /// act calls this once per frame while the player overlaps a contact sphere, so contact damage
    /// repeats every frame.
    /// </summary>
    private void attPlayer()
    {
        if (state == StateName.Die)  //死亡状态下不攻击
        {
            return;
        }
        m_playerController.UnderAttack(att); //玩家掉血
    }

    /// <summary>
    /// Called from setState(Die): it leaves atcEvent, calls setLook on BossDeadControl, refreshes
    /// the UI icons and reports the boss kill.
    /// </summary>
    private void Die()
    {
        atcEvent -= this.UnderAttack;
        transform.GetComponent<BossDeadControl>().setLook();
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        GameingCacheController.Instance.KillBoss();
    }

    private void DropItem()
    {
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
    }

    /// <summary>
    /// Spawns the skill1Ci prefab at the player's x and the boss's height with z 0, stretched on z
    /// by ciHeight, passes att to its Boss2Ci, parents it under the scene item root, then shakes
    /// the camera.
    /// </summary>
    public void skill1Fire()
    {
        GameObject ci = Instantiate(skill1Ci) as GameObject;
        ci.transform.position = new Vector3(m_playerController.transform.position.x, transform.position.y, 0f);
        ci.transform.localScale = new Vector3(1, 1, ciHeight);
        ci.GetComponent<Boss2CiGroup>().reset(att);
        ci.transform.SetParent(ItemSceneController.Instance.transform);

        cameraShake();
    }

    /// <summary>
    /// isSkill3 is the signal that Boss2DestroyFutai polls to switch off its collider for a while.
    /// </summary>
    public void skill3Att()
    {
        cameraShake();
        isSkill3 = true;
    }

    /// <summary>
    /// Removes this object from the scene list, while the Die branch removed the parent, and clears
    /// its references.
    /// </summary>
    public void OnDestroy()
    {
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        }

        atcEvent -= this.UnderAttack;
        m_playerController = null;
        controller = null;
        leftHandPos = null;
        rightHandPos = null;
        playerAnimation = null;
    }

    public void cameraShake()
    {
        if (BearMainController.s_bearMainController == null)
        {
            return;
        }
        BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam(0.3f, new Vector3(0.4f, 0.4f, 0));
    }

    /// <summary>
    /// Places the intro UI under the first child of the gaming UI at sibling index 0, so it draws
    /// behind that parent's other children, and sets the ShowAtt clip speed to zero to hold the
    /// pose.
    /// </summary>
    public void showBossInfor()
    {
        GameObject showObj = Instantiate(showSpine) as GameObject;
        BossShow showBoss = showObj.GetComponent<BossShow>();
        showBoss.boss = this;
        showBoss.bossID = 1;
        showBoss.show();

        RectTransform showRect =showObj.GetComponent<RectTransform>();
        showRect.SetParent(GameingUIController.Instance.transform.GetChild(0));
        showRect.anchoredPosition3D = new Vector3(0,0,-50);
        showRect.localScale = Vector3.one;
        showRect.SetSiblingIndex(0);
        playerAnimation[enemyname + StateName.ShowAtt + string.Empty].speed = 0f;
    }
}
