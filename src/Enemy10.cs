/*
 * Drives one pooled or scene-placed enemy through a per-frame state machine (IdleGround, Attack,
 * Idle, Down), with hit reactions and a Die state layered on top. Awake loads stats for the
 * current chapter and level, and Update finds the player lazily, subscribes UnderAttack to the
 * shared MyActor.atcEvent, and then runs act (or scriptAct under script control) before moving.
 * Damage arrives through UnderAttack, the skill overloads, fireAtt and the player's Hua contact in
 * attLogic, and every path ends in setState(Die) once hp reaches zero. Death then waits for the
 * trailing health bar to drain, flashes the mesh, and despawns or destroys the parent object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Enemy10: MyEnemy
{
    /// <summary>
    /// Prefix shared by the data key built in Awake and by every animation clip name, e.g. "En10_"
    /// plus "Attack" gives the clip "En10_Attack".
    /// </summary>
    public string enemyname = "En10_";
    public Animation playerAnimation;

    public SphereCollider sphere;
    public Slider sliderHp;
    public Slider sliderHp2;
    /// <summary>
    /// Read by almost every method; Die is terminal because setState ignores all requests once it
    /// is set, so only OnEnable can leave it by assigning the field directly.
    /// </summary>
    [HideInInspector]public StateName state;
    public Transform centerPosition;

    /// <summary>
    /// Size of the box centred on firePos; the player standing inside it is what starts the attack
    /// countdown in IdleGround.
    /// </summary>
    public Vector3 fireBox = Vector3.one;
    /// <summary>
    /// Radius around centerPosition used both for hitting the player and for the player's Hua
    /// contact that kills this enemy.
    /// </summary>
    public float attRadius = 1.6f;
    public Transform firePos;
    public float aSpeed_Idle = 1;
    public float aSpeed_IdleGround = 1;
    public float aSpeed_Die = 1;
    public float aSpeed_UnderAttack = 1;
    public float aSpeed_Attack = 1;
    public float aSpeed_Down = 1;
    private float waitTime;
    private float waitAttTime;
    /// <summary>
    /// Seconds spent in Idle after an attack or hit before dropping into Down.
    /// </summary>
    public float waitTimeMax = 2;
    /// <summary>
    /// Seconds the player must stay inside fireBox, continuously, before an attack starts; leaving
    /// the box resets the count.
    /// </summary>
    public float waitAttTimeMax = 1;
    private Vector2 tempHP = Vector2.zero;
    public enum StateName
    {
        Idle,
        Die,
        UnderAttack,
        IdleGround,
        Attack,
        Down,
        UnderAttackByPetSkill
    }
    private GameingCacheController gameCache;
    public void OnEnable()
    {
        // A pooled clone comes back in Die; restore its life and body before it starts again.
        if (state == StateName.Die)
        {
            state = StateName.IdleGround;
            hp = (int)hpMax;
            sliderHp.value = hp / hpMax;
            sliderHp2.value = hp / hpMax;
            isDieFly = false;
            controller.enabled = true;
            // Undoes the zeroed height, radius and far-off centre that setState(Die) gave the
            // CharacterController.
            restoreControllerSize();
            // When the player is not yet known, Update subscribes instead once it finds the
            // player.
            if (m_playerController != null)
            {
                MyActor.atcEvent += UnderAttack;
            }
        }
        // On a first enable state holds its default value Idle, so this call goes through and
        // plays the IdleGround clip.
        setState(StateName.IdleGround);
    }

    public void OnDrawGizmos()
    {
        if (centerPosition == null)
            return;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(firePos.position, fireBox);
    }

    private GameObject m_mesh;
    void Awake()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        saveControllerSize();
        initAnimationSpeed();
        // Stats key is prefix, chapter index, underscore, level index; chapter 2 and level 3 give
        // "En10_2_3".
        DataEnemy data = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = data.hp;
        hp = data.hp;
        // Only attack is scaled by the game's hpBase factor; hp is taken from the data as is.
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;
        this.setDir(-1);
        sliderHp.gameObject.SetActive(false);
        gameObject.tag = "Enemy";
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
		setState(StateName.IdleGround);
        // Child index 1 must hold the visible mesh: its material is tinted by unAttChangedColor
        // and the object itself is toggled while the dead enemy flashes.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
    }

    private void initAnimationSpeed(){
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.IdleGround, aSpeed_IdleGround);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Attack, aSpeed_Attack);
        setAnimationSpeed(StateName.Down, aSpeed_Down);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    void Update()
    {
        // Player lookup is repeated each frame until the game controller exists; the event
        // subscription happens once, alongside the first successful lookup.
        if (m_playerController == null && BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
        {
            m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            MyActor.atcEvent += UnderAttack;
        }
        if (m_playerController == null)
        {
            Debug.LogError("m_playerController is null");
            return;
        }

        if (isScriptControl)
        {
            scriptAct();
        }
        else {
            act();
        }

        move();

        // Keeps the health bar at a fixed scale relative to the body and cancels the rotation that
        // setDir gives the enemy.
        sliderHp.rectTransform().localScale = transform.localScale * 0.01f;
        sliderHp.rectTransform().rotation = Quaternion.Euler(0, 0, 0);
        // sliderHp2 trails the real health bar, dropping by hpDownSpeed each frame, and the Die
        // state waits for it to reach zero.
        if (sliderHp2.value > sliderHp.value)
        {
            sliderHp2.value -= hpDownSpeed;
        }

        if (isDead)
        {
            // Counting frames: visibility flips every 5 frames, and on the 51st frame the enemy is
            // removed, so about five blinks show.
            flashCount++;
            if (flashCount % 5 == 0)
            {
                isFlash = !isFlash;
            }

            if (isFlash)
            {
                m_mesh.SetActive(false);
            }
            else {
                m_mesh.SetActive(true);
            }

            if (flashCount > 50)
            {
                delete();
            }
        }
    }

    private bool isDead;
    private bool isFlash;
    private int flashCount;

    private void act()
    {
        // Runs before the switch, so contact damage and the Hua kill are checked in every state,
        // including the hit reactions.
        attLogic();
        switch (state)
        {
            // Normal cycle: IdleGround waits for the player, then Attack, then Idle, then Down,
            // then back to IdleGround.
            case StateName.Idle:
                waitTime += Time.deltaTime;
                if (waitTime > waitTimeMax)
                {
                    waitTime = 0;
                    setState(StateName.Down);
                }
                break;
            case StateName.IdleGround:
                if (m_playerController.transform.position.x < transform.position.x)
                {
                    this.setDir(-1);
                }
                else
                {
                    this.setDir(1);
                }
                    
                // The countdown adds Time.deltaTime only on frames the player is inside fireBox;
                // with the default 1 second, a player who steps out at 0.9 s restarts from zero.
                if (MyTools.collisions(firePos.position, fireBox, m_playerController.transform.position))
                {
                    waitAttTime += Time.deltaTime;
                    if (waitAttTime > waitAttTimeMax)
                    {
                        waitAttTime = 0;
                        setState(StateName.Attack);
                    }
                }
                else {
                    waitAttTime = 0;
                }
                break;
            case StateName.Attack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Down:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.IdleGround);
                }
                break;
            case StateName.Die:
                // Done on every frame spent in Die, not once; isDead only turns on after the
                // trailing bar has drained.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (sliderHp2.value <= 0)
                {
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.UnderAttack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttackByPetSkill:
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
                }
                break;
        }
    }

    /// <summary>
    /// Same transitions as act, except that Idle never advances and IdleGround never starts an
    /// attack; those steps come from up and down.
    /// </summary>
    private void scriptAct()
    {
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                break;
            case StateName.IdleGround:
                if (m_playerController.transform.position.x < transform.position.x)
                {
                    this.setDir(-1);
                }
                else
                {
                    this.setDir(1);
                }
                break;
            case StateName.Attack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Down:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.IdleGround);
                }
                break;
            case StateName.UnderAttack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Die:
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
                if (sliderHp2.value <= 0)
                {
                    isDead = true;
                }
                dieMove();
                break;
            case StateName.UnderAttackByPetSkill:
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
                }
                break;
        }
    }

    private void setAnimationSpeed(StateName statename,float speed)
    {
        // Builds the clip name from the enum name; UnderAttackByPetSkill gets no speed because
        // initAnimationSpeed never sets it.
        playerAnimation[enemyname + statename + (string.Empty)].speed = speed;
    }

    private void setState(StateName statename)
    {
        if (state == StateName.Die)
        {
            return;
        }

        state = statename;
        // Called after state is assigned, so setAnimation sees the new state and skips the
        // cross-fade for UnderAttackByPetSkill.
        setAnimation(statename);
        switch (statename)
        {
            case StateName.Idle:
                sliderHp.gameObject.SetActive(true);
                velocity.x = 0;
                break;
            case StateName.Attack:
                sliderHp.gameObject.SetActive(true);
                break;
            case StateName.IdleGround:
                sliderHp.gameObject.SetActive(false);
                break;
            case StateName.Die:
                // Die unsubscribes from atcEvent itself; the unsubscribe on the next line repeats
                // it for this path.
                Die();
                MyActor.atcEvent -=UnderAttack;
                // When killed by the Hua roll (isDieFly) the controller stays enabled; in every
                // death the capsule is shrunk to nothing and moved 10 units forward.
                if(!isDieFly)
                    controller.enabled = false;
                controller.height = 0;
                controller.radius =0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                sliderHp.gameObject.SetActive(true);
                AudioController.Instance.PlayGameSound( AudioController.Instance.m_enemyHurt );
                break;
            case StateName.UnderAttackByPetSkill:
                velocity.x = 0;
                // Stun length in seconds, counted down by act or scriptAct before returning to
                // Idle.
                buffTime = 4;
                break;
        }
    }

    private void setAnimation(StateName statename)
    {
        if (state == StateName.UnderAttackByPetSkill)
        {
            return;
        }
        playerAnimation.CrossFade(enemyname + statename + (string.Empty), 0.1f);
    }

    /// <summary>
    /// Only -1 and 1 rotate the body (yaw 90 and -90); any other value is stored in dir but leaves
    /// the rotation unchanged.
    /// </summary>
    public override void setDir(int d)
    {
        dir = d;
        if (dir == -1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, 90f, 0);
        }
        else if (dir == 1)
        {
            gameObject.transform.rotation = Quaternion.Euler(0, -90f, 0);
        }
    }

    public override void UnderAttack(int bearAtk,float dis,Vector2 attPower,bool isDir)
    {
        if (hp <= 0)
        {
            return;
        }

        if (isScriptControl)
        {
            return;
        }

        if (m_playerController == null)
        {
            return;
        }

        // dis is the attack's reach measured from centerPosition to the player; the Hua path
        // passes 999 so the check always passes.
        if (Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
        {
            return;
        }

        // While the enemy waits on the ground it cannot be hit by normal attacks; a roll (isDieFly)
        // still kills it.
        if (state == StateName.IdleGround && !isDieFly)
        {
            return;
        }
        int calDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        int calAtkDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < this.centerPosition.position.x ? -1 : 1;
        // Directional hits land only when the player faces the enemy: a player left of
        // centerPosition must have dir 1, and one right of it dir -1.
        if (isDir)
        {
            if (calAtkDir == -1)
            {
                if (calDir == 1)
                {
                }
                else {
                    return;
                }
            }
            else
            {
                if (calDir == -1)
                {

                }
                else
                {
                    return;
                }
            }
        }
        hp -= (bearAtk);
        // Passes the player's getBlood result for this damage to the game cache on every landed
        // hit.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(centerPosition.position + Vector3.up * 0.5f, 2);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            // A hit during Down leaves the Down animation running instead of switching to
            // UnderAttack.
            if (state != StateName.Down)
            {
                setState(StateName.UnderAttack);
            }
            unAttChangedColor();
        }
        showAttNum(bearAtk);
    }

    private void unAttChangedColor()
    {
        Sequence tween = DOTween.Sequence();
        tween.Append(m_material.DOColor(Color.red, 0.1f));
        tween.Append(m_material.DOColor(Color.white, 0.1f));
        tween.Play();
    }

    public override void UnderAttackBySkill()
    {
        if (hp <= 0)
        {
            return;
        }

        velocity.y = 3;
        int damage = 0;

        // Damage is a share of hpMax by enemy type: Ordinary takes all of it, Elite half, Boss a
        // quarter; hpMax 100 on an Elite gives 50. An enemy type not listed takes 0 damage but
        // still gets the upward velocity.
        switch (CurEnemyType)
        {
            case enemyType.Ordinary:
                damage = (int)hpMax;
                break;
            case enemyType.Elite:
                damage = (int)(hpMax * 0.5f);
                break;
            case enemyType.Boss:
                damage = (int)(hpMax * 0.25f);
                break;
        }

        hp -= (damage);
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
        // Unlike UnderAttack, this overload has no range, facing or IdleGround check, and it
        // switches to UnderAttack before the damage is applied.
        setState(StateName.UnderAttack);
        hp -= (damage);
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
    /// Hits the player only when oPointPlayer is within attRadius of centerPosition and this enemy
    /// is alive.
    /// </summary>
    public void attack()
    {
        if (hp <= 0)
        {
            return;
        }
        if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            attPlayerb();
        }
    }

    private void attLogic()
    {
        if (hp <= 0)
        {
            return;
        }
        if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            // A player in the Hua state kills the enemy on contact: 999 damage with 999 reach;
            // setting isDieFly first lets the hit pass the IdleGround block in UnderAttack.
            // UnderAttack still returns early under script control.
            if (m_playerController.state == MyBear.ActionState.Hua)
            {
                isDieFly = true;
                UnderAttack(999, 999, Vector2.zero, false);
            }
            else {
                // Runs each frame while the player is in range, so repeated damage depends on
                // attPlayerb.
                attPlayerb();
            }
        }
    }

    private void Die()
    {
        // Removing the handler keeps later global attacks from reaching this dead enemy.
        MyActor.atcEvent -= UnderAttack;
        gameCache.AddKillEnemy3();
        gameCache.AddKillEnemyNum();

        if (CurEnemyType == enemyType.Boss)
        {
            gameCache.KillBoss();
        }

        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        DropItem();
    }

    private void DropItem()
    {
        // Uses the object's tag, set to "Enemy" in Awake, and the enemy type to choose the drop.
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
    }

    public void OnDestroy()
    {
        // Removes this object from the shared list and unsubscribes, so neither the list nor the
        // static event keeps a reference to a destroyed enemy.
        if (ItemSceneController.Instance != null)
        {
            ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
        }
        MyActor.atcEvent -= UnderAttack;
        m_playerController = null;
        controller = null;
        sliderHp = null;
        sliderHp2 = null;
        playerAnimation = null;
    }

    private void delete()
    {
        // The flash counters are reset first, so a pooled clone that is enabled again does not
        // resume flashing.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        // Clones go back to the spawn pool and leave EnemyCloneList; a placed enemy has its parent
        // object destroyed instead.
        if (isClone)
        {
            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.
            DespawnObject(transform.parent.gameObject);

            Debug.Log( GameingController.Instance.GoldPooList.Count );
        }
        else
        {
            Destroy(transform.parent.gameObject, 0.0f);
        }
    }

    /// <summary>
    /// Public triggers for Attack and Down; in script mode these are the only way out of Idle and
    /// IdleGround other than being hit.
    /// </summary>
    public void up()
    {
        setState(StateName.Attack);
    }

    public void down()
    {
        setState(StateName.Down);
    }


    public override void fireAtt(int att)
    {
        if (hp <= 0)
        {
            return;
        }
        hp -= (att);
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }else if (state != StateName.Attack) {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(att);
    }
}
