/*
 * Drives a boss enemy through a per-frame state machine whose states map to Animation clips named
 * enemyname plus the state name. Awake loads hp and attack from game data and starts in Wait.
 * Update fetches the player controller on demand and subscribes to MyActor.atcEvent, then act
 * applies contact damage, measures the near and far zones and runs the current state. In Idle and
 * Run, logic cycles three phases: a short wait, a run of mixed attacks, then a near-attack pursuit
 * window. The damage entry points lower hp, switch once into isBaozou speeds below a threshold,
 * and play UnderAttack only when no attack is running. Public hooks such as att2Move, att3Start,
 * att3End and att4Start let outside callers move the boss, start snowballs and throw the weapon.
 */
using UnityEngine;
using DG.Tweening;

public class Boss3 : MyEnemy
{
	public enum StateName
	{
		Idle,	//站立
		Die,	//死亡
		UnderAttack,	//受到攻击
		Run,	//跑向熊
		MoveBack, //往后移动
		Attack1,//近战攻击
		Attack2,//远程攻击1，根
		Attack2Ready,
		Attack3,//远程攻击2，雪球
		Attack4,//远程攻击3，鼻子
		Attack4Idle,//发射鼻子的时候的动作(idle)
		Attack4Back,//鼻子收回来播放的动作

		UnderAttackByPetSkill, //受宠物技能影响
		ShowAtt,	//展示自身信息
		Wait2,
        Wait,
	}

	public Animation playerAnimation;
    public GameObject m_mesh;
    public GameObject m_meshWeapon;
    public GameObject showSpine;

	public string enemyname="Boss3_";

	/// <summary>
	/// Within this class it changes only through setState, which also plays the matching clip.
	/// </summary>
	public StateName state;
	public Transform centerPosition;//临时存放受击盒子中心点控制类
	public Transform nosePosition;

	public float moveSpeed = 2f;									//水平移动速度
	public float attRadius = 1.6f;								//受击盒子半径
	public float noseRadius = 1f;

    public float weaponRadius = 0.8f;
    public Transform weaponPos;
	public Vector3 nearAttZone = Vector3.one;//近战攻击判定区域，方框大小
    public Vector3 farAttZone = Vector3.one;
	public int farAttCountMax = 2;	//远程攻击达到2次之后，肯定会近战攻击一次
	public int nearAttCountMax = 2; //近战攻击做2次
	public float attWaitTimeMax = 1.5f;//两次攻击，最少间隔
	public float waitTimeMax = 1f;	//准备攻击前，等待多久后，开始攻击
	public float moveBackTimeMin=0.6f; //往后移动的时间 最小
	public float moveBackTimeMax = 1.2f; //往后移动的时间 最大
	public float pursuitTimeMax = 6f;	//追击男HERO的时间
	public float att2StartTimeMax = 1f;
	/// <summary>
	/// Counts how many times Attack2 has played in the current chain.
	/// </summary>
	int att2Count;			//当前攻击的次数
	public int att2CountMax = 3;	//准备移动攻击（地毯式）攻击的次数


	public float aSpeed_Idle = 1f;							//站立动画速度
	public float aSpeed_Die = 1f;							//死亡动画速度
	public float aSpeed_Run = 1f;
	public float aSpeed_MoveBack=1f;
	public float aSpeed_UnderAttack = 1f;
	public float aSpeed_Attack1 = 1f;
	public float aSpeed_Attack2Ready = 1f;
	public float aSpeed_Attack2 = 1f;
	public float aSpeed_Attack3 = 1f;
	public float aSpeed_Attack4 = 1f;					//攻击动画速度
	public float aSpeed_Attack4Idle = 1f;					//攻击动画速度
	public float aSpeed_Attack4Back = 1f;					//攻击动画速度

	int farAttCount;	//远程攻击的次数，
	//达到farAttCountMax次数后，准备近战攻击
	int nearAttCount;	//近战攻击的次数
	//达到nearAttCount次数后，准备逃跑
	float attFarWaitTime;//两次攻击的间隔时间
	float waitTime;	//等待攻击时间
	float moveBackTime;//往后移动的时间结束
	float pursuitTime;//追击男HERO的时间结束，可以结束了
	float att2StartTime;
	/// <summary>
	/// Holds far-attack codes: 1 maps to Attack2Ready, 2 to Attack3, 3 to Attack4, and any other
	/// value to Attack3. It must be non-empty whenever farAtt runs.
	/// </summary>
	public int[] attOrderFar;

	int attCountFar;
	bool isDead;
	bool isFlash;
	int flashCount;
	/// <summary>
	/// Phase used by logic: 0 is the opening wait, 1 mixes near and far attacks, and 2 is the
	/// near-attack pursuit.
	/// </summary>
	int logicState=0;

	bool isAttFire;
	public GameObject snowball;
	float fireBallTime;

	public GameObject weapon;

	public Transform att3Pos;

	public  float fireBallTimeMax=0.2f;

	public  float att4WeaponMoveTime =0.8f;
	//近战武器回来的时间
	public float att4WeaponBackTimeMax=1f;
	float att4WeaponBackTime;

	/// <summary>
	/// Thrown-weapon progress: 0 while flying out, 1 when the out tween completes, 2 while waiting
	/// to recall, and 3 while returning.
	/// </summary>
	int att4State = 0;

	public  float weaponMoveX = 35;
	public  float weaponY = 2;
	public  float weaponSpeed = 30;
	public  float weaponRotateSpeed = 10;

	public Transform tempWeaponPos;


	public GameObject jifeiJumpbed;

	[Range(0f,100f)]
	public int baozouHpBaifenbi = 40;

	//暴走状态
	[Range(0f, 1f)]
	public float baozouValue = 0.3f;
	public float baozouSudu = 2;
	public float baozou_Idle = 1f;	
	public float baozou_UnderAttack = 1f;
	public float baozou_Attack1 = 1f;
	public float baozou_Attack2 = 1f;
	public float baozou_Attack2Ready = 1f;
	public float baozou_Attack3 = 1f;
	public float baozou_Attack4 = 1f;					//攻击动画速度
	public float baozou_Attack4Idle = 1f;				
	public float baozou_Attack4Back = 1f;	
	float baozouCD = 1f;
	bool isBaozou;

	public Boss3CiGroup bci;

	int skill1Count;
	public int skill1CountMax = 3;

	Vector2 tempHP = Vector2.zero;
    [Range(0f, 1f)]
    public float dazhaofeixuebaifenbi = 0.1f;
	/// <summary>
	/// Returns early only when centerPosition is missing, so nosePosition and weaponPos must be
	/// assigned for the gizmos to draw.
	/// </summary>
	public void OnDrawGizmos()
	{

		if(centerPosition == null)
		return;

		
		Gizmos.DrawWireSphere(centerPosition.position,attRadius);
		Gizmos.DrawWireCube(centerPosition.position, nearAttZone);



		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(nosePosition.position,noseRadius);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(weaponPos.position, weaponRadius);


		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(centerPosition.position, farAttZone);
	}

	void Awake () 
	{
        // With enemyname "Boss3_", zhangIndex 1 and guanIndex 2, the lookup key is "Boss3_1_2".
        DataEnemy de = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        hpMax = de.hp;
        hp = de.hp;
        att = (int)(de.att*GameData.DATA_Gamebase.hpBase);

		this.tag ="Enemy";
        gameObject.layer = TagLayerManager.Layer_Enemy;
        controller = GetComponent<CharacterController>();
        
        initAnimationSpeed();
        resetMoveBackTime();

        setDir(-1);
        jifeiJumpbed.SetActive(true);
		// Wait has no case in act, so the boss stays idle until some outside caller sets another
		// state.
		this.setState(StateName.Wait);
    }
    /// <summary>
    /// 初始化动画参数
    /// </summary>
	void initAnimationSpeed()
	{
		// Every clip such as "Boss3_Idle" must exist in playerAnimation, because setAnimationSpeed
		// indexes it by name.
		setAnimationSpeed (StateName.Idle, aSpeed_Idle);
        setAnimationSpeed(StateName.Wait2, aSpeed_Idle);
        setAnimationSpeed (StateName.Attack1, aSpeed_Attack1);
        setAnimationSpeed(StateName.Die, aSpeed_Die);
        setAnimationSpeed(StateName.Run, aSpeed_Run);
        setAnimationSpeed(StateName.MoveBack, aSpeed_MoveBack);  
        setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);  
        setAnimationSpeed(StateName.Attack2, aSpeed_Attack2); 
		setAnimationSpeed (StateName.Attack2Ready, aSpeed_Attack2Ready); 
        setAnimationSpeed(StateName.Attack3, aSpeed_Attack3);  
		setAnimationSpeed (StateName.Attack4, aSpeed_Attack4); 
		setAnimationSpeed (StateName.Attack4Idle, aSpeed_Attack4Idle); 
		setAnimationSpeed (StateName.Attack4Back, aSpeed_Attack4Back); 

	}
	/// <summary>
	/// Die, Run and MoveBack are left out, so they keep their normal speeds once isBaozou is on.
	/// </summary>
	void initAnimationSpeedBaozou()
	{
		this.setAnimationSpeed (StateName.Idle, baozou_Idle);
		setAnimationSpeed(StateName.Wait2, baozou_Idle);
		this.setAnimationSpeed (StateName.Attack1, baozou_Attack1);
		this.setAnimationSpeed(StateName.UnderAttack, baozou_UnderAttack);  
		this.setAnimationSpeed(StateName.Attack2, baozou_Attack2); 
		this.setAnimationSpeed (StateName.Attack2Ready, baozou_Attack2Ready); 
		this.setAnimationSpeed(StateName.Attack3, baozou_Attack3);  
		this.setAnimationSpeed (StateName.Attack4, baozou_Attack4); 
		this.setAnimationSpeed (StateName.Attack4Idle, baozou_Attack4Idle); 
		this.setAnimationSpeed (StateName.Attack4Back, baozou_Attack4Back); 
	}
	void resetMoveBackTime()
	{
		// With the defaults, the backward walk lasts a random time between 0.6 and 1.2 seconds.
		moveBackTime = Random.Range(moveBackTimeMin, moveBackTimeMax);
		
	}

	void Update() 
	{

		// The handler is subscribed once each time the controller is acquired. Die and OnDestroy
		// remove it again.
		if(m_playerController == null && BearMainController.s_bearMainController!=null && BearMainController.s_bearMainController.GameingControllerMemory != null)
		{
			m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;

			MyActor.atcEvent += UnderAttack;
		}

		if(m_playerController == null)
		{
			Debug.LogError("m_playerController is null");
			return;
		}

		act();

        // Gravity builds up in velocity.y every frame. The grounded check below replaces it with a
        // small downward value so the CharacterController stays grounded.
        velocity.y -= gravity * Time.deltaTime;
        tempMove.Set(velocity.x, velocity.y, 0);



		if(hp>0)
		{
			// While buffTime runs outside UnderAttackByPetSkill, horizontal motion is cancelled
			// each frame.
			if(buffTime > 0 && state != StateName.UnderAttackByPetSkill)
			{
				buffTime -= Time.deltaTime;
				velocity.x = 0;

				if(buffTime <= 0)
				{
				}
			}
            // Movement stops entirely once hp reaches zero.
            controller.Move(tempMove* Time.deltaTime);
		}
        if (controller.isGrounded) velocity.y = -gravity * Time.deltaTime;

		if(isDead)
		{
			
            // The visibility flips every 5 frames, so the mesh shows for 5 frames and hides for 5.
            flashCount++;
            if (flashCount % 5 == 0)
            {
                isFlash = !isFlash;
            }

            if (isFlash)
            {
                m_mesh.SetActive(false);
                m_meshWeapon.SetActive(false);
            }
            else
            {
                m_mesh.SetActive(true);
                m_meshWeapon.SetActive(true);
            }
            
		}

		if(isAttFire)
		{
			fireBallTime+=Time.deltaTime;
			if(fireBallTime>fireBallTimeMax)
			{
				fireBallTime = 0;
				att3Fire();
			}
		}
		else
		{
			// Holding the timer at its maximum while not firing makes the first snowball spawn on
			// the first frame after att3Start. Later ones follow roughly every fireBallTimeMax
			// seconds.
			fireBallTime = fireBallTimeMax;
		}
    }

	//计算状态后做相应的变化
	void act()
	{

		// Contact damage is checked every frame in every state. Touching both the body sphere and
		// the weapon sphere calls attPlayer twice in one frame.
		if (Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius) 
		{
			attPlayer ();
		}


		if (Vector3.Distance(m_playerController.oPointPlayer.position, weaponPos.position) <= weaponRadius) 
		{
			attPlayer ();
		}

		
		bool isNear = false;
		bool isFar = false;
		if(MyTools.collisions(centerPosition.position,nearAttZone,m_playerController.transform.position))
		{
			isNear = true;
		}
		if(MyTools.collisions(centerPosition.position,farAttZone,m_playerController.transform.position))
		{
			isFar = true;
		}else{
			// Outside the far zone, the attack timer is pre-filled. On the first frame back
			// inside, adding deltaTime pushes it past attWaitTimeMax and an attack can start at
			// once.
			this.attFarWaitTime = this.attWaitTimeMax;
		}
        switch (state)
        {
			case StateName.Idle:
	            velocity.x = 0;
				logic(isNear,isFar);
                break;
			case StateName.Run:
	            velocity.x = moveSpeed * dir;
				logic(isNear,isFar);
                break;
			// Walks away from the facing direction for the random moveBackTime, then picks a new
			// duration and returns to Idle.
			case StateName.MoveBack:
	            velocity.x = moveSpeed * -dir;
	            moveBackTime -= Time.deltaTime;
	            if (moveBackTime <= 0) 
	            {
	                resetMoveBackTime();
					setState(StateName.Idle);
	            }
                break;
            case StateName.Die:
                // Once the death clip ends, the parent and the weapon are destroyed after one
                // second, and isDead starts the flashing in Update.
                if (!playerAnimation.isPlaying)
                {
                    Destroy(jifeiJumpbed);
                    ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
                    Destroy(this.transform.parent.gameObject, 1f);
                    Destroy(weapon, 1f);
                    isDead = true;
                }
                break;
			case StateName.UnderAttack:
				velocity.x = 0;
	            if (!playerAnimation.isPlaying)
	            {
					setState(StateName.Idle);
        	    }
                break;
			// Wind-up that waits att2StartTimeMax seconds before Attack2 starts.
			case StateName.Attack2Ready:
				att2StartTime+=Time.deltaTime;
				if(att2StartTime>att2StartTimeMax)
				{
					att2StartTime = 0;
					setState(StateName.Attack2);
				}
                break;
			case StateName.Attack2:
	            // With att2CountMax 3, the clip plays three times: after the first, count 1 < 3
	            // replays it; after the second, 2 < 3 replays it; after the third, the count
	            // resets and the boss stays in Idle.
	            if (!playerAnimation.isPlaying)
	            {
					setState(StateName.Idle);
					att2Count++;
					if(att2Count<att2CountMax)
					{
						setState(StateName.Attack2);
					}
					else
					{
						att2Count = 0;
					}
	            }
                break;
			case StateName.Attack1:
            case StateName.Attack3:
	            velocity.x = 0;
	            if (!playerAnimation.isPlaying)
	            {
					setState(StateName.Idle);
        	    }
                break;
			case StateName.Attack4:
				velocity.x = 0;
				if(!playerAnimation.isPlaying)
				{
					setState(StateName.Attack4Idle);
				}
                break;
			case StateName.Attack4Back:
				if(!playerAnimation.isPlaying)
				{
					setState(StateName.Idle);
				}
                break;
			// att4State 1 is set by the out tween's callback. The boss then waits
			// att4WeaponBackTimeMax before moving the weapon back at weaponSpeed. Within 0.5 units
			// it reparents, snaps to tempWeaponPos and plays Attack4Back.
			case StateName.Attack4Idle:
				
				if(att4State == 1)
				{
					att4State = 2;
					att4StartFinish2();
				}
				else if(att4State == 2)
				{
					att4WeaponBackTime+=Time.deltaTime;
					if(att4WeaponBackTime>att4WeaponBackTimeMax)
					{
						att4WeaponBackTime = 0;
						att4State = 3;
					}
				}
				else if(att4State == 3)
				{
					weapon.transform.position = Vector3.MoveTowards(weapon.transform.position,
						                                              tempWeaponPos.position,
                                                                              weaponSpeed*Time.deltaTime);
					if(Vector3.Distance(weapon.transform.position,tempWeaponPos.position)<0.5f)
					{
						att4State = 0;
						weapon.transform.SetParent(tempWeaponPos.parent);
						weapon.transform.position = tempWeaponPos.position;
						weapon.transform.rotation = tempWeaponPos.rotation;
						setState(StateName.Attack4Back);
					}
				}
                break;
			case StateName.UnderAttackByPetSkill:
				// buffTime counts down only here in this state, because the buff block in Update
				// skips UnderAttackByPetSkill.
				buffTime -= Time.deltaTime;
				if(buffTime <= 0)
				{
					setState(StateName.Idle);
				}
                break;
			case StateName.Wait2:
                break;
			case StateName.ShowAtt:
				// After the ShowAtt clip ends, the boss shows its info panel and parks in Wait2.
				// There act does nothing and the bear attack handler ignores hits.
				if(!playerAnimation.isPlaying)
				{
					this.showBossInfor();
					setState(StateName.Wait2);
				}
                break;
        }
	}

	//目前没有考虑第三种攻击
	void nearAtt()
	{
	
		
		setState(StateName.Attack1);
	}

	void farAtt()
	{

		switch (this.attOrderFar[this.attCountFar])
		{
			case 1:
				setState (StateName.Attack2Ready);
				break;
			case 2:
				setState (StateName.Attack3);
				break;
			case 3:
				setState (StateName.Attack4);
				break;
			default:
				setState (StateName.Attack3);
				break;
			}
		// The index wraps to 0 after the last entry, so attOrderFar repeats in order.
		this.attCountFar++;
		if(this.attCountFar>=this.attOrderFar.Length)
		{
			this.attCountFar = 0;
		}

	}

	void logic(bool isNear,bool isFar)
	{
		// Turns to face the player each frame that logic runs, which happens only in Idle and Run.
		if (m_playerController.transform.position.x < this.transform.position.x) 
		{
			setDir (-1);
		} else {
			setDir (1);
		}

		switch (logicState)
		{
			case 0:
				waitTime+= Time.deltaTime;
				if(waitTime>waitTimeMax)
				{
					waitTime = 0;
					logicState = 1;
				}
				break;
		case 1:
			// The timer advances only while logic runs, that is in Idle or Run. With
			// attWaitTimeMax 1.5 and farAttCountMax 2, the boss makes two attacks of either kind
			// with at least 1.5 such seconds between them, then moves to phase 2.
			attFarWaitTime += Time.deltaTime;
			if(this.attFarWaitTime>this.attWaitTimeMax)
			{
				if(isNear)
				{
					attFarWaitTime = 0;
					// A near attack in this phase also counts toward farAttCount.
					farAttCount++;
					nearAtt();
				}
				else if(isFar)
				{
					attFarWaitTime = 0;
					farAttCount++;
					farAtt();
				}
			}

			if(this.farAttCount>=this.farAttCountMax)
			{
				this.farAttCount = 0;
				this.logicState = 2;
			}

				break;

		case 2:
			attFarWaitTime += Time.deltaTime;
			if(this.attFarWaitTime>this.attWaitTimeMax)
			{
				if(isNear)
				{
					attFarWaitTime = 0;
					nearAttCount++;
					nearAtt();
				}
			}

			if(this.nearAttCount>=this.nearAttCountMax)
			{
				// Reaching nearAttCountMax forces the pursuit time to its limit, so the increment
				// below exceeds it and the phase ends on this same frame. Otherwise phase 2 ends
				// after pursuitTimeMax seconds.
				this.pursuitTime = this.pursuitTimeMax;
			}
			pursuitTime += Time.deltaTime;
			if(this.pursuitTime > this.pursuitTimeMax)
			{
				nearAttCount = 0;
				pursuitTime = 0;
				logicState = 0;
				setState(StateName.Idle);
			}
				break;
		}
	}

	void setAnimationSpeed(StateName statename, float speed)
	{
		// The clip name is enemyname plus the enum name, for example "Boss3_Attack4Idle".
		this.playerAnimation [enemyname + statename] .speed = speed;
	}
	//-------------------------------------------------------------------
	// 设置敌人状态
	//-------------------------------------------------------------------
	public void setState(StateName statename)
	{
		// state is set before setAnimation runs, so the clip check there sees the new state.
		// Clearing isAttFire on every transition stops any snowball stream.
		this.state = statename;
		isAttFire = false;
		this.setAnimation(statename);
        switch (statename)
        {
			case StateName.Idle:
                velocity.x = 0;
                break;
            case StateName.Die:
                // The handler is unsubscribed and the controller disabled, which halts all
                // movement while the death clip plays.
                this.Die();
				MyActor.atcEvent -= UnderAttack;
				controller.enabled = false;
				velocity.x = 0;
                break;
			case StateName.UnderAttack:
				AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
                break;
			case StateName.Attack1:
                break;
			case StateName.Run:
                break;
			case StateName.MoveBack:
                break;
			case StateName.Attack2:
				velocity.x = 0;
                break;
			case StateName.Attack3:
				break;
			case StateName.Attack4:
				break;
			case StateName.UnderAttackByPetSkill:
				velocity.x = 0;
				// The pet-skill hold lasts 4 seconds and is counted down in act.
				this.buffTime = 4f;
                break;
		
        }
	}

	void setAnimation(StateName statename)
	{
		if(state != StateName.UnderAttackByPetSkill)
		{
			if (playerAnimation)
			{
				playerAnimation.CrossFade(enemyname + statename, 0.1f);
			}
		}

	}

	/// <summary>
	/// 往左，还是往右???
	/// </summary>
	/// <param name="d">目前是-1，设置往右是1</param>
	public override void setDir(int d)
	{
		dir = d;
		if (dir == -1) 
		{
			gameObject.transform.rotation = Quaternion.Euler (0,-90 , 0);
		}
		else if(dir == 1)
		{
			gameObject.transform.rotation = Quaternion.Euler (0, 90, 0);
		}

	}
	void updateBaozouState()
	{
		if(!isBaozou)
		{
			// Runs only until isBaozou is set. moveSpeed is multiplied by baozouSudu a single
			// time, and the faster clip speeds replace the normal ones.
			if (hp / hpMax * 100< this.baozouHpBaifenbi) 
			{
				isBaozou = true;
				baozouCD = baozouValue;
				moveSpeed *= baozouSudu;
				initAnimationSpeedBaozou();
			}
		}
	}
	public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
	{
        if (bearAtk == 99999)
        {
            // 99999 is replaced by a share of hpMax. For example, hpMax 1000 with the default 0.1
            // deals 100.
            bearAtk = (int)(hpMax * dazhaofeixuebaifenbi);
        }
		if(state == StateName.Wait2)
			return ;
		if(hp<=0)return;
		// The hit counts only while the boss is within dis of the player.
		if(Vector3.Distance(this.transform.position,m_playerController.transform.position)>dis)return;

		hp -= bearAtk;
		BearMainController.s_bearMainController.BearGameCacheControllerMemory.Aspirine (
			m_playerController.getBlood(bearAtk));

		updateBaozouState();
		MyEffect.myEffect.show_Beiji ((this.transform.position + Vector3.up * 2f), 4);
		showAttNum (bearAtk);

		if (hp <= 0) {
			//死亡
			setState(StateName.Die);
		} else {
			//被攻击
			if(state !=StateName.Attack1 && state !=StateName.Attack2 && state !=StateName.Attack3 && state !=StateName.Attack4 && state !=StateName.Attack4Idle &&
				state !=StateName.Attack4Back)
				setState (StateName.UnderAttack);
			unAttChangedColor ();
				  
			
			
		}
		               
	}

    public override void UnderAttack(int damage, MyActor.AttackType atkType)
    {
        if (hp <= 0) return;
        switch (atkType)
        {
            // Only Box hits deal damage here. Bear and Ememy hits fall through without changing
            // hp.
            case MyActor.AttackType.Bear:
                break;
            case MyActor.AttackType.Box:
                hp -= damage;
                MyEffect.myEffect.show_Beiji((this.transform.position + Vector3.up * 0.5f), 2f);
                if (hp <= 0)
                {
                    setState(StateName.Die);
                }
                else
                {
                    if (state != StateName.Attack1 && state != StateName.Attack2 && state != StateName.Attack3 && state != StateName.Attack4 && state != StateName.Attack4Idle &&
                        state != StateName.Attack4Back)
                    {
                        setState(StateName.UnderAttack);
                        unAttChangedColor();
                        showAttNum(damage);
                    }
                }
                break;
            case MyActor.AttackType.Ememy:
                break;
        }
        updateBaozouState();
    }

	public override void UnderAttackBySkill(int damage1)
	{

		if(hp<=0)return;
		this.velocity.y = 3f;

		int damage = 0;
		// Damage depends on the enemy type rather than damage1. For example, a Boss with hpMax
		// 1000 loses 250, an Elite 500 and an Ordinary all of its hp.
		switch (CurEnemyType) {
			case MyActor.enemyType.Ordinary:
				damage = (int)this.hpMax;
				break;
			case MyActor.enemyType.Elite:
				damage = (int)(this.hpMax*0.5f);
				break;
			case MyActor.enemyType.Boss:
				damage = (int)(this.hpMax*0.25f);	
				break;
			default:
				break;
		};

		hp -= damage; 
		updateBaozouState();
		MyEffect.myEffect.show_Beiji ((this.transform.position + Vector3.up * 2f), 4);
		showAttNum (damage);
		if (hp <= 0) {
			//死亡
			setState(StateName.Die);
		} else {
			//被攻击
			if(state !=StateName.Attack1 && state !=StateName.Attack2 && state !=StateName.Attack3 && state !=StateName.Attack4 && state !=StateName.Attack4Idle &&
				state !=StateName.Attack4Back)
				setState (StateName.UnderAttack);
			unAttChangedColor ();
		}
	}

	void unAttChangedColor()
	{
		// Tints the mesh material red for 0.1 seconds, then back to white over another 0.1
		// seconds.
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(this.m_mesh.renderer.material.DOColor(Color.red,0.1f));
		mySequence.Append(this.m_mesh.renderer.material.DOColor(Color.white,0.1f));
		mySequence.Play();
	}

	/// <summary>
	/// Unlike the overload above, this version plays no hit effect and does not switch to
	/// UnderAttack or update isBaozou.
	/// </summary>
	public override void UnderAttackBySkill()
	{
		if(hp<=0)return;
		this.velocity.y = 3f;
		
		int damage = 0;
		switch (CurEnemyType) {
			case MyActor.enemyType.Ordinary:
				damage = (int)this.hpMax;
				break;
			case MyActor.enemyType.Elite:
				damage = (int)(this.hpMax*0.5f);
				break;
			case MyActor.enemyType.Boss:
				damage = (int)(this.hpMax*0.25f);	
				break;
			default:
				break;
		};
		
		hp -= damage;
		this.showAttNum(damage);
		if (hp <= 0) 
		{
			//死亡
			setState(StateName.Die);
		} 
	}
	public override void UnderAtcByPetSkill()
	{
		if(hp <= 0)return;
		base.UnderAtcByPetSkill ();
	}

	void attPlayer()
	{
		if(state == StateName.Die)return;

		this.m_playerController.UnderAttack(att);
	}

	void Die()
	{
		MyActor.atcEvent -=UnderAttack;
        transform.GetComponent < BossDeadControl > ().setLook();
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        Debug.LogError("boos 3 is die");

        GameingCacheController.Instance.KillBoss();
	}

	void DropItem()
	{
		GameingController.Instance.dropItem(this.tag, this.transform.position, this.CurEnemyType);
	}

	public void att2Move(float x)
	{
		// Adds x in the facing direction to the current horizontal speed. att2MoveEnd brings it
		// back to zero.
		velocity.x +=  x*dir;
	}

	public void att2MoveEnd()
	{
		velocity.x =  0;
	}
	public void att3Fire()
	{
		// Each call spawns one snowball at att3Pos and passes it the player, the facing direction
		// and the attack value.
		GameObject go = GameObject.Instantiate(snowball) as GameObject;
		go.transform.position = this.att3Pos.position;
		Boss3Ball bc = go.GetComponent<Boss3Ball>();
		bc.init(this.m_playerController,this.dir,this.att);
	}

	public void att3Start()
	{
		isAttFire = true;
	}
	public void att3End()
	{
		isAttFire = false;
	}

	public void att4Start()
	{
		// Detaches the weapon so it can fly in world space. It is raised weaponY above the boss on
		// z 0 and tweened weaponMoveX units toward lower world x, whatever dir is.
		weapon.transform.parent =  null;

		att4State = 0;

		weapon.transform.rotation = Quaternion.Euler (0, 0, 0f);

		weapon.transform.position = new Vector3 (weapon.transform.position.x,
		                                         this.transform.position.y+weaponY,0);

		
		weapon.transform.DOMoveX(weapon.transform.position.x-weaponMoveX, this.att4WeaponMoveTime).SetEase(Ease.Linear).OnComplete(att4StartFinish);
	}

	void att4StartFinish()
	{
		// Picked up by the Attack4Idle case in act, which starts the recall countdown.
		att4State = 1;
	}

	void att4StartFinish2()
	{
	}
	void att4EndFinish()
	{
		setState(StateName.Attack4Back);
	}

	public new void OnDestroy()
	{
        if (ItemSceneController.Instance != null) ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
		// Unsubscribing here keeps the static event from calling into a destroyed boss.
		MyActor.atcEvent -= UnderAttack;
        m_playerController = null;
        controller = null;
        weaponPos= null;
        playerAnimation = null;
	}

	public void cameraShake()
	{
		if(BearMainController.s_bearMainController == null)return;
		BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam();
	}

	public void showBossInfor()
	{
		// Instantiates the info prefab under the first child of the game UI, at sibling index 0 so
		// it draws behind its siblings. Setting the ShowAtt clip speed to 0 then freezes the boss
		// in that pose.
		GameObject item = GameObject.Instantiate(showSpine) as GameObject;
		BossShow bs = item.GetComponent<BossShow>();
		bs.boss = this;

		bs.bossID = 2;
		bs.bossLv = 7;
		bs.show();
		
		RectTransform rt = item.GetComponent<RectTransform>();
		rt.SetParent(GameingUIController.Instance.transform.GetChild(0));
		rt.anchoredPosition3D = new Vector3(0,0,-50);
		rt.localScale = Vector3.one;
		rt.SetSiblingIndex(0);

		this.playerAnimation [enemyname + StateName.ShowAtt + ""].speed = 0;
	}

	public void showJifeiJumpBed(int isopen)
	{
	}

	public void att2()
	{
		// Shakes the camera through the global controller and then calls jihuo on bci.
		cameraShake();
		bci.jihuo();
	}

   
}
