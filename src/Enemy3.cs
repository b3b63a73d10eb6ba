/*
 * An enemy that pops out of the ground. It rests hidden in IdleGround, jumps up when the player
 * enters its far or near box, stands in Idle facing the player, and after a timer drops back Down.
 * Each frame, Update first finds the player controller if it has none yet. It then runs act (its
 * own AI) or scriptAct (driven from outside), calls the base move, places the HP bar and drains
 * the trailing second bar. During death it blinks the mesh and then calls delete. The damage entry
 * points lower hp, update the bar, and route through setState, where Die is final until delete
 * revives a pooled clone. The aiState value and the wait timers carry over between the Idle and
 * IdleGround phases.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DG.Tweening;
using UnityEngine.UI;

public class Enemy3 : MyEnemy
{
    /// <summary>
    /// Each name is joined to enemyname to form an animation clip name, so Jump becomes "En3_Jump"
    /// with the default prefix.
    /// </summary>
    public enum StateName
    {
        Idle,
        Die,
        UnderAttack,
        IdleGround,
        Jump,
        Down,
        UnderAttackByPetSkill,
        Attack,
        UnderAttackByOther
    }
    public Animation playerAnimation;
    public Slider sliderHp;
    public Slider sliderHp2;
    /// <summary>
    /// Also the prefix of the enemy data key built in Awake.
    /// </summary>
    public string enemyname = "En3_";
    public StateName state = StateName.IdleGround;
    /// <summary>
    /// farBox and nearBox are box sizes centred on centerPosition, passed with the player position
    /// to MyTools.collisions. The gizmos draw the far box red and the near box green.
    /// </summary>
    public Vector3 farBox = Vector3.one;
    public Vector3 nearBox = Vector3.one;
    public Transform centerPosition;
    /// <summary>
    /// attLogic reacts when the player's oPointPlayer is within this distance of centerPosition.
    /// </summary>
    public float attRadius=1.6f;
    public float aSpeed_Idle = 1.0f;
    public float aSpeed_IdleGround = 1.0f;
    public float aSpeed_Die = 1.0f;
    public float aSpeed_UnderAttack = 1.0f;
    public float aSpeed_Jump = 1.0f;
    public float aSpeed_Down = 1.0f;
    /// <summary>
    /// The slower far speeds are used when the player is only in farBox.
    /// </summary>
    public float aSpeed_JumpFar = 0.5f;
    public float aSpeed_DownFar = 0.5f;
    /// <summary>
    /// Wait limits in seconds: how long to stay up in the far case, how long to stay up in the near
    /// case, and the gap between repeated jumps while the player stays near.
    /// </summary>
    public float waitTimeMax = 2.0f;
    public float waitNearDownTimeMax = 1.0f;
    public float waitNearUpTimeMax = 0.5f;

    private Vector2 tempHP = Vector2.zero;
    private float waitTime = 0;
    private float waitNearDownTime = 0;
    private float waitNearUpTime = 0;
    /// <summary>
    /// 0 means the player is outside farBox, 1 means inside farBox or just left nearBox, and 2
    /// means inside nearBox. Both Idle and IdleGround read and change it.
    /// </summary>
    private int aiState = 0;

    private GameingCacheController gameCache;
    private GameObject m_mesh;
    /// <summary>
    /// Death blink state: isDead starts it, and flashCount counts the frames since then.
    /// </summary>
    private bool isDead;
    private bool isFlash;
    private int flashCount;

    public void OnDrawGizmos()
    {
        if (centerPosition == null)
            return;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(centerPosition.position, farBox);
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(centerPosition.position, nearBox);
    }

    void Awake()
    {
        tag = "Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        saveControllerSize();
        initAnimationSpeed();
        // The key is prefix + chapter + "_" + level; indices 2 and 5 with the default prefix give
        // "En3_2_5".
        DataEnemy data = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = data.hp;
        hp = data.hp;
        // Attack is the data value scaled by the hpBase factor and truncated to an int.
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        // Both bars start at hp / hpMax, which is 1 because hp equals hpMax here.
        sliderHp.value = hp / hpMax;
        sliderHp2.value = hp / hpMax;
        setDir(-1);
        sliderHp.gameObject.SetActive(false);
        gameObject.tag = "Enemy";
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        setState(StateName.IdleGround);
		// The second child holds the renderer. Its material is tinted by unAttChangedColor, and
		// the same child is hidden and shown by the death blink.
		m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
    }

    private void initAnimationSpeed()
    {
        setAnimationSpeed(StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.IdleGround, aSpeed_IdleGround);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Jump, aSpeed_Jump);
        setAnimationSpeed(StateName.Down, aSpeed_Down);
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
    }

    void Update()
    {
        if (m_playerController == null)
        {
            // The main controller may not be ready in Awake, so the player is looked up here.
            // UnderAttack is subscribed to atcEvent once, when the lookup first succeeds.
            if (BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
            {
                m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
                atcEvent += UnderAttack;
            }
        }

        if (m_playerController == null) { Debug.LogError("m_playerController is null"); return; }
        //当前是否由脚本控制运动
        if (isScriptControl) { scriptAct(); }
        else { act(); }
        move();

        // The bar sits above the enemy at local y plus twice the local y scale; y = 1 with scale
        // 0.5 gives 2.
        tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y * 2f);
        sliderHp.rectTransform().anchoredPosition = tempHP;

        // sliderHp2 lags behind sliderHp, dropping hpDownSpeed per frame. The Die state waits for
        // it to reach 0 before blinking starts.
        if (sliderHp2.value > sliderHp.value)
            sliderHp2.value -= hpDownSpeed;
        if (isDead)
        {
            flashCount++;
            // The visibility flips every 5 frames: hidden for frames 5–9, shown for 10–14, and so
            // on. On frame 51 the enemy is deleted or recycled.
            if (flashCount % 5 == 0)
            {
                isFlash = !isFlash;
            }
            if (isFlash)
                m_mesh.SetActive(false);
            else
                m_mesh.SetActive(true);
            if (flashCount > 50)
            {
                delete();
            }
        }
    }
    void act()
    {
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                // Turns to face the player on the x axis.
                if (m_playerController.transform.position.x < gameObject.transform.position.x)
                {
                    setDir(-1);
                }
                else
                {
                    setDir(1);
                }

                //----进入近距离
                if (MyTools.collisions(centerPosition.position, nearBox, m_playerController.transform.position))
                {
                    aiState = 2;
                }
                else if (!MyTools.collisions(centerPosition.position, nearBox, m_playerController.transform.position) && aiState == 2)
                {
                    if (aiState == 2)
                    { aiState = 1; waitTime = 0; }
                }
                //----进入远距离
                else if (MyTools.collisions(centerPosition.position, farBox, m_playerController.transform.position))
                {
                    if (aiState == 0)
                    aiState = 1;
                }
                else if (!MyTools.collisions(centerPosition.position, farBox, m_playerController.transform.position))
                {
                    aiState = 0;
                }
                
                // Case 0 goes back down at once at the far speed. Case 1 waits waitTimeMax (2 s by
                // default) and then goes down at the far speed. Case 2 waits waitNearDownTimeMax
                // and then goes down at normal speed.
                switch (aiState)
                {
                    case 0:
                        setAnimationSpeed(StateName.Down, aSpeed_DownFar);
                        setState(StateName.Down);                        
                        break;
                    case 1:
                        waitTime += Time.deltaTime;
                        if (waitTime >= waitTimeMax)
                        {
                            waitTime = 0;
                            setAnimationSpeed(StateName.Down, aSpeed_DownFar);
                            setState(StateName.Down);                            
                        }
                        break;
                    case 2:                       
                        waitNearDownTime += Time.deltaTime;
                        if (waitNearDownTime >= waitNearDownTimeMax)
                        {
                            waitNearDownTime = 0;
                            setAnimationSpeed(StateName.Down, aSpeed_Down);
                            setState(StateName.Down);                            
                        }
                        break;
                }
                break;
            // The first entry into nearBox jumps at once. While the player stays near, it jumps
            // again every waitNearUpTimeMax. A first entry into farBox from 0 jumps at the far
            // speed. Falling back from near to far only sets 1, and in state 1 it stays
            // underground. Leaving both boxes clears aiState and every timer.
            case StateName.IdleGround:
                if (MyTools.collisions(centerPosition.position, nearBox, m_playerController.transform.position))
                {
                    if (aiState != 2)
                    {                       
                        aiState = 2;                       
                        setAnimationSpeed(StateName.Jump, aSpeed_Jump);
                        setState(StateName.Jump);
                    }
                    else
                    {
                        waitNearUpTime += Time.deltaTime;
                        if (waitNearUpTime >= waitNearUpTimeMax)
                        {
                            waitNearUpTime = 0;                            
                            setAnimationSpeed(StateName.Jump, aSpeed_Jump);
                            setState(StateName.Jump);
                        }
                    }
                }
                else if (MyTools.collisions(centerPosition.position, farBox, m_playerController.transform.position))
                {
                    if (aiState == 0)
                    {
                        aiState = 1;                        
                        setAnimationSpeed(StateName.Jump, aSpeed_JumpFar);
                        setState(StateName.Jump);
                    }
                    else if (aiState == 2)
                    {
                        aiState = 1;
                    }
                }
                else
                {
                    aiState = 0;
                    waitTime = 0;
                    waitNearUpTime = 0;
                    waitNearDownTime = 0;
                }                
                break;
            case StateName.Down:
                // Down and Jump last for one clip each. Down returns to IdleGround and Jump
                // returns to Idle.
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.IdleGround);
                }
                break;
            case StateName.Jump:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.Die:
                // Runs every frame while dead: removes the parent from the nearby list and waits
                // for the trailing bar to empty before starting the blink.
                ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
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
                // buffTime is set to 4 by setState, so the pet-skill stun lasts about 4 seconds.
                buffTime -= Time.deltaTime;
                if (buffTime <= 0)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttackByOther:
                // Leaves the chained-hit state once the base timer passes
                // m_attackBackWithExitTime.
                m_timer += Time.deltaTime;
                if (m_timer > m_attackBackWithExitTime)
                {
                    setState(StateName.Idle);
                }
                break;
        }
    }

    /// <summary>
    /// Makes no AI moves of its own. Jumping and dropping come from up() and down(); this only
    /// faces the player in Idle and ends finished Down, Jump and UnderAttack clips.
    /// </summary>
    void scriptAct()
    {
        attLogic();
        switch (state)
        {
            case StateName.Idle:
                if (m_playerController.transform.position.x < gameObject.transform.position.x)
                {
                    setDir(-1);
                }
                else
                {
                    setDir(1);
                }
                break;
            case StateName.IdleGround:
                break;
            case StateName.Down:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.IdleGround);
                }
                break;
            case StateName.Jump:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
            case StateName.UnderAttack:
                if (!playerAnimation.isPlaying)
                {
                    setState(StateName.Idle);
                }
                break;
        }
    }

    void setAnimationSpeed(StateName statename, float speed)
    {
        // Adding "" turns the enum into its name, so the clip looked up is prefix + state name.
        playerAnimation[enemyname + statename + ""].speed = speed;
    }

    void setState(StateName statename)
    {
        // Once the state is Die, no other state can be entered. delete writes state directly to
        // get past this check.
        if (state == StateName.Die)
            return;
        state = statename;
        // A chained hit keeps the current clip playing.
        if (statename != StateName.UnderAttackByOther)
        {
            setAnimation(statename);
        }
        switch (statename)
        {
            case StateName.Idle:
                sliderHp.gameObject.SetActive(true);
                velocity.x = 0;
                break;
            case StateName.Down:
                sliderHp.gameObject.SetActive(false);
                break;
            case StateName.Jump:
                sliderHp.gameObject.SetActive(true);
                break;
            case StateName.Die:
                // Die runs the kill bookkeeping. The controller is disabled unless isDieFly is
                // set, and it is then shrunk to zero size with its centre moved 10 units along
                // forward.
                Die();
                atcEvent -= UnderAttack;
                if (!isDieFly)
                    controller.enabled = false;
                controller.height = 0;
                controller.radius = 0;
                controller.center = Vector3.forward * 10;
                velocity.x = 0;
                break;
            case StateName.UnderAttack:
                AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                sliderHp.gameObject.SetActive(true);
                break;
            case StateName.UnderAttackByPetSkill:
                velocity.x=0;
                buffTime = 4;
                break;
        }
    }

    void setAnimation(StateName statename)
    {
        // state has already been set to the new value, so entering UnderAttackByPetSkill plays no
        // clip. The check on playerAnimation also covers the null set in OnDestroy.
        if (state != StateName.UnderAttackByPetSkill && playerAnimation)
        {
            playerAnimation.CrossFade(enemyname + statename + "", 0.1f);
        }

    }

    /// <summary>
    /// -1 turns to yaw -90 and 1 turns to yaw 90. Any other value changes dir without rotating.
    /// </summary>
    void setDir(int d)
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
    /// The hit is ignored when the enemy is already dead, under script control, or farther from the
    /// player than dis.
    /// </summary>
    public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
    {
        if (hp <= 0)
            return;
        if (isScriptControl)
            return;

        if (m_playerController == null || Vector3.Distance(transform.position, m_playerController.transform.position) > dis)
            return;

        int dirIT = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
        // enemyDir is -1 when the player is left of the enemy. A directional hit then needs the
        // player's dir to be 1, facing right toward the enemy, and the reverse holds for the other
        // side.
        int enemyDir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x <
                        gameObject.transform.position.x
            ? -1
            : 1;

        if (isDir && enemyDir == -1 && dirIT != 1)
        {
            return;
        }
        if (isDir && enemyDir == 1 && dirIT != -1)
        {
            return;
        }

        hp -= bearAtk;
        // The result of the player's getBlood for this damage is passed to the cache's Aspirine.
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else
        {
            // A hit that does not kill plays the hurt clip and hurt sound, shows the HP bar and
            // tints the mesh.
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(bearAtk);
    }

    void unAttChangedColor()
    {
        // Tints the material red for 0.1 s, then back to white over another 0.1 s.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(m_material.DOColor(Color.red, 0.1f));
        sequence.Append(m_material.DOColor(Color.white, 0.1f));
        sequence.Play();
        
    }

    /// <summary>
    /// Skill damage skips the range, facing and script checks, and sets no hurt state or tint; only
    /// a kill changes state.
    /// </summary>
    public override void UnderAttackBySkill(int damage)
    {
        if (hp <= 0)
            return;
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
            return;
        //基类处理宠物技能
        base.UnderAtcByPetSkill ();
    }

    private void attLogic()
    {
        // Nothing happens while underground in IdleGround or after death.
        if (hp <= 0 || state == StateName.IdleGround)
            return;
        if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            // If the player is in the Hua state in range, this dies at once through UnderAttack
            // with 999 damage and 999 range. isDieFly keeps the controller enabled. Under script
            // control UnderAttack ignores this.
            if (m_playerController.state == MyBear.ActionState.Hua)
            {
                isDieFly = true;
                UnderAttack(999, 999, Vector2.zero, false); 
            }
            else
            {
                attPlayerb();
            }
        }
    }

    //在收到死亡命令时候会触发
    void Die()
    {
        // Adds 30 score when isPlayZBS is set, counts the kill and any boss kill, refreshes the UI
        // icons and drops loot at the current position.
        if(UIActivity.isPlayZBS)
        {
            GameingUIController.Instance.addScores(30);
        }
        atcEvent -= UnderAttack;

		gameCache.AddKillEnemy3();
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
        GameingController.Instance.dropItem(this.tag, this.transform.position ,CurEnemyType);
	}

	public void OnDestroy()
	{
		// Unsubscribes from atcEvent and clears references, so later frames and setAnimation see
		// nulls.
		if(ItemSceneController.Instance!=null)
			ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
		atcEvent -= UnderAttack;
		m_playerController = null;
		controller = null;
		sliderHp = null;
		sliderHp2 = null;
		playerAnimation = null;
	}

    void delete()
    {
        // Clears the blink so a recycled clone starts visible.
        isDead = false;
        isFlash = false;
        flashCount = 0;
        if (isClone) 
        { 
            // A reused clone starts alive again; state is set first to pass setState's Die guard.
            state = StateName.IdleGround;
            setState(StateName.IdleGround);
            // The clone is revived, taken off the clone list and returned to the spawn pool by its
            // parent object. Non-clones destroy their parent instead.
            reviveClone(sliderHp, sliderHp2);
            GameingController.Instance.EnemyCloneList.Remove(this.transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(this.transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
        } else
            GameObject.Destroy(this.transform.parent.gameObject, 0.0f);
    }

	#region 连锁攻击(例如熊+敌人，箱子+敌人)

	/// <summary>
	/// Only Box hits cause damage; Bear and Ememy hits are ignored, and any other type throws. A
	/// Box hit that does not kill moves to UnderAttackByOther only if the state is not Attack or
	/// UnderAttack.
	/// </summary>
	public override void UnderAttack(int damage, MyActor.AttackType atkType)
	{
		if (this.hp <= 0) return;

		switch (atkType)
		{
			case AttackType.Bear:
				break;
			case AttackType.Box:
				this.hp -= damage;
				MyEffect.myEffect.show_Beiji(transform.position + Vector3.up*0.5f, 2);
				sliderHp.value = hp / hpMax;
				if (this.hp <= 0)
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

	#endregion

	#region 彩灯的触发和伤害

	/// <summary>
	/// up and down are the external triggers used with scriptAct. They move the enemy through Jump
	/// or Down and are ignored after death.
	/// </summary>
	public void up()
	{
		setState(StateName.Jump);
	}

	public void down()
	{
		setState(StateName.Down);
	}

	/// <summary>
	/// Like a Box hit, but a hit that does not kill also interrupts UnderAttack; only Attack is
	/// left alone.
	/// </summary>
	public override void fireAtt(int att)
	{
		if (this.hp <= 0) return;
		this.hp -= att;
		MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
		sliderHp.value = hp / hpMax;
		if (this.hp <= 0)
		{
			setState(StateName.Die);
		}
		else if (this.state != StateName.Attack)
		{
			setState(StateName.UnderAttack);
			unAttChangedColor();
		}
		showAttNum(att);
	}

	#endregion

}
