/*
 * A Unity enemy controller that drives a five-state machine (Idle, Run, Attack, UnderAttack, Die)
 * once per frame. Update finds the player, calls act() and then move(), places the health bar, and
 * starts or ends pursuit depending on whether the player is inside attBox around centerPosition.
 * act() counts down the idle and run timers and probes the ground two units ahead with
 * SampleHeight so the enemy turns back at ledges. After a ledge cuts a chase short, act() walks
 * the enemy back to oPoint. Damage comes in through UnderAttack, UnderAttackBySkill and fireAtt,
 * which lower hp and switch to UnderAttack or Die. setState refuses to leave Die, and after death
 * the mesh blinks until delete() removes the parent object.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy13 : MyEnemy
{
    /// <summary>
    /// Each state name is appended to enemyname to form an animation clip name, so the Run state
    /// plays the clip "En13_Run".
    /// </summary>
    public enum StateName
    {
        Idle,
        Run,
        Die,
        Attack,
        UnderAttack
    }

	/// <summary>
	/// This prefix builds both the clip names and the data key in InitFunc.
	/// </summary>
	public string enemyname = "En13_";

    public GameObject Skill_huluan;
    public Slider sliderHp;
    public Slider sliderHp2;
    public StateName state = StateName.Idle;
    public Transform centerPosition;

    /// <summary>
    /// attRadius is the contact range checked in attLogic, and attBox is the larger detection box
    /// that starts a chase. Both are centred on centerPosition.
    /// </summary>
    public float attRadius   = 1.6f;
    public Vector3 attBox = Vector3.zero;
    /// <summary>
    /// This is the point the enemy walks back to after a ledge interrupts a chase. The Run state
    /// stops once the enemy's x reaches oPoint's x.
    /// </summary>
    public Transform oPoint;
    public float speed = 1;
    public float speedPursuit = 2;
    public float speedBack = 1.5f;
    public float idleTimeMin = 4;
    public float idleTimeMax = 6;
    public float runTimeMin = 2;
    public float runTimeMax = 4;
    public float readtAttTimeMax = 0.5f;

    private float idleTime;
    private float runTime;
    private float readyAttTime = 0.5f;

    private float collisionsTime = 1.0f;
    private float collisionsTimeMax = 1.0f;
    /// <summary>
    /// isGoAttack marks an active chase and isBackOP marks the walk back to oPoint. Update only
    /// looks for the player in attBox when both are false.
    /// </summary>
    private bool isGoAttack = false;
    private bool isReadyAttack = false;
    private bool isBackOP = false;

    public Animation playerAnimation;
    public float aSpeed_Idle = 1;
    public float aSpeed_Run = 1;
    public float aSpeed_RunBack = 2;
    /// <summary>
    /// This is the Run clip speed used while chasing. It is swapped back to aSpeed_Run whenever the
    /// chase ends.
    /// </summary>
    public float aSpeed_RunAttack = 1.5f;
    public float aSpeed_Die = 1;
    public float aSpeed_Attack = 1;
    public float aSpeed_UnderAttack = 1;

    private GameingCacheController gameCache;
    private GameObject m_mesh = null;

    private Ray ray;
    /// <summary>
    /// The layer mask holds only the "Map" layer, so SampleHeight's raycast ignores every other
    /// collider.
    /// </summary>
    private int groundLaskLayer;

    /// <summary>
    /// This holds the player's facing, read in UnderAttack for the directional hit check.
    /// </summary>
    private int bearDir = 1;

    /// <summary>
    /// setState(Die) sets the controller's height and radius to zero. InitFunc calls
    /// restoreControllerSize before it re-enables the controller.
    /// </summary>
    void Awake()
    {
        saveControllerSize();
        InitFunc();
    }

    /// <summary>
    /// InitFunc resets the enemy to Idle with full hp. Stats come from a key built as prefix,
    /// zhangIndex, "_" and guanIndex, so indices 2 and 5 give "En13_2_5". att is truncated to an
    /// int: 10 × 1.5 gives 15.
    /// </summary>
    public override void InitFunc()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        restoreControllerSize();
        controller.enabled = true;
        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        groundLaskLayer = LayerMask.GetMask("Map");
        DataEnemy data = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = data.hp;
        hp = data.hp;
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        // The main bar and the trailing bar both start full.
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;
        resetAttTime();
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        // Child 1 is used as the mesh. Its material is flashed red on hits, and its GameObject is
        // toggled during the death blink.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
        
        state = StateName.Idle;
        isDestroy = false;
    }

    void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    /// <summary>
    /// Calling isDownRight and isDownLeft here draws their raycast lines in the scene view. Only
    /// the call that matches the current dir actually casts.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);
        isDownRight();
        isDownLeft();
    }


    void resetIdleTime()
    {
        idleTime = UnityEngine.Random.Range(idleTimeMin, idleTimeMax);
    }

    void resetRunTime()
    {
        runTime = UnityEngine.Random.Range(runTimeMin, runTimeMax);
    }

    void resetAttTime()
    {
        readyAttTime = readtAttTimeMax;
    }

    public void randomDir()
    {
        // The integer Range(0, 2) returns 0 or 1, so each direction comes up half the time.
        setDir(UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);
    }

    /// <summary>
    /// This vector is reused every frame when placing the health bar.
    /// </summary>
    Vector2 tempHP = Vector2.zero;

    void Update()
    {
        // The player is looked up lazily and atcEvent is subscribed when it is first found. Reset
        // sets m_playerController back to null, so the next successful lookup subscribes again.
        if(m_playerController == null)
        {
            if(BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
            {
                m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                atcEvent += UnderAttack;
            }
        }
        if(m_playerController == null)
        {
            return;
        }
        // act() runs before move(), so any velocity act() sets this frame is in place when move()
        // is called.
        act();
        move();

        // The bar sits 1.5 above the top of the enemy: local y 3 with scale y 1 places it at 5.5.
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 1.5f);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f * 2;
        // sliderHp2 falls toward sliderHp by hpDownSpeed each frame, which gives a delayed
        // trailing bar. The Die state waits for it to reach zero.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }
	
        if(m_playerController != null)
		{
          

			// A chase starts only while alive, not already chasing and not walking back. The enemy
			// turns toward the player and speeds up the Run clip. While buffTime is positive the
			// state is left unchanged.
			if (isBackOP == false && isGoAttack == false && hp>0 )
			{
				if (collisionsTime > 0)
				{
					collisionsTime = collisionsTimeMax;
                    if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
					{
						isGoAttack = true;
                        if (centerPosition.position.x < m_playerController.transform.position.x)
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
                
                // While chasing or walking back, losing the player from attBox ends the chase and
                // restores normal run speed. It does not clear isBackOP.
                if (!MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
				{
					setAnimationSpeed(StateName.Run, aSpeed_Run);
					isGoAttack = false;
				}
			}
		}

        // flashCount rises every frame and isFlash flips every fifth frame, so the mesh hides and
        // shows in five-frame spans. Once flashCount passes 50, delete() runs.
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

    /// <summary>
    /// act() first runs the ready-attack countdown and the contact check, then the per-state logic.
    /// </summary>
    void act()
    {
        if (isReadyAttack)
        {
            readyAttTime -= Time.deltaTime;
            if (readyAttTime <= 0)
            {
                readyAttTime = readtAttTimeMax;
                setState(StateName.Attack);
            }
        }
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
					// isDownLeft can only be true while facing left, so the enemy turns away from
					// whichever side has a drop. With no drop on either side it picks a random
					// direction.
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

                    // If the player is already inside the box when idling ends, the enemy starts
                    // running as a chase.
                    if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
                    {
                        isGoAttack = true;
                        setAnimationSpeed(StateName.Run, aSpeed_RunAttack);
                    }
                    setState(StateName.Run);
                }
                break;
            case StateName.Run:
                // While walking back the enemy moves at speedBack. For example, facing left with
                // oPoint at x 4, it stops once its x is 4 or less and becomes Idle.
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
                else if (isGoAttack)
                {
                    velocity.x = speedPursuit;
                    velocity.x *= dir;
                    // A ledge ahead during a chase aborts it: the enemy turns around and walks
                    // back toward oPoint.
                    if (isDownLeft())
                    {
                        isGoAttack = false;
                        isBackOP = true;
                        setDir(1);
                        return;
                    }
                    else if (isDownRight())
                    {
                        isGoAttack = false;
                        isBackOP = true;
                        setDir(-1);
                        return;
                    }
                    // timeCount only advances in this branch, so the facing toward the player is
                    // re-checked every 60 chase frames.
                    timeCount++;
                    if (timeCount % 60 == 0)
                    {
                        if (centerPosition.position.x < m_playerController.transform.position.x)
                        {
                            setDir(1);
                        }
                        else
                        {
                            setDir(-1);
                        }
                    }
                }
                else
                {
                    // Wandering moves at speed and spends runTime. runDone then decides whether to
                    // go idle.
                    velocity.x = speed;
                    velocity.x *= dir;
                    runTime -= Time.deltaTime;
                    runDone();
                }
                break;
            case StateName.Die:
                // The parent object is removed from SceneNearitemList on every frame spent in Die.
                // isDestroy makes sure the blink is started only once, after the trailing bar
                // empties.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (sliderHp2.value <= 0 && isDestroy == false)
                {
                    isDestroy = true;
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Attack:
                // Attack ends when its clip stops playing, and attDone then returns the enemy to
                // Idle.
                if (playerAnimation.isPlaying == false)
                {
                    attDone();
                }
                else
                {
                    if (m_playerController == null)
                    {
                        return;
                    }
                }
                break;
            case StateName.UnderAttack:
                // The enemy is knocked back opposite its facing. When the hurt clip finishes it
                // resumes the chase.
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                if (playerAnimation.isPlaying == false)
                {
                    isGoAttack = true;
                    setState(StateName.Run);
                }
                break;
        }
    }

    void DestroyByClone()
    {

       
    }

    /// <summary>
    /// 检测攻击人物
    /// </summary>
    void attLogic()
    {
        if (hp > 0)
        {
			if(Vector3.Distance( m_playerController.oPointPlayer.position,centerPosition.position)<= attRadius)
			{
				if(m_playerController.state == MyBear.ActionState.Hua)
				{
					AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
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

    /// <summary>
    /// Once in Die, every later change is ignored. Otherwise setState crossfades to the state's
    /// clip and clears isAttack. The Die branch still runs on first entry because state is only
    /// compared before it is set.
    /// </summary>
    void setState(StateName statename)
    {
        if (state == StateName.Die)
        {
            return;
        }
        state = statename;

        setAnimation(statename);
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
                Die();
                atcEvent -= UnderAttack;
                if(!isDieFly)
                {
                    controller.enabled = false;
                   
                }
                // The collider is collapsed and its centre is moved 10 units forward. Velocity is
                // zeroed so the corpse stops sliding.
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
        }
    }

    void setAnimation(StateName statename)
    {
        // The crossfade lasts 0.1 s and is skipped when the Animation reference is null, as it is
        // after Reset.
        if (playerAnimation)
        {
            playerAnimation.CrossFade((enemyname + statename + ""), 0.1f);
        }
    }

    void setAnimationSpeed(StateName statename, float speed)
    {
        // There is no null check here, so playerAnimation must be assigned and the clip must
        // exist.
        playerAnimation[enemyname + statename + ""].speed = speed;
    }

    /// <summary>
    /// dir 1 faces yaw 90 and dir -1 faces yaw -90. Any other value is stored but leaves the
    /// rotation unchanged.
    /// </summary>
    public override void setDir(int d)
    {
        dir = d;
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        }

    }

    /// <summary>
    /// Both a ledge ahead and an expired timer send the enemy to Idle. When that idle period ends,
    /// the Idle branch turns it away from the ledge.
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

    public void attStart()
    {
        isAttack = true;
    }

    public void attEnd()
    {
        isAttack = false;
    }

    /// <summary>
    /// attDone clears every attack flag before going Idle, so a new chase must be detected again
    /// from scratch.
    /// </summary>
    public void attDone()
    {
        isAttack = false;
        isGoAttack = false;
        isReadyAttack = false;
        setState(StateName.Idle);
    }

    /// <summary>
    /// The hit is ignored if the enemy is dead or the player is farther than dis from
    /// centerPosition. When isDir is true, it only lands if the player faces the enemy: a player on
    /// the left must have bearDir 1. A hit during Attack lowers hp but does not interrupt the
    /// attack.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        if(m_playerController == null || Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }
        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        int attdir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;
        if (isDir)
        {
            if (attdir == -1)
            {
                if (bearDir == 1)
                {
                    //可以攻击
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
                    //可以攻击
                }
                else
                {
                    return;
                }
            }

        }

        hp -= bearAtk;
        // The value from m_playerController.getBlood(bearAtk) is passed to gameCache.Aspirine.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2f);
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
        showAttNum(bearAtk);
    }

    /// <summary>
    /// Damage depends on enemy type. Ordinary takes all of hpMax, Elite half and Boss a quarter, so
    /// an elite with 200 hpMax loses 100. Any other type takes 0.
    /// </summary>
    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");
        velocity.y = 3;
        int num = 0;
        switch (CurEnemyType)
        {
            case enemyType.Ordinary:
                num = (int)hpMax;
                break;
            case enemyType.Elite:
                num = (int)(hpMax * 0.5f);
                break;
            case enemyType.Boss:
                num = (int)(hpMax * 0.25f);
                break;
        }
        hp -= num;
        showAttNum(num);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }

    }

    /// <summary>
    /// UnderAttack is entered first, even mid-attack. setState(Die) still works afterwards because
    /// state is not yet Die.
    /// </summary>
    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }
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
        // The material turns red for 0.1 s and then back to white for 0.1 s.
        Sequence sq = DOTween.Sequence();
        sq.Append(m_material.DOColor(Color.red, 0.1f));
        sq.Append(m_material.DOColor(Color.white, 0.1f));
        sq.Play();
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
    /// Die updates the kill counters, counts bosses separately, refreshes the UI icon info and
    /// drops loot.
    /// </summary>
    void Die()
    {
		//停止怪物的普通攻击
		atcEvent -= UnderAttack;
        gameCache.AddKillEnemy1();
        gameCache.AddKillEnemyNum();
        if (CurEnemyType == enemyType.Boss)
        {
            gameCache.KillBoss();
        }
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        DropItem();
    }

    /// <summary>
    /// 掉落金币或钻石。
    /// </summary>
    private void DropItem()
    {
        GameingController.Instance.dropItem(tag, transform.position,CurEnemyType);
    }

    /// <summary>
    /// The ray starts 1 unit above the point and looks 10 units down. A result of 1 means ground
    /// level at the point, and 999 means nothing was hit.
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        Vector3 p = point;
        p.y += 1.0f;

        ray.origin = p;
        ray.direction = Vector3.down;
        RaycastHit hit;
        

        if (Physics.Raycast(ray, out hit, 10.0f, groundLaskLayer))
        {
			Debug.DrawLine(p,hit.point);
            return hit.distance;

        }else
        {
            return 999;
        }
    }

    bool isDownLeft()
    {
        if (dir == -1)
        {
            // A ledge means ground more than 2 below the ray start, which is more than 1 below the
            // point two units to the left.
            bool down = SampleHeight(transform.position + Vector3.left * 2) > 2.0f;
            return down;
        }
        return false;
    }

    bool isDownRight()
    {
        if (dir == 1)
        {
            bool down = SampleHeight(transform.position + Vector3.right * 2) > 2.0f;
            return down;
        }
        return false;
    }

    /// <summary>
    /// Non-clones are fully reset. Clones only drop their atcEvent subscription.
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

    /// <summary>
    /// Reset clears the references this controller holds. setState(Idle) has no effect if the enemy
    /// is already dead.
    /// </summary>
    public void Reset()
    {
        setState(StateName.Idle);

        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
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

    bool isAttack = false;

    /// <summary>
    /// While buffTime is positive, Update's chase start does not switch the state to Run.
    /// </summary>
    internal void SkillAttack()
    {
        buffTime = 1;
    }

    bool isDestroy = false;

    bool isDead = false;

    bool isFlash = false;

    int flashCount = 0;

    int timeCount = 0;

    /// <summary>
    /// The blink fields are cleared so a pooled clone starts clean. Clones are removed from
    /// EnemyCloneList and returned to the spawn pool, and other enemies have their parent
    /// destroyed.
    /// </summary>
    void delete()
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


    /// <summary>
    /// fireAtt works like UnderAttack but has no range or direction check and makes no gameCache
    /// call.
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
        else if (state != StateName.Attack)
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(att);
    }
}
