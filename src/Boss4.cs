/*
 * Drives a boss enemy as a per-frame state machine. Update binds the player controller once, calls
 * act, then applies gravity and moves the CharacterController by velocity. act switches on state
 * and times each phase with Time.deltaTime scaled by baozouCD. In Idle and Run it hands off to
 * logic, which cycles logicState through waiting, mixed-range and close-range phases and picks
 * attacks from attOrderNear and attOrderFar. setState is the only place in this class that assigns
 * state; it also cross-fades the matching clip and applies per-state velocity and effects. The
 * UnderAttack overloads reduce hp, may force Attack1, enter Die, and call updateBaozouState.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Boss4 : MyEnemy
{
    /// <summary>
    /// Each member name doubles as an animation clip suffix. setAnimation and setAnimationSpeed
    /// build the clip name as enemyname plus the member name, so with the default prefix
    /// Attack3Ready plays "Boss4_Attack3Ready". Renaming a member means renaming its clip.
    /// </summary>
    public enum StateName
    {
        Idle = 0,
        Die,
        Run,
        Attack1,
        Attack2,
        Attack3,
        Attack3Ready,
        Attack3End,
        Attack4Ready,
        Attack4,
        Rest,

        UnderAttackByPetSkill,
        ShowAtt,

        Wait2,
        Wait,

        SkillZhuang, // 撞击
        SkillYun,   // 击晕
        SkillQian,   // 潜地
        SkillUp,    // 从地底射出
        SkillUpTODown,// 空中压制
        SkillDown,  // 自由下落
        SkillAtt,   // 攻击落地
        SkillMove,  // 追击
    }

    public Animation playerAnimation;
    public GameObject m_mesh;
    public GameObject showSpine; // 挑衅
    /// <summary>
    /// Used as the prefix of the data key read in Awake and of every clip name.
    /// </summary>
    public string enemyname = "Boss4_";
    /// <summary>
    /// Read by act every frame. Within this class only setState assigns it.
    /// </summary>
    public StateName state;

    public Transform centerPosition;          // 自身位置
    public Transform handPos;                 // 手的位置

    public Transform effPos;                 // 特效位置

    /// <summary>
    /// Counts every attack started by logic. When it reaches attCountMax, logic forces Attack4Ready
    /// and resets all phase counters.
    /// </summary>
    private int attCount;                     // 攻击次数
    private int farAttCount;                  // 远程攻击次数
    private int nearAttCount;                 // 近程攻击次数                  

    public float moveSpeed = 2;                 // 移动速度

    /// <summary>
    /// Entering Attack3 copies the whole vector into velocity, so y launches the boss upward. act
    /// then overrides x with att3Speed.x * dir every frame.
    /// </summary>
    public Vector2 att3Speed = Vector2.one;     // 冲刺        时候的速度
    public float att4Speed = 5;               // 大范围攻击  时候的速度

    /// <summary>
    /// act calls attPlayer every frame the player's oPointPlayer is within this distance of
    /// centerPosition, whatever the state.
    /// </summary>
    public float attRadius = 1.6f;            // 自己的攻击半径
    /// <summary>
    /// The shown code reads this only to draw the editor gizmo.
    /// </summary>
    public float handRadius = 2.0f;           // 手拍的半径

    /// <summary>
    /// Axis-aligned boxes centred on centerPosition, tested against the player's position by
    /// MyTools.collisions.
    /// </summary>
    public Vector3 nearAttZone = Vector3.one; // 近攻击区域
    public Vector3 farAttZone = Vector3.one; // 远攻击区域

    public int attCountMax = 4;               // 在4次以上放一次大招
    public int farAttCountMax = 2;            // 在2次以上远程攻击 取消
    public int nearAttCountMax = 2;           // 在2次以上近程攻击

    /// <summary>
    /// Attack cooldown shared by logicState 1 and 2.
    /// </summary>
    private float attFarWaitTime;             // 等待时间
    private float waitTime;                   // 等待时间

    public float attWaitTimeMax = 1.5f;       // 提前预判

    public float waitTimeMax = 1f;            // 在等在这里的时间

    private float att3Time;                   // 冲刺时间
    private float att4Time;                   // 技能时间

    public float att3TimeMax = 1f;             // 冲刺攻击最大时间
    public float att4TimeMax = 2f;             // 攻击4最大时间

    private float restTime;                    // 扔完东西休息时间

    public float restTimeMax = 2f;             // 扔完东西休息时间

    /// <summary>
    /// Accumulates only in logicState 2, using unscaled time.
    /// </summary>
    private float pursuitTime;                 // 追逐时间
    public float pursuitTimeMax = 6f;          // 最大的追逐时间

    /// <summary>
    /// Attack codes: nearAtt maps 0, 1, 2 and 3 to Attack1, Attack2, Attack3Ready and Attack4Ready;
    /// any other value falls back to Attack1. The array must have at least one entry, since it is
    /// indexed directly.
    /// </summary>
    public int[] attOrderNear;                 // 顺序
    /// <summary>
    /// Index into attOrderNear, advanced after each near attack and wrapped back to 0 at the
    /// array's length.
    /// </summary>
    private int attCountNear;                  // 近程子弹  一组一组发射

    /// <summary>
    /// Same code table as attOrderNear, read by farAtt with its own index attCountFar.
    /// </summary>
    public int[] attOrderFar;                  // 顺序
    private int attCountFar;                   // 顺序

    public float aSpeed_Idle = 1.0f;                // Idle的动画播放速度
    public float aSpeed_Die = 1f;               // 死亡的动画播放速度
    public float aSpeed_Run = 1.0f;               // Run的动画播放速度
    public float aSpeed_Attack1 = 1.0f;               // 攻击1的动画播放速度
    public float aSpeed_Attack2 = 1.0f;               // 攻击2的动画播放速度
    public float aSpeed_Attack3 = 1.0f;                // 攻击3的动画播放速度
    public float aSpeed_Attack3Ready = 1.0f;          // 攻击3准备动画播放速度
    public float aSpeed_Attack3End = 1.0f;            // 攻击3停止动画播放速度
    public float aSpeed_Attack4 = 1.0f;                // 攻击4的动画播放速度
    public float aSpeed_Rest = 1.0f;                   // 休息的动画播放速度
    public float aSpeed_Attack4Ready = 1.0f;           // 攻击4的动画播放速度
    public float aSpeed_SkillZhuang = 1;
    public float aSpeed_SkillYun = 1;
    public float aSpeed_SkillQian = 1;
    public float aSpeed_SkillUp = 1;
    public float aSpeed_SkillUpTODown = 1;
    public float aSpeed_SkillDown = 1;
    public float aSpeed_SkillAtt = 1;

    /// <summary>
    /// Set once the Die clip has finished. From then on Update blinks m_mesh.
    /// </summary>
    private bool isDead;
    private bool isFlash;
    private int flashCount;

    /// <summary>
    /// Drives logic: phase 0 waits, phase 1 attacks at near or far range, phase 2 attacks only at
    /// near range.
    /// </summary>
    private int logicState; // 0 等待 1 攻击 2 休息
    public GameObject effAtt1;
    public GameObject effAtt2;

    /// <summary>
    /// Accumulates in Idle and Run. Once past dazhaoShijianTime the boss enters SkillQian, and the
    /// counter is cleared again when SkillAtt ends.
    /// </summary>
    private float dazhaoShijianCount;
    public float dazhaoShijianTime = 10;
    /// <summary>
    /// Chase time in SkillMove. dixiaGongjiDengdaiCount then times the pause before the launch into
    /// SkillUp.
    /// </summary>
    private float dixiaZhuijiCount;
    public float dixiaZhuijiTime = 3;
    private float dixiaGongjiDengdaiCount;
    public float dixiaGongjiDengdaiTime = 1;
    private float yunShijian;// 眩晕时间
    public float yunShijianTime = 3;// 眩晕时间
    /// <summary>
    /// Units per second that SkillMove's MoveTowards uses to follow the player's x.
    /// </summary>
    public float zhuijiSpeed = 5;// 追击速度
    public CapsuleCollider m_cllider;
    /// <summary>
    /// True from entering SkillQian until SkillMove ends. While it is set, the ranged UnderAttack
    /// overload and UnderAtcByPetSkill ignore hits.
    /// </summary>
    private bool isGround;

    public ParticleSystem eff_dazhao;

    public GameObject eff_zuandi;

    public ParticleSystem eff_move;

    [HideInInspector]
    public Boss4Ball stoneBall;// 暗球
    /// <summary>
    /// Ground height recorded on entering SkillQian, so eff_move stays at that level while the boss
    /// itself sinks.
    /// </summary>
    private float eff_moveY;

    public Boss4View view;

    // 使出技能 但是被怪物认出来并且会反击
    private int lianXuAiDaCount;
    /// <summary>
    /// lianXuAiDaCount counts non-lethal hits from the ranged UnderAttack overload and
    /// UnderAttackBySkill(int). When it exceeds this value (default 3, so on the fourth hit), it
    /// resets to 0 and the boss switches to Attack1. The count is not reset by time.
    /// </summary>
    public int lianXuAiDaFanji = 3;// 反击的次数 只要被反击就中断这次技能
    public GameObject eff_yun;// 击晕

    /// <summary>
    /// updateBaozouState compares hp / hpMax times 100 against this value, once, while isBaozou is
    /// false.
    /// </summary>
    [Range(0f, 100f)]
    public int baozouHpBaifenbi = 40;     //当生命低于百分几时，就进入暴走状态
    /// <summary>
    /// After enrage this replaces baozouCD, and most act and logic timers are multiplied by it.
    /// With 0.3, a 3 second yunShijianTime takes 3 / 0.3 = 10 seconds of real time.
    /// </summary>
    [Range(0f, 1f)]
    public float baozouValue = 0.3f;       //当生命低于百分几时，就进入暴走状态,等级提高系数
    /// <summary>
    /// Multiplies moveSpeed a single time when enrage starts.
    /// </summary>
    public float baozouSudu = 2f;       //怪物运行的速度 
    public float baozou_Idle = 1.0f;                // Idle的动画播放速度
    public float baozou_Die = 1f;               // 死亡的动画播放速度
    public float baozou_Run = 1.0f;               // Run的动画播放速度
    public float baozou_Attack1 = 1.0f;               // 攻击1的动画播放速度
    public float baozou_Attack2 = 1.0f;               // 攻击2的动画播放速度
    public float baozou_Attack3 = 1.0f;                // 攻击3的动画播放速度
    public float baozou_Attack3Ready = 1.0f;          // 攻击3准备动画播放速度
    public float baozou_Attack3End = 1.0f;            // 攻击3停止动画播放速度
    public float baozou_Attack4 = 1.0f;                // 攻击4的动画播放速度
    public float baozou_Rest = 1.0f;                   // 休息的动画播放速度
    public float baozou_Attack4Ready = 1.0f;           // 攻击4的动画播放速度
    public float baozou_SkillZhuang = 1;
    public float baozou_SkillYun = 1;
    public float baozou_SkillQian = 1;
    public float baozou_SkillUp = 1;
    public float baozou_SkillUpTODown = 1;
    public float baozou_SkillDown = 1;
    public float baozou_SkillAtt = 1;


    /// <summary>
    /// Multiplier on the act and logic timers; it stays 1 until enrage.
    /// </summary>
    private float baozouCD = 1;
    private bool isBaozou;

    private Vector2 tempHP = Vector2.zero;

    /// <summary>
    /// Fraction of hpMax that the ranged UnderAttack overload substitutes for a bearAtk of exactly
    /// 99999.
    /// </summary>
    [Range(0f, 1f)]
    public float dazhaofeixuebaifenbi = 0.1f; // 道具伤害的血量百分比

    public void OnDrawGizmos()
    {
        // Returning early keeps the editor from throwing when centerPosition is unassigned.
        if (centerPosition == null)
            return;

        // The sphere and near box use the current Gizmos.color. The far box is drawn green and the
        // hand sphere red.
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, nearAttZone);
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(centerPosition.position, farAttZone);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(handPos.position, handRadius);
    }

    private void Awake()
    {
        // The key is enemyname, then zhangIndex, "_", guanIndex. For example, indices 2 and 5 read
        // "Boss4_2_5". Attack is scaled by hpBase.
        DataEnemy dataEnemy = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = dataEnemy.hp;
        hp = dataEnemy.hp;
        att = (int)(dataEnemy.att * GameData.DATA_Gamebase.hpBase);
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        initAnimationSpeed();
        setDir(-1);
        m_cllider.enabled = false;
        eff_yun.SetActive(false);
        // act has no Wait case, so the boss stays in Wait until something outside act calls
        // setState.
        setState(StateName.Wait);
        // SkillDown's SampleHeight raycast depends on this mask being set.
        groundLaskLayer = LayerMask.GetMask("Map");
    }

    /// <summary>
    /// Wait2 reuses the Idle speed. Clips with no entry here, such as Wait, ShowAtt and SkillMove,
    /// keep their own speeds.
    /// </summary>
    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Wait2, aSpeed_Idle);
        setAnimationSpeed(StateName.Attack1, aSpeed_Attack1);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Attack2, aSpeed_Attack2);
        setAnimationSpeed(StateName.Attack3, aSpeed_Attack3);
        setAnimationSpeed(StateName.Attack3Ready, aSpeed_Attack3Ready);
        setAnimationSpeed(StateName.Attack3End, aSpeed_Attack3End);
        setAnimationSpeed(StateName.Attack4, aSpeed_Attack4);
        setAnimationSpeed(StateName.Attack4Ready, aSpeed_Attack4Ready);
        setAnimationSpeed(StateName.Rest, aSpeed_Rest);
        setAnimationSpeed(StateName.SkillZhuang, aSpeed_SkillZhuang);
        setAnimationSpeed(StateName.SkillYun, aSpeed_SkillYun);
        setAnimationSpeed(StateName.SkillQian, aSpeed_SkillQian);
        setAnimationSpeed(StateName.SkillUp, aSpeed_SkillUp);
        setAnimationSpeed(StateName.SkillUpTODown, aSpeed_SkillUpTODown);
        setAnimationSpeed(StateName.SkillDown, aSpeed_SkillDown);
        setAnimationSpeed(StateName.SkillAtt, aSpeed_SkillAtt);
    }

    /// <summary>
    /// Same mapping as initAnimationSpeed with the baozou values. The isBaozou guard means it runs
    /// at most once.
    /// </summary>
    private void initAnimationSpeedBaozou()
    {
        setAnimationSpeed(StateName.Idle, baozou_Idle);
        setAnimationSpeed(StateName.Wait2, baozou_Idle);
        setAnimationSpeed(StateName.Attack1, baozou_Attack1);
        setAnimationSpeed(StateName.Die, baozou_Die);
        setAnimationSpeed(StateName.Run, baozou_Run);
        setAnimationSpeed(StateName.Attack2, baozou_Attack2);
        setAnimationSpeed(StateName.Attack3, baozou_Attack3);
        setAnimationSpeed(StateName.Attack3Ready, baozou_Attack3Ready);
        setAnimationSpeed(StateName.Attack3End, baozou_Attack3End);
        setAnimationSpeed(StateName.Attack4, baozou_Attack4);
        setAnimationSpeed(StateName.Attack4Ready, baozou_Attack4Ready);
        setAnimationSpeed(StateName.Rest, baozou_Rest);
        setAnimationSpeed(StateName.SkillZhuang, baozou_SkillZhuang);
        setAnimationSpeed(StateName.SkillYun, baozou_SkillYun);
        setAnimationSpeed(StateName.SkillQian, baozou_SkillQian);
        setAnimationSpeed(StateName.SkillUp, baozou_SkillUp);
        setAnimationSpeed(StateName.SkillUpTODown, baozou_SkillUpTODown);
        setAnimationSpeed(StateName.SkillDown, baozou_SkillDown);
        setAnimationSpeed(StateName.SkillAtt, baozou_SkillAtt);
    }

    //触发Boss暴走
    private void updateBaozouState()
    {
        // Entering enrage switches the timer rate, raises move speed and swaps all animation
        // speeds together.
        if (!isBaozou && (100 * (hp / hpMax)) < baozouHpBaifenbi)
        {
            isBaozou = true;
            baozouCD = baozouValue;
            moveSpeed *= baozouSudu; //怪物运行的速度    
            initAnimationSpeedBaozou();
        }
    }

    private void Update()
    {
        // Binds the player only while m_playerController is null, so UnderAttack is added to the
        // static atcEvent once per binding.
        if (m_playerController == null && BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
        {
            m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            MyActor.atcEvent += UnderAttack;
        }

        // Until a player controller exists, every frame logs an error and skips all movement and
        // logic.
        if (m_playerController == null)
        {
            Debug.LogError("m_playerController is null");
            return;
        }
        act();
        // Gravity accumulates into velocity.y every frame, even while the controller is disabled.
        velocity.y -= gravity * Time.deltaTime;
        tempMove.Set(velocity.x, velocity.y, 0);

        if (hp > 0 && controller.enabled)
        {
            // Move runs only while alive and while the controller is enabled. SkillQian, SkillMove
            // and Die disable it, so in those states the transform is moved directly or not at
            // all.
            controller.Move(tempMove * Time.deltaTime);
        }

        //滑动速度清零  
        if (controller.isGrounded)
        {
            // On the ground, velocity.y is replaced by one frame of gravity. This stops fall speed
            // from building up while standing, and the small downward push keeps isGrounded true
            // on the next Move.
            velocity.y = -gravity * Time.deltaTime;
        }

        // flashCount rises once per frame and isFlash flips every 5 frames, so the mesh is hidden
        // for 5 frames, then shown for 5.
        if (isDead == true)
        {
            flashCount++;
            if ((flashCount % 5) == 0)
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

    private void act()
    {
        // Contact damage is applied every frame in range. attPlayer skips it only in Die.
        if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            attPlayer();
        }

        bool isNear = false;
        bool isFar = false;
        if (MyTools.collisions(centerPosition.position, nearAttZone, m_playerController.transform.position))
        {
            isNear = true;
        }


        // Leaving farAttZone presets the cooldown to its limit. With attWaitTimeMax 1.5, the next
        // logic call adds one frame, for example 1.5 + 0.016 = 1.516 > 1.5, so an attack can start
        // as soon as the player is back in a zone.
        if (MyTools.collisions(centerPosition.position, farAttZone, m_playerController.transform.position))
        {
            isFar = true;
        }
        else
        {
            attFarWaitTime = attWaitTimeMax;
        }

        switch (state)
        {
            case StateName.Idle:
                // A timer past its limit diverts to SkillQian before any movement logic runs.
                dazhaoShijianCount += Time.deltaTime*baozouCD;
                if (dazhaoShijianCount > dazhaoShijianTime)
                {
                    dazhaoShijianCount = 0;
                    setState(StateName.SkillQian);
                }
                else
                {
                    velocity.x = 0;
                    // Whenever the player leaves the range the current phase attacks in, the boss
                    // starts running. logic still runs on the same frame and may pick another
                    // state.
                    switch (logicState)
                    {
                        case 1:
                            if (!isFar)
                            {
                                setState(StateName.Run);
                            }

                            break;
                        case 2:
                            if (!isNear)
                            {
                                setState(StateName.Run);
                            }

                            break;
                    }
                    logic(isNear, isFar);
                    break;
                }
                break;
              
            case StateName.Run:
                dazhaoShijianCount += Time.deltaTime*baozouCD;
                if (dazhaoShijianCount > dazhaoShijianTime)
                {
                    dazhaoShijianCount = 0;
                    setState(StateName.SkillQian);
                }
                else
                {
                    // dir was set toward the player by the previous logic call.
                    velocity.x = moveSpeed * dir;
                    logic(isNear, isFar);
                    break;
                }
                break;
              
            // The controller is disabled from SkillQian onward, so the boss slides along x toward
            // the player at its own height, and eff_move follows at the recorded ground height.
            case StateName.SkillMove:
                dixiaZhuijiCount += Time.deltaTime*baozouCD;
                if (dixiaZhuijiCount < dixiaZhuijiTime)
                {
                    Vector3 tarPos = new Vector3(m_playerController.transform.position.x, transform.position.y, 0);
                    transform.position = Vector3.MoveTowards(transform.position, tarPos, zhuijiSpeed*Time.deltaTime);
                    eff_move.transform.position = new Vector3(transform.position.x, eff_moveY, 0);
                }
                else
                {
                    // After the chase, the boss waits dixiaGongjiDengdaiTime. It then re-enables
                    // the controller, hides the burrow collider, clears isGround and launches
                    // upward.
                    dixiaGongjiDengdaiCount += Time.deltaTime*baozouCD;
                    if (dixiaGongjiDengdaiCount > dixiaGongjiDengdaiTime)
                    {
                        eff_move.Stop();
                        eff_move.gameObject.SetActive(false);
                        dixiaZhuijiCount = 0;
                        dixiaGongjiDengdaiCount = 0;

                        controller.enabled = true;
                        m_cllider.enabled = false;
                        isGround = false;
                        velocity = Vector2.zero;
                        // Gravity in Update slows this launch, and SkillUp hands over once
                        // velocity.y drops below 1.
                        velocity.y = 55;
                        setState(StateName.SkillUp);
                    }
                }

                break;
            case StateName.SkillQian:
                // The boss sinks 15 units per second while the burrow clip plays, and switches to
                // the chase when the clip stops.
                controller.enabled = false;
                transform.Translate(Vector3.down * 15 * Time.deltaTime);
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.SkillMove);
                }

                break;
            case StateName.SkillUp:
                if (velocity.y < 1)
                {
                    setState(StateName.SkillUpTODown);
                }
                break;
            case StateName.SkillUpTODown:
                // Zeroing velocity each frame means Update only ever moves the boss by one frame
                // of gravity, so it hovers while the clip plays.
                velocity = Vector2.zero;
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.SkillDown);
                }

                break;
            case StateName.SkillDown:
                // SampleHeight measures from 1 unit above the pivot. A pivot 4 units above ground
                // gives a distance of 5, which is below 6, so the boss attacks. Without a hit
                // within 10 units it returns 999, so only isGrounded can end a fall from higher
                // up.
                if (SampleHeight(transform.position) < 6 || controller.isGrounded)
                {
                    setState(StateName.SkillAtt);
                }
                break;
            case StateName.SkillAtt:
                velocity.x = 0;
                if (!playerAnimation.isPlaying)
                {
                    // Clearing the timer here means the next burrow cycle counts its full
                    // dazhaoShijianTime from the landing.
                    dazhaoShijianCount = 0;
                    setState(StateName.Idle);
                }
                break;
            // The stun ends after yunShijianTime of scaled time. The effect is hidden before
            // returning to Idle.
            case StateName.SkillYun:
                yunShijian += Time.deltaTime*baozouCD;
                if (yunShijian > yunShijianTime)
                {
                    yunShijian = 0;
                    eff_yun.SetActive(false);
                    setState(StateName.Idle);
                }
                break;
            case StateName.SkillZhuang:
                // Once the ram clip ends, the boss goes into the stun.
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.SkillYun);
                }

                break;
            case StateName.Die: // 死亡
                // Once the death clip ends, the parent object leaves the scene item list and is
                // destroyed after 1 second. isDead starts the blinking in Update.
                if (!playerAnimation.isPlaying)
                {
                    ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                    Destroy(transform.parent.gameObject, 1);
                    isDead = true;
                }
                break;
            case StateName.Attack1:
                velocity.x = 0;
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Attack2: // Attack2
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Attack3Ready: // Attack3
                velocity.x = 0;
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Attack3);
                }
                break;
            case StateName.Attack3End: // Attack3
                // Slows the boss toward zero at 9 units per second squared. A speed of 6 takes
                // about 6 / 9 ≈ 0.67 seconds to reach zero.
                if (velocity.x > 0)
                {
                    velocity.x -= 9 * Time.deltaTime;
                }
                else
                    if (velocity.x < 0)
                    {
                        velocity.x += 9 * Time.deltaTime;
                    }
                    else
                    {
                        velocity.x = 0;
                    }

                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Attack3: // Attack3
                // Dash time is scaled by baozouCD, so after enrage the dash lasts longer in real
                // time.
                velocity.x = att3Speed.x * dir;
                att3Time += Time.deltaTime*baozouCD;
                if (att3Time > att3TimeMax)
                {
                    att3Time = 0;
                    setState(StateName.Attack3End);
                }
                break;
            case StateName.Attack4: // Attack4
                // After att4TimeMax of scaled time, the charge stops and the boss rests for
                // restTimeMax.
                velocity.x = att4Speed * dir;
                att4Time += Time.deltaTime*baozouCD;
                if (att4Time > att4TimeMax)
                {
                    att4Time = 0;
                    velocity.x = 0;
                    setState(StateName.Rest);
                }
                break;
            case StateName.Attack4Ready: // Attack4Ready
                velocity.x = 0;
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Attack4);
                }

                break;
            case StateName.Rest: // 休息
                restTime += Time.deltaTime*baozouCD;
                if (restTime > restTimeMax)
                {
                    restTime = 0;
                    setState(StateName.Idle);
                }
                break;

            case StateName.UnderAttackByPetSkill:
                // buffTime is set to 4 when the state is entered and counts down scaled by
                // baozouCD.
                buffTime -= Time.deltaTime*baozouCD;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
                }

                break;

            // act has no exit from Wait2. Only a setState call made from outside act leaves it.
            case StateName.Wait2: // 主界面等待
                break;

            case StateName.ShowAtt: // 主界面等待
                // When the taunt clip ends, the boss spawns its info panel and parks in Wait2.
                if (!playerAnimation.isPlaying)
                {
                    showBossInfor();
                    setState(StateName.Wait2);
                }

                break;
        }
    }

    /// <summary>
    /// Plays the next code in attOrderNear and advances the cyclic index. For example, with {0, 2},
    /// successive calls give Attack1, Attack3Ready, Attack1, and so on.
    /// </summary>
    private void nearAtt()
    {
        switch (attOrderNear[attCountNear])
        {
            case 0:
                setState(StateName.Attack1);
                break;
            case 1:
                setState(StateName.Attack2);
                break;
            case 2:
                setState(StateName.Attack3Ready);
                break;
            case 3:
                setState(StateName.Attack4Ready);
                break;
            default:
                setState(StateName.Attack1);
                break;
        }
        attCountNear++;
        if (attCountNear >= attOrderNear.Length)
        {
            attCountNear = 0;
        }
    }

    /// <summary>
    /// Same table as nearAtt, but walks attOrderFar with its own index, so the two sequences
    /// advance independently.
    /// </summary>
    private void farAtt()
    {
        switch (attOrderFar[attCountFar])
        {
            case 0:
                setState(StateName.Attack1);
                break;
            case 1:
                setState(StateName.Attack2);
                break;
            case 2:
                setState(StateName.Attack3Ready);
                break;
            case 3:
                setState(StateName.Attack4Ready);
                break;
            default:
                setState(StateName.Attack1);
                break;
        }
        attCountFar++;

        if (attCountFar >= attOrderFar.Length)
        {
            attCountFar = 0;
        }
    }

    /// <summary>
    /// Runs only from Idle and Run. It faces the player, forces Attack4Ready after attCountMax
    /// attacks, and otherwise advances the phase in logicState.
    /// </summary>
    private void logic(bool isNear, bool isFar)
    {
        if (m_playerController.transform.position.x < transform.position.x)
        {
            setDir(-1);
        }
        else
        {
            setDir(1);
        }

        // With attCountMax 4, the call after the fourth attack starts Attack4Ready and returns the
        // phase machine to waiting.
        if (attCount >= attCountMax)
        {
            nearAttCount = 0;
            pursuitTime = 0;
            logicState = 0;
            attCount = 0;
            setState(StateName.Attack4Ready);
            return;
        }

        switch (logicState)
        {
            case 0:// 等待
                // Phase 0 waits waitTimeMax, then starts running and moves to phase 1.
                waitTime += Time.deltaTime*baozouCD;
                if (waitTime > waitTimeMax)
                {
                    waitTime = 0;
                    logicState = 1;
                    setState(StateName.Run);
                }
                break;
            case 1:// 常规攻击状态
                attFarWaitTime += Time.deltaTime*baozouCD;

                // Prefers a near attack when the player is in both zones. Both branches count
                // toward farAttCount, so phase 1 ends after farAttCountMax attacks of either kind.
                if (attFarWaitTime > attWaitTimeMax)
                {
                    if (isNear)
                    {
                        attFarWaitTime = 0;
                        farAttCount++;
                        attCount++;
                        nearAtt();
                    }
                    else
                        if (isFar)
                        {
                            attFarWaitTime = 0;
                            farAttCount++;
                            attCount++;
                            farAtt();
                        }


                }

                // 近程攻击
                if (farAttCount >= farAttCountMax)
                {
                    farAttCount = 0;
                    logicState = 2;
                }
                break;
            case 2:// 近程状态
                // Phase 2 attacks only when the player is in nearAttZone.
                attFarWaitTime += Time.deltaTime*baozouCD;

                //近程
                if (attFarWaitTime > attWaitTimeMax)
                {
                    if (isNear)
                    {
                        attFarWaitTime = 0;
                        nearAttCount++;
                        attCount++;
                        nearAtt();
                    }
                }

                // 近程攻击
                if (nearAttCount >= nearAttCountMax)
                {
                    pursuitTime = pursuitTimeMax;
                }

                // 追击时间
                pursuitTime += Time.deltaTime;

                // Ending phase 2 resets to phase 0 and opens with Attack1.
                if (pursuitTime > pursuitTimeMax)
                {
                    nearAttCount = 0;
                    pursuitTime = 0;
                    logicState = 0;
                    setState(StateName.Attack1);
                }
                break;
        }
    }

    private void setAnimationSpeed(StateName statename, float speed)
    {
        // Looks up the clip by enemyname plus the state's name, the same key setAnimation
        // cross-fades.
        playerAnimation[enemyname + statename + ""].speed = speed;
    }

    /// <summary>
    /// The order matters: state is stored before setAnimation, which reads it, and the per-state
    /// side effects run last.
    /// </summary>
    public void setState(StateName statename)
    {
        state = statename;
        setAnimation(statename);
        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                break;
            case StateName.Die:
                Die();

                // 清除玩家的扣血事件
                MyActor.atcEvent -= UnderAttack;

                // With the controller off, Update stops moving the boss, so it stays where it
                // died.
                controller.enabled = false;
                velocity.x = 0;
                break;
            case StateName.Attack1:
              
                break;
            case StateName.Run:
               
                break;
            case StateName.Attack2:
                velocity.x = 0;
                break;
            case StateName.Attack3:
                // Copies both components, so the dash starts with att3Speed.y as vertical speed.
                velocity = att3Speed;
                break;
            case StateName.Attack4:
                
                break;
            case StateName.UnderAttackByPetSkill:
                velocity.x = 0;
                // UnderAttackByPetSkill lasts 4 seconds of baozouCD-scaled time before act returns
                // to Idle.
                buffTime = 4;
                break;
            case StateName.SkillAtt:
               
                break;
            case StateName.SkillDown:
               
                break;
            case StateName.SkillMove:
                eff_move.gameObject.SetActive(true);
                eff_move.Play();
                break;
            case StateName.SkillQian:
                // Burrow entry spawns a ball through view and marks the boss as underground. It
                // also enables the burrow collider, stores the ground height for eff_move, and
                // spawns a dig effect that is destroyed after 2 seconds.
                view.createBall();
                isGround = true;
                m_cllider.enabled = true;
                eff_moveY = transform.position.y;
                GameObject eff = Instantiate(eff_zuandi) as GameObject;
                eff.transform.position = transform.position;
                Destroy(eff, 2);
                break;
            case StateName.SkillUp:
              
                break;
            case StateName.SkillUpTODown:
               
                break;
            case StateName.SkillYun:
                eff_yun.SetActive(true);
                break;
            case StateName.SkillZhuang:
                // Entering SkillZhuang gives the boss an upward speed of 30, which gravity then
                // slows.
                velocity.y = 30;
                break;
            default:
                break;
        }
    }

    private void setAnimation(StateName statename)
    {
        // setState has already stored the new state, so this skips the cross-fade exactly when
        // entering UnderAttackByPetSkill. Leaving that state cross-fades normally.
        if (state == StateName.UnderAttackByPetSkill)
            return;

        if (!playerAnimation)
            return;

        // The 0.1 second blend applies to every state change, including re-entering the current
        // state.
        playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
    }

    public override void setDir(int d)
    {
        dir = d;

        // -1 faces the boss to Y -90 and 1 to Y 90. Any other value is stored in dir but leaves
        // the rotation unchanged.
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else
            if (dir == 1)
            {
                gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
            }

    }

    // 被玩家的普通攻击
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        // The substitution happens before any other check. With hpMax 5000 and
        // dazhaofeixuebaifenbi 0.1, the hit deals 500.
        if (bearAtk == 99999)// 道具伤害
        {
            bearAtk = (int)(hpMax * dazhaofeixuebaifenbi);
        }

        // Hits are ignored while burrowed, during Wait2, after death, or when the player is
        // farther away than dis.
        if (isGround)
            return;
        if (state == StateName.Wait2)
            return;
        if (hp <= 0)
            return;
        if (Vector3.Distance(transform.position, m_playerController.transform.position) > dis) // 根据攻击距离做扣血判断
            return;

        hp -= bearAtk;

        // 熊吸血
        BearMainController.s_bearMainController.BearGameCacheControllerMemory.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 2, 4);
        showAttNum(bearAtk);

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            // Hits are counted only when the boss survives. On the interrupting hit, the early
            // return also skips updateBaozouState and the hurt sound.
            lianXuAiDaCount++;
            if (lianXuAiDaCount > lianXuAiDaFanji)
            {
                lianXuAiDaCount = 0;
                setState(StateName.Attack1);
                return;
            }
            else
            {
                unAttChangedColor();// 攻击变色
            }
        }

        updateBaozouState();
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
    }

    // 子弹打击
    public override void UnderAttack(int damage, MyActor.AttackType atkType)
    {
        if (hp <= 0)
            return;
        // Only Box damage lowers hp. Bear and Ememy hits still run updateBaozouState and play the
        // hurt sound. This overload is not blocked by isGround.
        switch (atkType)
        {
            case MyActor.AttackType.Bear:

                break;
            case MyActor.AttackType.Box:
                hp -= damage;
                MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);

                if (hp <= 0)
                {
                    setState(StateName.Die);
                }
                else
                {
                    unAttChangedColor();// 攻击变色
                    showAttNum(damage);
                }

                break;
            case MyActor.AttackType.Ememy:
                break;
        }

        updateBaozouState();

        AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
    }

    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
            return;

        // Unlike the ranged overload, this one is not blocked by isGround or Wait2, and it gives a
        // small upward hop of 3.
        velocity.y = 3;
        hp -= damage;
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 2, 4);
        showAttNum(damage);

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            lianXuAiDaCount++;
            if (lianXuAiDaCount > lianXuAiDaFanji)
            {
                lianXuAiDaCount = 0;
                setState(StateName.Attack1);
                return;
            }
            else
            {
                unAttChangedColor();// 攻击变色
            }
        }
        updateBaozouState();
    }
    private void unAttChangedColor()
    {
        // Tweens the material to red over 0.1 seconds, then back to white over 0.1 seconds.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(m_mesh.renderer.material.DOColor(Color.red, 0.1f));
        sequence.Append(m_mesh.renderer.material.DOColor(Color.white, 0.1f));
        sequence.Play();
    }

    // 奥义
    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
            return;

        velocity.y = 3;

        int tempDamageMax = 0;
        // Damage is a share of hpMax: all of it for Ordinary, half for Elite, a quarter for Boss.
        // A Boss with hpMax 2000 takes 500. Any other type deals 0.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                tempDamageMax = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                tempDamageMax = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                tempDamageMax = (int)(hpMax * 0.25f);
                break;
        }

        hp -= tempDamageMax;
        // This path neither counts toward lianXuAiDaCount nor flashes the mesh.
        showAttNum(tempDamageMax);

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        updateBaozouState();
    }

    // 碰撞玩家的面板属性减低
    public override void UnderAtcByPetSkill()
    {
        // Any current action is interrupted, except the burrow states, during which the stun is
        // ignored.
        if (isGround)
            return;
        setState(StateName.UnderAttackByPetSkill);
    }

    private void attPlayer()
    {
        // Only Die blocks contact damage. Wait, Wait2 and the burrow states still hurt the player.
        if (state == StateName.Die)
        {
            return;
        }
        m_playerController.UnderAttack(att);
    }

    /// <summary>
    /// 大招
    /// </summary>
    public void showDaZhao()
    {
        // showDaZhao has no caller in this class.
        if (stoneBall != null)
        {
            stoneBall.playDesEff();
        }

        eff_dazhao.gameObject.SetActive(true);
        eff_dazhao.Play();
        // Invoke finds unshowDaZhao by its name string, so renaming that method would silently
        // leave the effect running.
        Invoke("unshowDaZhao", 2.5f);

        // The damage is applied without any distance check.
        attPlayer();
    }

    private void unshowDaZhao()
    {
        eff_dazhao.gameObject.SetActive(false);
        eff_dazhao.Stop();
    }
    private void Die()
    {
        // A BossDeadControl component must sit on this same object, or GetComponent returns null
        // and setLook throws.
        MyActor.atcEvent -= UnderAttack;
        transform.GetComponent<BossDeadControl>().setLook();
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        GameingCacheController.Instance.KillBoss();
    }

    private void DropItem()
    {
        // DropItem has no caller in this class.
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
    }

    private void att1Eff()
    {
        GameObject effAttGo = Instantiate(effAtt1) as GameObject;
        effAttGo.transform.position = transform.position;
        // Y rotation is 0 when facing left and 180 when facing right. The effect is shown at
        // double scale and destroyed after 1 second.
        effAttGo.transform.rotation = Quaternion.Euler(0, (dir == -1 ? 0 : 180), 0);
        effAttGo.transform.localScale = Vector3.one * 2;
        Destroy(effAttGo, 1);
    }

    // 动画播放的时候调用
    public void att2Eff()
    {
        GameObject effAttGo = Instantiate(effAtt2) as GameObject;
        effAttGo.transform.position = effPos.position;
        // -90 * dir gives 90 when facing left and -90 when facing right.
        effAttGo.transform.rotation = Quaternion.Euler(0, -90 * dir, 0);
        Destroy(effAttGo, 1);
    }

    // 冲刺
    public void att2Move(float x)
    {
        // Each call adds to velocity.x instead of replacing it, so repeated calls stack until
        // att2MoveEnd zeroes it.
        velocity.x += x * dir;
    }

    public void att2MoveEnd()
    {
        velocity.x = 0;
    }

    public void att1Att()
    {
        att1Eff();
        cameraShake();
        // The player takes damage only while grounded, so a player in the air avoids this hit.
        if (m_playerController.m_controller.isGrounded)
        {
            attPlayer();
        }
    }

    public void OnDestroy()
    {
        if (ItemSceneController.Instance != null)
        {
            // Removes this object, whereas the Die branch in act removes the parent. The handler
            // is also dropped so the static atcEvent no longer references this instance.
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
        }

        MyActor.atcEvent -= UnderAttack;
        m_playerController = null;
        controller = null;
        playerAnimation = null;
    }

    // 砸下来的时候调用
    public void cameraShake()
    {
        // Only the controller singleton is null-checked. The camera controller it reaches through
        // must exist.
        if (BearMainController.s_bearMainController == null)
        {
            return;
        }
        BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam();
    }

    // 吼叫的时候调用
    public void cameraShake2()
    {
        if (BearMainController.s_bearMainController == null)
        {
            return;
        }
        BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam(0.2f);
    }

    public void showBossInfor()
    {
        GameObject _obj = Instantiate(showSpine) as GameObject;
        BossShow _script = _obj.GetComponent<BossShow>();
        _script.boss = this;
        // The panel is placed under the first child of the UI root at z -50. SetSiblingIndex(0)
        // moves it first among its siblings, so it renders behind them.
        _script.bossID = 3;
        _script.bossLv = 7;
        _script.show();
        RectTransform m_rectTransform = _obj.GetComponent<RectTransform>();
        m_rectTransform.SetParent(GameingUIController.Instance.transform.GetChild(0));
        m_rectTransform.anchoredPosition3D = new Vector3(0, 0, -50);
        m_rectTransform.localScale = Vector3.one;
        m_rectTransform.SetSiblingIndex(0);
        // 暂停
        playerAnimation[enemyname + StateName.ShowAtt + ""].speed = 0;
    }

    /// <summary>
    /// A single Ray is reused by every SampleHeight call instead of a new one per call.
    /// </summary>
    private Ray ray;
    private int groundLaskLayer;

    /// <summary>
    /// 采样高度
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        // Casts down from 1 unit above the point, for up to 10 units, against the Map layer. The
        // result is the hit distance, about the point's height above ground plus 1, or 999 when
        // nothing is hit.
        Vector3 tempPos = point;
        tempPos.y += 1f;
        ray.origin = tempPos;
        ray.direction = Vector3.down;
       
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit, 10f, groundLaskLayer))
        {
            Debug.DrawLine(tempPos, raycastHit.point);
            return raycastHit.distance;
        }
        return 999f;
    }
}
