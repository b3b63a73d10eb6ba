/*
 * Drives a ground enemy that patrols and charges at the player. Update first finds the player
 * controller, then runs act (a per-frame state machine) and move, keeps the HP bars above the
 * enemy, and starts a rush when the player enters a box around centerPosition. setState is the one
 * entry point for state changes: it plays the matching clip and sets per-state values, and it
 * refuses any change once Die is reached. Damage arrives through UnderAttack (also subscribed to
 * atcEvent), the skill overloads and fireAtt, and each moves the enemy to UnderAttack or Die.
 * After death the mesh blinks, then delete either revives a pooled clone or destroys the parent
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Enemy4 : MyEnemy
{

    /// <summary>
    /// Clip names are built as enemyname plus the state name, so every state that plays an
    /// animation needs a clip named like "En4_Rush".
    /// </summary>
    public enum StateName
    {
        Idle,
        Run,
        Die,
        Rush,
        RushReady,
        Rest,
        UnderAttack,
        UnderAttackByPetSkill,
    }

    public string enemyname = "En4_";
    
    /// <summary>
    /// Contact radius, measured from centerPosition to the player's oPointPlayer, that attLogic
    /// uses.
    /// </summary>
    public float attRadius = 1.6f;
    /// <summary>
    /// Size of the box around centerPosition in which a seen player starts a rush; the editor gizmo
    /// draws it.
    /// </summary>
    public Vector3 attBox = Vector3.zero;

    public GameObject UnderAttackEffectGameObject;
    public GameObject Skill_huluan;

    public float speed = 1;
    public float speedRush = 2;
    public float speedBack = 1.5f;
    public float idleTimeMin = 4;
    public float idleTimeMax = 6;
    public float runTimeMin = 2;
    public float runTimeMax = 4;
    public float rushReadyTimeMax = 0.8f;
    public float rushTimeMax = 2;
    public float restTimeMax = 1.5f;
  
    public float readyAttTimeMax = 0.5f;  
    private float readyAttTime = 0.5f;

    private float collisionsTime = 1;
    private float collisionsTimeMax = 1;

    

    public Slider sliderHp;
    public Slider sliderHp2;

    /// <summary>
    /// Defaults to Idle, which Awake applies through setState.
    /// </summary>
    private StateName state;

    public Transform centerPosition;
    public Transform oPoint;

    private float idleTime;
    private float runTime;
    private float rushReadyTime;
    private float rushTime;
    private float restTime;

    private bool isGoAttack;
    private bool isRest;
    private bool isBackOP;

    public float aSpeed_Idle = 1;
    public float aSpeed_Run = 1;
        public float aSpeed_RunBack = 2;
        public float aSpeed_RunAttack = 1.5f;
        public float aSpeed_RushReady = 1;
        public float aSpeed_Die = 1;
        public float aSpeed_UnderAttack = 1;
        public float aSpeed_Rest = 1;
    public Animation playerAnimation;

    private GameingCacheController gameCache;

    private GameObject m_mesh;
    /// <summary>
    /// Reused every frame for the HP slider's anchored position.
    /// </summary>
    private Vector2 tempHP = Vector2.zero;

    void Awake()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        // Child index 1 is both the mesh that blinks on death and the renderer whose material
        // flashes red on hits.
        m_mesh = transform.GetChild(1).gameObject;
        controller = GetComponent<CharacterController>();
        saveControllerSize();

        resetIdleTime();
        resetRunTime();
        initAnimationSpeed();
        groundLaskLayer = LayerMask.GetMask("Map");
        // Stats are looked up by prefix, chapter and level, e.g. zhangIndex 2 and guanIndex 3 give
        // "En4_2_3"; att is scaled by hpBase.
        DataEnemy temp = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = temp.hp;
        hp = temp.hp;
        att = (int)(temp.att * GameData.DATA_Gamebase.hpBase);
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;

        resetAttTime();
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        // Applies the default Idle state, which starts the Idle clip and rolls a run time.
        setState(state);
        m_material = transform.GetChild(1).GetComponent<Renderer>().material;
    }

    /// <summary>
    /// Each speed is written to the clip named enemyname + state, so every one of these clips must
    /// exist on playerAnimation.
    /// </summary>
    private void initAnimationSpeed()
    {

        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Rush, aSpeed_RunAttack);
        setAnimationSpeed(StateName.RushReady, aSpeed_RushReady);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
        setAnimationSpeed(StateName.Rest, aSpeed_Rest);


    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.DrawWireCube(centerPosition.position, attBox);

        // These probes raycast and draw debug lines, so the ledge and wall checks show up in the
        // Scene view.
        isDownRight();
        isDownLeft();
        SampleWidth(centerPosition.position, Vector3.right * dir);
    }

    void resetIdleTime()
    {
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }

    void resetRunTime()
    {
        runTime = Random.Range(runTimeMin, runTimeMax);
    }

    void resetAttTime()
    {
        readyAttTime = readyAttTimeMax;
    }

    public void randomDir()
    {
        setDir(Random.Range(0, 2) == 0 ? -1 : 1);
    }

    private void OnEnable()
    {
    }

    void Update()
    {
        // The player controller is fetched lazily; the enemy stays frozen until the game
        // controller exists, and atcEvent gets this handler once, at the moment the player is
        // first found.
        if (m_playerController == null)
        {
            if (BearMainController.s_bearMainController != null)
            {
                if (BearMainController.s_bearMainController.GameingControllerMemory != null)
                {
                    m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                    atcEvent += UnderAttack;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        if (m_playerController == null)
        {
            return;
        }
        act();
        move();

        // The bar sits 0.5 above the top of the body, e.g. local y 1 and scale y 1 give y 2.5, and
        // it is scaled to 1% of the enemy's scale.
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y + 0.5f);
        sliderHp.rectTransform().anchoredPosition = tempHP;
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f;
        // The second bar lags behind the real one and drains by hpDownSpeed per frame, which gives
        // a trailing damage effect.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        // Detection only runs while the enemy is not resting, not already attacking and still
        // alive. It turns the enemy toward the player and, unless a buff or stun time is still
        // running, starts the wind-up.
        if (!isRest && !isBackOP && !isGoAttack && hp > 0)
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
                    if (buffTime <= 0)
                    {
                        setState(StateName.RushReady);
                    }
                }
            }

        if (isDead)
        {

            // Every 5 frames the mesh toggles between hidden and shown; once flashCount passes 50
            // (about 51 frames) the object is removed.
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

    void act()
    {
        // Contact with the player is checked every frame before the state logic, whatever the
        // state.
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                idleTime -= Time.deltaTime;
                // When idle time ends, the enemy turns away from any ledge ahead, otherwise picks
                // a random side, then either rushes a player in range or starts running.
                if (idleTime <= 0)
                {


                    //是否为悬崖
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
                        setState(StateName.RushReady);
                    }
                    else
                    {
                        
                        if(buffTime <= 0)
                        {
                            setState(StateName.Run);
                        }
                    }
                }
                break;
            case StateName.Run:
                // Run speed is signed by facing; runDone ends the run at a ledge or when runTime
                // runs out.
                velocity.x = speed;
                velocity.x *= dir;
                runTime -= Time.deltaTime;


                runDone();

                break;

            case StateName.Rush:
                // A rush lasts at most rushTimeMax seconds and ends early at a ledge or at a wall
                // or barrel within 1 unit ahead; every exit goes to Rest and clears isGoAttack so
                // detection can fire again.
                rushTime += Time.deltaTime;
                if (rushTime >= rushTimeMax)
                {
                    rushTime = 0;
                    isGoAttack = false;
                    setState(StateName.Rest);
                    return;
                }
                velocity.x = speedRush;
                velocity.x *= dir;
                if (isDownLeft())
                {
                  
                    isGoAttack = false;
                    setState(StateName.Rest);
                    return;
                }
                else if (isDownRight())
                {
                
                    isGoAttack = false;
                    setState(StateName.Rest);
                    return;
                }
                else if (SampleWidth(centerPosition.position, Vector3.right * dir))
                {
                    isGoAttack = false;
                    setState(StateName.Rest);
                    return;
                }
                break;
            case StateName.RushReady:
                // The enemy stands still for rushReadyTimeMax seconds before charging.
                velocity.x = 0;
                rushReadyTime += Time.deltaTime;
                if (rushReadyTime >= rushReadyTimeMax)
                {
                    rushReadyTime = 0;
                    setState(StateName.Rush);
                }
                break;

            case StateName.Die:
                // The parent is dropped from the nearby-item list. isDead, which starts the
                // blinking, waits until the lagging bar has drained to zero.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (sliderHp2.value <= 0)
                {
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.Rest:
                // After restTimeMax, idleTime is zeroed so Idle makes its next decision on the
                // following frame.
                velocity.x = 0;
                restTime += Time.deltaTime;
                if (restTime > restTimeMax)
                {
                    restTime = 0;
                    isRest = false;
                    idleTime = 0;
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttack:
                // Knockback pushes against the facing direction. Idle resumes only when the hurt
                // clip has finished and buffTime has run out.
                velocity.x = enmeyUnAttSpeed;
                velocity.x *= -dir;
                buffTime -= Time.deltaTime;


                if (!playerAnimation.isPlaying && buffTime <=0)
                {
                    setState(StateName.Idle);

                }
                break;
            case StateName.UnderAttackByPetSkill:
                // buffTime is counted down in this state and during knockback; when it runs out, any effect turned
                // on for the selected pet is switched off.
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(Enemy4.StateName.Idle);

                    // Pet 1 turned Skill_huluan on when this state began, so it is turned off
                    // here.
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

    private void attLogic()
    {
        if (hp > 0)
        {
            // If the player touches the enemy while in the Hua state, the enemy takes 999 damage
            // with range 999 and no facing check, which is enough to kill it through UnderAttack.
            // isDieFly keeps the controller enabled during death.
            if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
            {
                if (m_playerController.state == MyBear.ActionState.Hua)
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

    void setState(StateName statename)
    {
        // Die is final: no later call can leave it, which is why delete writes state directly
        // before reviving a clone.
        if (state == StateName.Die)
        {
            return;
        }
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
            case StateName.Rush:
                rushTime = 0;
                break;
            case StateName.Rest:
                isRest = true;
                break;
            case StateName.Die:
                // On death the handler is unsubscribed, rewards are granted through Die, and the
                // controller is shrunk to zero size with its center moved 10 units forward. The
                // controller is disabled unless the enemy is flying off from a Hua hit.
                Die();
                atcEvent -= UnderAttack;
                if (!isDieFly)
                {
                    controller.enabled = false;           
                }
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                break;

            case StateName.UnderAttackByPetSkill:

                Debug.Log("enemy4受到 攻击" + GameBean.player_selectPetID);
                // Pet 0 freezes the enemy for 4 seconds; pet 1 also shows Skill_huluan and holds
                // it for 5 seconds. Other pets set no buffTime, so act returns to Idle as soon as
                // buffTime is no longer positive.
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

    void setAnimation(StateName statename)
    {
        // setState stores the new state before calling this, so entering UnderAttackByPetSkill
        // keeps the current clip playing.
        if (state != Enemy4.StateName.UnderAttackByPetSkill)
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

    /// <summary>
    /// Only -1 and 1 rotate the model (yaw -90 or 90); any other value is stored in dir without
    /// turning the model.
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

    public void runDone()
    {
        // Several of these branches can fire in one frame; each goes to Idle, and that also rolls
        // a new run time.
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

    private int bearDir = 1;
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }
        if (m_playerController == null)
        {
            return;
        }
        // Hits are ignored when the player is farther than dis from centerPosition.
        if (Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }
        bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;

        // tempDir is -1 when the player is to the left. With isDir set, the hit only lands if the
        // player faces the enemy: a player on the left must have dir 1, a player on the right must
        // have dir -1.
        int tempDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;
        if (isDir)
        {
            if (tempDir == -1)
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
        // The value from the player's getBlood for this damage is passed to gameCache.Aspirine
        // before the hit effect is shown.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2f);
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

    /// <summary>
    /// Knocks the enemy up and removes a share of its max HP by type: all of it for Ordinary, half
    /// for Elite, a quarter for Boss, truncated (e.g. hpMax 101 on a Boss gives 25). Other types
    /// take nothing. There is no hurt state unless the hit kills.
    /// </summary>
    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }
        base.UnderAttackBySkill();
        Debug.Log(this.name + " is underattack by skill");
        velocity.y = 3;
        int temp = 0;
        switch (CurEnemyType)
        {
            case enemyType.Ordinary:
                temp = (int)hpMax;
                break;
            case enemyType.Elite:
                temp = (int)(hpMax * 0.5f);
                break;
            case enemyType.Boss:
                temp = (int)(hpMax * 0.25f);
                break;
            default:
                break;
        }
        hp -= temp;
        showAttNum(temp);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
    }


    /// <summary>  受到技能攻击
    /// 
    /// </summary>
    /// <param name="damage"></param>
    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
        {
            return;
        }


        // UnderAttack is entered before damage is applied, so the hurt sound plays even on a
        // killing hit, and Die follows right after.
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
        // Flashes the material red for 0.1 s, then sets it to white over 0.1 s.
        Sequence squence = DOTween.Sequence();
        squence.Append(m_material.DOColor(Color.red, 0.1f));
        squence.Append(m_material.DOColor(Color.white, 0.1f));
        squence.Play();
    }




    public override void UnderAtcByPetSkill()
    {
        if(hp <= 0)
        {
            return;
        }
        base.UnderAtcByPetSkill();
    }

    /// <summary>
    /// Both this method and the Die branch of setState unsubscribe the handler. Kill counters
    /// update, the boss counter updates for bosses, the UI icons refresh, and drops are chosen by
    /// tag and enemy type.
    /// </summary>
    void Die()
    {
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

    void DropItem()
    {
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
    }
    /// <summary>
    /// 下方是否有障碍物
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public float SampleHeight(Vector3 point)
    {
        // Casts down up to 10 units against the Map layer only; 999 means no ground was found,
        // which the ledge checks read as a drop.
        Vector3 from = point;
        ray.origin = from;
        ray.direction = Vector3.down;
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10, groundLaskLayer))
        {
            Debug.DrawLine(from, hitInfo.point);
            return hitInfo.distance;
        }
        return 999.0f;
    }
    /// <summary>
    /// 前方是否有障碍物
    /// </summary>
    /// <param name="point"></param>
    /// <param name="dirs"></param>
    /// <returns></returns>
    public bool SampleWidth(Vector3 point, Vector3 dirs)
    {
        Vector3 from = point;
        ray.origin = from;
        ray.direction = dirs;
        RaycastHit hitInfo;
        // Only the nearest hit within 5 units is checked; it counts as a wall only if it is tagged
        // Scene_Barell or Map and no more than 1 unit away.
        if (Physics.Raycast(ray, out hitInfo, 5))
        {
            Debug.DrawLine(from, hitInfo.point);
            if (hitInfo.transform.tag == "Scene_Barell" || hitInfo.transform.tag == "Map")
            {
                if (hitInfo.distance <= 1.0f)
                {
                    return true;
                }
            }
        }

        return false;
    }
    Ray ray;
    int groundLaskLayer;
    /// <summary>
    /// 掉崖检测
    /// </summary>
    /// <returns></returns>
    private bool isDownLeft()
    {
        // Probes 1 unit to the left, and only while facing left; ground more than 2 units below
        // (or none at all) counts as a ledge.
        if (dir == -1)
        {
            return SampleHeight(centerPosition.position + Vector3.left) > 2.0f;
        }

        return false;
    }
    /// <summary>
    /// 掉崖检测
    /// </summary>
    /// <returns></returns>
    private bool isDownRight()
    {
        // Mirror of isDownLeft: probes 1 unit to the right, only while facing right.
        if (dir == 1)
        {
            return SampleHeight(centerPosition.position + Vector3.right) > 2.0f;
        }

        return false;
    }

    public void OnDestroy()
    {
        // The instance can already be gone during scene teardown, so it is checked for null first.
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
        }
        atcEvent -= UnderAttack;
        m_playerController = null;
        controller = null;
        sliderHp = null;
        sliderHp2 = null;
        oPoint = null;
        playerAnimation = null;
    }

    internal void SkillAttack()
    {
        // While buffTime is positive, detection and Idle will not start a rush or a run.
        buffTime = 1;
    }







    private bool isDead;
    private bool isFlash;
    private int flashCount;
    void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;

        // Pooled clones have their death counters reset and are revived, taken off the clone list
        // and despawned to the pool; other enemies destroy their parent object.
        if (isClone) {
            // A reused clone starts alive again; state is set first to pass setState's Die guard.
            state = StateName.Idle;
            setState(StateName.Idle);
            reviveClone(sliderHp, sliderHp2);
            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
            return;
        }
        Destroy(transform.parent.gameObject, 0);
    }


    /// <summary>
    /// Same damage path as UnderAttack, but without the range and facing checks and without the
    /// Aspirine call.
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
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }

        showAttNum(att);
    }








}
