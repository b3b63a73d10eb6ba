/*
 * Runs a boss enemy as a per-frame state machine. Awake loads hp and att from GameData under a key
 * built from enemyname, GameBean.zhangIndex and guanIndex. Each frame, Update looks up the player
 * controller, runs actScript or act, applies gravity and moves the CharacterController. act deals
 * contact damage and steps the current StateName; in Idle and Run it hands off to logic, which
 * cycles logicState through 0, 1 and 2 and then sends the boss into MoveBack. setState records the
 * state, cross-fades the matching clip and applies per-state side effects. The hit handlers lower
 * hp, choose a hurt, counter or Die state and may switch on baozou mode, which shortens timers and
 * speeds up movement and clips.
 */
using UnityEngine;
using System. Collections;
using System.Collections.Generic;
using DG.Tweening;

//机械战士
public class Boss1 : MyEnemy
{
	/// <summary>
	/// Each name, prefixed with enemyname, is also a clip name in playerAnimation (for example
	/// "Boss1_Skill2"), so every state passed to setState or setAnimationSpeed needs a clip of that
	/// name.
	/// </summary>
	public enum StateName
	{
		Idle,
		Die,
		UnderAttack,
		Attack,
		Run,
		MoveBack,
		Skill1,
		Skill2,
		Skill3,

		/// <summary>
		/// setState gives this state a buffTime of 4, and setAnimation does not cross-fade into it.
		/// </summary>
		UnderAttackByPetSkill,	    //被宠物技能影响
		ShowAttack,
		
		Wait
	}
	
	public string enemyname = "Boss1_";
	/// <summary>
	/// In Wait, act does nothing and the bear UnderAttack overload ignores hits, so the boss stays
	/// passive until something calls the public setState.
	/// </summary>
	public StateName state = StateName.Wait;
	public Animation playerAnimation;
	
	public GameObject m_mesh;
	public GameObject showSpine;
	public Transform centerPosition;
	public Transform leftHandPos;
	public Transform rightHandPos;
	public Transform skill2Pos;
	public Transform skill3Pos;

	public GameObject skill2Ci;
	public GameObject skill3Ball;
	
	//攻击射程范围
	public float moveSpeed = 2;
	public float attRadius = 1.6f;
	public float handAttRadius = 0.8f;
	/// <summary>
	/// Box size around centerPosition that act tests with MyTools.collisions to set isNear.
	/// </summary>
	public Vector3 nearAttZone = Vector3.one;
	public Vector3 farAttZone = Vector3.one;
	
	//远程攻击的次数和近身次数
	public int farAttCountMax = 2;
	public int nearAttCountMax = 2;
	
	/// <summary>
	/// In logicState 1 both Skill3 shots and near attacks raise farAttCount; in logicState 2 Skill3
	/// raises farAttCount and near attacks raise nearAttCount.
	/// </summary>
	private int farAttCount = 0;
	private int nearAttCount = 0;

	/// <summary>
	/// An attack in logicState 1 or 2 fires only after this exceeds attWaitTimeMax*baozouCD, e.g.
	/// 1.5*1 = 1.5 s normally or 1.5*0.3 = 0.45 s in baozou mode.
	/// </summary>
	private float attFarWaitTime = 0;          //远程攻击等待总时间
	public float attWaitTimeMax = 1.5f;           //远程攻击等待总时间
	
	private float waitTime = 0;            //普通攻击之前静止不动的时间
	public float waitTimeMax = 1;         //普通攻击之前静止不动的时间
	/// <summary>
	/// Rerolled by resetMoveBackTime and counted down while in MoveBack.
	/// </summary>
	private float moveBackTime = 0;        //后移时间
	public float moveBackTimeMin = 0.6f;      //后移时间
	public float moveBackTimeMax = 1.2f;      //后移时间
	
	/// <summary>
	/// Accumulates only in logicState 2; it is not scaled by baozouCD.
	/// </summary>
	private float pursuitTime = 0;        //追踪时间
	public float pursuitTimeMax = 6;     //追踪时间
	
	public float aSpeed_Idle = 1;
	public float aSpeed_Attack = 1;
	public float aSpeed_Die = 1;
	public float aSpeed_Run = 1;
	public float aSpeed_MoveBack = 1;
	public float aSpeed_UnderAttack = 1;
	public float aSpeed_Skill1 = 1;
	public float aSpeed_Skill2 = 1;
	public float aSpeed_Skill3 = 1;

	//进入暴走状态参数
	[Range(0,100)]
	public int baozouHpBaifenbi = 40;
	[Range(0,1)]
	public float baozouValue = 0.3f;
	
	/// <summary>
	/// Multiplier on the wait, attack and facing timers; it stays 1 until updateBaozouState
	/// replaces it with baozouValue.
	/// </summary>
	private float baozouCD = 1;
	public float baozouSudu = 2;
	
	public float baozou_Idle = 1;
	public float baozou_Attack = 1;
	public float baozou_Die = 1;
	public float baozou_Run = 1;
	public float baozou_MoveBack = 1;
	public float baozou_UnderAttack = 1;
	public float baozou_Skill1 = 1;
	public float baozou_Skill2 = 1;
	public float baozou_Skill3 = 1;
	/// <summary>
	/// nearAtt maps 0, 1 and 2 to Attack, Skill1 and Skill2, and any other value to Attack; the
	/// array needs at least one entry when nearAtt runs.
	/// </summary>
	public int[] attOrder;							//攻击顺序
	private int attCount = 0;
	
	/// <summary>
	/// Set once the Die clip has finished; from then on Update blinks m_mesh.
	/// </summary>
	private bool isDead = false;
	private bool isFlash = false;
	private int flashCount = 0;
	
	//机械战士巡逻状态
	private int logicState = 0;
	
	//目标位置代码
	private Vector3 tempBallPos = new Vector3();
	/// <summary>
	/// True when skill3SavePlayerPos has already fixed the ball target, so skill3ReadyBall keeps it
	/// instead of taking the current player position.
	/// </summary>
	private bool isSaveBallPos = false;


	//-------------主要测试数据
	
	public int lianXuAiDaFanji = 3;	                    //连续受击反击的次数
	/// <summary>
	/// Counts hits taken in a row; once it passes lianXuAiDaFanji the boss counters with Skill1 and
	/// the count restarts.
	/// </summary>
	private int lianXuAiDaCount = 0;                        //连续受击反击的计数器
	private Vector2 tempHP = Vector2.zero;
	
	
	//-------------------------------------
	//基本属性
	private float dirUpdateTime = 0;                         //人物翻转间隔时间
	/// <summary>
	/// The boss turns toward the player at most once per dirUpdateTimeMax*baozouCD seconds, e.g.
	/// every 1 s normally or every 0.3 s in baozou mode.
	/// </summary>
	private float dirUpdateTimeMax = 1;                       //人物翻转最大时间
	private bool isBaozou = false;							//是否开始暴走状态
	
	//招喵成功掉血百分比要减少十分之一
	[Range(0,1)]
	public float dazhaofeixuebaifenbi = 0.1f;
	

	//三种技能特效缩放
	public Vector3 ciSacle = Vector3.one;

	#region debug
	/// <summary>
	/// Draws the body radius and near box in the current color, the hand radii in red and the far
	/// box in green; both hand transforms must be set once centerPosition is.
	/// </summary>
	void OnDrawGizmos()
	{
		if( centerPosition == null )return;
		
		Gizmos.DrawWireSphere(centerPosition.position, attRadius);
		
		//近距离攻击范围
		Gizmos.DrawWireCube (centerPosition.position, nearAttZone);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(leftHandPos.position, handAttRadius);
		Gizmos.DrawWireSphere(rightHandPos.position, handAttRadius);
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube (centerPosition.position, farAttZone);
	}
	#endregion
		
	/// <summary>
	/// The data key is, for example, "Boss1_" + 2 + "_" + 3 = "Boss1_2_3". setDir(-1) faces the
	/// boss left, and setState(state) cross-fades into the starting clip (Wait by default).
	/// </summary>
	void Awake()
	{
		//读取属性
		DataEnemy tempData = GameData.getEnemyData (enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
		
		hpMax = tempData.hp;
		hp = tempData.hp;

		// Truncated to int, e.g. an att of 12 with an hpBase of 1.5 gives 18.
		att = (int)(tempData.att*GameData.DATA_Gamebase.hpBase);
		tag = "Enemy";
		gameObject.layer = TagLayerManager.Layer_Enemy;
		
		//移动控制器
		controller = GetComponent<CharacterController> ();
		initAnimationSpeed();
		
		resetMoveTime();
		resetMoveBackTime();
		
		setDir (-1);
		
		setState(state);
	}
	
	
	private void initAnimationSpeed()
	{
		setAnimationSpeed(StateName.Idle, aSpeed_Idle);
		setAnimationSpeed(StateName.Attack, aSpeed_Attack);
		setAnimationSpeed(StateName.Die, aSpeed_Die);
		setAnimationSpeed(StateName.Run, aSpeed_Run);
		setAnimationSpeed(StateName.MoveBack, aSpeed_MoveBack);
		setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
		setAnimationSpeed(StateName.Skill1, aSpeed_Skill1);
		setAnimationSpeed(StateName.Skill2, aSpeed_Skill2);
		setAnimationSpeed(StateName.Skill3, aSpeed_Skill3);
	}
	
	private void initAnimationSpeedBaozou()
	{
		setAnimationSpeed(StateName.Idle, baozou_Idle);
		setAnimationSpeed(StateName.Attack, baozou_Attack);
		setAnimationSpeed(StateName.Die, baozou_Die);
		setAnimationSpeed(StateName.Run, baozou_Run);
		setAnimationSpeed(StateName.MoveBack, baozou_MoveBack);
		setAnimationSpeed(StateName.UnderAttack, baozou_UnderAttack);
		setAnimationSpeed(StateName.Skill1, baozou_Skill1);
		setAnimationSpeed(StateName.Skill2, baozou_Skill2);
		setAnimationSpeed(StateName.Skill3, baozou_Skill3);

	}
	
	private void resetMoveTime()
	{
	}
	
	private void resetMoveBackTime()
	{
		// Picks a back-off duration in the range, e.g. somewhere from 0.6 to 1.2 s with the
		// defaults.
		moveBackTime = UnityEngine.Random.Range(moveBackTimeMin, moveBackTimeMax);
	}

	/// <summary>
	/// The player controller is looked up lazily; until it exists each frame logs an error and
	/// skips movement and logic.
	/// </summary>
	void Update ()
	{
		if (m_playerController == null) 
		{
			if(BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
			{
				m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
				// Subscribes only on the frame the controller is first found; Die, setState(Die)
				// and OnDestroy remove the handler again.
				atcEvent += UnderAttack;
			}
		}
		
		if(m_playerController == null)
		{
			Debug.LogError("m_playerController is null");
			return;	
		}
		if (isScript) 
		{
			actScript();
		} 
		else
		{
			act();
		}
		
		//gravity
		velocity.y -= gravity*Time.deltaTime;
		
		// z is forced to 0 so movement stays in the XY gameplay plane.
		tempMove.Set (velocity.x, velocity.y, 0);
		// A dead boss is not moved, which matches setState(Die) disabling the controller.
		if(hp > 0)
		{
			// While buffTime is positive, horizontal speed is held at 0 but gravity still applies.
			// In the UnderAttackByPetSkill state act also subtracts deltaTime, so a buffTime of 4
			// runs out after about 2 seconds.
			if(buffTime>0)
			{
				buffTime -= Time.deltaTime;
				velocity.x = 0;
			}
			controller.Move(tempMove*Time.deltaTime);
		}
		
		// When grounded, the accumulated fall speed is replaced by one frame's worth, so the
		// controller stays pressed to the floor without building up speed.
		if (controller.isGrounded)
		{
			velocity.y = -gravity*Time.deltaTime;
		}
		
		if(isDead)
		{
			flashCount++;
			// The blink is counted in frames, not time: visibility toggles every 5th frame.
			if(flashCount % 5 == 0)
			{
				isFlash = !isFlash ;
			}
			if(isFlash)
			{
				m_mesh.SetActive(false);
			}
			else
			{
				m_mesh.SetActive(true );
			}
		}
	}
	
	//和下一个标签交互时候
	private void actScript()
	{
		// Scripted mode only walks or stands still; it does no attacks, timers or contact damage.
		switch(state)
		{
		case StateName.Run:
			velocity.x = moveSpeed*dir;
			break;
		case StateName.Idle:
			// Clears both axes, including the fall speed built up by gravity.
			velocity = Vector2.zero;
			break;
		default:
			break;
		}
	}
	
	private void act() 
	{
		//攻击玩家逻辑
		if( Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position)<=attRadius)
		{
			// Contact damage runs every frame while the player point is inside the body sphere or
			// either hand sphere, in any state but Die; the else-if chain limits it to one hit per
			// frame.
			attPlayer();
		}
		else if(Vector3.Distance(m_playerController.oPointPlayer.position, leftHandPos.position)<=handAttRadius)
		{
			attPlayer();
		}
		else if(Vector3.Distance(m_playerController.oPointPlayer.position, rightHandPos.position)<=handAttRadius)
		{
			attPlayer();
		}
		
		bool isNear = false;
		bool isFar = false;

		//近距离攻击范围
		if (MyTools.collisions (centerPosition.position, nearAttZone, m_playerController.transform.position)) 
		{
			isNear = true;
		}
		
		if ( transform.position.y + 2 < m_playerController.transform.position.y) 
		{
			// isFar means the player stands more than 2 units above the boss, e.g. boss at y 0 and
			// player at y 2.5.
			isFar = true;
		}
		
		switch(state)
		{
		// From Idle, logicState 1 resumes running once the player is no longer above, and
		// logicState 2 resumes once the player leaves the near box; logic still runs in the same
		// frame.
		case StateName.Idle:
			velocity.x = 0;
			switch(logicState)
			{
			//等待状态
			case 1:
				if(!isFar)
				{
					setState(StateName.Run);
				}
				break;
			case 2:
				if(!isNear)
				{
					setState(StateName.Run);
				}
				break;
			default:
				break;
			}
			logic (isNear, isFar);
			break;
		case StateName.Run:
			velocity.x = moveSpeed*dir;
			logic (isNear, isFar);
			break;
		// Walks away from the facing direction; logic has already reset logicState to 0, so when
		// the timer ends the boss restarts with the wait phase.
		case StateName.MoveBack:
			velocity.x = moveSpeed*-dir;
			moveBackTime-= Time.deltaTime;
			if(moveBackTime <= 0)
			{
				resetMoveBackTime();
				setState(StateName.Idle);
			}
			break;
		// After the death clip ends, the parent object is removed from SceneNearitemList and
		// destroyed one second later, and isDead starts the blinking in Update.
		case StateName.Die:
			if(!playerAnimation.isPlaying)
			{
				ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
				Destroy(transform.parent.gameObject, 1);
				isDead = true;
			}
			break;
		// This state and the attack and skill states below hold still until their clip stops
		// playing, then return to Idle.
		case StateName.UnderAttack:
			velocity.x = 0;
			if(!playerAnimation.isPlaying)
			{
				setState(StateName.Idle);
			}
			break;
		case StateName.Attack:
			velocity.x = 0;
			if(!playerAnimation.isPlaying)
			{
				setState(StateName.Idle);
			}
			break;
		case StateName.Skill1:
			velocity.x = 0;
			if(!playerAnimation.isPlaying)
			{
				setState(StateName.Idle);
			}
			break;
		case StateName.Skill2:
			velocity.x = 0;
			if(!playerAnimation.isPlaying)
			{
				setState(StateName.Idle);
			}
			break;
		case StateName.Skill3:
			velocity.x = 0;
			if(!playerAnimation.isPlaying)
			{
				setState(StateName.Idle);
			}
			break;
		// Stays until buffTime runs out; setState gave it 4 s.
		case StateName.UnderAttackByPetSkill:
			buffTime -= Time.deltaTime;	
			if(buffTime<=0)
			{
				setState(StateName.Idle);
			}
			break;
		case StateName.Wait:
			{
			}
			break;
			
		// Once the intro clip ends, the boss info UI is shown and the boss goes back to passive
		// Wait.
		case StateName.ShowAttack:
			if(!playerAnimation.isPlaying)
			{
				showBossInfor();
				setState(StateName.Wait);
			}
			break;
		}
	}
	
	
	//近身攻击，根据顺序
	private void nearAtt()
	{
		// Steps through attOrder in turn, e.g. {0,2,1} gives Attack, Skill2, Skill1, then Attack
		// again.
		switch(attOrder[attCount])
		{
		case 0:
			setState (StateName.Attack);
			break;
		case 1:
			setState (StateName.Skill1);
			break;
		case 2:
			setState (StateName.Skill2);
			break;
		default:
			setState (StateName.Attack);
			break;
		}
		
		attCount++;
		// Wraps the index so the order repeats.
		if(attCount >= attOrder.Length)
		{
			attCount = 0;
		}
	}
	
	//state
	//0:等待
	//1:巡逻
	//2:进入追踪
	
	//isNear:离近身攻击范围够近
	//isFar:能够发射远程攻击
	
	//跑过来
	//靠近后停止
	//攻击
	
	//逻辑，在追之前，能攻击的时候，步子就不会走完
	private void logic(bool isNear, bool isFar)
	{

		dirUpdateTime += Time.deltaTime;
		if(dirUpdateTime>dirUpdateTimeMax*baozouCD)
		{
			dirUpdateTime = 0;
			
			// The boss faces left (-1) when the player is to its left, otherwise right.
			if(m_playerController.transform.position.x < transform.position.x)
			{
				setDir(-1);
			}
			else
			{
				setDir(1);
			}
		}
		
		switch(logicState)
		{
		//能看见了
		case 0:
			//静止不动
			waitTime += Time.deltaTime;
			// Phase 0: the boss stands still for waitTimeMax*baozouCD seconds (1 s by default),
			// then starts running in phase 1.
			if(waitTime>waitTimeMax*baozouCD)
			{
				waitTime = 0;
				logicState = 1;
				setState(StateName.Run);
			}
			break;
		//可以追逐状态
		case 1:
			// Phase 1: if neither condition holds, the timer keeps growing, so an attack fires on
			// the first frame the player is above or inside the near box. With farAttCountMax 2,
			// two attacks of either kind move the boss to phase 2.
			attFarWaitTime += Time.deltaTime;
			if(attFarWaitTime>attWaitTimeMax*baozouCD)
			{
				if(isFar)
				{
					attFarWaitTime = 0;
					farAttCount++;
					setState(StateName.Skill3);
				}
				else if(isNear)
				{
					attFarWaitTime = 0;
					farAttCount++;
					nearAtt();
				}
			}
			
			if(farAttCount >= farAttCountMax)
			{
				farAttCount = 0;
				logicState = 2;
			}
			break;
		//可以内部循环状态
		case 2:
			// Phase 2 uses the same wait, but only near attacks count toward nearAttCount;
			// farAttCount is not reset here.
			attFarWaitTime += Time.deltaTime;
			if(attFarWaitTime>attWaitTimeMax*baozouCD)
			{
				if(isFar)
				{
					attFarWaitTime = 0;
					farAttCount++;
					setState(StateName.Skill3);
				}
				else if(isNear)
				{
					attFarWaitTime = 0;
					nearAttCount++;
					nearAtt();
				}
			}
			
			// Reaching nearAttCountMax sets pursuitTime to its maximum, so the increment below
			// pushes it over and the round ends at once.
			if(nearAttCount >= nearAttCountMax)
			{
				pursuitTime = pursuitTimeMax;
			}
			
			pursuitTime += Time.deltaTime;
			// Otherwise the round ends after pursuitTimeMax seconds (6 by default); the counters
			// reset, logicState goes back to 0 and the boss backs off.
			if(pursuitTime>pursuitTimeMax)
			{
				nearAttCount = 0;
				pursuitTime = 0;
				logicState = 0;
				setState(StateName.MoveBack);
				
			}
			break;
		}
	}

	private void setAnimationSpeed(StateName statename, float speed)
	{
		// Looks up the clip named enemyname plus the enum name, e.g. "Boss1_Run".
		playerAnimation[enemyname +statename +string.Empty].speed = speed;
	}
	
	public void setState(StateName statename)
	{
		// state must be assigned before setAnimation, which reads it.
		state = statename;
		setAnimation(statename);
		
		switch(statename)
		{
		case StateName.Idle:
			velocity.x = 0;
			break;
		case StateName.Die:
			// Die unsubscribes and notifies the boss-death systems; the controller is disabled so
			// nothing moves the body afterwards.
			Die();
			
			atcEvent -= UnderAttack;
			controller.enabled = false;
			velocity.x = 0;
			break;
		case StateName.UnderAttack:
			//加上音效
			AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
			break;
		case StateName.Attack:
			break;
		case StateName.Run:
			break;
		case StateName.MoveBack:
			break;
		case StateName.Skill1:
			break;
		case StateName.Skill2:
			break;
		case StateName.Skill3:
			break;
			
		case StateName.UnderAttackByPetSkill:
			velocity.x = 0;	
			
			// Update and act both count this down.
			buffTime = 4;
			break;
		default:
			break;
		}
	}

	
	//设置动画
	private void setAnimation(StateName statename)
	{
		//如果不是受到宠物技能影响的动画播放设置
		if(state!=StateName.UnderAttackByPetSkill)
		{
			// Because setState assigns state first, entering UnderAttackByPetSkill plays no new
			// clip, while leaving it cross-fades normally.
			if(playerAnimation)
			{
				// Blends over 0.1 s into the clip named enemyname plus the state name.
				playerAnimation.CrossFade(enemyname +statename +string.Empty, 0.1f);
			}
		}
	}

	/// <summary>
	/// Only -1 and 1 rotate the model, to -90 and 90 degrees about Y. dir also gives the sign for
	/// run speed, MoveBack and the skill2 scale.
	/// </summary>
	public override void setDir(int d)
	{
		dir = d;
		
		if(dir == -1)
		{
			transform.gameObject.transform.rotation = Quaternion.Euler(0,-90,0);
		}
		else if(dir == 1)
		{
			transform.gameObject.transform.rotation = Quaternion.Euler(0,90,0);
		}
	}
	
	private void updateBaozouState()
	{
		// The switch is one-way: nothing in this class sets isBaozou back to false, so speed and
		// timers stay changed for the rest of the fight.
		if(!isBaozou && (hp/hpMax*100) < baozouHpBaifenbi)
		{
			isBaozou = true;
			baozouCD = baozouValue;
			moveSpeed *= baozouSudu;
			initAnimationSpeedBaozou();
		}
	}
	
	//------------------------------------------
	public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
	{
		// Bear hits: they are ignored in Wait, after death, or when the boss is farther than dis
		// from the player.
		Debug.Log("under attack by bear!");
		// A damage of 99999 is replaced by a share of hpMax, e.g. 1000*0.1 = 100; this happens
		// before the other checks.
		if(bearAtk==99999)
		{
			bearAtk = (int)(hpMax*dazhaofeixuebaifenbi);
		}
		
		if(state==StateName.Wait)return;
		if(hp <= 0)return;
		if (Vector3.Distance (transform.position, m_playerController.transform.position) > dis)
		{
			return;
		}
		
		hp -= bearAtk;

		BearMainController.s_bearMainController.BearGameCacheControllerMemory.Aspirine(m_playerController.getBlood(bearAtk));

		MyEffect.myEffect.show_Beiji(transform.position +Vector3.up*2, 4);
		
		showAttNum(bearAtk);
		
		if(hp <= 0)
		{
			setState(StateName.Die);
		}
		else
		{
			// With lianXuAiDaFanji 3, the 4th hit in a row triggers Skill1 and returns early,
			// skipping the color flash and updateBaozouState. Hits taken during Skill1, Skill2 or
			// Skill3 do not interrupt them.
			lianXuAiDaCount++;
			if(lianXuAiDaCount > lianXuAiDaFanji)
			{
				lianXuAiDaCount = 0;
				setState(StateName.Skill1);
				return;
			}
			else if (state != StateName.Skill1 && state != StateName.Skill2 && state != StateName.Skill3)
			{
				setState(StateName.UnderAttack);
			}
			unAttChangedColor();
		}

		updateBaozouState();
	}
	
	public override void UnderAttack(int damage, MyActor.AttackType atkType)
	{
		// Only Box damage lowers hp here; it has no Wait or distance check and does not touch the
		// hit-streak counter.
		Debug.Log("under attack by bear prop one!");
		
		if(hp <= 0)return;
		switch(atkType)
		{
		case AttackType.Bear:
			break;
		case AttackType.Box:
			//道具攻击
			hp -= damage;

			MyEffect.myEffect.show_Beiji(transform.position +Vector3.up*0.5f, 2);
			if(hp <= 0)
			{
				setState(StateName.Die);
			}
			else if (state != StateName.Skill1 && state != StateName.Skill2 && state != StateName.Skill3)
			{
				setState(StateName.UnderAttack);
				unAttChangedColor();
			}
			showAttNum(damage);
			break;
		case AttackType.Ememy:
			//敌人攻击
			break;
		default:
			break;
		}

		updateBaozouState();
	}
	
	//受到攻击变红
	private void unAttChangedColor()
	{
		// Flashes red for 0.1 s and then tweens to white for 0.1 s, so the material always ends
		// white.
		Sequence seq = DOTween.Sequence();
		seq.Append(m_mesh.renderer.material.DOColor(Color.red, 0.1f));
		seq.Append(m_mesh.renderer.material.DOColor(Color.white, 0.1f));
		seq.Play();     
	}
		
	//被技能打到
	public override void UnderAttackBySkill(int damage)
	{
		// Skill hits give a small upward pop and share the hit-streak rule, but do not check Wait
		// or distance and do not call updateBaozouState.
		if(hp <= 0)return;
		velocity.y = 3;
		hp -= damage;

		showAttNum(damage);
		MyEffect.myEffect.show_Beiji(transform.position +Vector3.up*2, 4);
		if(hp <= 0)
		{
			setState(StateName.Die);
		}
		else
		{
			lianXuAiDaCount++;
			if(lianXuAiDaCount > lianXuAiDaFanji)
			{
				lianXuAiDaCount = 0;
				setState(StateName.Skill1);
				return;
			}
			else if (state != StateName.Skill1 && state != StateName.Skill2 && state != StateName.Skill3)
			{
				setState(StateName.UnderAttack);
			}
			unAttChangedColor();
		}
	}
	
	//被宠物技能打到
	public override void UnderAtcByPetSkill()
	{
		// Keeps pet skills from affecting a boss that is already dead.
		if(hp <= 0)return;
		base.UnderAtcByPetSkill();
	}
	
	//攻击玩家
	private void attPlayer ()
	{
		// Also reached from act's contact checks, so this guard stops a dying boss from hurting
		// the player.
		if(state == StateName.Die)return;
		m_playerController.UnderAttack (att);
	}
	
	private void Die ()
	{
		// setState(Die) removes the same handler again afterwards; removing a handler that is not
		// subscribed does nothing in C#. The object needs a BossDeadControl component.
		atcEvent -= UnderAttack;
		transform.GetComponent<BossDeadControl>().setLook();
		
		BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();

		GameingCacheController.Instance.KillBoss();
	}
	
	void DropItem()
	{		
		//在敌人死时掉落道具
		GameingController.Instance.dropItem (tag, transform.position,CurEnemyType);
	}
	
	public void skill2Fire()
	{
		GameObject temp = Instantiate(skill2Ci) as GameObject;
		temp.transform.position = skill2Pos.position;
		// The x scale is signed by dir to mirror the spikes toward the facing side, e.g. dir -1
		// with ciSacle.x 2 gives -2.
		temp.transform.localScale = new Vector3(dir*ciSacle.x, ciSacle.y, ciSacle.z);
		temp.GetComponent<Boss1CiGroup>().reset(att);
	}
	
	//动画准备发射第三个球体
	public void skill3SavePlayerPos()
	{
		// Fixes the ball's target early, so skill3ReadyBall will not take a newer position.
		isSaveBallPos = true;
		tempBallPos = m_playerController.transform.position;
	}
	
	GameObject ball;
	public void skill3ReadyBall()
	{
		// The ball is parented under the hand's parent so it follows the arm until skill3Shoot
		// detaches it.
		ball = null;
		ball = Instantiate(skill3Ball) as GameObject;
		ball.transform.parent = leftHandPos.parent;
		ball.transform.position = skill3Pos.position;
		ball.transform.rotation = skill3Pos.rotation;
		ball.transform.localScale = new Vector3(55,55,55);
		
		//如果还没有保存到，就是能实时追踪到
		if(isSaveBallPos == false)
		{
			tempBallPos = m_playerController.transform.position;
		}
		// Clears the flag so the next cast needs a fresh save.
		isSaveBallPos = false;	
	}
	
	//发射出去
	public void skill3Shoot()
	{
		// The ball is detached, raised 0.5 and set to z 0. Speed is scaled before toTarget because
		// toTarget reads speed once to fix the ball's velocity.
		ball.transform.parent = null;
		ball.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y+0.5f, 0);
		Boss1Ball bt = ball.GetComponent<Boss1Ball>();
		if(isBaozou)
		{
			bt.speed *= baozouSudu;
		}

		bt.isStart = true;
		bt.att = att;
		bt.toTarget(tempBallPos);
		isSaveBallPos = false;
	}
	public void OnDestroy()
	{
		//在控制器销毁前
		if(ItemSceneController.Instance != null)
		{
			// Removes this object, whereas the Die branch in act removes the parent.
			ItemSceneController.Instance.SceneNearitemList.Remove(this.gameObject);
		}
		atcEvent -= UnderAttack;
		//缓存
		m_playerController = null;
		controller = null;
		
		leftHandPos = null;
		rightHandPos = null;
		skill3Pos = null;
		playerAnimation = null;
	}
	
	//动画帧事件
	public void cameraShake()
	{
		// Shakes the camera only when the main controller exists.
		if( BearMainController.s_bearMainController == null )return;
		BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam();
	}
	
	//显示头顶UI
	public void showBossInfor()
	{
		GameObject showSpine1 = Instantiate(showSpine) as GameObject;
		BossShow b = showSpine1.GetComponent<BossShow>();
		b.boss = this;
		b.bossID = 0;
		b.show();
		RectTransform t = showSpine1.GetComponent<RectTransform>();
		
		// The panel goes under the first child of the gameplay UI at z -50; SetSiblingIndex(0)
		// moves it to the front of the sibling order, so it is drawn before the others.
		t.SetParent(GameingUIController.Instance.transform.GetChild(0));
		t.anchoredPosition3D = new Vector3(0, 0, -50);
		t.localScale = Vector3.one;
		t.SetSiblingIndex (0);

		// Freezes the ShowAttack clip at speed 0 once the info panel appears.
		playerAnimation[enemyname +StateName.ShowAttack +string.Empty].speed = 0f;
	}
}
