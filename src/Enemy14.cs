/*
 * Runs a per-frame state machine for an enemy that patrols along idlePath, dives at the player and
 * then flies back to oPoint. While idle, it alternates DOTween path moves forward and in reverse.
 * When the player stands inside attBox, it winds up in AttReady, then moves straight to a snapshot
 * of the player's position in Attack. With isAttack still set, it waits out an idle period and
 * returns to oPoint in Run. The damage entry points lower hp and send the state to Die, which is
 * terminal. Update then flashes the mesh and removes or despawns the parent object. UnderAttack is
 * subscribed to MyActor.atcEvent once the player controller is found, and it is unsubscribed on
 * death, reset or clone destruction.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 炸弹怪
/// 走开-停留-向晓天飞行 之后持续攻击
/// </summary>
public class Enemy14 : MyEnemy
{
    /// <summary>
    /// Prefix for both the GameData lookup key and every animation clip name, so clips must be
    /// named like "En14_Idle" or "En14_AttReady".
    /// </summary>
    public string enemyname = "En14_";

    public new Animation playerAnimation;

    public GameObject UnderAttackEffectGameObject;
    public GameObject Skill_huluan;

    public Slider sliderHp;
    public Slider sliderHp2;

    /// <summary>
    /// Besides naming states, each value's ToString is appended to enemyname to select the
    /// animation clip, so renaming a value requires a clip with the matching name.
    /// </summary>
    public enum StateName
    {
        Idle,                //等待
        Run,
        Die,                 //死亡
        Attack,               //攻击
        AttReady,            //攻击准备
        UnderAttackByPetSkill,       //受到宠物技能的攻击
    }
    #region    public StateName state;
    public StateName state;
    #endregion
    #region    public Transform[] idlePath;
    /**空闲（走动时）的路径*/
    public Transform[] idlePath;
    #endregion
    #region    private Vector3[] path;
    /// <summary>
    /// World positions copied from idlePath in InitFunc, which the forward patrol tween follows.
    /// </summary>
    private Vector3[] path;
    #endregion
    #region    private Vector3[] path2;
    /// <summary>
    /// The same points in reverse order, used by the return leg of the patrol, so the enemy
    /// retraces its route.
    /// </summary>
    private Vector3[] path2;
    #endregion
    #region    public float attRadius = 1.6f;
    /**攻击范围圈半径*/
    public float attRadius = 1.6f;
    #endregion
    #region    public Transform centerPosition;
    public Transform centerPosition;
    #endregion
    #region    public Vector3 attBox = Vector3.zero;
    /**攻击范围,长宽高*/
    public Vector3 attBox = Vector3.zero;
    #endregion
    #region    public Transform attPos;
    public Transform attPos;
    #endregion
    #region    public Transform oPoint;
    public Transform oPoint;
    #endregion
    #region    private float idleTime;
    private float idleTime;
    #endregion
    #region   public float idleTimeMin  = 4f;
    public float idleTimeMin = 4f;
    #endregion
    #region   public float idleTimeMax  = 6f;
    public float idleTimeMax = 6f;
    #endregion

    #region    private bool isReadyAttack;
    /**攻击准备*/
    private bool isReadyAttack;
    #endregion
    #region   public float readyAttTimeMax = 0.5f;
    /**攻击准备*/
    public float readyAttTimeMax = 0.5f;
    #endregion
    #region    private float readyAttTime;
    /**攻击准备-时间*/
    private float readyAttTime;
    #endregion
    #region   public float flyTime = 6f;
    /**飞行时间*/
    public float flyTime = 6f;
    #endregion
    #region   public float flyAttTime = 2f;
    /**飞行时间*/
    public float flyAttTime = 2f;
    #endregion
    #region    public float flyBackTime = 5f;
    /**飞行返回时间*/
    public float flyBackTime = 5f;
    #endregion

    #region    private Vector3 tempAttPos;
    /**攻击时-玩家点位置 */
    private Vector3 tempAttPos;
    #endregion

    #region    public float flyAttSpeed;
    /**飞行速度*/
    public float flyAttSpeed = 10f;
    #endregion

    #region    public float flyAttBackSpeed;
    /**飞行速度*/
    public float flyAttBackSpeed = 20f;
    #endregion

    #region    private bool isBackOP;
    /**返回起始点*/
    private bool isBackOP;
    #endregion

    #region    private GameingCacheController gameCache;
    private GameingCacheController gameCache;
    #endregion

    /**速度-待机(0~1)*/
    #region    public float aSpeed_Idle;
    public float aSpeed_Idle = 1f;
    #endregion
    /**速度-移动(0~1)*/
    #region    public float aSpeed_Run;
    public float aSpeed_Run = 1f;
    #endregion
    /**速度-攻击准备*/
    #region    public float aSpeed_AttReady;
    public float aSpeed_AttReady = 1.5f;
    #endregion
    /**速度-死亡(0~1)*/
    #region    public float aSpeed_Die;
    public float aSpeed_Die = 1f;
    #endregion
    /**速度-攻击(0~1)*/
    #region    public float aSpeed_Attack;
    public float aSpeed_Attack = 1f;
    #endregion
    /// <summary>
    /// Receives the player's facing direction during UnderAttack, for the direction check.
    /// </summary>
    private int bearDir = 1;
    private GameObject m_mesh;
    private Vector2 tempHP = Vector2.zero;
    /// <summary>
    /// Set once the delayed health bar has drained after death; while true, Update counts frames to
    /// flash the mesh and finally calls delete().
    /// </summary>
    private bool isDead;
    private bool isFlash;
    private int flashCount;
    /// <summary>
    /// True from the launch of a dive until the enemy is back within 0.5 of oPoint. While set, Idle
    /// and Run lead back to oPoint instead of patrolling or detecting the player.
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// Picks the next patrol leg: 0 follows path, 1 follows path2, and it flips each time a leg
    /// starts.
    /// </summary>
    private int moveState;
    #region    private bool isDestroy = false;
    /**已死亡的状态*/
    private bool isDestroy = false;
    #endregion

    #region    private void Awake()
    private void Awake()
    {
        InitFunc();
    }
    #endregion

    #region    public override void InitFunc()
    /// <summary>
    /// Awake calls this, so it runs before any Update. It sets up the collider, stats, health bars
    /// and the patrol arrays that act() relies on.
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        controller.enabled = true;
        resetIdleTime();
        initAnimationSpeed();
        // The key combines the prefix with the two GameBean indices. For example, with zhangIndex
        // 2 and guanIndex 5 the key is "En14_2_5".
        DataEnemy enemyData = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = enemyData.hp;
        hp = enemyData.hp;
        att = (int)(enemyData.att * GameData.DATA_Gamebase.hpBase);
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;

        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        // Child index 1 supplies both the material tinted by unAttChangedColor and the mesh hidden
        // during the death flash, so the prefab's child order matters.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
        setState(StateName.Idle);
        isDestroy = false;
        path = new Vector3[idlePath.Length];
        path2 = new Vector3[idlePath.Length];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = idlePath[i].position;
            // Fills path2 back to front. With idlePath A, B, C, path is A, B, C and path2 is C, B,
            // A.
            path2[i] = idlePath[path.Length - i - 1].position;
        }
    }
    #endregion

    #region    private void initAnimationSpeed()
    /// <summary>
    /// Each call indexes playerAnimation by enemyname plus the state name, so a clip missing for
    /// any of these five states makes initialization fail here.
    /// </summary>
    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.AttReady, aSpeed_AttReady);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
    }
    #endregion

    #region    public void OnDrawGizmos()
    /// <summary>
    /// Editor-only drawing: the sphere is the body-contact radius checked in attLogic, and the red
    /// cube is the detection box checked in act().
    /// </summary>
    public void OnDrawGizmos()
    {
        //画出攻击范围圈方法
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);

        //画出攻击区域方法
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(attPos.position, attBox);
    }
    #endregion

    #region    private void resetIdleTime()
    private void resetIdleTime()
    {
        // With the defaults, each idle wait lasts a random 4 to 6 seconds.
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }
    #endregion
    #region    public void randomDir()
    /// <summary>
    /// 随机获取方向
    /// </summary>
    public void randomDir()
    {
        // Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 with equal
        // chance, giving -1 or 1.
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }
    #endregion
    #region    private void Update()
    /// <summary>
    /// Everything waits until the player controller exists, because act() and attLogic read its
    /// transform every frame.
    /// </summary>
    private void Update()
    {
        //玩家控制对象
        if (m_playerController == null)
        {
            if (BearMainController.s_bearMainController != null)
                if (BearMainController.s_bearMainController.GameingControllerMemory != null)
                {
                    m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                    // Subscribes only in the same frame m_playerController is first assigned. The
                    // null check above keeps it from subscribing again on later frames.
                    MyActor.atcEvent += UnderAttack;
                }
        }
        if (m_playerController == null)
        {
            return;
        }
        act();
        // tempMove is built from velocity before the buff handling below zeroes velocity.x. The
        // Move call uses this copied value.
        tempMove.Set(velocity.x, velocity.y, 0);
        // Movement and buff countdown stop once hp reaches 0, but the health bar and death flash
        // below keep updating.
        if (hp > 0)
        {
            if (buffTime > 0)
            {
                buffTime -= Time.deltaTime;
                velocity.x = 0;
                //buff-减速-处理
                if (buffTime <= 0)
                {
                }
            }
            controller.Move(tempMove * Time.deltaTime);

        }
        // Keeps the bar's z at 0 and its world rotation at zero, so it stays flat while setDir
        // turns the body to -130 or 110 degrees.
        sliderHp.rectTransform().anchoredPosition3D = new Vector3(sliderHp.rectTransform().anchoredPosition.x, sliderHp.rectTransform().anchoredPosition.y, 0);
        sliderHp.rectTransform().rotation = Quaternion.Euler(0, 0, 0);

        //hp条处理（扣减血量延迟处理）
        if (sliderHp2.value > sliderHp.value)
        {
            // The second bar lags behind the real one. It drops by hpDownSpeed each frame until it
            // is no longer above sliderHp, showing the recent damage as a trailing strip.
            sliderHp2.value -= hpDownSpeed;
        }

        //死亡动画处理
        if (isDead)
        {
            // Toggles visibility every 5 frames. After 50 frames, the mesh has flipped ten times
            // and the next frame calls delete(), so the flash is counted in frames, not seconds.
            flashCount++;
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
            if (flashCount > 50)
            {
                delete();
            }
        }
    }
    #endregion
    #region    private void moveFinish()
    /// <summary>
    /// OnComplete callback of a patrol tween. It returns to Idle so the next random wait starts,
    /// and it kills any tween still on the transform.
    /// </summary>
    private void moveFinish()
    {
        setState(StateName.Idle);
        DOTween.Kill(transform, false);
    }
    #endregion
    /// <summary>
    /// Returns the enemy to Idle after an attack finishes.
    /// </summary>
    private void attFinish()
    {
        setState(StateName.Idle);
    }
    /// <summary>
    /// Ends the return flight. Clearing isAttack lets Idle resume detecting the player and
    /// patrolling.
    /// </summary>
    private void movebackFinish()
    {
        isAttack = false;
        setState(StateName.Idle);
    }
    #region    private void act()
    /// <summary>
    /// attLogic runs every frame in every state, so body contact with the player is checked even
    /// while winding up, diving or dying.
    /// </summary>
    private void act()
    {
        attLogic();
        switch (state)
        {
            case StateName.Idle: {
                    // After a dive, Idle only counts down the wait and then enters Run. Run sees
                    // isAttack set and flies back to oPoint.
                    if (isAttack)
                    {
                        idleTime -= Time.deltaTime;
                        if (idleTime <= 0)
                        {
                            resetIdleTime();

                            setState(StateName.Run);
                        }
                    }
                    else
                    {
                        // Detection is a box test around attPos. The enemy turns toward the player
                        // first, then starts the windup only if no buff is active.
                        if (MyTools.collisions(attPos.position, attBox, m_playerController.transform.position))
                        {
                            if (transform.position.x < m_playerController.transform.position.x)
                            {
                                setDir(1);
                            }
                            else
                            {
                                setDir(-1);
                            }
                            // While buffTime is positive, the enemy keeps facing the player but
                            // does not attack, and falls through to the idle countdown below.
                            if (buffTime <= 0)
                            {
                                setState(StateName.AttReady);
                                resetIdleTime();
                                break;
                            }
                        }
                        idleTime -= Time.deltaTime;
                        if (idleTime <= 0)
                        {
                            resetIdleTime();
                            // The patrol alternates legs. The first expiry follows path, the next
                            // follows path2 back, and so on. Each leg takes flyTime seconds
                            // through the points at constant speed.
                            if (moveState == 0)
                            {
                                moveState = 1;
                                transform
                                .DOPath(path, flyTime, PathType.Linear, PathMode.Full3D, 10)
                                .SetEase(Ease.Linear)
                                .OnComplete(moveFinish);
                            }
                            else if (moveState == 1)
                            {
                                moveState = 0;
                                transform
                                .DOPath(path2, flyTime, PathType.Linear, PathMode.Full3D, 10)
                                .SetEase(Ease.Linear)
                                .OnComplete(moveFinish);
                            }
                            // Run is entered while the tween moves the transform. The tween's
                            // OnComplete, or player detection in Run, ends it.
                            setState(StateName.Run);
                        }
                    }

                    break;
                }
            case StateName.Run: {
                    // Position in this state comes from the tween or MoveTowards. Clearing
                    // velocity keeps controller.Move in Update from adding movement.
                    velocity = Vector2.zero;
                    if (!isAttack)
                    {
                        if (MyTools.collisions(attPos.position, attBox, m_playerController.transform.position))
                        {
                            if (transform.position.x < m_playerController.transform.position.x)
                            {
                                setDir(1);
                            }
                            else
                            {
                                setDir(-1);
                            }
                            if (buffTime <= 0)
                            {
                                // Stops the patrol tween mid-path so the windup starts where the
                                // enemy was spotted. The next patrol leg then starts from here,
                                // not from a path end.
                                DOTween.Kill(transform, false);
                                setState(StateName.AttReady);
                                resetIdleTime();
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Moves back at flyAttBackSpeed, 20 units per second by default. The 0.5
                        // threshold ends the flight before an exact arrival.
                        transform.position = Vector3.MoveTowards(transform.position, oPoint.position, flyAttBackSpeed * Time.deltaTime);
                        if (Vector3.Distance(oPoint.position, transform.position) < 0.5f)
                        {
                            movebackFinish();
                        }
                    }
                    break;
                }
            case StateName.AttReady:
                {
                    // With readyAttTimeMax 0.5, the windup lasts just over half a second of
                    // accumulated frame time, after which the counter restarts from 0.
                    readyAttTime += Time.deltaTime;
                    if (readyAttTime > readyAttTimeMax)
                    {
                        readyAttTime = 0;
                        isAttack = true;
                        setState(StateName.Attack);
                        // The target is taken once, at launch, so the dive goes to where the
                        // player was then and does not follow later movement.
                        tempAttPos = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position;
                    }
                    break;
                }
            case StateName.Attack:
                {
                    // Straight-line dive at flyAttSpeed. With the default 10 and a target 8 units
                    // away, it comes within 0.5 after about 0.75 seconds and returns to Idle with
                    // isAttack still set.
                    transform.position = Vector3.MoveTowards(transform.position, tempAttPos, flyAttSpeed * Time.deltaTime);
                    if (Vector3.Distance(tempAttPos, transform.position) < 0.5f)
                    {
                        setState(StateName.Idle);
                    }

                    break;
                }
            case StateName.Die: {
                    // Runs each frame while dead, removing the parent object from the scene's
                    // near-item list.
                    ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject.transform.parent.gameObject);
                    // The flash waits until the delayed bar has drained to 0. isDestroy keeps it
                    // from being restarted by later frames in this state.
                    if (sliderHp2.value <= 0 && !isDestroy)
                    {
                        isDestroy = true;
                        isDead = true;
                    }
                    break;
                }
            case StateName.UnderAttackByPetSkill: {
                    // Update also subtracts deltaTime while hp is above 0, so in this state the
                    // buff counts down twice per frame.
                    buffTime -= Time.deltaTime;
                    if (buffTime <= 0)
                    {
                        setState(StateName.Idle);
                        // When the buff ends, this undoes the pet-specific effect applied on
                        // entry. Only pet 1 shows the Skill_huluan object, so only it needs
                        // hiding.
                        switch (GameBean.player_selectPetID)
                        {
                            case 0:
                                break;
                            case 1:
                                Skill_huluan.SetActive(false);
                                break;
                            case 2:
                                break;
                            case 3:
                                break;
                        }
                    }
                    break;
                }
        }
    }

    #endregion

    #region    private void DestroyByClone()

    void DestroyByClone()
    {

    }
    #endregion
    #region    private void attLogic()
    /// <summary>
    /// Contact is measured from the player's oPointPlayer to centerPosition. When the player is in
    /// state Hua, the enemy takes 999 damage with a 999 range, which passes the range check for
    /// nearby contact. Otherwise it attacks the player through attPlayerb.
    /// </summary>
    private void attLogic()
    {
        if (hp > 0)
        {
            if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
            {
                if (m_playerController.state == MyBear.ActionState.Hua)
                {
                    AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
                    // Because isDieFly is set before UnderAttack, setState(Die) keeps the
                    // CharacterController enabled for this kind of death.
                    isDieFly = true;
                    UnderAttack(999, 999, Vector2.zero, false);
                }
                else
                {
                    attPlayerb();
                }
            }
        }
    }
    #endregion
    #region    private void setState(StateName statename)
    /// <summary>
    /// Die is terminal. Once state is Die, every later call returns here, including the Idle calls
    /// from Reset and the tween callbacks.
    /// </summary>
    private void setState(StateName statename)
    {
        if (state == StateName.Die)
        {
            return;
        }
        // state is assigned before setAnimation. The pet-skill check there sees the new state, so
        // entering UnderAttackByPetSkill plays no clip, while leaving it does.
        state = statename;
        setAnimation(statename);
        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                break;
            case StateName.Run:
                break;
            case StateName.Die:
                {
                    Die();
                    MyActor.atcEvent -= UnderAttack;
                    // Apart from the isDieFly case, the controller is disabled. Either way, the
                    // shrunken, offset collider stops it from blocking anything.
                    if (!isDieFly)
                    {
                        controller.enabled = false;
                    }
                    controller.height = 0;
                    controller.radius = 0;
                    controller.center = Vector3.forward * 10;
                    velocity.x = 0;
                    break;
                }
            case StateName.Attack:
                velocity.x = 0;
                break;
            case StateName.UnderAttackByPetSkill:
                {
                    Debug.Log("enemy14受到 攻击" + GameBean.player_selectPetID);
                    // The buff length depends on the selected pet: 4 seconds for pet 0, 5 for pet
                    // 1 with its effect object shown. Pets 2 and 3 set no buff, so act() returns
                    // to Idle on the next frame.
                    switch (GameBean.player_selectPetID)
                    {
                        case 0:
                            velocity.x = 0;
                            buffTime = 4;
                            break;
                        case 1:
                            Skill_huluan.SetActive(true);
                            velocity.x = 0;
                            buffTime = 5;
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }
                    break;
                }
        }
    }
    #endregion
    #region    private void setAnimation(StateName statename)
    private void setAnimation(StateName statename)
    {
        //巫术攻击时不执行动画（
        if (state != StateName.UnderAttackByPetSkill)
        {
            if (playerAnimation)
            {
                // Cross-fades over 0.1 seconds to the clip named prefix plus state, for example
                // "En14_Attack".
                playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
            }
        }
    }
    #endregion
    #region    private void setAnimationSpeed(StateName statename, float speed)
    private void setAnimationSpeed(StateName statename, float speed)
    {
        playerAnimation[enemyname + statename + ""].speed = speed;
    }
    #endregion
    #region    public override void setDir(int d)
    /**
     * 设置方向
     */

    public override void setDir(int d)
    {
        // Only -1 and 1 rotate the model. Any other value is stored in dir but leaves the rotation
        // unchanged.
        dir = d;
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -130, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 110, 0);
        }
    }
    #endregion
    #region    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    /// <summary>
    /// Handler for MyActor.atcEvent, also called directly by attLogic. It ignores a dead enemy and
    /// hits whose range dis is shorter than the distance from centerPosition to the player.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        //isDir:攻击方向判定，若为真，需判定攻击方向和玩家方向一致才进行攻击。
        //因有巫术全屏扫一遍存在，若方向判定一直为真，则会有死角，小于敌人半身高的障碍物在背后的全民巫术时，该敌人不会受伤。
        if (m_playerController == null || Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }
        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        // The enemy direction is -1 when the player is to the enemy's left.
        int enemyDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;
        // With isDir set, damage only lands when the player faces the enemy: a player on the left
        // must face 1, and a player on the right must face -1. Otherwise the hit is dropped.
        if (isDir)
        {
            if (enemyDir == -1)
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

        hp -= bearAtk;


        // The attack value is passed through the player's getBlood, and the result goes to the
        // cache's Aspirine.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2f);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            // A surviving enemy gets the red tint flash. A killed one goes through setState(Die)
            // instead.
            unAttChangedColor();
        }
        showAttNum(bearAtk);
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
    }
    #endregion
    #region          public override void UnderAttackBySkill ()
    /// <summary>
    /// 宠物巫术攻击
    /// </summary>
    public override void UnderAttackBySkill()
    {
        // The pet skill's damage is a share of hpMax by enemy type. For example, an Elite with
        // hpMax 300 takes 150, a Boss takes 75, an Ordinary enemy takes all 300, and any other
        // type takes 0.
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        int damage = 0;
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                damage = (int)(hpMax);
                break;
            case MyActor.enemyType.Elite:
                damage = (int)(hpMax * .5f);
                break;
            case MyActor.enemyType.Boss:
                damage = (int)(hpMax * .25f);
                break;
            default:
                break;
        }

        hp -= damage;
        showAttNum(damage);

        sliderHp.value = hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
    }
    #endregion
    #region    public override void UnderAttackBySkill(int damage)
    /// <summary>
    /// 大黄的技能攻击
    /// </summary>
    /// <param name="damage">Damage.</param>
    public override void UnderAttackBySkill(int damage)
    {
        // Flat skill damage with the same death check as other hits, but without the tint, hit
        // effect or sound.
        if (hp <= 0)
        {
            return;
        }
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
    }
    #endregion
    #region    private void unAttChangedColor()
    private void unAttChangedColor()
    {
        // Tints the material red for 0.1 seconds, then to white for 0.1 seconds. It always ends on
        // white, whatever the material's colour was before.
        Sequence seq = DOTween.Sequence();
        seq.Append(m_material.DOColor(Color.red, 0.1f));
        seq.Append(m_material.DOColor(Color.white, 0.1f));
        seq.Play();
    }
    #endregion
    #region    public override void UnderAtcByPetSkill()
    /**
     * 被宠物攻击
     * */

    public override void UnderAtcByPetSkill()
    {
        // Skips the base pet-skill handling once hp is 0 or less.
        if (hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }
    #endregion
    #region    private void Die()
    /// <summary>
    /// Reached only through setState(Die). The tween kill stops any patrol in progress, so
    /// moveFinish cannot try to change state afterwards, and the kill counters and drop happen once
    /// per death.
    /// </summary>
    private void Die()
    {
        MyActor.atcEvent -= UnderAttack;
        gameCache.AddKillEnemy1();
        gameCache.AddKillEnemyNum();
        DOTween.Kill(transform, false);

        if (CurEnemyType == MyActor.enemyType.Boss)
        {
            gameCache.KillBoss();
        }

        BearMainController.s_bearMainController
            .GameingControllerMemory
            .GameingProcessMemory
            .m_gameingUIControllerMemory
            .UpdateIconInfo();


        DropItem();
    }
    #endregion

    #region    private void DropItem()
    private void DropItem()
    {
        GameingController.Instance.dropItem(tag, this.transform.position, CurEnemyType);
    }
    #endregion

    #region    public void OnDestroy()
    /// <summary>
    /// Pooled clones only unsubscribe. Other instances go through Reset, which also clears
    /// references and list entries.
    /// </summary>
    public void OnDestroy()
    {
        if (!isClone)
        {
            Reset();
        }
        else
        {
            MyActor.atcEvent -= UnderAttack;
        }
    }
    #endregion

    #region    public void Reset()
    public void Reset()
    {
        // This has no effect when the enemy died, since setState ignores calls after Die.
        setState(StateName.Idle);
        if (ItemSceneController.Instance != null)
        {
            // This removes the enemy's own object, whereas the Die state removes its parent.
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        }
        MyActor.atcEvent -= UnderAttack;
        isDestroy = false;
        m_playerController = null;
        controller = null;
        sliderHp = null;
        sliderHp2 = null;
        oPoint = null;
        playerAnimation = null;
    }
    #endregion

    #region    internal void SkillAttack()
    /// <summary>
    /// Setting a one-second buff stops the enemy from starting an attack and zeroes velocity.x each
    /// frame until Update counts it down.
    /// </summary>
    internal void SkillAttack()
    {
        buffTime = 1f;
    }
    #endregion

    #region    private void delete()
    /// <summary>
    /// Clears the flash flags so a pooled clone starts clean when reused. Clones are removed from
    /// EnemyCloneList and returned to the pool, and other instances have their parent destroyed at
    /// once.
    /// </summary>
    private void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone)
        {
            Debug.Log(GameingController.Instance.GoldPooList.Count);
            Debug.Log("删除克隆怪");

            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
        }
        else
        {
            Debug.Log("删除普通怪");

            Destroy(transform.parent.gameObject, 0);
        }
    }
    #endregion
    #region    public override void fireAtt(int att)
    /// <summary>
    /// Same damage path as UnderAttack, without the range or direction checks, healing or sound.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }

        hp -= att;
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2f);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            // A surviving enemy is not tinted while diving, so the dive's visuals are left alone
            // during the Attack state.
            if (state != StateName.Attack)
            {
                //不晕眩
                unAttChangedColor();
            }
        }
        showAttNum(att);
    }
    #endregion
}
