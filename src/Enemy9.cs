/*
 * Runs a ground enemy as a per-frame state machine that patrols, jumps at the player, takes hits
 * and dies. Update first finds the player controller and subscribes UnderAttack to the shared
 * MyActor.atcEvent; after that, each frame runs act for state logic, then move, then places the
 * health bars. setState is the one place that changes state: it plays the matching clip and
 * applies entry effects, and once Die is entered it ignores every later change. Every damage path
 * lowers hp, updates sliderHp and enters UnderAttack or Die. After death the mesh blinks until
 * delete either recycles a pooled clone or destroys the parent object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Enemy9 : MyEnemy
{

    /// <summary>
    /// Each value's name is appended to enemyname to form an animation clip name, so the Animation
    /// component needs a clip for each state except UnderAttackByPetSkill, which never has its
    /// speed set or its clip played.
    /// </summary>
    public enum  StateName
    {

        Idle,
        Run,
        Die,
        Jump,
        Down,
        Ready,
        UnderAttack,
        UnderAttackByPetSkill,
       
    }

	public GameObject UnderAttackEffectGameObject;

    public UnityEngine.GameObject Skill_huluan;
    /// <summary>
    /// Prefix shared by the data lookup key in Awake and by every animation clip name.
    /// </summary>
    public string enemyname = "En9_";
    /// <summary>
    /// Radius around centerPosition checked every frame by attLogic2 for contact with the player.
    /// </summary>
    public float attRadius = 1.6f;
    /// <summary>
    /// Size of the box around centerPosition inside which the player makes this enemy turn and wind
    /// up a jump.
    /// </summary>
    public Vector3 attBox = Vector3.zero;
    public Slider sliderHp;
    public Slider sliderHp2;
    StateName state = StateName.Idle;
    public Transform centerPosition;
    bool isAttMove = false;
    public float speed = 1;
    public float attWidthMin = 1;
    public float attWidthMax = 3;
    public float attHeightMin = 10;
    public float attHeightMax = 20;
    public float idleTimeMin = 4;
    public float idleTimeMax = 6;
    public float runTimeMin = 2;
    public float runTimeMax = 4;
    float idleTime;
    float runTime;
    /// <summary>
    /// While the player is outside attBox, readyAttTime is held at this value. So the first frame
    /// the player enters the box, adding deltaTime already reaches it and Ready starts at once.
    /// After that, Ready repeats only after this many more seconds spent in Idle or Run.
    /// </summary>
    public float readtAttTimeMax = 2f;
    float readyAttTime = 0;
    public Animation playerAnimation;
    public float aSpeed_Idle = 1;
    public float aSpeed_Run = 1;
    public float aSpeed_Die = 1;
    public float aSpeed_Jump = 1;
    public float aSpeed_Down = 1;
    /// <summary>
    /// Ready waits until its clip stops playing, so a lower speed makes the wind-up before the jump
    /// last longer.
    /// </summary>
    public float aSpeed_Ready = 0.4f;
    public float aSpeed_UnderAttack = 1;
    
    /// <summary>
    /// Facing of the player, copied on each hit and used for the facing check in UnderAttack.
    /// </summary>
    private int bearDir = 1;
    private Vector2 tempHP = Vector2.zero;
    private GameingCacheController gameCache;
    private GameObject m_mesh;
    /// <summary>
    /// Set only after death, once the trailing bar has drained; it turns on the blink in Update.
    /// </summary>
    private bool isDead = false;
    //闪烁
    private bool isFlash = false;
    /// <summary>
    /// Counts blink frames. Visibility flips every 5 frames, and delete runs once the count passes
    /// 50, about five hidden-and-shown cycles.
    /// </summary>
    private int flashCount = 0;
    //射线
    private Ray ray;	
    private int groundLaskLayer;


    /// <summary>
    /// The order matters: controller must be fetched before saveControllerSize, and the clips must
    /// exist before initAnimationSpeed. With chapter 2 and level 3 the data key becomes enemyname +
    /// "2_3". setState(state) plays the Idle clip and resets the run timer.
    /// </summary>
    void Awake()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        saveControllerSize();
        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        groundLaskLayer = LayerMask.GetMask(new string[] { "Map" });
        DataEnemy data = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = data.hp;
        hp = data.hp;
        // Attack comes from the data value scaled by the global hpBase factor, then truncated to
        // an int.
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        setState(state);
        // The child at index 1 must carry the renderer; its material is tinted on hits and its
        // object is hidden while blinking.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
    }

    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Jump, aSpeed_Jump);
        setAnimationSpeed(StateName.Down, aSpeed_Down);
        setAnimationSpeed(StateName.Ready, aSpeed_Ready);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    public void OnDrawGizmos()
    {
        //战斗范围
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        // Also calling the edge checks makes their Debug.DrawLine rays appear in the scene view.
        Gizmos.DrawWireCube(centerPosition.position, attBox);
        isDownRight();
        isDownLeft();
    }

    /// <summary>
    /// 重置空闲时间
    /// </summary>
    void resetIdleTime()
    {
        idleTime = UnityEngine.Random.Range(idleTimeMin, idleTimeMax);
    }
    /// <summary>
    /// 重置跑动时间
    /// </summary>
    void resetRunTime()
    {
        runTime = UnityEngine.Random.Range(runTimeMin, runTimeMax);
    }
    /// <summary>
    /// 随机执行方向
    /// </summary>
    public void randomDir()
    {
        // The integer Range excludes its upper bound, so it returns 0 or 1, each with equal
        // chance.
        setDir(UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);
    }
    /// <summary>
    /// 随机跳跃的方向和角度
    /// </summary>
    void randomHeight()
    {
        // The horizontal sign comes from dir, so facing must be set before the jump. attLogic has
        // already turned the enemy toward the player by then.
        velocity.x = UnityEngine.Random.Range(attWidthMin, attWidthMax) * dir;
        velocity.y = UnityEngine.Random.Range(attHeightMin, attHeightMax);
    }


    void Update()
    {
        // The player controller is picked up lazily, and the subscription to the static attack
        // event happens only on that first successful lookup.
        if (m_playerController == null)
        {
            if (BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory)
            {
                m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                MyActor.atcEvent += UnderAttack;
            }

        }
        if (m_playerController == null)
        {
            return;
        }
        act();
        move();
        // Anchors the health bar at the enemy's local x, and at its local y plus its y scale plus
        // 0.7 above that.
        tempHP.Set(this.transform.localPosition.x, this.transform.localPosition.y + this.transform.localScale.y + 0.7f);
        sliderHp.GetComponent<RectTransform>().anchoredPosition = tempHP;
        sliderHp.GetComponent<RectTransform>().localScale = this.transform.localScale * 0.01f;
        // sliderHp2 trails sliderHp by hpDownSpeed per frame to show a delayed bar. The Die state
        // waits for it to reach zero before blinking starts.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }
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
    /// 逻辑处理
    /// </summary>
    void act()
    {
        // Contact with the player is checked in every state, before the state switch; attLogic2
        // itself skips once hp is gone.
        attLogic2();
        switch (state)
        {
            case StateName.Idle:
                velocity = Vector2.zero;
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
                    // When idle time runs out, the enemy turns away from a ledge on its facing
                    // side, or picks a random side if there is none. It starts running only while
                    // no buff timer is active.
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
                    if (buffTime <= 0)
                    {
                        setState(StateName.Run);
                    }
                }
                attLogic();
                break;
            case StateName.Run:
                velocity.x = speed;
                velocity.x *= dir;
                runTime -= Time.deltaTime;
                // runDone may switch to Idle here, and attLogic can still override that in the
                // same frame with Ready or Down.
                runDone();
                attLogic();
                break;
            case StateName.Die:
                // This runs on every frame of death, taking the parent out of the nearby-item
                // list.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (sliderHp2.value <= 0)
                {
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Jump:
                // A negative vertical velocity means the jump has passed its apex.
                if (velocity.y < 0)
                {
                    setState(StateName.Down);
                }
                break;
            case StateName.Ready:
                velocity = Vector2.zero;
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Jump);
                }
                break;
            case StateName.Down:
                if (controller.isGrounded)
                {
                    velocity = Vector2.zero;
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttack:
                // Knockback pushes the enemy opposite to its own facing until the hurt clip ends
                // and any buff has expired.
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                if (!playerAnimation.isPlaying && buffTime <= 0)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttackByPetSkill:
                // Pet-skill effects last only as long as buffTime, which this state counts down.
                // Pet 1's effect object is hidden again when it expires.
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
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
                        default:
                            break;
                    }
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 攻击逻辑
    /// </summary>
    void attLogic2()
    {
        if (hp > 0 && Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {

			// Touching the enemy while the player is in the Hua state kills it outright. The call
			// passes 999 as both damage and distance, so UnderAttack's range check passes, and
			// isDir false skips the facing check. isDieFly keeps the controller enabled when Die
			// is entered.
			if (m_playerController.state == MyBear.ActionState.Hua)
			{
			
                AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
                isDieFly = true;
				UnderAttack(999,999,Vector2.zero,false);
			}
			else
			{
				// Called on every frame that the player stays inside attRadius.
				attPlayerb();
			}
        }

    }
    /// <summary>
    /// 攻击逻辑
    /// </summary>
    void attLogic()
    {
        if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
        {
            // Turns to face the player before winding up.
            if (centerPosition.position.x < m_playerController.transform.position.x)
            {
                setDir(1);
            }
            else
            {
                setDir(-1);
            }
            readyAttTime += Time.deltaTime;
            if (readyAttTime >= readtAttTimeMax)
            {
                readyAttTime = 0;
                setState(StateName.Ready);
            }
        }
        else
        {
            readyAttTime = readtAttTimeMax;
        }
        // This runs after the state's own logic, so leaving the ground forces Down even over a
        // Ready set this frame.
        if (!controller.isGrounded)
        {
            setState(StateName.Down);
        }
    }
    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="statename"></param>
    void setState(StateName statename)
    {
        // Once dead, no other state can be entered. delete writes state directly to get past this
        // check.
        if (state == StateName.Die) return;

        state = statename;
        setAnimation(statename);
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
                MyActor.atcEvent -= UnderAttack;
                if (!isDieFly)
                {
                    controller.enabled = false;
                }
                // Shrinking the controller and moving its center 10 units forward takes the body
                // out of the way of collisions.
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.Jump:
                randomHeight();
                break;
            case StateName.Ready:
                break;
            case StateName.Down:
                break;
            case StateName.UnderAttack:
                AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                break;
            case StateName.UnderAttackByPetSkill:
                // Pet 0 freezes the enemy for 4 seconds. Pet 1 also shows its effect object and
                // freezes it for 5 seconds. Other pet ids leave velocity and buffTime as they are.
                Debug.Log("enemy1受到 攻击" + GameBean.player_selectPetID);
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
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 设置动画
    /// </summary>
    /// <param name="statename"></param>
    void setAnimation(StateName statename)
    {
        // setState assigns state before calling here, so this skips the crossfade for the
        // pet-skill state and lets the current clip keep playing.
        if (state != StateName.UnderAttackByPetSkill)
            if (playerAnimation)
            {
                playerAnimation.CrossFade(enemyname + statename + ("".ToString()), 0.1f);
            }
    }
    /// <summary>
    /// 设置动画速度
    /// </summary>
    /// <param name="statename"></param>
    /// <param name="speed"></param>
    void setAnimationSpeed(StateName statename, float speed)
    {
        playerAnimation[enemyname + statename + ("".ToString())].speed = speed;
    }

    /// <summary>
    /// 一定要先设置 方向
    /// </summary>
    /// <param name="d"></param>
    public override void setDir(int d)
    {
        // Only 1 and -1 rotate the model, to 90 or -90 degrees about Y. Any other value is stored
        // in dir but leaves the rotation unchanged.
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
    /// 跑步执行逻辑
    /// </summary>
    public void runDone()
    {
        // A ledge ahead stops the run; entering Idle also resets the run timer.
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
    /// 攻击执行逻辑
    /// </summary>
    public void attDone()
    {
        setState(StateName.Idle);
    }

    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        // Hits broadcast on the shared event are ignored beyond the distance the attacker passes
        // in.
        if (m_playerController == null || Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }
        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        int playerdir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < this.gameObject.transform.position.x ? -1 : 1;
        // With isDir, the hit counts only if the player faces the enemy. For example, a player to
        // the left (playerdir -1) must face right (bearDir 1), or the hit is dropped.
        if (isDir)
        {
            if (playerdir == -1)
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


        //此处add吃药动作
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));

        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);

        sliderHp.value = hp / hpMax;

        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(bearAtk);
    }

    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(this.name + " is underattack by skill");
        velocity.y = 3;
        int damage = 0;
        // Skill damage is a fraction of max hp. An Ordinary enemy loses all of it and dies, an
        // Elite loses half, and a Boss loses a quarter, so a Boss with hpMax 200 takes 50 per hit
        // and dies on the fourth. Any other type takes 0.
        switch (CurEnemyType)
        {
            case MyActor.enemyType.Ordinary:
                damage = (int)hpMax;
                break;
            case MyActor.enemyType.Elite:
                damage = (int)(hpMax * 0.5f);
                break;
            case MyActor.enemyType.Boss:
                damage = (int)(hpMax * 0.25f);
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


    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }
        //被水轮炮击中
        setState(StateName.UnderAttack);
        hp -= damage;
        showAttNum(damage);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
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
    /// 受攻击改变颜色
    /// </summary>
    void unAttChangedColor()
    {
        // Flashes red for 0.1 s and returns to white over another 0.1 s. This assumes the
        // material's resting colour is white.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(m_material.DOColor(Color.red, 0.1f));
        sequence.Append(m_material.DOColor(Color.white, 0.1f));
        sequence.Play();
    }

    /// <summary>
    /// Called from setState on entering Die. It records the kill, counts a boss kill separately,
    /// refreshes the UI icons and drops an item at the death position.
    /// </summary>
    void Die()
    {
        MyActor.atcEvent -= UnderAttack;
        gameCache.AddKillEnemy1();
        gameCache.AddKillEnemyNum();
        if (CurEnemyType == enemyType.Boss)
        {
            gameCache.KillBoss();
        }
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        DropItem();
    }

    void DropItem()
    {
        GameingController.Instance.dropItem(this.tag, this.transform.position, this.CurEnemyType);
    }
    public float SampleHeight(Vector3 point)
    {
        // Casts down from 1 unit above the point, with no length limit, against the Map layer
        // only. When nothing is hit it returns -99999, which the edge checks read as a drop.
        Vector3 position = point;
        position.y = position.y + 1f;
        this.ray.origin = position;
        this.ray.direction = Vector3.down;
        RaycastHit hitInfo;
        if (Physics.Raycast(this.ray, out hitInfo, Mathf.Infinity, this.groundLaskLayer))
        {
            Debug.DrawLine(position, hitInfo.point);
            return hitInfo.point.y;
        }
        return -99999f;
    }

    bool isDownLeft()
    {
        if (dir == -1)
        {
            // Probes only when facing left, 2 units ahead, and compares floored heights. Standing
            // at y 3.4 (floor 3) over ground at 2.9 (floor 2) reports a drop, while ground at 3.0
            // does not.
            bool result = Mathf.Floor(SampleHeight((transform.position + Vector3.left * 2f))) < Mathf.Floor(transform.position.y);
            return result;
        }
        return false;
    }
    bool isDownRight()
    {
        if (dir == 1)
        {
            // Same check as isDownLeft, mirrored to the right and done only while facing right.
            bool result = Mathf.Floor(SampleHeight((transform.position + Vector3.right * 2f))) < Mathf.Floor(transform.position.y);
            return result;
        }
        return false;
    }
    public void OnDestroy()
    {
        if (ItemSceneController.Instance!=null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        }
        // Unsubscribing keeps the static event from calling into a destroyed enemy.
        MyActor.atcEvent -= UnderAttack;
        m_playerController = null;
        controller = null;
        sliderHp = null;
        sliderHp2 = null;
        playerAnimation = null;
    }



    internal void SkillAttack()
    {
        // Sets a one-second buff timer. Idle will not start running, and UnderAttack will not
        // return to Idle, while buffTime is above zero.
        buffTime = 1;
    }

    void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;
        // Pooled clones are reset to a living Idle enemy and returned to the spawn pool. Other
        // enemies have their parent object destroyed.
        if (isClone)
        {
            // A reused clone starts alive again; state is set first to pass setState's Die guard.
            state = StateName.Idle;
            setState(StateName.Idle);
            reviveClone(sliderHp, sliderHp2);
            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);

            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
        }
        else
        {
            Destroy(transform.parent.gameObject, 0);
        }
    }



	/// <summary>
	/// Applies damage like UnderAttack but without the distance and facing checks or the call to
	/// gameCache.
	/// </summary>
	public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= att;
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(att);
    }
}
