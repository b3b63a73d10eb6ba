/*
 * Runs a side-scrolling enemy as a per-frame state machine: it idles, patrols between ground
 * edges, chases the player inside a detection box, walks back to an origin point, takes hits from
 * several sources, then flashes and is pooled or destroyed. Update waits until the player
 * controller exists and subscribes to the shared attack event. It then calls act for state logic
 * and the inherited move for motion, places the health bars and runs detection. act counts down
 * the timers and calls setState, which switches the clip and applies each state's entry effects.
 * The damage entry points lower hp when they accept a hit, update the bar and change state through
 * setState; Die hands off to scoring and item drops.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Clips are looked up as enemyname plus a state name, so every StateName except UnderAttackByOther
/// needs a matching clip, such as "En1_Idle".
/// </summary>
public class Enemy1 : MyEnemy
{
    /// <summary>
    /// Member names double as clip-name suffixes, so renaming one breaks the clip lookup in
    /// setAnimation and setAnimationSpeed.
    /// </summary>
    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        UnderAttack,
        UnderAttackByOther,
    }
    /// <summary>
    /// Prefix for clip names and for the enemy data key; with zhangIndex 2 and guanIndex 3,
    /// InitFunc reads "En1_2_3".
    /// </summary>
    public string enemyname = "En1_";
    /// <summary>
    /// Recomputed every frame as the position raised by a third of scale.x, so scale.x 3 puts it 1
    /// unit up; every range and box test measures from here.
    /// </summary>
    private Vector3 centerPosition = Vector3.zero;

    /// <summary>
    /// Contact range, measured in attLogic from centerPosition to the player's oPointPlayer.
    /// </summary>
    public float attRadius = 1.6f;
    public GameObject UnderAttackEffectGameObject;
    public GameObject Skill_huluan;

    public UnityEngine.UI.Slider sliderHp;
    public UnityEngine.UI.Slider sliderHp2;

    /// <summary>
    /// Full size of the detection box around centerPosition; a player inside it starts a pursuit.
    /// </summary>
    public Vector3 attBox = Vector3.zero;
    public float speed = 1;//正常移动
    public float speedPursuit = 2;//追踪报仇的速度
    public float speedBack = 1.5f;
    public StateName state;

    public Transform leftPoint;
    public Transform rightPoint;
    /// <summary>
    /// 原始点
    /// </summary>
    public Transform oPoint;
    #region 无状态切换条件
    /// <summary>
    /// Seconds left in Idle before a direction is chosen and Run starts; re-rolled between
    /// idleTimeMin and idleTimeMax.
    /// </summary>
    float idleTime;
    public float idleTimeMin = 4;
    public float idleTimeMax = 6;

    /// <summary>
    /// Seconds left on a patrol run; it counts down only while patrolling, not while chasing or
    /// returning.
    /// </summary>
    float runTime;
    public float runTimeMin = 2;
    public float runTimeMax = 4;

    /// <summary>
    /// True while chasing at speedPursuit; cleared when the player leaves the box, an edge is
    /// ahead, or an attack finishes.
    /// </summary>
    bool isGoAttack = false;
    /// <summary>
    /// While true, act counts readyAttTime down and enters Attack once it reaches zero.
    /// </summary>
    bool isReadyAttack = false;
    float readyAttTime = 0.5f;
    public float readtAttTimeMax = 0.5f;
    /// <summary>
    /// True while walking back to oPoint at speedBack after an edge stopped a chase; it also blocks
    /// new detection until the point is reached.
    /// </summary>
    bool isBackOP = false;
    /// <summary>
    /// Detection resets this to collisionsTimeMax before each test, so the test runs every frame.
    /// </summary>
    float collisionsTime = 1.0f;
    float collisionsTimeMax = 1.0f;
    #endregion
    #region 动画速度
    /// <summary>
    /// InitFunc applies these speeds; Run's speed is switched to aSpeed_RunAttack when a pursuit
    /// starts and back to aSpeed_Run when it ends.
    /// </summary>
    public float aSpeed_Idle = 1;
    public float aSpeed_Run = 1;
    public float aSpeed_RunBack = 2f;
    public float aSpeed_RunAttack=1.5f;
    public float aSpeed_Die = 1;
    public float aSpeed_Attack = 1;
    public float aSpeed_UnderAttack = 1;
    #endregion
    public Animation playerAnimation;
    #region 属性
    GameingCacheController gameCache;
    /// <summary>
    /// Player facing captured when a directional hit lands; setAttDir uses it for knockback.
    /// </summary>
    int bearDir = 1;
    GameObject m_mesh;
    /// <summary>
    /// Health-bar anchor: local x, and local y plus scale.y so the bar sits above the body.
    /// </summary>
    Vector2 tempHP = Vector2.zero;
    #endregion
    // Use this for initialization
    void Awake()
    {
        saveControllerSize();
        InitFunc();
    }
    /// <summary>
    /// Brings the enemy back to an alive Idle state with data-driven hp and attack, so the same
    /// object can be reused after dying.
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";

        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        restoreControllerSize();

        // Re-enabled here because entering Die can disable the controller.
        controller.enabled = true;
        UnderAttackEffectGameObject.SetActive(false);
        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        groundLaskLayer = LayerMask.GetMask(new string[] { "Map" });

        DataEnemy enemyData = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = enemyData.hp;
        hp = enemyData.hp;
        // hp and hpMax come straight from the data, while att is scaled by the shared hpBase
        // factor.
        att = (int)(enemyData.att * GameData.DATA_Gamebase.hpBase);

        // Both bars start equal, so the trailing bar has nothing to drain.
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;

        resetAttTime();
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        // The material and mesh come from child index 1, so the prefab must keep its model as the
        // second child.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;

        // state is assigned directly first because setState ignores every call while state is Die,
        // which would leave a reused enemy dead.
        state = StateName.Idle;
        setState(StateName.Idle);
        // Unsubscribing and clearing m_playerController make Update subscribe again when it finds
        // the player, so reinitialising does not add a second subscription.
        atcEvent -= UnderAttack;
        m_playerController = null;

        // Cleared so the Die state can arm the death flash again.
        isDestroy = false;
    }

    /// <summary>
    /// UnderAttackByOther gets no speed because setState never plays a clip for it.
    /// </summary>
    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    /// <summary>
    /// Editor drawing of the contact sphere and detection box; calling the edge probes also draws
    /// their ray lines when they hit ground.
    /// </summary>
    public void OnDrawGizmos()
    {
        centerPosition = transform.position + transform.localScale.x / 3 * Vector3.up;
        Gizmos.DrawWireSphere(centerPosition, attRadius);
        Gizmos.DrawWireCube(centerPosition, attBox);
        isDownRight();
        isDownLeft();
    }

    void resetIdleTime()
    {
        // Float Random.Range includes both ends.
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }

    void resetRunTime()
    {
        runTime = Random.Range(runTimeMin, runTimeMax);
    }

    void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }

    public void randomDir()
    {
        // Integer Random.Range excludes the maximum, so it returns 0 or 1 with equal chance.
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }

    void Update()
    {

        centerPosition = transform.position + transform.localScale.x / 3 * Vector3.up;




        // The player controller may not exist during the first frames; the event subscription
        // waits until it does.
        if (m_playerController == null && BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
        {
            m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            atcEvent += UnderAttack;
        }


        if (m_playerController == null)
        {
            return;
        }

        // Living enemies are held on the z = 0 plane; dead ones are left free.
        if (hp > 0)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
        // act sets the velocity and state before the inherited move applies them in the same
        // frame.
        act();
        move();
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        // The bar's scale follows the body at 1 percent.
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f;

        // The second bar drains by hpDownSpeed each frame toward the real value, giving a lagging
        // damage bar; the Die state waits for it to reach zero.
        if(sliderHp2.value>sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        if (m_playerController != null)
        {
            // Detection runs only when alive, not chasing and not returning. For example, a center
            // x of 4 with the player at x 6 faces right via setDir(1). A positive buffTime, set by
            // SkillAttack, keeps the current state instead of switching to Run.
            if (!isBackOP && !isGoAttack && hp > 0)
            {
                if (collisionsTime > 0)
                {
                    collisionsTime = collisionsTimeMax;
                    if (MyTools.collisions(centerPosition, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;
                        if (centerPosition.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);
                        if (buffTime <= 0)
                        {
                            setState(StateName.Run);
                        }
                    }
                }
            }
            else
            {
                // While chasing or returning, a player outside the box ends the chase and restores
                // normal run speed; a walk back to oPoint keeps going.
                if (!MyTools.collisions(centerPosition, attBox, m_playerController.transform.position))
                {
                    setAnimationSpeed(StateName.Run, aSpeed_Run);
                    isGoAttack = false;
                }
            }
        }

        // The death flash counts frames: visibility toggles on every fifth frame and the object is
        // removed on the 51st, so its real length depends on frame rate.
        if (isDead)
        {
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
    bool isDead = false;
    bool isFlash = false;
    int flashCount = 0;
    bool isDestroy;
    bool isAttack;

    void act()
    {
        // The attack windup runs outside the switch, so it advances in any state.
        if (isReadyAttack)
        {
            readyAttTime -= Time.deltaTime;
            if (readyAttTime <= 0)
            {
                readyAttTime = readtAttTimeMax;
                setState(StateName.Attack);
            }
        }
        // Contact with the player is checked every frame, before any state logic.
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {

                    // When the timer expires, the enemy turns away from a drop ahead; otherwise
                    // the side is random. A player in the box then overrides this and sets pursuit
                    // speed.
                    if (isDownLeft())
                    {
                        setDir(1);
                    }
                    else if (isDownRight())
                    {
                        setDir(-1);
                    }
                    else
                    {
                        randomDir();
                    }
                    resetIdleTime();
                    if (MyTools.collisions(centerPosition, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;
                        if (centerPosition.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);
                    }
                    setState(StateName.Run);
                }
                break;
            case StateName.Run:

                // Returning: the enemy moves at speedBack and stops once its x reaches or passes
                // oPoint in the facing direction, for example at x ≤ 3 when facing left toward an
                // oPoint at x 3.
                if (isBackOP)
                {
                    velocity.x = speedBack;
                    velocity.x *= dir;
                    if (dir == -1)
                    {
                        if (gameObject.transform.position.x <= oPoint.position.x)
                        {
                            isBackOP = false;
                            setState(StateName.Idle);
                            setAnimationSpeed(StateName.Run, aSpeed_Run);
                            return;
                        }
                    }
                    else if (dir == 1)
                    {
                        if (gameObject.transform.position.x >= oPoint.position.x)
                        {
                            isBackOP = false;
                            setState(StateName.Idle);
                            setAnimationSpeed(StateName.Run, aSpeed_Run);
                            return;
                        }
                    }

                }
                else
                {
                    if (isGoAttack)
                    {
                        //使用这段逻辑，追玩家
                        velocity.x = speedPursuit;
                        velocity.x *= dir;
                        // An edge ahead abandons the chase, turns the enemy around and sends it
                        // back to oPoint.
                        if (isDownLeft())
                        {
                            isGoAttack = false;
                            isBackOP = true;
                            setDir(1);
                        }
                        else if (isDownRight())
                        {
                            isGoAttack = false;
                            isBackOP = true;
                            setDir(-1);
                        }
                    }
                    else
                    {
                        //移动
                        velocity.x = speed;
                        velocity.x *= dir;
                        runTime -= Time.deltaTime;
                        // runDone ends the patrol at an edge or when runTime expires.
                        runDone();
                    }
                }
                break;
            case StateName.Die:
                // This runs every frame while dead, keeping the parent out of the nearby list.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                // isDestroy makes this fire once; the flash in Update starts only after the
                // trailing bar has fully drained.
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Attack:
                // Attack ends when its clip stops playing.
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                    return;
                }
                break;
            case StateName.UnderAttack:
                // Knockback pushes against the facing direction until the hurt clip finishes.
                // isGoAttack stays set, so the enemy keeps chasing if the player is still in the
                // box.
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                if (!playerAnimation.isPlaying)
                {
                    isGoAttack = true;
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttackByOther:
                // Knockback by other objects lasts a fixed time, not a clip length.
                m_timer += Time.deltaTime;
                if (m_timer > m_attackBackWithExitTime)
                {
                    setState(StateName.Idle);
                }
                break;
            default:
                break;
        }
    }

    void DestroyByClone()
    {
     
    }

    void attLogic()
    {
        // If the player is within attRadius while using the Hua state, the enemy is killed
        // outright; otherwise attPlayerb handles contact damage.
        if (hp > 0 && Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition) <= attRadius)
        {
            //bear处于技能状态时，敌人被击飞
            if (m_playerController.state == MyBear.ActionState.Hua)
            {
                AudioController.Instance.PlayUiClickSound( AudioController.Instance.Enemy_flyClip);
                isDieFly = true;
                // 999 is both the damage and the range, and isDir is false, so the direction check
                // is skipped and the hit always lands on a living enemy.
                UnderAttack(999, 999, Vector2.zero, false);
                return;
            }
            attPlayerb();
        }
    }

    void setState(StateName statename)
    {
        // Die is final: later calls are ignored until InitFunc assigns the state directly.
        if (state == StateName.Die)
        {
            return;
        }
        state = statename;

        // This knockback keeps whatever clip is playing.
        if (statename != StateName.UnderAttackByOther)
        {
            setAnimation(statename);
        }
        // Every transition clears isAttack; only attStart sets it again.
        isAttack = false;
        switch (statename)
        {
            case StateName.Idle:
                velocity.x = 0;
                resetRunTime();
                break;
            case StateName.Run:
                break;
            case StateName.Die:
                // Die runs first, so scoring and the item drop happen once as the state is
                // entered.
                Die();
                atcEvent -= UnderAttack;
                if (!isDieFly)
                {
                    controller.enabled = false;
                }
                // The capsule shrinks to zero and its center moves 10 units along z, off the plane
                // the living actors are held on.
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.Attack:
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                break;
            case StateName.UnderAttackByOther://被别的类击退
                // The push goes against the facing direction.
                velocity = m_attackBackWithBox * -dir;
                m_timer = 0;

                break;
            default:
                break;
        }
    }

    void setAnimation(StateName statename)
    {
        if (playerAnimation)
        {
            // Cross-fades over 0.1 seconds to a clip such as "En1_Attack"; the check skips enemies
            // without an Animation.
            playerAnimation.CrossFade(enemyname + statename + string.Empty, 0.1f);
        }
    }

    void setAnimationSpeed(StateName statename, float speed)
    {
        // The Animation indexer returns null for an unknown name, so the clip must exist.
        playerAnimation[enemyname + statename + string.Empty].speed = speed;
    }

    public override void setDir(int d)
    {
        // Only -1 and 1 rotate the model; any other value changes dir without turning it.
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

    /// <summary>
    /// Edge checks only look in the facing direction; either one, or an expired timer, returns to
    /// Idle, which also zeroes velocity.
    /// </summary>
    public void runDone()
    {
        if (isDownLeft())
        {
            setState(StateName.Idle);
        }
        else if (isDownRight())
        {
            setState(StateName.Idle);
        }
        if (runTime <= 0)
        {
            setState(StateName.Idle);
            resetRunTime();
        }
    }

    /// <summary>
    /// Only attStart and attEnd toggle isAttack outside setState.
    /// </summary>
    public void attStart()
    {
        isAttack = true;
    }

    public void attEnd()
    {
        isAttack = false;
    }

    /// <summary>
    /// Clears all attack flags so the next detection can start a fresh pursuit.
    /// </summary>
    public void attDone()
    {
        isAttack = false;
        isGoAttack = false;
        isReadyAttack = false;
        setState(StateName.Idle);
    }
   
    /// <summary>
    /// Only box hits deal damage; Bear and Ememy hits are ignored and any other value throws.
    /// </summary>
    public override void UnderAttack(int damage, AttackType atkType)
    {
        if (hp <= 0)
        {
            return;
        }

        switch (atkType)
        {
            case AttackType.Bear:
                break;
            case AttackType.Box:
                hp -= damage;
                MyEffect.myEffect.show_Beiji(this.transform.position + Vector3.up * 0.5f, 2f);
                sliderHp.value = hp / hpMax;
                if (hp <= 0)
                {
                    setState(StateName.Die);
                }
                else if (state != StateName.Attack && state != StateName.UnderAttack)
                {
                    setState(StateName.UnderAttackByOther);
                    unAttChangedColor();
                }

                showAttNum(damage);
                break;
            case AttackType.Ememy:
                break;
            default:
                throw new ArgumentOutOfRangeException("atkType", atkType, null);
        }
    }

    /// <summary>
    /// 挖是否和bear碰撞
    /// </summary>
    /// <param name="bearAtk"></param>
    /// <param name="dis"></param>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        // The hit is dropped when the player is unknown or farther than dis from centerPosition.
        if (m_playerController == null || Vector3.Distance(centerPosition, m_playerController.transform.position) > dis)
        {
            return;
        }

        bearDir = m_playerController.dir;

        // -1 means the player is left of the enemy; a directional hit lands only if the bear faces
        // the enemy. For example, a player at x 2 and an enemy at x 5 give -1, so only bearDir 1
        // hurts.
        int enemvDirtmep = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;//敌方水平方向
        if (isDir)//是否要求方向：刀 要求只是一个方向才产生伤害。火焰 不要求方向
        {

            if (enemvDirtmep == -1)//玩家在敌人左侧
            {
                if (bearDir == 1)//bear向右，bear攻击
                {

                }
                else//bear向左，不产生伤害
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

        // Every accepted hit also feeds getBlood's result into the game cache.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(this.transform.position + Vector3.up * 0.5f, 2f);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else if (state != StateName.Attack)
        {
            setAttDir(bearDir, attPower);
            setState(StateName.UnderAttack);
            unAttChangedColor();

        }
        showAttNum(bearAtk);
    }

    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }
        // The hurt state is entered before hp drops. If the hit kills, the later Die call still
        // works because the state is not Die yet.
        setState(StateName.UnderAttack);
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
    }

    void unAttChangedColor()
    {
        // Flashes red then white over 0.2 seconds in total, ending on white whatever the earlier
        // colour was.
        Sequence ss = DOTween.Sequence();
        ss.Append(m_material.DOColor(Color.red, 0.1f));
        ss.Append(m_material.DOColor(Color.white, 0.1f));
        ss.Play();
    }

    public override void UnderAtcByPetSkill()
    {
        if(hp<=0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    private void Die()
    {
        // The bonus of 30 points applies only while UIActivity.isPlayZBS is set.
        if (UIActivity.isPlayZBS)//保卫丝道具生效时，额外增加30积分
        {
            GameingUIController.Instance.addScores(30);
        }

        atcEvent -= UnderAttack;
        gameCache.AddKillEnemy1();
        gameCache.AddKillEnemyNum();
        // Bosses also record a boss kill on top of the two counters.
        if (CurEnemyType == MyActor.enemyType.Boss)
        {
            gameCache.KillBoss();
        }
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        DropItem();
    }

    /// <summary>
    /// 掉落物品
    /// </summary>
    void DropItem()
    {
       GameingController.Instance.dropItem(tag,transform.position,CurEnemyType);
    }

    private int groundLaskLayer = 0;
    private Ray ray;
    public float SampleHeight(Vector3 point)
    {
        // Casts from 1 unit above the point, down at most 10 units, against Map only. It returns
        // the hit distance from that raised origin, or 999 with no hit.
        Vector3 temp = point;
        temp.y = temp.y + 1;
        ray.origin = temp;
        ray.direction = Vector3.down;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10, groundLaskLayer))
        {
            Debug.DrawLine(temp, hit.point);
            return hit.distance;
        }
        return 999;
    }
    private bool isDownLeft()
    {
        if (dir == -1)
        {
            // The probe is 2 units ahead, and a distance over 2 means ground more than 1 unit
            // below the enemy's feet. Ground 0.5 below gives 1.5, so no edge; no hit gives 999, an
            // edge.
            bool b = SampleHeight(transform.position + Vector3.left * 2) > 2;
            return b;
        }
        return false;
    }

    private bool isDownRight()
    {
        if (dir == 1)
        {
            bool b = SampleHeight(transform.position + Vector3.right * 2) > 2;
            return b;
        }
        return false;
    }

    public void OnDestroy()
    {
        // Only non-clone enemies reset here, because pooled clones keep their references for
        // reuse; a clone still leaves the attack event.
        if (!isClone)
        {
            Reset();
        }
        else
        {
            atcEvent -= UnderAttack;
        }
    }

    public void Reset()
    {
        // setState does nothing here for a dead enemy.
        setState(StateName.Idle);
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
        }
       
        atcEvent -= UnderAttack;
        isDestroy = false;
        m_playerController = null;
        controller = null;

        // The Inspector references are cleared, so InitFunc cannot run again on this object
        // afterwards.
        sliderHp = null;
        sliderHp2 = null;
        leftPoint = null;
        rightPoint = null;
        oPoint = null;
        playerAnimation = null;
    }

    /// <summary>
    /// 被火焰雨攻击
    /// </summary>
    internal void SkillAttack()
    {
        // A positive buffTime stops detection in Update from switching into Run.
        buffTime = 1;
    }

    void delete()
    {
        // The flash fields are reset so a pooled clone starts clean when reused.
        isDead = false;
        isFlash = false;
        flashCount = 0 ;
        // Clones leave the clone list and go back to the spawn pool; others have their parent
        // destroyed with zero delay.
        if (isClone)
        {
            Debug.Log(GameingController.Instance.GoldPooList.Count);
            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
        }
        else
        {
            GameObject.Destroy(transform.parent.gameObject,0);
        }
    }


    /// <summary>
    /// Like a box hit, except that an enemy already in the hurt state is hurt again.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= att;
        MyEffect.myEffect.show_Beiji(this.transform.position + Vector3.up * 0.5f, 2f);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else if (state != StateName.Attack)
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();

        }
        showAttNum(att);
    }
}
