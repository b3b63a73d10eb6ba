/*
 * Drives one playable bear as a per-frame state machine on top of MyBear. Update runs the base
 * update, then act, then gravity and the move, then clears the one-frame button latches. act reads
 * those latches and the held attack flag, applies timers, and picks the next state through
 * setPlayerState. setPlayerState runs the entry work for the new state and cross-fades its clip.
 * Methods such as attackReady1, att4Start and attack1 are called from outside (the clips' timing)
 * to open combo windows and deal damage. Carried boxes are held in m_boxAI, which each throw or
 * push exit reparents and clears.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 熊三
/// </summary>
/// 
public class Player3Controller : MyBear
{
	/// <summary>
	/// Kept from Initlization alongside the base class's own setup.
	/// </summary>
	internal GameingController m_gameingController;

	/// <summary>
	/// Reads or writes the state field directly, so no entry effects, animation or timers from
	/// setPlayerState run when it is set.
	/// </summary>
	internal MyBear.ActionState StateMemory
	{
		get
		{
			return this.state;
		}
		set
		{
			this.state = value;
		}
	}

	/// <summary>
	/// Gives raw access to the velocity that move applies; act overwrites x every frame.
	/// </summary>
	internal Vector2 VelocityMemory
	{
		get
		{
			return this.m_velocity;
		}
		set
		{
			this.m_velocity = value;
		}
	}

	/// <summary>
	/// Writes dir without calling setDir, so the model's rotation is not updated.
	/// </summary>
	internal int DirMemory
	{
		get
		{
			return this.dir;
		}
		set
		{
			this.dir = value;
		}
	}

	/// <summary>
	/// An air jump (Jump2_0) is allowed while jumpCount is below this. Entering Jump2_0 adds one,
	/// and landing resets it to 0, so a value of 1 gives one extra jump per airtime.
	/// </summary>
	private int jumpCountMax = 1;
	/// <summary>
	/// Caps the jumps made while carrying in RaiseIdle, which raise jumpCount directly instead of
	/// going through Jump2_0.
	/// </summary>
	private int raiseBoxJumpCountMax = 1;
	public float jumpAttackTimeMax = 2f;
	public float attackMoveSpeedMax = 5f;
	public float attack2MoveSpeed = 1f;
	/// <summary>
	/// Hit range passed to addAtcEvent for attacks 1 to 3; attackLastdis serves attack4 and the
	/// BangQiu hit, and attackJumpDis the jump attack.
	/// </summary>
	public float attackdis = 3f;
	public float attackLastdis = 1f;
	public float attackJumpDis = 3f;
	/// <summary>
	/// Horizontal roll speed during JumpAttack1; jumpAttTimeMax is how many seconds the roll lasts
	/// before the bear drops into JumpDown.
	/// </summary>
	public float jumpAttSpeed = 4f;
	public float jumpAttTimeMax = 1f;
	/// <summary>
	/// Idle waits a random time in this range before playing one of the Idle2 to Idle4 variants.
	/// </summary>
	public float idleTimeMin = 3f;
	public float idleTimeMax = 8f;
	/// <summary>
	/// Seconds of invulnerability after a hit, during which the mesh blinks.
	/// </summary>
	public float superTimeMax = 1f;

	/// <summary>
	/// Clip speed multipliers, applied once in initAnimationSpeed, so later changes in the
	/// inspector do not reach clips already set.
	/// </summary>
	public float aSpeed_Attack1 = 1f;
	public float aSpeed_Attack2 = 1f;
	public float aSpeed_Attack3 = 1f;
	public float aSpeed_Attack4 = 1f;
	public float aSpeed_Run = 1f;
	public float aSpeed_Die = 1f;
	public float aSpeed_HuaGan = 1f;
	public float aSpeed_HuaGanEnd = 1f;
	public float aSpeed_Idle = 1f;
	public float aSpeed_Idle2 = 1f;
	public float aSpeed_Idle3 = 1f;
	public float aSpeed_Idle4 = 1f;
	public float aSpeed_Jump1_1 = 1f;
	public float aSpeed_Jump2_1 = 1f;
	public float aSpeed_JumpAttack1 = 1f;
	public float aSpeed_JumpDown = 1f;
	public float aSpeed_UnderAttack = 1f;
	public float aSpeed_TengmanReady0 = 1f;
	public float aSpeed_TengmanReady1 = 1f;
	public float aSpeed_DiaoHuan = 0.1f;
	public float aSpeed_Raise = 1f;
	public float aSpeed_Push = 1f;
	public float aSpeed_Throw = 1f;
	public float aSpeed_CG = 1f;
	public float aSpeed_BangQiu = 0.6f;
	public float aSpeed_BangQiuJump = 0.6f;
	private float sSpeed_skillAllScreen = 1f;

	/// <summary>
	/// Reused each frame to write the position back with z forced to 0.
	/// </summary>
	private Vector3 tempVec = Vector3.zero;

	/// <summary>
	/// Shared timer, reset on entering TengmanSetPlayerPos, DiaoHuanSetPlayerPos, IdleThrow and
	/// RunThrow; the throw states count it up to m_runThrowExitTime.
	/// </summary>
	private float timer;

	public bool isGrounded;

	// 特效声明=============================================================

	public ParticleSystem skill4_Lightning;                 // 闪电特效(第4次攻击)

	public GameObject skill123;
	public GameObject skill4;
	public Transform skill123Pos;
	public Transform skill4Pos;

	/// <summary>
	/// Turned on by jumpAttStart and off on every state change.
	/// </summary>
	public GameObject[] jumpAttEff;

	// 特效声明=============================================================

	private float jumpAttackTime;
	/// <summary>
	/// Blocks a second jump attack in the same airtime; it is cleared on landing and set by attacks
	/// made from a Tengman state.
	/// </summary>
	private bool isJumpAttack;
	/// <summary>
	/// Combo window: opened by the attackReady calls and closed on every state change, so Attack1
	/// chains only after its ready call.
	/// </summary>
	private bool isAttack;
	private bool isAttackMove;
	private float attackMoveSpeed;
	private bool isAttack2Move;
	private float jumpAttTime;
	/// <summary>
	/// Facing captured on entering JumpAttack1, so the roll keeps its direction even if input turns
	/// the bear.
	/// </summary>
	private int jumpDir;
	private float idleTime;
	/// <summary>
	/// superTime counts seconds of invulnerability, and superFlashTime counts frames between mesh
	/// blinks.
	/// </summary>
	private float superTime;
	private bool isSuperFlash;
	private int superFlashTime;
	/// <summary>
	/// Knockback speed: x is horizontal and y is the upward launch. It is replaced by attackBackMax
	/// on each hit, and x then shrinks by deltaTime every frame.
	/// </summary>
	private Vector2 attackBack = new Vector2(6f, 12f);

	// throw
	public Vector2 runThrowForce;
	public Vector2 jumpThrowForce;
	public Vector2 idleThrowForce;

	private float raiseTimer = 0;

	public int m_curDir;

	// 料理盒
	private GameObject diaohuanGameObject;
	private float diaohuanSetPosTime = 0;

	// for input the func of boss map kitchen raise the obj
	public bool m_isBoxNear;

	/// <summary>
	/// Set on entering Raise to five units above the bear.
	/// </summary>
	private Vector3 boxRaisePos;

	private List<Vector3> BoxRaisePath;

	// 是否开始第4次攻击
	private bool isAtk4 = false;
	// 第4次攻击的1次造成伤害间隔时间，以免在碰撞检测的< 0.02的间隔内重复检测碰撞
	private float atk4Timer = 0;
	public float atk4TimerMax = 0.1f;			// 第4次攻击的1次造成伤害间隔时间最大值

	// 是否开始跳跃攻击
	private bool isJumpAtk;
	/// <summary>
	/// Seconds since the last jump-attack damage check, compared with jumpAtkTimerMax.
	/// </summary>
	private float jumpAtkTimer = 0;
	public float jumpAtkTimerMax = 0.1f;			// 跳跃攻击的1次造成伤害间隔时间最大值

	/// <summary>
	/// Lets attackBangQiu play its sound only once per state, since every state change resets it.
	/// </summary>
	private bool playAttBangQiuSound = false;

	//====================================================================================

	public override void Initlization(GameingController gameingController)
	{
		// The base setup runs first, and the fields below then override parts of it for this bear.
		base.Initlization(gameingController);
		m_gameingController = gameingController;

		this.resetAtcEvent();
		this.gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;

		this.m_controller = base.GetComponent<CharacterController>();

		// Must follow the animation setup in the base class, because it indexes clips in
		// m_animation by name.
		this.initAnimationSpeed();

		this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);

		this.m_controller.enabled = true;
		this.m_isController = true;

		// Entering CG through the override plays its clip; act then waits for that clip to finish
		// before giving control.
		this.setPlayerState(MyBear.ActionState.CG);
		this.isSuper = false;
		this.curJumpSpeed = this.jumpSpeed;
		this.jumpCount = 0;
		this.m_velocity.y = 0f;
		this.sliderLineRaycaseFire = null;

		// Every attack effect starts hidden; attQbEffStart later shows only the first one.
		for (int i = 0; i < this.attackEffect.Length; i++)
		{
			this.attackEffect[i].SetActive(false);
		}

		this.tengmanColdTime = 0;

		// Rotation 90 is the facing that setDir(1) sets, matching the call below.
		base.transform.rotation = Quaternion.Euler(0, 90, 0);
		this.curSpeed = this.runSpeed;
		// Pushing speed scales the run speed, e.g. runSpeed 8 with pushCoe 0.5 gives 4.
		this.pushSpeed = this.runSpeed * this.pushCoe;

		this.setDir(1);
		// Calls the base class version directly, so none of this class's entry logic for Run runs
		// here.
		base.setPlayerState(MyBear.ActionState.Run);

		// Both throw states return to Idle after this many seconds.
		this.m_runThrowExitTime = 0.4f;
	}

	private void initAnimationSpeed()
	{
		this.setAnimationSpeed(MyBear.ActionState.Attack1, this.aSpeed_Attack1);
		this.setAnimationSpeed(MyBear.ActionState.Attack2, this.aSpeed_Attack2);
		this.setAnimationSpeed(MyBear.ActionState.Attack3, this.aSpeed_Attack3);
		this.setAnimationSpeed(MyBear.ActionState.Attack4, this.aSpeed_Attack4);
		this.setAnimationSpeed(MyBear.ActionState.Run, this.aSpeed_Run);
		this.setAnimationSpeed(MyBear.ActionState.Die, this.aSpeed_Die);
		this.setAnimationSpeed(MyBear.ActionState.CG, this.aSpeed_CG);
		this.setAnimationSpeed(MyBear.ActionState.HuaGan, this.aSpeed_HuaGan);
		this.setAnimationSpeed(MyBear.ActionState.Idle, this.aSpeed_Idle);
		this.setAnimationSpeed(MyBear.ActionState.Idle2, this.aSpeed_Idle2);
		this.setAnimationSpeed(MyBear.ActionState.Idle3, this.aSpeed_Idle3);
		this.setAnimationSpeed(MyBear.ActionState.Idle4, this.aSpeed_Idle4);
		this.setAnimationSpeed(MyBear.ActionState.Jump1_1, this.aSpeed_Jump1_1);
		this.setAnimationSpeed(MyBear.ActionState.Jump2_1, this.aSpeed_Jump2_1);
		this.setAnimationSpeed(MyBear.ActionState.JumpAttack1, this.aSpeed_JumpAttack1);
		this.setAnimationSpeed(MyBear.ActionState.JumpDown, this.aSpeed_JumpDown);
		this.setAnimationSpeed(MyBear.ActionState.UnderAttack, this.aSpeed_UnderAttack);
		this.setAnimationSpeed(MyBear.ActionState.TengmanReady0, this.aSpeed_TengmanReady0);
		// All four Tengman ready and move clips take aSpeed_TengmanReady0.
		this.setAnimationSpeed(MyBear.ActionState.TengmanMove0, this.aSpeed_TengmanReady0);
		this.setAnimationSpeed(MyBear.ActionState.TengmanReady1, this.aSpeed_TengmanReady0);
		this.setAnimationSpeed(MyBear.ActionState.TengmanMove1, this.aSpeed_TengmanReady0);
		this.setAnimationSpeed(MyBear.ActionState.DiaoHuan, this.aSpeed_DiaoHuan);
		this.setAnimationSpeed(MyBear.ActionState.BangQiu, this.aSpeed_BangQiu);
		this.setAnimationSpeed(MyBear.ActionState.BangQiuJump, this.aSpeed_BangQiuJump);
		// RaiseIdle is limited to the two clavicle bone chains and put on layer 1. It then plays
		// over the Idle or Run clip on the default layer, which act switches while carrying, and
		// ClampForever holds the raised-arms pose on its last frame.
		this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].AddMixingTransform(this.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle"));
		this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].AddMixingTransform(this.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle"));
		this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].layer = 1;
		this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.ClampForever;
	}

	public override void setPlayerState(ActionState state)
	{
		// Runs the base class's Idle handling before anything else, whatever state is asked for.
		base.setPlayerState(MyBear.ActionState.Idle);

		// repeat
		if (this.state == state)
		{
			// Asking again for the current state restarts nothing: no clip, no entry effects, no
			// flag resets.
			return;
		}

		this.state = state;

		// Any change ends jump-attack hit checks and hides its effects; the JumpAttack1 case below
		// starts them again.
		this.jumpAtt4End();

		// The slide and float effects are all hidden first, and only the cases below turn one back
		// on.
		this.jiangluosan2.SetActive(false);
		this.eff_hua_dust.SetActive(false);
		this.eff_hua_ice.SetActive(false);

		this.playAttBangQiuSound = false;

		switch (state)
		{
			case MyBear.ActionState.Hua:
				// Picks the ice trail when GameBean.zhangIndex is 2, and the dust trail otherwise.
				if (GameBean.zhangIndex == 2)
				{
					this.eff_hua_ice.SetActive(true);
				}
				else
				{
					this.eff_hua_dust.SetActive(true);
				}
				break;
			case MyBear.ActionState.Piao:
				// In Piao the effect is shown only while suspendedMemory is false; PiaoFu and
				// PiaoStart always show it.
				if (!GameingUIController.Instance.suspendedMemory)
				{
					this.jiangluosan2.SetActive(true);
				}
				break;
			case MyBear.ActionState.PiaoFu:
				this.jiangluosan2.SetActive(true);
				break;
			case MyBear.ActionState.PiaoStart:
				this.jiangluosan2.SetActive(true);
				break;
			case MyBear.ActionState.Attack1:
				break;
			case MyBear.ActionState.Attack2:
				break;
			case MyBear.ActionState.Attack3:
				break;
			case MyBear.ActionState.Attack4:
				break;
			case MyBear.ActionState.Run:
				this.curSpeed = this.runSpeed;
				break;
			case MyBear.ActionState.Die:
				break;
			case MyBear.ActionState.HuaGan:
				break;
			case MyBear.ActionState.HuaGanEnd:
				// Uses huaGanEndVector2Temp as act last left it, flipped by the facing.
				this.m_velocity.x = this.huaGanEndVector2Temp.x * this.dir;
				this.m_velocity.y = this.huaGanEndVector2Temp.y;
				break;
			case MyBear.ActionState.Idle:
				// Each return to Idle draws a new wait before the next idle variant.
				this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
				break;
			case MyBear.ActionState.Idle2:
				break;
			case MyBear.ActionState.Idle3:
				break;
			case MyBear.ActionState.Idle4:
				break;
			case MyBear.ActionState.Jump1_0:
				this.curSpeed = this.runSpeed;
				break;
			case MyBear.ActionState.Jump1_1:
				break;
			case MyBear.ActionState.Jump2_0:
				// This increment is what limits air jumps against jumpCountMax.
				this.jumpCount++;
				break;
			case MyBear.ActionState.Jump2_1:
				break;
			case MyBear.ActionState.JumpAttack1:
				this.jumpDir = this.dir;
				this.isJumpAttack = true;
				this.jumpAttStart();
				

				AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear3_attack3Clip);
				break;
			case MyBear.ActionState.JumpDown:
				// Camera smoothing is set to 10 whenever a fall starts.
				GameingController.Instance.CameraControllerMemory.setSmoothing(10f);

				if (ItemSceneController.Instance.HuagansControllerMemory != null)
				{
					ItemSceneController.Instance.HuagansControllerMemory.rest();
				}
				// diaohuanBoxCollider is tested with Unity's object truth check, so a destroyed
				// collider counts as absent.
				if (this.diaohuanBoxCollider)
				{
					ItemSceneController.Instance.DiaohuanControllerMemory.resetCollider(true);
				}
				break;
			case MyBear.ActionState.UnderAttack:
				// Knockback always pushes away from the facing, e.g. dir 1 with attackBack (6,12)
				// gives velocity (-6,12). isSuper starts the invulnerable blink in act.
				this.isSuper = true;
				this.attackBack = this.attackBackMax;
				if (this.dir == -1)
				{
					this.m_velocity.x = this.attackBack.x * -this.dir;
					this.m_velocity.y = this.attackBack.y;
				}
				else if (this.dir == 1)
				{
					this.m_velocity.x = this.attackBack.x * -this.dir;
					this.m_velocity.y = this.attackBack.y;
				}
				break;
			case MyBear.ActionState.TengmanReady0:
				// Entering a ready state slows its clip to 0.1, which replaces the speed from
				// initAnimationSpeed.
				this.setAnimationSpeed(MyBear.ActionState.TengmanReady0, 0.1f);
				ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
				break;
			case MyBear.ActionState.TengmanMove0:
				ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
				break;
			case MyBear.ActionState.TengmanReady1:
				this.setAnimationSpeed(MyBear.ActionState.TengmanReady1, 0.1f);
				ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
				break;
			case MyBear.ActionState.TengmanMove1:
				ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
				break;
			case MyBear.ActionState.TengmanSetPlayerPos:
				ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
				this.m_velocity = Vector2.zero;
				this.timer = 0f;
				// 走到腾蔓所需时间
				this.tengmanSetPlayerPosTime = Mathf.Abs(this.transform.position.y - this.tengmanGameObject.transform.position.y) / 10f;
				break;
			case MyBear.ActionState.DiaoHuanSetPlayerPos:
				// Clears jumpCount so the bear can jump again after leaving DiaoHuan.
				this.jumpCount = 0;
				this.m_velocity = Vector2.zero;
				this.timer = 0;
				break;
			case MyBear.ActionState.DiaoHuan:
				break;
			case MyBear.ActionState.Push:
				this.curSpeed = this.pushSpeed;
				m_boxAI.SetBoxState(MyThron.BoxState.Push);
				break;
			case MyBear.ActionState.Raise:
				// In this mode the grabbed box must have an LTS_Tong component, which is given
				// this bear.
				if (UIActivity.isPlayLeiTaiSai)
				{
					LTS_Tong tong = m_boxAI.GetComponent<LTS_Tong>();
					tong.setBear(this);
				}

				this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.ClampForever;
				this.boxRaisePos = this.transform.position + new Vector3(0, 5, 0);

				this.m_boxAI.SetBoxState(MyThron.BoxState.Raise);
				this.raiseTimer = 0;
				break;
			case MyBear.ActionState.RaiseIdle:
				this.curSpeed = this.runSpeed;
				this.SetCharacterRaise(true);
				this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.ClampForever;
				// Parenting the box to the bear makes it follow every move while carried.
				this.m_boxAI.transform.parent = this.transform;
				this.m_boxAI.SetBoxState(MyThron.BoxState.RaiseIdle);
				break;
			case MyBear.ActionState.IdleThrow:
				this.timer = 0;
				this.throwIsBack = this.forwardHasMap;
				// The Once wrap lets the raised-arms layer stop. The box is moved under
				// InitObjParent while its throw state is set, then under ItemSceneController.
				this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
				this.m_boxAI.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
				this.m_boxAI.SetBoxState(MyThron.BoxState.IdleThrow);
				this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
				// 取消其他盒子的控制，以免投出后依然受到影响
				this.m_boxAI = null;

				break;
			// Unlike IdleThrow, the box stays under InitObjParent after a run throw.
			case MyBear.ActionState.RunThrow:
				this.timer = 0;

				this.throwIsBack = this.forwardHasMap;
				this.m_animation[this.bearname + MyBear.ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
				this.m_boxAI.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
				this.m_boxAI.SetBoxState(MyThron.BoxState.RunThrow);

				// 取消其他盒子的控制，以免投出后依然受到影响
				this.m_boxAI = null;
				break;
			case MyBear.ActionState.RaiseBengChuang:
				break;
			case MyBear.ActionState.SkillAllScreen:
				this.attckAllScreen.gameObject.SetActive(true);
				break;
			case MyBear.ActionState.CG:
				break;
		}

		// Closing the combo window and the attack4 damage ticks here means a new state needs a
		// fresh attackReady or att4Start call.
		isAttack = false;
		isAtk4 = false;

		// These three states keep the clip that was already playing.
		if (state != ActionState.TengmanSetPlayerPos&&state != MyBear.ActionState.PutDown && state != MyBear.ActionState.DiaoHuanSetPlayerPos)
			{
				setPlayerAnimation(state);
		}
		// judgmentAnim is skipped for the carrying, pushing, running and jump-start states.
		if (state != MyBear.ActionState.Raise && state != MyBear.ActionState.RaiseIdle && state != MyBear.ActionState.Push &&
			state != MyBear.ActionState.Run && state != MyBear.ActionState.Jump1_0)
		{
			judgmentAnim();
		}
	}

	private void SetTengmanPosEnd()
	{
		// Goes through the full state change, so the ready clip is slowed and the collider reset.
		setPlayerState(MyBear.ActionState.TengmanReady0);
	}

	public void setPlayerAnimation(MyBear.ActionState state)
	{
		// The clip name is bearname followed by the state's enum name, so every state used needs a
		// clip named that way. Switching takes 0.1 seconds.
		this.m_animation.CrossFade(this.bearname + state.ToString(), 0.1f);
	}

	private void setAnimationSpeed(MyBear.ActionState state, float speed)
	{
		// Same name rule as setPlayerAnimation; a missing clip fails at this indexer.
		this.m_animation[this.bearname + state + string.Empty].speed = speed;
	}

	public override void setDir(int d)
	{
		// Only -1 and 1 turn the model, to 270 and 90 degrees; any other value changes dir alone.
		this.dir = d;

		if (this.dir == -1)
		{
			this.transform.rotation = Quaternion.Euler(0, 180f + 90, 0);
		}
		else if (this.dir == 1)
		{
			this.transform.rotation = Quaternion.Euler(0, 90, 0);
		}
	}


	

	private void Update()
	{
		// The base per-frame work runs even while a camera shot holds the bear.
		this.UpdateBase();
		// While the camera looks at an organ, the bear is forced to Idle every frame unless it
		// carries a box. Control and the latch clearing below are skipped, so a press made then
		// stays latched until control resumes.
		if (BearCameraController.isCamLookOrgan)
		{
			if (this.state == MyBear.ActionState.RaiseIdle)
			{
				return;
			}
			this.setPlayerState(MyBear.ActionState.Idle);
			return;
		}
		this.isGrounded = this.m_controller.isGrounded;
		if (this.m_isController)
		{
			this.act();
			// States that pin the bear to an object skip gravity, so their position holds.
			if (state != MyBear.ActionState.TengmanReady0 &&
				state != MyBear.ActionState.TengmanMove0 &&
				state != MyBear.ActionState.TengmanReady1 &&
				state != MyBear.ActionState.TengmanMove1 &&
				state != MyBear.ActionState.TengmanSetPlayerPos &&
				state != MyBear.ActionState.HuaGan &&
				state != MyBear.ActionState.DiaoHuanSetPlayerPos &&
				state != MyBear.ActionState.DiaoHuan)
			{
				this.setGravity();
			}
			this.move();
			// Checked after move, so landing this frame zeroes fall speed and refills the jumps.
			if (this.m_controller.isGrounded)
			{
				this.m_velocity.y = 0f;
				this.isTengmanJump = false;
				this.jumpCount = 0;
				this.jumpBedOnGround();
			}
			// Pins z to 0 so the CharacterController never drifts off the 2D plane.
			this.tempVec.Set(this.transform.position.x, this.transform.position.y, 0);
			this.transform.position = this.tempVec;
		}
		else if (this.m_controller.enabled)
		{
			this.m_velocity = Vector2.zero;
			this.setGravity();
			this.move();
		}

		// Jump and move-release inputs are one-frame latches; the attack flag is not cleared here
		// and stays set until AttackEnd.
		this.m_jumpButtonDown = false;
		this.m_jumpButtonUp = false;
		this.m_leftMoveBtnUp = false;
		this.m_rightMoveBtnUp = false;

		// Counts down to zero or slightly below, one frame's deltaTime at a time.
		if (tengmanColdTime > 0)
		{
			tengmanColdTime -= Time.deltaTime;
		}
	}

 

	private void act()
	{
		// Item damage is applied every frame, whatever the state.
		this.itemAttEnemy(this.atcDamage);
		// Horizontal speed starts from zero each frame and is rebuilt by run and the state cases
		// below.
		this.m_velocity.x = 0;
		this.x = this.moveX;


		// The AI object is built on the first AI frame and then updated before scripts and state
		// logic.
		if (PLAYER_TYPE == MyBear.PlayerType.TYPE_AI)
		{
			if (this.bear_ai == null)
			{
				this.bear_ai = new MyBear_LTS_AI(this);
			}
			this.bear_ai.Update();
		}	

		this.scriptAct();
		// Raise and JumpAttack1 ignore horizontal input entirely. DiaoHuan still turns the bear
		// but does not move it.
		if (this.x != 0 && this.state != MyBear.ActionState.Raise && this.state != MyBear.ActionState.JumpAttack1)
		{//如果在跳跃攻击则不可以水平方向移动
			this.setDir((int)Mathf.Sign(this.x));
			if (this.state != MyBear.ActionState.DiaoHuan)
			{
				this.run(this.curSpeed, this.walkSpeed);
			}
		}

		if (this.isSuper)
		{
			// The blink is counted in frames, not time: the mesh toggles every 5 frames, e.g.
			// about 12 times a second at 60 fps. When superTimeMax passes, the mesh is shown
			// again.
			this.superTime += Time.deltaTime;
			if (this.superTime >= this.superTimeMax)
			{
				this.isSuper = false;
				this.isSuperFlash = false;
				this.superFlashTime = 0;
				this.m_mesh.SetActive(true);
				this.superTime = 0f;
			}
			else
			{
				this.superFlashTime++;
				if (this.superFlashTime % 5 == 0)
				{
					this.isSuperFlash = !this.isSuperFlash;
				}
				if (this.isSuperFlash)
				{
					this.m_mesh.SetActive(false);
				}
				else
				{
					this.m_mesh.SetActive(true);
				}
			}
		}

		switch (this.state)
		{
			case MyBear.ActionState.BangQiu:
				this.m_velocity = Vector2.zero;
				if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.BangQiuJump:
				this.m_velocity = Vector2.zero;
				if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				break;
			case MyBear.ActionState.PiaoStart:
				if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.Piao);
				}
				break;
			case MyBear.ActionState.PiaoFu:
				// Holds a steady upward speed until jump is released, then falls back to Piao.
				this.m_velocity.y = this.piaoluofuSpeed;
				if (this.m_jumpButtonUp)
				{
					this.m_jumpButtonUp = false;
					this.m_jumpButtonDown = false;
					this.setPlayerState(MyBear.ActionState.Piao);
				}
				if (this.m_controller.isGrounded)
				{
					this.isJumpAttack = false;
					this.m_jumpButtonDown = false;
					this.jumpAttackTime = 0;
					this.jumpCount = 0;
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.Piao:
				// Floating up needs a jump press and scriptState not equal to -1.
				if (this.scriptState != -1 && this.m_jumpButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.PiaoFu);
				}
				if (this.m_controller.isGrounded)
				{
					this.isJumpAttack = false;
					this.m_jumpButtonDown = false;
					this.jumpAttackTime = 0;
					this.jumpCount = 0;
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.Hua:
				if (this.m_jumpButtonDown)
				{
					// Jumping off a slide always faces right.
					this.setDir(1);
					this.isHua = false;
					this.velocity2.y = 0;
					this.setPlayerState(MyBear.ActionState.Jump1_0);
				}
				break;
			case MyBear.ActionState.Attack1:
				this.m_velocity = Vector2.zero;
				// Chaining needs both the open window from attackReady and the held attack flag.
				// Holding attack through the combo gives Attack1, then Attack2, then Attack3, then
				// Attack4, each time a ready call arrives.
				if (this.isAttack && this.m_attackButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Attack2);
				}
				else if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.Attack2:
				this.m_velocity = Vector2.zero;
				if (this.isAttack && this.m_attackButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Attack3);
				}
				else if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.Attack3:
				this.m_velocity.x = 0;
				if (this.isAttack && this.m_attackButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Attack4);
				}
				else if (!this.m_animation.isPlaying)
				{
					this.isAttackMove = false;
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.Attack4:
				this.m_velocity.x = 0;
				if (!this.m_animation.isPlaying)
				{
					// 可以打断
					if (!this.m_controller.isGrounded)
					{
						this.setPlayerState(MyBear.ActionState.JumpDown);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.Idle);
					}

				}
				break;
			case MyBear.ActionState.PushBallStop:
				this.setRunState();

				//基本条件 非平台并且地板不会太远
				if (this.m_jumpButtonDown && (this.m_controller.isGrounded ||
					this.SampleHeight2(this.transform.position) <= 1.3f))
				{
					if (!this.isPushStoneZone)
					{ //车的时候不能跳
						this.setPlayerState(MyBear.ActionState.Jump1_0);
					}
				}
				else if (this.m_attackButtonDown && this.m_controller.isGrounded)
				{
					this.setPlayerState(MyBear.ActionState.Attack1);
				}
				else if ((!this.m_controller.isGrounded && this.SampleHeight2(this.transform.position) > 1.3f))
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				this.SetAtkSprite();

				break;
			case MyBear.ActionState.Run:
			case MyBear.ActionState.PushBall:
				this.setRunState();
				// A wall ahead zeroes velocity3.x.
				if (this.forwardHasMap)
				{
					this.velocity3.x = 0;
				}
				this.curSpeed = this.runSpeed;
				if (this.x == 0)
				{
					if (this.state == MyBear.ActionState.PushBall)
					{
						this.setPlayerState(MyBear.ActionState.PushBallStop);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.Idle);
					}
				}
				else
				{
					// With attack held, any object ahead is grabbed into Raise without a tag
					// check, and the break skips the jump and attack checks. A "Box1" ahead starts
					// a push instead.
					GameObject box = this.SampleForwardObj();
					if (box != null)
					{
						if (this.m_attackButtonDown)
						{
							this.myThronTag = box.tag;
							m_boxAI = box.GetComponent<MyThron>();
							this.setPlayerState(MyBear.ActionState.Raise);
							break;
						}
						else if (box.tag == "Box1")
						{
							this.m_boxAI = box.GetComponent<MyThron>();
							this.setPlayerState(MyBear.ActionState.Push);
						}
					}
					else if (this.m_boxAI != null)
					{
						this.m_boxAI.SetBoxState(MyThron.BoxState.None);
						this.m_boxAI = null;
					}
				}

				//基本条件 非平台并且地板不会太远
				if (this.m_jumpButtonDown && (this.m_controller.isGrounded ||
					this.SampleHeight2(this.transform.position) <= 1.3f))
				{
					if (!this.isPushStoneZone)
					{ //车的时候不能跳
						this.setPlayerState(MyBear.ActionState.Jump1_0);
					}
				}
				else if (this.m_attackButtonDown && this.m_controller.isGrounded)
				{
					if (this.isFightBoss3)
					{
						this.setPlayerState(MyBear.ActionState.BangQiu);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.Attack1);
					}
				}
				else if ((!this.m_controller.isGrounded && this.SampleHeight2(this.transform.position) > 1.5f))
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				this.SetAtkSprite();

				break;
			case MyBear.ActionState.Die:
				break;
			case MyBear.ActionState.HuaGan:
				this.m_velocity = Vector2.zero;
				if (this.m_jumpButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Jump1_0);
					this.isJumpAttack = false;
					this.jumpInterrupt = false;
					this.jumpAttackTime = 0;
					this.jumpCount = 0;
					this.sliderLineRaycaseFire.SetHuaGanState(SliderLineRayCaseFire.actionState.Wait);
				}
				break;
			case MyBear.ActionState.HuaGanEnd:
				this.setDir(1);
				// The copy is taken fresh each frame, so the deltaTime boost never builds up; x of
				// 10 at 0.02 s frames is 10.02 every frame.
				this.huaGanEndVector2Temp = this.huaGanEndVector2;
				if (this.huaGanEndVector2Temp.x > 0)
				{
					this.huaGanEndVector2Temp.x += Time.deltaTime;
				}
				if (this.dir == -1)
				{
					this.m_velocity.x = this.huaGanEndVector2Temp.x * this.dir;
				}
				else if (this.dir == 1)
				{
					this.m_velocity.x = this.huaGanEndVector2Temp.x * this.dir;
				}
				if (!this.m_animation.isPlaying)
				{
					this.attackBack = this.attackBackMax;
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				break;
			case MyBear.ActionState.Idle:
				// Walking off a ledge turns Idle into a fall once the sample passes 1.5.
				if (!this.m_controller.isGrounded
					&& this.SampleHeight2(this.transform.position) > 1.5f)
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				else
				{
					this.SetAtkSprite();
					this.curSpeed = this.runSpeed;
					if (!this.isScriptControl)
					{
						//idle
						this.idleTime -= Time.deltaTime;
						if (this.idleTime <= 0)
						{
							// The integer Range excludes its top, giving 0, 1 or 2 with equal
							// chance; the break then skips this frame's jump and attack checks.
							int idleIndex = UnityEngine.Random.Range(0, 3);
							switch (idleIndex)
							{
								case 0:
									this.setPlayerState(MyBear.ActionState.Idle2);
									break;
								case 1:
									this.setPlayerState(MyBear.ActionState.Idle3);
									break;
								case 2:
									this.setPlayerState(MyBear.ActionState.Idle4);
									break;
								default:
									this.setPlayerState(MyBear.ActionState.Idle3);
									break;
							}
							break;
						}
					}

					this.setRunState();

					if (this.m_jumpButtonDown && this.m_controller.isGrounded)
					{
						this.setPlayerState(MyBear.ActionState.Jump1_0);
					}
					else if (this.m_attackButtonDown && this.m_controller.isGrounded)
					{
						// Attacking next to a "Box1" or "Box2" lifts it, next to any other object
						// does nothing, and with nothing ahead swings.
						if (this.SampleForwardObj() != null)
						{
							if ((this.SampleForwardObj().tag == "Box1"
								|| this.SampleForwardObj().tag == "Box2"))
							{
								if (this.m_attackButtonDown)
								{
									this.myThronTag = this.SampleForwardObj().tag;
									m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
									this.setPlayerState(MyBear.ActionState.Raise);
								}
							}

						}
						else
						{
							if (this.isFightBoss3)
							{
								this.setPlayerState(MyBear.ActionState.BangQiu);
							}
							else
							{
								this.setPlayerState(MyBear.ActionState.Attack1);
							}
						}

					}
				}
				break;
			case MyBear.ActionState.Idle2:
			case MyBear.ActionState.Idle3:
			case MyBear.ActionState.Idle4:
				this.setRunState();
				if (this.m_jumpButtonDown && this.m_controller.isGrounded)
				{
					this.setPlayerState(MyBear.ActionState.Jump1_0);
				}
				else if (this.m_attackButtonDown && this.m_controller.isGrounded)
				{
					if (this.isFightBoss3)
					{
						this.setPlayerState(MyBear.ActionState.BangQiu);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.Attack1);
					}
				}
				// The variant returns to Idle once its clip ends.
				if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.Jump1_0:
				this.isJumpAttack = false;
				// A one-frame state: it applies the jump speed, then hands over to the airborne
				// state.
				this.m_velocity.y = this.curJumpSpeed;
				this.setPlayerState(MyBear.ActionState.Jump1_1);
				break;
			case MyBear.ActionState.Jump1_1:
				if (!this.isJumpAttack && this.m_attackButtonDown)
				{
					if (this.isFightBoss3)
					{
						this.setPlayerState(MyBear.ActionState.BangQiuJump);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.JumpAttack1);
					}
				}
				if (this.jumpCount < this.jumpCountMax && this.m_jumpButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Jump2_0);
				}
				// Starting to fall ends the rising state.
				if (this.m_velocity.y < 0)
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				// Moving sideways into a "Box1" in the air switches to pushing it.
				if (this.m_velocity.x != 0 && this.SampleForwardObj() != null && this.SampleForwardObj().tag == "Box1")
				{
					if (m_boxAI == null)
					{
						this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
					}
					this.setPlayerState(MyBear.ActionState.Push);
				}
				break;
			case MyBear.ActionState.Jump2_0:
				this.m_velocity.y = this.jump2Speed;
				this.setPlayerState(MyBear.ActionState.Jump2_1);
				break;
			case MyBear.ActionState.Jump2_1:
				if (!this.isJumpAttack && this.m_attackButtonDown)
				{
					if (this.isFightBoss3)
					{
						this.setPlayerState(MyBear.ActionState.BangQiuJump);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.JumpAttack1);
					}
				}
				if (this.m_velocity.y <= 0)
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				} else if (this.isJumpBed && this.m_velocity.y <= 14 &&this.jumpCount < this.jumpCountMax && this.m_jumpButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Jump2_0);
				}
				if (this.m_velocity.x != 0 && this.SampleForwardObj() != null && this.SampleForwardObj().tag == "Box1")
				{
					if (m_boxAI == null)
					{
						this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
					}
					this.setPlayerState(MyBear.ActionState.Push);
				}
				break;
			case MyBear.ActionState.JumpAttack1:
				// Vertical speed is reset every frame of the roll, and horizontal speed is
				// jumpAttSpeed toward jumpDir, e.g. 4 and -1 give -4. The roll ends after
				// jumpAttTimeMax or on landing.
				this.m_velocity = Vector2.zero;

				this.jumpAttTime += Time.deltaTime;
				//前滚一段距离
				{
					this.m_velocity.x = this.jumpAttSpeed * this.jumpDir;
				}

				if (this.jumpAttTime > this.jumpAttTimeMax)
				{
					this.jumpAttTime = 0f;
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}

				if (this.m_controller.isGrounded)
				{
					this.jumpInterrupt = false;
					this.jumpAttackTime = 0;
					this.jumpCount = 0;
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.JumpDown:
				if (this.m_velocity.x != 0 && this.SampleForwardObj() != null && this.SampleForwardObj().tag == "Box1")
				{
					if (m_boxAI == null)
					{
						this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
					}
					this.setPlayerState(MyBear.ActionState.Push);
				}
				// Returning here skips the end-of-act latch clearing and this frame's damage
				// ticks; Update still clears the latches.
				if (this.mapType == MyBear.MapType.PiaoLuo)
				{
					this.setPlayerState(MyBear.ActionState.Piao);
					return;
				}

				if (this.jumpCount < this.jumpCountMax && this.m_jumpButtonDown)
				{
					this.setPlayerState(MyBear.ActionState.Jump2_0);
				}
				if (!this.isJumpAttack && this.m_attackButtonDown)
				{
					if (this.isFightBoss3)
					{
						this.setPlayerState(MyBear.ActionState.BangQiuJump);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.JumpAttack1);
					}
				}
				// Landing counts when grounded or when SampleHeight2 returns under 1.1, which
				// resets every jump and attack flag.
				if (this.m_controller.isGrounded || this.SampleHeight2(this.transform.position) < 1.1f)
				{
					this.jumpInterrupt = false;
					this.isJumpAttack = false;
					this.jumpAttackTime = 0;
					this.jumpCount = 0;
					this.showJumpGroundEff();
					this.setPlayerState(MyBear.ActionState.Idle);
				}

				if (this.tengmanBoxCollider)
				{
					this.tengmanBoxCollider.enabled = true;
					this.jumpInterrupt = false;
					this.jumpAttackTime = 0;
				}
				break;
			case MyBear.ActionState.UnderAttack:
				//向后退
				if (this.attackBack.x > 0)
				{
					this.attackBack.x -= Time.deltaTime;
				}
				if (this.dir == -1)
				{
					this.m_velocity.x = this.attackBack.x * -this.dir;
				}
				else if (this.dir == 1)
				{
					this.m_velocity.x = this.attackBack.x * -this.dir;
				}
				if (!this.m_animation.isPlaying)
				{
					this.attackBack = this.attackBackMax;
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
			case MyBear.ActionState.TengmanSetPlayerPos:
				this.m_velocity.x = 0;
				this.isTengman = true;
				// Moves at 20 units a second and counts as arrived within 0.1 units.
				this.transform.position = Vector3.MoveTowards(this.transform.position, this.tengmanPos, Time.deltaTime * 20f);
				this.timer += Time.deltaTime;
				if (Vector3.Distance(this.transform.position, this.tengmanPos) < 0.1f)
				{
					this.setPlayerState(MyBear.ActionState.TengmanReady0);
				}
				break;
			case MyBear.ActionState.DiaoHuanSetPlayerPos:
				this.m_velocity.x = 0;
				this.transform.position = Vector3.MoveTowards(this.transform.position, this.diaoHuanPos, Time.deltaTime * 20f);
				if (Vector3.Distance(this.transform.position, this.diaoHuanPos) < 0.1f)
				{
					this.setPlayerState(MyBear.ActionState.DiaoHuan);
				}
				this.isDiaohuan = true;
				break;
			case MyBear.ActionState.DiaoHuan:
				if (this.m_jumpButtonDown)
				{
					this.m_jumpButtonUp = false;
					this.m_jumpButtonDown = false;
					this.diaohuanJump(); // 吐泡泡跳
				}
				break;
			case MyBear.ActionState.TengmanReady0:
				Vector3 p0 = this.transform.position;
				// Rising more than 1.21 above tengmanPos sends the bear back to be repositioned.
				if (p0.y - tengmanPos.y > 1.21f)
				{
					this.setPlayerState(MyBear.ActionState.TengmanSetPlayerPos);
				}
				this.m_velocity = Vector2.zero;
				if (this.m_jumpButtonDown)
				{
					this.tengmanJump();
				}
				if (this.x != 0)
				{
					if (this.tengmanIsCanMove)
					{
						this.setPlayerState(MyBear.ActionState.TengmanMove0);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.JumpDown);
					}
				}
				if (this.m_attackButtonDown)
				{ // 腾蔓攻击
					// Setting isJumpAttack before the fall stops JumpDown from starting a jump
					// attack during it.
					this.isJumpAttack = true;
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}

				break;
			case MyBear.ActionState.TengmanMove0:
				Vector3 p1 = this.transform.position;
				if (p1.y - tengmanPos.y > 1.21f)
				{
					this.setPlayerState(MyBear.ActionState.TengmanSetPlayerPos);
				}
				if (this.m_jumpButtonDown)
				{
					this.tengmanJump();
				}
				// Adds one unit toward the facing on top of what run set this frame.
				this.m_velocity.x += (1 * dir);
				if (!this.tengmanIsCanMove)
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				if (this.m_attackButtonDown)
				{
					this.isJumpAttack = true;
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}

				break;
			case MyBear.ActionState.TengmanReady1:
				Vector3 p2 = this.transform.position;
				if (p2.y - tengmanPos.y > 1.21f)
				{
					this.setPlayerState(MyBear.ActionState.TengmanSetPlayerPos);
				}
				
				if (this.m_jumpButtonDown)
				{
					this.tengmanJump();
				}
				this.m_velocity = Vector2.zero;
				if (this.x != 0)
				{
					if (this.tengmanIsCanMove)
					{
						this.setPlayerState(MyBear.ActionState.TengmanMove1);
					}
					else
					{
						this.setPlayerState(MyBear.ActionState.JumpDown);
					}
				}
				if (this.m_attackButtonDown)
				{
					this.isJumpAttack = true;
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				break;
			case MyBear.ActionState.TengmanMove1:
				Vector3 p3 = this.transform.position;
				if (p3.y - tengmanPos.y > 1.21f)
				{
					this.setPlayerState(MyBear.ActionState.TengmanSetPlayerPos);
				}
				if (this.m_jumpButtonDown)
				{
					this.tengmanJump();
				}
				this.m_velocity.x += (1 * dir);
				if (!this.tengmanIsCanMove)
				{
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}
				if (this.m_attackButtonDown)
				{
					this.isJumpAttack = true;
					this.setPlayerState(MyBear.ActionState.JumpDown);
				}

				break;
			case MyBear.ActionState.Push:
				this.curSpeed = this.pushSpeed;
				if (this.m_jumpButtonDown)
				{
					this.m_jumpButtonDown = false;
					this.setPlayerState(MyBear.ActionState.Jump1_0);
					// The box is only touched after the state change. setPlayerState does not
					// clear m_boxAI for Jump1_0, but a released move button may already have.
					if (this.m_boxAI != null)
					{
						this.m_boxAI.m_velocity = Vector2.zero;
						this.m_boxAI.SetBoxState(MyThron.BoxState.None);
						this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
						this.m_boxAI = null;
					}
				}
				else
				{
					// Releasing a move button drops the box. The x == 0 branch then handles
					// m_boxAI already being null.
					if (this.m_leftMoveBtnUp || this.m_rightMoveBtnUp)
					{
						this.m_leftMoveBtnUp = this.m_rightMoveBtnUp = false;
						this.m_boxAI.SetBoxState(MyThron.BoxState.None);
						this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
						this.m_boxAI = null;
					}

					if (this.x == 0)
					{
						this.setPlayerState(MyBear.ActionState.Idle);
						if (this.m_boxAI != null)
						{
							this.m_boxAI.m_velocity = Vector2.zero;
							this.m_boxAI.SetBoxState(MyThron.BoxState.None);
						}
					}
					else if (this.m_boxAI != null)
					{
						if (SampleForwardObj())
						{
							if (this.SampleForwardObj().collider.tag != "Box1"
								)
							{
								this.m_boxAI.SetBoxState(MyThron.BoxState.None);
								this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
								this.m_boxAI = null;
								this.setPlayerState(MyBear.ActionState.Run);
							}
							else if (this.m_attackButtonDown)
							{
								this.myThronTag = this.SampleForwardObj().tag;
								this.setPlayerState(MyBear.ActionState.Raise);
							}
							else
							{
								// Bear and box get the same push velocity, dir times pushSpeed.
								this.m_velocity.x = dir * curSpeed;
								this.m_boxAI.m_velocity.x = dir * curSpeed;
								this.m_boxAI.curState = MyThron.BoxState.Push;
							}
						}
						else
						{
							this.m_boxAI.SetBoxState(MyThron.BoxState.None);
							this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
							this.m_boxAI = null;
							this.setPlayerState(MyBear.ActionState.Run);
						}
					}
				}
				break;
			case MyBear.ActionState.Raise:
				this.m_velocity.x = 0;
				
				break;
			case MyBear.ActionState.RaiseIdle:
				// The Idle and Run clips are switched directly rather than by state, so the bear
				// stays in RaiseIdle and the arms layer keeps the box up.
				if (this.forwardHasMap)
				{
					this.m_velocity.x = 0;
				}
				if (this.x == 0)
				{
					this.setPlayerAnimation(MyBear.ActionState.Idle);
				}
				else
				{
					this.setPlayerAnimation(MyBear.ActionState.Run);
				}
				if (this.m_attackButtonDown)
				{
					// A throw made standing still on the ground is IdleThrow; any motion or
					// airtime gives RunThrow.
					if (this.m_velocity.x == 0
						&& this.m_controller.isGrounded
						)
					{
						this.setPlayerState(MyBear.ActionState.IdleThrow);
					}
					else if (this.m_velocity.x != 0
						|| !this.m_controller.isGrounded
						)
					{
						this.setPlayerState(MyBear.ActionState.RunThrow);
					}
				}
				if (this.m_jumpButtonDown)
				{
					// Carried jumps are handled here and count against raiseBoxJumpCountMax, not
					// jumpCountMax.
					this.m_jumpButtonDown = false;
					if (this.jumpCount < this.raiseBoxJumpCountMax)
					{
						this.m_velocity.y = this.curJumpSpeed;
						this.jumpCount++;
					}
				}
				break;
			case MyBear.ActionState.IdleThrow:
				// throwIsBack was taken from forwardHasMap on entry; throwing a "Box1" against a
				// wall pushes the bear back by throwBack.
				if (this.throwIsBack)
				{
					if (this.myThronTag == "Box1")
					{
						this.m_velocity.x = -this.dir * throwBack;
					}
				}
				this.timer += Time.deltaTime;
				if (this.timer >= this.m_runThrowExitTime)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
					// Ends the carrying mode that RaiseIdle turned on.
					this.SetCharacterRaise(false);
				}
				break;
			case MyBear.ActionState.RunThrow:
				if (this.throwIsBack)
				{
					if (this.myThronTag == "Box1")
					{
						this.m_velocity.x = -this.dir * throwBack;
					}
				}

				this.timer += Time.deltaTime;
				if (this.timer >= this.m_runThrowExitTime)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
					this.SetCharacterRaise(false);
				}
				break;
			case MyBear.ActionState.RaiseBengChuang:
				break;
			case MyBear.ActionState.CG:
				// When the opening clip ends, the penguin appears unless isPlayZBS or
				// isPlayLeiTaiSai is set, and the start flag is raised.
				if (!this.m_animation.isPlaying)
				{
					if (!UIActivity.isPlayZBS && !UIActivity.isPlayLeiTaiSai)
					{
						GameingController.Instance.PenguinControllerMemory.gameObject.SetActive(true);
					}
					GameingUIController.Instance.initCollectTips();
					this.setPlayerState(MyBear.ActionState.Idle);

					UIActivity.isPlayStart = true;
				}
				break;
			default:
				// States without a case here, such as Jump1_1's sibling clips or SkillAllScreen,
				// go back to Idle when their clip ends.
				if (!this.m_animation.isPlaying)
				{
					this.setPlayerState(MyBear.ActionState.Idle);
				}
				break;
		}
		this.m_jumpButtonDown = false;
		this.m_jumpButtonUp = false;

		// 可打断，所以放在重置状态后
		if (this.isAtk4)
		{
			// Deals attack4 damage every atk4TimerMax seconds, as near as frames allow. att4Start
			// primes the timer, so the first hit lands on the next act; a 0.35 s window at 0.1
			// gives about four hits.
			this.atk4Timer += Time.deltaTime;
			if (this.atk4Timer >= this.atk4TimerMax)
			{
				this.atk4Timer = 0;
				this.attack4();
			}
		}

		// 跳跃攻击 碰撞检测
		if(this.isJumpAtk)
		{
			// Same timed repeat for the jump attack, primed by jumpAttStart.
			this.jumpAtkTimer += Time.deltaTime;
			if(this.jumpAtkTimer >= this.jumpAtkTimerMax)
			{
				this.jumpAtkTimer = 0;
				attackJump();
			}
		}
	}

	private bool isFront(GameObject my, GameObject other, int dir)
	{//判断敌是否在正前方 参数是两个物体的gameobject和方向
		// other on the right (greater x) needs dir 1, and on the left or at the same x needs dir
		// -1, for a true result.
		int isRight = my.transform.position.x < other.transform.position.x ? -1 : 1;//我是否在发前方
		if (isRight == -1)
		{
			if (dir == 1)
			{//如果在前方同时我方是朝前的

				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (dir == -1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}

	// 跑动特效
	public void addRunEffect()
	{
		// Takes a pooled effect by name, places it at the bear and parents it under InitObjParent.
		GameObject pening = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("Bear_RunEffect");

		pening.transform.position = this.transform.position;
		pening.name = "kk_10";
		pening.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
	}

	public void attackReady1()
	{
		// The ready calls open the combo window; the first three also set or clear the attack-move
		// flags.
		this.isAttack = true;
		this.isAttack2Move = true;
	}

	public void attackReady2()
	{
		this.isAttack = true;
		this.isAttack2Move = false;
	}

	public void attackReady3()
	{
		this.isAttack = true;
		this.isAttackMove = true;
	}

	public void attackReady4()
	{
		this.isAttack = true;
	}

	public void eventUnderAttack()
	{
		// Applies the current knockback away from the facing, like entering UnderAttack, but
		// without resetting attackBack or setting isSuper.
		if (this.dir == -1)
		{
			this.m_velocity.x = this.attackBack.x * -this.dir;
			this.m_velocity.y = this.attackBack.y;
		}
		else if (this.dir == 1)
		{
			this.m_velocity.x = this.attackBack.x * -this.dir;
			this.m_velocity.y = this.attackBack.y;
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		this.OnTriggerEnterBase(other);
	}

	private void OnTriggerExit(Collider other)
	{
		this.OnTriggerExitBase(other);
	}

	/// <summary>
	/// Bears the tengman once end0.
	/// </summary>
	public void bearTengmanOnceEnd0()
	{
		// The two Tengman end calls swap between ready states 1 and 0.
		this.setPlayerState(MyBear.ActionState.TengmanReady1);
	}

	/// <summary>
	/// Bears the tengman once end1.
	/// </summary>
	public void bearTengmanOnceEnd1()
	{
		this.setPlayerState(MyBear.ActionState.TengmanReady0);

	}

	public override void Attack()
	{
		// Attack sets a held flag, unlike the jump latches; only AttackEnd clears it.
		this.m_attackButtonDown = true;
	}

	public override void AttackEnd()
	{
		this.m_attackButtonDown = false;
	}

	// 第1次攻击
	public void attack1()
	{
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear3_attack1Clip);

		// The hit effect is spawned at skill123Pos and removed after two seconds.
		GameObject obj = Instantiate(this.skill123) as GameObject;
		obj.transform.position = this.skill123Pos.position;
		Destroy(obj, 2.0f);


		// Damage is truncated toward zero, e.g. atcDamage 15 and att1 1.5 give 22.
		this.addAtcEvent((int)(this.atcDamage * this.att1), this.attackdis, this.attPower1);
	}

	// 第2次攻击
	public void attack2()
	{
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear3_attack1Clip);

		GameObject obj = Instantiate(this.skill123) as GameObject;
		obj.transform.position = this.skill123Pos.position;
		Destroy(obj, 2.0f);

		this.addAtcEvent((int)(this.atcDamage * this.att2), this.attackdis, this.attPower2);
	}

	// 第3次攻击
	public void attack3()
	{
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear3_attack1Clip);

		GameObject obj = Instantiate(this.skill123) as GameObject;
		obj.transform.position = this.skill123Pos.position;
		Destroy(obj, 2.0f);

		this.addAtcEvent((int)(this.atcDamage * this.att3), this.attackdis, this.attPower3);
	}

	// 开始第4次攻击
	public void att4Start()
	{
		Debug.Log("熊三第四次攻击 开始");
		this.isAtk4 = true;
		// Starting the timer at the limit makes the first hit happen on the very next act.
		this.atk4Timer = this.atk4TimerMax;
	}

	// 结束第4次攻击
	public void att4End()
	{
		this.isAtk4 = false;
	}

	// 开始跳跃攻击
	private void jumpAttStart()
	{
		this.isJumpAtk = true;
		this.jumpAttTime = 0f;
		// Primed like att4Start, so the roll damages from its first frame.
		this.jumpAtkTimer = this.jumpAtkTimerMax;
		for( int i = 0; i < this.jumpAttEff.Length; i ++ )
		{
			this.jumpAttEff[i].SetActive(true);
		}
	}

	// 结束跳跃攻击
	private void jumpAtt4End()
	{
		// Called on every state change, so leaving JumpAttack1 by any route ends the hits and
		// effects.
		this.isJumpAtk = false;
		for( int i = 0; i < this.jumpAttEff.Length; i ++ )
		{
			this.jumpAttEff[i].SetActive(false);
		}
	}

	// 第4次攻击
	public void attack4()
	{
		GameObject obj = Instantiate(this.skill4) as GameObject;
		obj.transform.position = this.skill4Pos.position;
		Destroy(obj, 2.0f);

		// Uses attackLastdis and attPower4, plus a final false argument the other attacks do not
		// pass.
		this.addAtcEvent((int)(this.atcDamage * this.att4), this.attackLastdis, this.attPower4, false);
	}

	public void PlayAttack4Sound()
	{
		Debug.Log("播放熊三的 第四次攻击音效");
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear3_attack2Clip);
	}

	public void attackJump()
	{
		
		// The jump attack hits with no push force.
		this.addAtcEvent((int)(this.atcDamage * this.attJump), this.attackJumpDis, Vector2.zero);
	}

	// 秦八攻击 开始特效
	public void attQbEffStart()
	{
		// Turning it off first restarts the effect even if it is already showing.
		this.attackEffect[0].SetActive(false);
		this.attackEffect[0].SetActive(true);
	}

	// 秦八攻击 结束特效
	public void attQbEffEnd()
	{
		this.attackEffect[0].SetActive(false);
	}

	// 显示第4次攻击闪电特效
	public void showSkill4Lightning()
	{
		this.skill4_Lightning.Play();
	}

	/// <summary>
	/// Skills the end.
	/// </summary>
	public override void skillEnd()
	{
		// Idle is left alone. For RaiseIdle, the repeat check in setPlayerState returns before any
		// entry logic, so only the base Idle call runs. Every other state goes to Idle.
		switch (this.state)
		{
			case MyBear.ActionState.Idle:
				break;
			case MyBear.ActionState.RaiseIdle:
				this.setPlayerState(MyBear.ActionState.RaiseIdle);
				break;
			default:
				this.setPlayerState(MyBear.ActionState.Idle);
				break;
		}
	}

	public void ThrowEnd()
	{
		this.setPlayerState(MyBear.ActionState.Idle);
	}

	private void SetAtkSprite()
	{

	}

	public override void UnderAttack(int damage)
	{
		base.UnderAttack(damage);
	}

	//==================================================

	public override void JumpButtonDown()
	{
		this.m_jumpButtonDown = true;
	}

	public override void JumpButtonUp()
	{
		this.m_jumpButtonUp = true;
	}

	public void HuaGaninterrupt()
	{
		// Moves the bear back under InitObjParent, restores control and scale 1.5. jumpCount of -1
		// lets two more air jumps happen before the cap of 1 is reached.
		GameObject par = BearMainController.s_bearMainController.InitObjParent.gameObject;
		this.gameObject.transform.parent = par.transform;
		this.m_isController = true;
		this.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		this.jumpCount = -1;
		this.setPlayerState(MyBear.ActionState.Jump1_0);
	}

	public override void Rest()
	{
		Debug.Log("重置bear 对象");

		// Puts a held box back under the scene's items so it survives the reset, and drops the
		// Tengman references.
		if (this.m_boxAI)
		{
			this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
		}
		this.tengmanGameObject = null;
		this.tengmanBoxCollider = null;
	}

	// 攻击Boss3
	public void attackBangQiu()
	{
		// Sound plays once until the next state change resets the flag; damage is dealt on every
		// call.
		if (!this.playAttBangQiuSound)
		{
			playAttBangQiuSound = true;
			AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack2Clip);
		}

		this.addAtcEvent((int)(this.atcDamage * this.attBoss3), this.attackLastdis, this.attPower3);
	}
}
