/*
 * A Unity enemy that patrols, attacks the player and takes damage, run by a per-frame state
 * machine. Update first waits for the player controller and then subscribes UnderAttack to the
 * shared attack event. After that it runs act() for the state logic and move(), and keeps the
 * health bar over the enemy. Every state change goes through setState, which cross-fades a clip
 * named by enemyname plus the state name and applies that state's entry effects. Damage from
 * UnderAttack, the skill overloads and fireAtt lowers hp, updates the slider and enters Die at
 * zero or below. After death the trailing bar drains, the mesh blinks, and delete() returns the
 * object to the pool or destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Enemy5 : MyEnemy
{
    public enum StateName
    {
        Idle, Run, Die, Attack, UnderAttack, UnderAttackByPetSkill,
    }

    public GameObject UnderAttackEffectGameObject;
    public GameObject Skill_huluan;

    /// <summary>
    /// Prefix used for two lookups: the data key in Awake (zhangIndex 2 and guanIndex 3 give
    /// "En5_2_3") and animation clip names (state Run gives "En5_Run").
    /// </summary>
    public string enemyname = "En5_";

    public float attRadius = 1.6f;
    public Vector3 attBox = Vector3.zero;

    public float speed = 1f;
    public float attSpeed = 1f;
    public float attHeight = 15f;
    public float idleTimeMin = 4f;
    public float idleTimeMax = 6f;
    public float runTimeMin = 2f;
    public float runTimeMax = 4f;
    /// <summary>
    /// Seconds the player must stay inside attBox before the next attack; see attLogic for how the
    /// timer is preset.
    /// </summary>
    public float readtAttTimeMax = 2f;

    public float aSpeed_Idle = 1f;
    public float aSpeed_Run = 1f;
    public float aSpeed_Die = 1f;
    public float aSpeed_Attack = 1f;
    public float aSpeed_UnderAttack = 1f;

    public Slider sliderHp;
    public Slider sliderHp2;

    /// <summary>
    /// Defaults to Idle, the first enum member, so Awake's setState(state) starts the enemy idle.
    /// </summary>
    StateName state;

    public Transform centerPosition;

    bool isAttMove;

    float idleTime;
    float runTime;
    float readyAttTime;


    public Animation playerAnimation;

    GameingCacheController gameCache;

    GameObject m_mesh;

    int bearDir = 1;

    /// <summary>
    /// isDead turns true once the trailing bar reaches zero in the Die state; flashCount then
    /// counts frames of the blink.
    /// </summary>
    bool isDead;
    bool isFlash;
    int flashCount;

    Ray ray;
    /// <summary>
    /// Mask of the "Map" layer, so SampleHeight only hits ground geometry.
    /// </summary>
    int groundLaskLayer;

    /// <summary>
    /// Reused each frame for the health bar position so no new vector is made.
    /// </summary>
    Vector2 tempHP = Vector2.zero;

    void Awake()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;

        controller = GetComponent<CharacterController>();
        saveControllerSize();

        resetIdleTime();
        resetRunTime();

        initAnimationSpeed();

        groundLaskLayer = LayerMask.GetMask("Map");

        // att is the table value scaled by the shared hpBase factor; hp and hpMax start equal.
        DataEnemy data = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = data.hp;
        hp = data.hp;
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        // Both sliders start at the same ratio, so the trailing bar shows no gap until damage is
        // taken.
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;

        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;

        // With state still Idle, this plays the idle clip, zeroes velocity.x and rolls a new run
        // time.
        setState(state);

        // Uses the second child as the visible body: its material is tinted on hits and its object
        // is hidden and shown while blinking after death.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
    }

    void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);

        // These calls cast ground rays and draw debug lines. Each only tests the side the enemy
        // faces.
        isDownRight();
        isDownLeft();
    }

    void resetIdleTime()
    {
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }

    void resetRunTime()
    {
        runTime = Random.Range(runTimeMin, runTimeMax);
    }

    public void randomDir()
    {
        // Integer Random.Range excludes the max, so the result is 0 or 1, giving -1 or 1 with
        // equal chance.
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }

    void OnEnable()
    {
    }
    
    void Update()
    {
        // The player may not exist yet. The subscription happens once, on the first frame the
        // controller is found, and the enemy does nothing before that.
        if(m_playerController == null && 
            BearMainController.s_bearMainController != null &&
            BearMainController.s_bearMainController.GameingControllerMemory != null)
        {
            m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            MyActor.atcEvent += UnderAttack;
        }
        if(m_playerController == null)
        {
            return;
        }

        act();
        move();

        // Places the bar at the enemy's local x, 0.7 above y plus its height scale, and sizes it
        // at 1% of the enemy's scale.
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 0.7f);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f;

        // The second bar drains toward the real one by hpDownSpeed per frame; the Die state waits
        // for it to reach zero.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        if (isDead)
        {
            flashCount++;
            // Toggles every 5 frames, so the mesh is hidden 5 frames and shown 5; on frame 51
            // delete() runs.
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

    void act()
    {
        // The contact check runs in every state; its hp > 0 test keeps a dying enemy from hurting
        // the player.
        attLogic2();

        switch (state)
        {
            case StateName.Idle:
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
                    // At the end of idle the enemy turns away from a drop ahead, or else picks a
                    // random direction.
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
                    
                    // A pending buffTime keeps the enemy idle; the idle timer has already been
                    // rolled again.
                    if(buffTime <= 0f)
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
                runDone();
                attLogic();
                break;
            case StateName.Die:
                // Removes the parent object from the nearby-item list on every frame of dying.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if(sliderHp2.value <=0)
                {
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Attack:
                if (isAttMove)
                {
                    velocity.x = attSpeed;
                    velocity.x *= dir;
                }
                // The attack ends when its clip stops. attMoveStart and attMoveEnd, which are
                // public and not called here, switch the forward lunge on and off.
                if (!playerAnimation.isPlaying)
                {
                    attDone();
                }
                break;
            case StateName.UnderAttack:
                // Knockback pushes the enemy opposite to its facing.
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                if (!playerAnimation.isPlaying && buffTime <= 0f)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttackByPetSkill:
                // In this file buffTime only counts down here. When it expires the enemy returns
                // to Idle, and for pet 1 the skill effect is hidden again.
                buffTime -= Time.deltaTime;
                if(buffTime <= 0f)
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

    private void attLogic2()
    {
        // Body contact: the player's oPointPlayer is inside the attRadius sphere. In the Hua state
        // the player kills the enemy outright with 999 damage over range 999, flagged to fly, and
        // with no direction check.
        if(hp> 0 && Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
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

    void attLogic()
    {
        // Inside the box the enemy turns toward the player and builds up time to attack.
        if (MyTools.collisions(centerPosition.position, attBox, m_playerController.transform.position))
        {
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
                readyAttTime = 0f;
                setState(StateName.Attack);
            }
        }
        else
        {
            // The timer is preset to the maximum, so the first frame inside the box attacks at
            // once. With a maximum of 2, entering gives 2 + dt ≥ 2, so it attacks and resets to 0,
            // and the next attack needs 2 more seconds in the box during Idle or Run.
            readyAttTime = readtAttTimeMax;
        }
    }

    /// <summary>
    /// 攻击过程中朝前冲
    /// </summary>
    public void attMoveStart()
    {
        isAttMove = true;
        // Gives the lunge an upward hop of attHeight.
        velocity.y = attHeight;
    }

    public void attMoveEnd()
    {
        isAttMove = false;
    }

    void setState(StateName statename)
    {
        // Die is final: no later call can leave it until delete() writes the field directly.
        if (state == StateName.Die)
        {
            return;
        }
        state = statename;
        // setAnimation reads the new state, so entering UnderAttackByPetSkill plays no clip.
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

                // A flying death keeps the controller enabled so the body can still move. In both
                // cases it is shrunk to zero and its centre is moved 10 units forward.
                if (!isDieFly)
                {
                    controller.enabled = false;
                }

                controller.height = 0f;
                controller.radius = 0f;
                controller.center = Vector3.forward * 10;

                velocity.x = 0f;
                break;
            case StateName.Attack:
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                break;
            case StateName.UnderAttackByPetSkill:
                Debug.Log("enemy1受到 攻击" + GameBean.player_selectPetID);
                switch (GameBean.player_selectPetID)
                {
                    // Pet 0 freezes the enemy for 4 s and pet 1 shows Skill_huluan for 5 s; other
                    // ids only change the state.
                    case 0:

                        velocity.x = 0;

                        buffTime = 4f;

                        break;
                    case 1:
                        Skill_huluan.SetActive(true);
                        velocity.x = 0;
                        buffTime = 5f;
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

    void setAnimation(StateName statename)
    {
        if (state != StateName.UnderAttackByPetSkill)
        {
            if (playerAnimation)
            {
                playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
            }
        }
    }

    void setAnimationSpeed(StateName statename, float speed)
    {
        playerAnimation[enemyname + statename + ""].speed = speed;
    }

    public override void setDir(int d)
    {
        // Values other than ±1 are stored but leave the rotation unchanged. A ±90° turn about Y
        // faces the model along ±x.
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

    public void runDone()
    {
        // Running stops at a drop ahead or when runTime runs out; entering Idle also rolls a new
        // run time.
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

    public void attDone()
    {
        setState(StateName.Idle);
    }

    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if(hp <= 0)
        {
            return;
        }

        // dis is the hit's reach, measured from the player to the enemy centre.
        if (m_playerController == null || Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }
        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;

        //临时，计算敌人是否在背后
        int enemyDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;

        //如果是单方位的攻击，判断敌人是否在攻击方向上
        if (isDir)
        {
            // enemyDir is -1 when the player is left of the enemy. A one-sided hit lands only if
            // the player faces the enemy: it needs bearDir 1 when the enemy is to the right, and
            // bearDir -1 otherwise.
            if (enemyDir == -1)
            {
                //要么攻击方向为-1，要么熊反向为-1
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
                if (bearDir != -1)
                {
                    return;
                }
            }

        }

        hp -= bearAtk;
        
        // Passes the value the player's getBlood returns for this damage on to the game cache.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));

        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2f);

        sliderHp.value = hp / hpMax;
        // Hits during an attack do not interrupt it: damage and the number still apply, but there
        // is no hurt state or red flash.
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

    public override void UnderAttackBySkill()
    {
        if(hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(name + " is underattack by skill");

        velocity.y = 3;

        int damage = 0;

        // Ordinary enemies lose all of hpMax, Elite half and Boss a quarter, truncated by the int
        // cast: hpMax 301 as Boss gives 75. Any other type takes 0.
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
            return;

        // Unlike UnderAttack, this enters the hurt state before the damage and even during an
        // attack.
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
        if(hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }

    void unAttChangedColor()
    {
        // Tints red and then white, 0.1 s each.
        Sequence seq = DOTween.Sequence();

        seq.Append(m_material.DOColor(Color.red, 0.1f));

        seq.Append(m_material.DOColor(Color.white, 0.1f));

        seq.Play();
    }

    void Die()
    {
        // In that mode each kill adds 50 points.
        if (UIActivity.isPlayZBS)
        {
            GameingUIController.Instance.addScores(50);
        }

        // setState's Die case unsubscribes again right after. Removing a handler that is already
        // gone from a C# event does nothing.
        MyActor.atcEvent -= UnderAttack;
        //击杀计数
        gameCache.AddKillEnemy1();
        //击杀总数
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
        // Drops use the "Enemy" tag set in Awake.
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
    }

    public float SampleHeight(Vector3 point)
    {
        // Casts straight down from 1 unit above the point, with no distance limit, on the Map
        // layer. It returns the hit height, or -99999 when nothing is below, which counts as a
        // drop.
        Vector3 skyPOinsition = point;
        skyPOinsition.y++;
        ray.origin = skyPOinsition;
        ray.direction = Vector3.down;

        RaycastHit info;
        if (Physics.Raycast(ray, out info, Mathf.Infinity, groundLaskLayer))
        {
            Debug.DrawLine(skyPOinsition, info.point);
            return info.point.y;

        }
        return -99999;
    }

    bool isDownLeft()
    {
        if (dir == -1)
        {
            // Compares floored heights two units ahead. With the enemy at y 3.4 (floor 3), ground
            // at 2.9 (floor 2) is a drop but ground at 3.0 is not.
            bool down = Mathf.Floor(SampleHeight(transform.position + Vector3.left * 2)) < Mathf.Floor(transform.position.y);
            return down;
        }
        return false;
    }

    bool isDownRight()
    {
        if (dir == 1)
        {
            bool down = Mathf.Floor(SampleHeight(transform.position + Vector3.right * 2)) < Mathf.Floor(transform.position.y);
            return down;
        }
        return false;
    }

    public void OnDestroy()
    {
        if (ItemSceneController.Instance != null)
        {
            // Removes this object itself, while the Die state removes the parent.
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
        }
        MyActor.atcEvent -= UnderAttack;
        m_playerController = null;
        controller = null;
        sliderHp = null;
        sliderHp2 = null;
        playerAnimation = null;
    }

    internal void SkillAttack()
    {
        // In Idle this blocks Run until buffTime falls, and this file lowers buffTime only in the
        // UnderAttackByPetSkill case.
        buffTime = 1;
    }

    void delete()
    {
        // Clears the blink so a reused clone starts visible.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone)
        {
            // A reused clone starts alive again; state is set first to pass setState's Die guard.
            state = StateName.Idle;
            setState(StateName.Idle);
            // Restores the clone through the pool, then takes the parent out of the clone list and
            // despawns it.
            reviveClone(sliderHp, sliderHp2);
            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
        }
        else
        {
            // Non-clones destroy the parent, which holds this enemy.
            Destroy(transform.parent.gameObject, 0f);
        }
    }

    /// <summary>
    /// 火伤
    /// </summary>
    /// <param name="att"></param>
    public override void fireAtt(int att)
    {
        if(hp <= 0)
        {
            return;
        }
        // Same damage path as UnderAttack, but with no range or direction check and no game cache
        // call.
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
