/*
 * Runs a flying enemy as a per-frame state machine. Update finds the player controller once it
 * exists, then runs act, which first checks body contact in attLogic. After that it moves the
 * CharacterController by velocity, updates the health bars and plays the death flicker. While idle
 * the enemy patrols along idlePath, going forward on one trip and backward on the next. When the
 * player enters the attPos box it winds up (AttReady), dashes to where the player stood (Attack),
 * then flies back to oPoint. setState is the single place that changes state and animation, and
 * Die cannot be left once set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class Enemy11 : MyEnemy
{
    /// <summary>
    /// Prefix used for two lookups: the data key enemyname + zhangIndex + "_" + guanIndex, and each
    /// animation clip name, such as "En11_Idle".
    /// </summary>
    public string enemyname = "En11_";
    public Animation playerAnimation;
    public GameObject UnderAttackEffectGameObject;
    public GameObject Skill_huluan;
    public Slider sliderHp;
    public Slider sliderHp2;
    public StateName state;
    public Transform[] idlePath;
    /// <summary>
    /// Patrol waypoints copied from idlePath in order; path2 holds the same points reversed.
    /// </summary>
    private Vector3[] path;
    private Vector3[] path2;
    /// <summary>
    /// The sphere of attRadius around this point is the body-contact zone used by attLogic, and
    /// also the origin for the distance check in UnderAttack.
    /// </summary>
    public Transform centerPosition;
    public float attRadius=1.6f;
    /// <summary>
    /// Size of the box centred on attPos; the player standing inside it triggers the wind-up.
    /// </summary>
    public Vector3 attBox = Vector3.zero;
    public Transform attPos;
    /// <summary>
    /// Return point the enemy flies back to after a dash.
    /// </summary>
    public Transform oPoint;
    public float idleTimeMin=4;
    public float idleTimeMax=6;
    public float readyAttTimeMax = 0.5f;
    public float flyTime = 6;
    public float flyAttTime = 2;
    public float flyBackTime = 5;
    public float flyAttSpeed = 10f;
    public float flyAttBackSpeed = 20f;

    public float aSpeed_Idle=1;
    public float aSpeed_Run=1;
    public float aSpeed_AttReady=1.5f;
    public float aSpeed_Die=1;
    public float aSpeed_Attack=1;

    private float idleTime = 0;
    private int bearDir = 1;
    private Vector2 tempHP = Vector2.zero;
    private bool isReadyAttack;
    private float readyAttTime;
    /// <summary>
    /// Player position captured when the dash starts; the dash goes to this fixed point rather than
    /// following the player.
    /// </summary>
    private Vector3 tempAttPos;
    private bool isBackOP;
    private GameingCacheController gameCache;
    private GameObject m_mesh;
    private bool isDead;
    /// <summary>
    /// isFlash and flashCount drive the death flicker once isDead is set.
    /// </summary>
    private bool isFlash;
    private int flashCount;
    /// <summary>
    /// True from the start of a dash until the enemy is back at oPoint. Idle and Run read it to
    /// choose between waiting and flying home, and patrolling.
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// Alternates 0 and 1 so patrol trips switch between path and path2.
    /// </summary>
    private int moveState=0;
    /// <summary>
    /// Keeps the Die branch from starting the flicker more than once.
    /// </summary>
    private bool isDestroy = false;

    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        AttReady,
        UnderAttackByPetSkill,
    };


    void Awake()
    {
        InitFunc();
    }

    public override void InitFunc()
    {
        this.tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;// 敌人碰撞层
        controller = GetComponent<CharacterController>();
        controller.enabled = true;

        resetIdleTime();
        initAnimationSpeed();
        DataEnemy e=GameData.getEnemyData(enemyname+GameBean.zhangIndex+"_"+GameBean.guanIndex);
        hpMax=e.hp;
        hp=e.hp;
        // Attack is scaled and truncated; for example e.att 10 with hpBase 1.5 gives att 15.
        att=(int)(e.att*GameData.DATA_Gamebase.hpBase);
        sliderHp.value = hp / hpMax;
        sliderHp2.value =hp/ hpMax;
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        // Child 1 is taken as the visible mesh: its material flashes red on hits and its
        // GameObject is toggled during the flicker.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
        setState(StateName.Idle);
        isDestroy = false;

        path = new Vector3[idlePath.Length];
        path2 = new Vector3[idlePath.Length];
        // With idlePath A, B, C this gives path A, B, C and path2 C, B, A.
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = idlePath[i].position;
            path2[i] = idlePath[path.Length - i - 1].position;
        }
    }


    void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.AttReady, aSpeed_AttReady);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(attPos.position, attBox);
    }

    void resetIdleTime()
    {
        idleTime = UnityEngine.Random.Range(idleTimeMin, idleTimeMax);
    }

    public void randomDir()
    {
        // The integer Random.Range excludes its upper bound, so the result is 0 or 1 and each
        // facing is equally likely.
        setDir(UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);

    }

    void Update()
    {
        if (m_playerController == null)
        {
            // The player lookup waits for the main controller to exist, and the damage handler is
            // subscribed in the same step. After that m_playerController is set and this block is
            // skipped.
            if ((BearMainController.s_bearMainController != null) && (BearMainController.s_bearMainController.GameingControllerMemory != null))
            {
                m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                atcEvent += UnderAttack;
            }

        }
        if (m_playerController == null)
        {
            return;
        }
        // act runs first, so any velocity change made by the state logic is already in place when
        // tempMove is built on the next line.
        act();
        tempMove.Set(velocity.x, velocity.y,0);
        if (hp > 0)
        {
  
            if (buffTime > 0)
            {
                buffTime -= Time.deltaTime;
                velocity.x = 0;
                if (buffTime <= 0)
                {
                }
            }
            // Moves only while hp is positive; a dead enemy no longer moves through the
            // controller.
            controller.Move(tempMove * Time.deltaTime);
        }
        // Keeps the bar at z 0 and unrotated so it stays flat when setDir turns the body.
        sliderHp.rectTransform().anchoredPosition3D = new Vector3(sliderHp.rectTransform().anchoredPosition.x,
sliderHp.rectTransform().anchoredPosition.y, 0);
        sliderHp.rectTransform().rotation = Quaternion.Euler(0, 0, 0);
        // The second bar trails the first by hpDownSpeed per frame, showing delayed damage; the
        // Die state waits for it to reach 0.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        if (isDead)
        {
            flashCount++;
            // Toggles every 5 frames, so the mesh hides and shows in 5-frame blocks. On frame 51
            // the flickering stops and delete removes the object.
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

    void moveFinish()
    {
        setState(StateName.Idle);
        // Kills the tween without completing it, so nothing further from the patrol path moves the
        // transform.
        transform.DOKill(false);
    }

    void attFinish()
    {
        setState(StateName.Idle);
    }

    void movebackFinish()
    {
        isAttack = false;
        setState(StateName.Idle);
    }

    void act()
    {
        // Contact is checked before the state logic, so a kill from this check puts the enemy into
        // Die within the same frame.
        attLogic();

        switch (state)
        {
            case StateName.Idle:
                // isAttack is still true in Idle right after a dash ends; the enemy hovers until
                // idleTime runs out, then Run flies it home.
                if (isAttack)//如果是攻击者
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
                    // The player inside the detection box turns the enemy toward them. Unless
                    // buffTime is active, the wind-up starts and the patrol countdown is skipped
                    // this frame.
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
                        
                        if (buffTime<=0)
                        {
                            setState(StateName.AttReady);
                            resetIdleTime();
                            return;
                        }
                    }
                    idleTime -= Time.deltaTime;
                    if (idleTime <= 0)
                    {
                        resetIdleTime();

                        // The DOTween path moves the transform directly and calls moveFinish on
                        // arrival, which returns the enemy to Idle.
                        if (moveState == 0)
                        {
                            moveState = 1;
                            transform.DOPath(path, flyTime, PathType.CatmullRom).SetEase(Ease.Linear)
                                     .OnComplete(moveFinish);
                        }else if (moveState == 1)
                        {
                            moveState = 0;
                            transform.DOPath(path2, flyTime, PathType.CatmullRom).SetEase(Ease.Linear)
                                     .OnComplete(moveFinish);
                                     
                        }
                        
                        setState(StateName.Run);
                    }
                    
      
                }

                break;
            case StateName.Run:
                // Movement in Run comes from the tween or from MoveTowards on the transform, so
                // the controller velocity stays zero.
                velocity=Vector2.zero;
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
                            // Stops the patrol tween so it cannot pull the enemy off course during
                            // the wind-up and dash.
                            transform.DOKill(false);
                            setState(StateName.AttReady);
                            resetIdleTime();
                            return;
                        }
                    }
                }
                else
                {
                    // MoveTowards never overshoots, so the enemy reaches oPoint and the 0.5
                    // distance test is met.
                    transform.position = Vector3.MoveTowards(transform.position,oPoint.position, flyAttBackSpeed * Time.deltaTime);
                    if (Vector3.Distance(oPoint.position, transform.position) < 0.5f)
                    {
                        movebackFinish();
                    }
                }
                break;
            case StateName.AttReady:
                // With readyAttTimeMax 0.5 at 60 fps, the wind-up lasts about 31 frames before the
                // dash begins.
                readyAttTime += Time.deltaTime;
                if (readyAttTime > readyAttTimeMax)
                {
                    readyAttTime = 0;
                    isAttack = true;

                    setState(StateName.Attack);
                    tempAttPos = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position;

                }

                break;
            case StateName.Attack:
                // At flyAttSpeed 10, a target 5 units away is within 0.5 after about 0.45 seconds.
                transform.position=Vector3.MoveTowards(transform.position, tempAttPos, flyAttSpeed * Time.deltaTime);
                if (Vector3.Distance(tempAttPos, transform.position) < 0.5f)
                {
                    setState(StateName.Idle);
                }

                break;
            case StateName.Die:
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                // The flicker starts only once the trailing bar has drained to 0.
                if (sliderHp2.value <= 0 && !isDestroy)
                {
                    isDestroy = true;
                    isDead = true;
                }
                break;
            case StateName.UnderAttackByPetSkill:
                // Counts down the pet-skill stun, then returns to Idle and, for pet 1, hides the
                // effect that was shown on entry.
                buffTime -= Time.deltaTime;

                if (buffTime <= 0)
                {
                    setState(StateName.Idle);

                    if (GameBean.player_selectPetID == 0)
                    {

                    }
                    else if (GameBean.player_selectPetID == 1)
                    {


                        Skill_huluan.SetActive(false);
                    }
                    else if (GameBean.player_selectPetID == 2)
                    {

                    }
                    else if (GameBean.player_selectPetID == 3)
                    {

                    }

                }

                break;
        }
    }

    void DestroyByClone()
    {

   }

    void attLogic()
    {
        // Contact applies only while alive and when the player's point is within attRadius of
        // centerPosition. If the player is in the Hua state, the enemy instead takes 999 damage
        // with range 999, with no facing check, and flies off.
        if (hp > 0&& Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            if (m_playerController.state == MyBear.ActionState.Hua)
            {
                AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
                isDieFly = true;
                UnderAttack(999, 999,Vector2.zero, false);
                return;
            }

            attPlayerb();
        }
    }

    void setState(StateName statename)
    {
        // Die is terminal: once set, every later state request is ignored.
        if (state==StateName.Die)
        {
            return;
        }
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
                Die();          
                atcEvent -= UnderAttack;
                if (!isDieFly)
                {
                    controller.enabled = false;  
                }
                // Shrinks the collider and moves its centre 10 units forward so the corpse stops
                // blocking the player. The controller itself stays enabled when isDieFly is set.
                controller.height = 0f;//关闭碰撞器
                controller.radius = 0f;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;


            case StateName.Attack:
                velocity.x = 0;
                break;
            case StateName.UnderAttackByPetSkill:
                UnityEngine.Debug.Log("enemy1受到 攻击" + GameBean.player_selectPetID);
                // Pet 0 stuns for 4 seconds. Pet 1 stuns for 5 seconds and also shows the
                // Skill_huluan effect.
                if (GameBean.player_selectPetID == 0)
                {
                    velocity.x = 0;
                    buffTime = 4.0f;
                }
                else if (GameBean.player_selectPetID == 1)
                {
                    Skill_huluan.SetActive(true);                    
                    velocity.x = 0;
                    buffTime = 5.0f;
                }
                else if (GameBean.player_selectPetID == 2)
                {
                }
                else if (GameBean.player_selectPetID == 3)
                {                   
                }               
                break;
        }
    }

    void setAnimation(StateName statename)
    {
        // state is assigned before this call, so entering UnderAttackByPetSkill keeps the current
        // clip. Leaving that state plays the new clip, because state has already changed.
        if (state == StateName.UnderAttackByPetSkill)
        {
            return;
        }
        if (playerAnimation)
        {
            playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
        }
    }

    void setAnimationSpeed(StateName statename,float speed)
    {
        // Requires a clip named enemyname plus the state name for every state passed in, for
        // example "En11_AttReady".
        playerAnimation[enemyname + statename + ""].speed = speed;
    }

    /**
 * 朝向
 */
    public override void setDir(int d)
    {
        // Only -1 and 1 rotate the model, to yaw -130 and 110; any other value is stored without
        // turning.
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

    public override void UnderAttack (int bearAtk, float dis,Vector2 attPower, bool isDir)
    {
        // The hit is ignored if the enemy is dead, there is no player yet, or the player is
        // farther than dis from centerPosition.
        if (hp <= 0)
        {
            return;
        }

        if (m_playerController==null)
        {
            return;
            
        }
        if (Vector3.Distance(centerPosition.position,m_playerController.transform.position) > dis)
        {
            return;
        }
        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        // This local dir hides the inherited dir field and gives the side the player is on: -1
        // when the player is to the left.
        int dir = (BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x <
                   gameObject.transform.position.x)
                      ? -1
                      : 1;

        // For directional hits, damage counts only if the player faces the enemy. For example,
        // with the player at x 2 and the enemy at x 5, dir is -1 and the hit needs bearDir 1.
        if (isDir)
        {
            if (dir == -1)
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
       
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f,2.0f);
        sliderHp.value = hp / hpMax;

        // A killing hit enters Die; a non-lethal hit flashes the material red.
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            unAttChangedColor();
        }

        showAttNum(bearAtk);
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
    }


    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        UnityEngine.Debug.Log(this.name + " is underattack by skill");



        // Skill damage depends on enemy type: Ordinary loses all of hpMax, Elite half and Boss a
        // quarter. For example, a Boss with hpMax 200 loses 50 per hit and needs 4 hits; unlisted
        // types take 0.
        int curSubHp = 0;
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                curSubHp = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                curSubHp = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                curSubHp = (int)(hpMax * 0.25f );
                break;
            default:
                break;

        }

        hp -= curSubHp;
        showAttNum(curSubHp);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
    }
    public override void UnderAttackBySkill(int damage)
    {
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
    void unAttChangedColor()
    {
        // Red for 0.1 seconds, then back to white over 0.1 seconds, 0.2 seconds in total.
        var sequence = DOTween.Sequence();
        sequence.Append(m_material.DOColor(Color.red, 0.1f));
        sequence.Append(m_material.DOColor(Color.white, 0.1f));
        sequence.Play();
    }

    /// <summary>
    /// The base pet-skill handling runs only while the enemy is alive.
    /// </summary>
    public override void UnderAtcByPetSkill()
    {
        if (hp <= 0)
        {
            return;
        }

        base.UnderAtcByPetSkill();


    }
    void Die()
    {
        // Runs once from setState(Die): updates kill counters and the boss count, refreshes the UI
        // icons, then drops loot at the death position.
        atcEvent -= UnderAttack;
        gameCache.AddKillEnemy1();
        gameCache.AddKillEnemyNum();
        if (CurEnemyType == MyActor.enemyType.Boss)
        {
            gameCache.KillBoss();
        }

  
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();


        //分离不同敌人行为
        DropItem();
    }

    void DropItem()
    {
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);


    }

    /// <summary>
    /// Non-clones clear their references through Reset; pooled clones only unsubscribe their
    /// handler.
    /// </summary>
    public void OnDestroy()
    {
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
        // When the enemy is already dead, this call is ignored because Die is terminal.
        setState(StateName.Idle);

        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);

        }
        atcEvent -= UnderAttack;
        isDestroy = false;


        m_playerController = null;
        controller = null;

        sliderHp = null;
        sliderHp2 = null;
        oPoint = null;
        playerAnimation = null;

    }


    /// <summary>
    /// One second of buffTime blocks the wind-up and zeroes horizontal velocity in Update until it
    /// expires.
    /// </summary>
    internal void SkillAttack()
    {
        buffTime = 1.0f;
    }


    void delete()
    {
        // The flicker fields are cleared first so a pooled clone starts clean when reused. Clones
        // go back to the spawn pool; other enemies have their parent destroyed.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone)
        {
            UnityEngine.Debug.Log(GameingController.Instance.GoldPooList.Count);

            UnityEngine.Debug.Log("删除克隆怪");
            GameingController.Instance.EnemyCloneList.Remove((transform.parent.gameObject));
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            UnityEngine.Debug.Log(GameingController.Instance.GoldPooList.Count);
        }
        else
        {
            UnityEngine.Debug.Log("删除普通怪");
            Destroy(transform.parent.gameObject, 0f);
        }

    }



    /// <summary>
    /// Fire damage skips the range and facing checks and the hurt sound, and it does not flash red
    /// while the enemy is dashing.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }

        hp -= att;
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2.0f);
        sliderHp.value = hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            if (state != StateName.Attack)  unAttChangedColor();
        }

        showAttNum(att);
    }
}
