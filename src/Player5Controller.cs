/*
 * Drives one playable character as a per-frame state machine built on MyBear. Initlization sets
 * the clip speeds and starts the CG state. Each Update then runs act(), which reads the input
 * flags and moves between ActionState values, before gravity and move() are applied to the
 * CharacterController. setPlayerState is the single entry point for a state change: it runs that
 * state's entry work, such as effects, velocities, box state or scene collider resets, and
 * cross-fades the clip named bearname plus the state name. Button overrides and public hooks only
 * set flags that act() reads later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player5Controller:MyBear {
	internal GameingController	m_gameingController;
	private float timer;
	public GameObject weapon;
	[HideInInspector]
	public bool isGrounded;
	/// <summary>
	/// Limit on jumpCount for the extra jumps from Jump1_1 and JumpDown. Only entering Jump2_0
	/// increments jumpCount, and landing resets it. So from the ground, Jump1 leaves the count at
	/// 0, the first air jump raises it to 1 and the second to 2, after which no more are allowed.
	/// </summary>
	private int jumpCountMax = 2;
	/// <summary>
	/// While carrying (RaiseIdle), a jump is allowed only while jumpCount &lt; 1, so there is one
	/// jump per carry until landing resets the count.
	/// </summary>
	private int raiseBoxJumpCountMax = 1;
	private float jumpAttackTime = 0;//跳跃攻击时间
	public float jumpAttackTimeMax = 2;//跳跃攻击时间
	/// <summary>
	/// Set on entering JumpAttack1, and set directly by the Tengman states before they drop to
	/// JumpDown. While set, it blocks JumpAttack1 and BangQiuJump. It is cleared only on landing or
	/// by the HuaGan jump.
	/// </summary>
	private bool isJumpAttack;//跳跃攻击限制 true为不可被限制
	/// <summary>
	/// Combo window flag. It is set by attackReady1/2/3 and cleared on every state change. Attack1
	/// only chains to Attack2, and Attack2 only to Attack3, while it is true and attack is held.
	/// </summary>
	private bool isAttack;
	private bool isAttackMove;
	public float attackMoveSpeedMax = 5;
	/// <summary>
	/// Reset to attackMoveSpeedMax on entering Attack3, then lowered by 0.5 per frame while it is
	/// above zero. With a maximum of 5 it reaches 0 after 10 frames.
	/// </summary>
	private float attackMoveSpeed;

	/// <summary>
	/// Chosen by which ready hook ran: attackReady1 sets it true, attackReady2 false. When true,
	/// Attack2 slides forward at attack2MoveSpeed.
	/// </summary>
	private bool isAttack2Move;
	public float attack2MoveSpeed = 1;
	/// <summary>
	/// Hit range passed to addAtcEvent by attackJump. attack3dis is used by attackBangQiu, and
	/// attack4dis is used by attack4 and as the marking radius in showAtt4Hongdian.
	/// </summary>
	public float attackdis = 3;
	public float attack3dis = 1;
	public float attack4dis = 15;

	/// <summary>
	/// Seconds left before Idle switches to a random Idle2/3/4 variant. It is rerolled between
	/// idleTimeMin and idleTimeMax on each entry to Idle.
	/// </summary>
	private float idleTime;
	public float idleTimeMin = 3;
	public float idleTimeMax = 8;

	/// <summary>
	/// Seconds since isSuper was set. Once it reaches superTimeMax, isSuper clears and the mesh is
	/// shown again.
	/// </summary>
	private float superTime;
	public float superTimeMax = 1;
	private bool isSuperFlash;
	/// <summary>
	/// Frame counter during isSuper. Every 5th frame flips isSuperFlash, so the mesh is hidden for
	/// 5 frames and then shown for 5.
	/// </summary>
	private int superFlashTime = 0;

	public Vector2 runThrowForce;
	public Vector2 jumpThrowForce;
	public Vector2 idleThrowForce;
	/// <summary>
	/// Playback speeds applied per clip by initAnimationSpeed. Some states override them later on
	/// entry.
	/// </summary>
	public float aSpeed_Attack1 = 1;
	public float aSpeed_Attack2 = 1;
	public float aSpeed_Attack3 = 1;
	public float aSpeed_Run = 1;
	public float aSpeed_Die = 1;
	public float aSpeed_HuaGan = 1;
	public float aSpeed_HuaGanEnd = 1;
	public float aSpeed_Idle = 1;
	public float aSpeed_Idle2 = 1;
	public float aSpeed_Idle3 = 1;
	public float aSpeed_Idle4 = 1;
	public float aSpeed_Jump1_1 = 1;
	public float aSpeed_Jump2_1 = 1;
	public float aSpeed_JumpAttack1 = 1;
	public float aSpeed_JumpDown = 1;
	public float aSpeed_UnderAttack = 1;
	public float aSpeed_TengmanReady0 = 1;
	public float aSpeed_TengmanReady1 = 1;
	public float aSpeed_DiaoHuan = 0.1f;
	public float aSpeed_Raise = 1;
	public float aSpeed_Push = 1;
	public float aSpeed_Throw = 1;
	public float aSpeed_CG = 1;
	public float aSpeed_BangQiu = 0.6f;
	public float aSpeed_BangQiuJump = 0.6f;
	private float sSpeed_skillAllScreen = 1;

	private float raiseTimer;
	/// <summary>
	/// Time spent in JumpAttack1. Reaching jumpAtkTime or releasing attack ends the hover into
	/// JumpDown.
	/// </summary>
	private float jumpAtkTimeCount;
	public float jumpAtkTime = 4;
	public int m_curDir;
	public bool m_isBoxNear;
	/// <summary>
	/// Set to 5 units above the player on entering Raise.
	/// </summary>
	private Vector3 boxRaisePos;
	private List<Vector3> BoxRaisePath;
	/// <summary>
	/// Reused each frame to force the position's z to 0 without allocating a new vector.
	/// </summary>
	private Vector3 tempVec = Vector3.zero;
	/// <summary>
	/// Knockback velocity. Entering UnderAttack reloads it from attackBackMax, and its x then
	/// decays by elapsed seconds while in that state.
	/// </summary>
	private Vector2 attackBack = new Vector2(6,12);
	/// <summary>
	/// While true, act() calls attackJump once every atkJumpTimerMax (0.1 s). JumpAttack1 sets it
	/// again each frame because every state change clears it.
	/// </summary>
	private bool isAtk_jump;
	private float atkJumpTimer;
	private float atkJumpTimerMax = 0.1f;
	/// <summary>
	/// Limits the BangQiu hit sound to once per state entry. setPlayerState resets it.
	/// </summary>
	private bool playAttBangQiuSound;
	
	public GameObject eff_attack;
	public Transform shootPos;
	public GameObject bullet1;
	public float shootY = 3;
	public GameObject eff_attack_3;
	public GameObject eff_attack_4;
	public GameObject eff_JumpAttack;

	/// <summary>
	/// The setter writes state directly, so it bypasses setPlayerState's entry work and does not
	/// play an animation. VelocityMemory and DirMemory likewise skip setDir's rotation.
	/// </summary>
	internal MyBear.ActionState StateMemory {
		get {
			return state;
		}
		set {
			state = value;
		}
	}
	
	internal Vector2 VelocityMemory {
		get {
			return m_velocity;
		}
		set {
			m_velocity = value;
		}
	}
	
	internal int DirMemory {
		get {
			return dir;
		}
		set {
			dir = value;
		}
	}


	/// <summary>
	/// Resets the character for a run. The CharacterController must be fetched before the final
	/// calls so that later moves have a controller. Because setPlayerState returns early on the
	/// same state, calling this while already in CG does not replay the CG clip.
	/// </summary>
	public override void Initlization( GameingController gameingController )
	{
		base.Initlization( gameingController );
		this.m_gameingController = gameingController;
		resetAtcEvent ();
		m_controller = GetComponent<CharacterController>();
		initAnimationSpeed();
		idleTime = Random.Range(idleTimeMin,idleTimeMax);
		m_controller.enabled = true;
		m_isController = true;
		setPlayerState(ActionState.CG);
		isSuper = false;
		
		curJumpSpeed = jumpSpeed;
		jumpCount = 0;
		this.m_velocity.y = 0;
		sliderLineRaycaseFire = null;
		// Every attack effect starts hidden; the attack hooks later enable them one by one.
		for(int i = 0; i < attackEffect.Length; i++)
		{
			attackEffect[i].SetActive(false);
		}
		this.tengmanColdTime = 0;
		this.transform.rotation = Quaternion.Euler(0,90,0);
		this.curSpeed = runSpeed;
		this.pushSpeed = runSpeed*pushCoe;
		setDir(1);
		weapon.SetActive(false);
		m_mesh.SetActive(true);

		// IdleThrow and RunThrow return to Idle once their timer reaches this many seconds.
		m_runThrowExitTime = 0.4f;
		eff_attack_3.SetActive (false);
		eff_attack_4.SetActive (false);  
	}

	/// <summary>
	/// Clip names are bearname plus the state name. All four Tengman states share
	/// aSpeed_TengmanReady0. The RaiseIdle clip is limited by mixing transforms to the bones under
	/// the two clavicle transforms and placed on layer 1. This lets the Idle or Run clip that act()
	/// plays during RaiseIdle keep driving the rest of the body.
	/// </summary>
	private void initAnimationSpeed()
	{
		Debug.Log ("initAnimationSpeed");
		setAnimationSpeed (ActionState.Attack1, aSpeed_Attack1);
		setAnimationSpeed (ActionState.Attack2, aSpeed_Attack2);
		setAnimationSpeed (ActionState.Attack3, aSpeed_Attack3);
		setAnimationSpeed (ActionState.Run, aSpeed_Run);
		setAnimationSpeed (ActionState.Die, aSpeed_Die);
		setAnimationSpeed (ActionState.HuaGan, aSpeed_HuaGan);
		setAnimationSpeed (ActionState.Idle, aSpeed_Idle);
		setAnimationSpeed (ActionState.Idle2, aSpeed_Idle2);
		setAnimationSpeed (ActionState.Idle3, aSpeed_Idle3);
		setAnimationSpeed (ActionState.Idle4, aSpeed_Idle4);
		setAnimationSpeed (ActionState.CG, aSpeed_CG);
		setAnimationSpeed (ActionState.Jump1_1, aSpeed_Jump1_1);
		setAnimationSpeed (ActionState.Jump2_1, aSpeed_Jump2_1);
		setAnimationSpeed (ActionState.JumpAttack1, aSpeed_JumpAttack1);
		setAnimationSpeed (ActionState.JumpDown, aSpeed_JumpDown);
		setAnimationSpeed (ActionState.UnderAttack, aSpeed_UnderAttack);
		setAnimationSpeed (ActionState.TengmanReady0, aSpeed_TengmanReady0);
		setAnimationSpeed (ActionState.TengmanMove0, aSpeed_TengmanReady0);
		setAnimationSpeed (ActionState.TengmanReady1, aSpeed_TengmanReady0);
		setAnimationSpeed (ActionState.TengmanMove1, aSpeed_TengmanReady0);
		setAnimationSpeed (ActionState.DiaoHuan, aSpeed_DiaoHuan);
		setAnimationSpeed (ActionState.BangQiu, aSpeed_BangQiu);
		setAnimationSpeed (ActionState.BangQiuJump, aSpeed_BangQiuJump);
		m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].AddMixingTransform(this.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle"));
		m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].AddMixingTransform(this.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle"));
		m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].layer=1;
		m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].wrapMode = WrapMode.Loop;
	}

	/// <summary>
	/// Returns at once if the state is unchanged, so entry work runs only on a real transition. It
	/// hides the weapon, parachute and slide effects first, then runs the case for the new state.
	/// It then clears the combo and jump-attack flags, plays the clip, and calls judgmentAnim
	/// except for the carry, push, run and jump-start states.
	/// </summary>
	public override void setPlayerState(MyBear.ActionState state )
	{
		if (this.state == state)
			return;
		
		this.state = state;
		//隐藏武器
		weapon.SetActive (false);
		jiangluosan2.SetActive (false);

		eff_hua_dust.SetActive (false);
		eff_hua_ice.SetActive (false);
		playAttBangQiuSound = false;
		switch (state)
		{
		case ActionState.Hua:
			// The ice slide effect is used when GameBean.zhangIndex is 2; any other value uses
			// dust.
			if(GameBean.zhangIndex==2){
				eff_hua_ice.SetActive(true);
			}else{
				eff_hua_dust.SetActive(true);
			}
			break;
		case ActionState.Attack1:
			break;
		case ActionState.Attack2:
			break;
		case ActionState.Attack3:
			// Each Attack3 entry restores full slide speed and marks the enemies in range that
			// attack4 will later unmark.
			attackMoveSpeed = attackMoveSpeedMax;
			eff_attack_3.SetActive(true);
			showAtt4Hongdian(true);
			break;
		case ActionState.Attack4:
			
			break;
		case ActionState.Run:
			this.curSpeed = runSpeed;
			break;
		case ActionState.Die:
			break;
		case ActionState.HuaGan:
			break;
		case ActionState.HuaGanEnd:
			
			// Uses huaGanEndVector2Temp as last refreshed by act(), so the launch follows the most
			// recent HuaGanEnd frame.
			this.m_velocity.x = huaGanEndVector2Temp.x * dir;
			this.m_velocity.y = huaGanEndVector2Temp.y;
			break;
		case ActionState.Idle:
			this.eff_JumpAttack.SetActive(false);
			idleTime = Random.Range(idleTimeMin,idleTimeMax);
			break;
		case ActionState.Idle2:
		case ActionState.Idle3:
		case ActionState.Idle4:
			
			break;
		case ActionState.Jump1_0:
			this.curSpeed = runSpeed;
			break;
		case ActionState.Jump1_1:
			
			break;
		case ActionState.Jump2_0:
			// Apart from the carry jump, this is where jumpCount grows, so every air jump through
			// Jump2_0 counts toward jumpCountMax.
			this.jumpCount ++;
			break;
		case ActionState.Jump2_1:
			
			break;
		case ActionState.JumpAttack1:
			isJumpAttack = true;
			this.eff_JumpAttack.SetActive(true);
			break;
		case ActionState.JumpDown:
			GameingController.Instance.CameraControllerMemory.setSmoothing(10);
			if(ItemSceneController.Instance.HuagansControllerMemory != null){
				ItemSceneController.Instance.HuagansControllerMemory.rest();
			}
			if(diaohuanBoxCollider){
				ItemSceneController.Instance.DiaohuanControllerMemory.resetCollider(true);
			}
			if(this.tengmanBoxCollider){
				ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
			}
			
			
			break;
		case ActionState.UnderAttack:
			// Both branches push away from the facing direction: with attackBackMax of (6,12) and
			// dir 1, velocity becomes (-6,12).
			this.isSuper = true;
			attackBack = attackBackMax;
			if(this.dir == -1)
			{
				m_velocity.x = attackBack.x * -dir;
				m_velocity.y = attackBack.y;
			}else if(this.dir == 1)
			{
				m_velocity.x = attackBack.x * -dir;
				m_velocity.y = attackBack.y;
			}
			this.eff_attack_3.SetActive(false);
			this.eff_attack_4.SetActive(false);
			this.eff_JumpAttack.SetActive(false);
			break;
		case ActionState.TengmanReady0:
			// Overrides the speed from initAnimationSpeed with 0.1 each time the state is entered.
			setAnimationSpeed (ActionState.TengmanReady0, 0.1f);
			ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
			break;
		case ActionState.TengmanMove0:
			ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
			break;
		case ActionState.TengmanReady1:
			setAnimationSpeed (ActionState.TengmanReady1, 0.1f);
			ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
			break;
		case ActionState.TengmanMove1:
			ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
			break;
			
		case ActionState.TengmanSetPlayerPos:
			// Velocity is cleared so that act() can slide the transform straight to tengmanPos
			// with MoveTowards.
			this.m_velocity = Vector2.zero;
			timer = 0;
			ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
			break;
			
		case ActionState.DiaoHuanSetPlayerPos:
			// Clearing jumpCount here gives full air jumps after leaving the DiaoHuan.
			jumpCount = 0;
			this.m_velocity = Vector2.zero;
			timer = 0;
			isDiaohuan = true;
			break;
			
		case ActionState.DiaoHuan:
			setAnimationSpeed (ActionState.DiaoHuan, 0.1f);
			break;
			
		case ActionState.Push:
			
			this.curSpeed = pushSpeed;
			// Needs m_boxAI to be already assigned; Run, Jump and JumpDown set it before switching
			// here.
			m_boxAI.SetBoxState(MyThron.BoxState.Push);
			break;
			
		case ActionState.Raise:
			if(UIActivity.isPlayLeiTaiSai)
			{
				LTS_Tong tong = m_boxAI.GetComponent<LTS_Tong>();
				tong.setBear(this);
			}
			m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].wrapMode = WrapMode.Loop;
			// The box is told to enter Raise here, and the character moves on to RaiseIdle through
			// other code.
			boxRaisePos = this.transform.position + new Vector3(0,5,0);
			m_boxAI.SetBoxState(MyThron.BoxState.Raise);
			raiseTimer = 0;
			break;
			
		case ActionState.RaiseIdle:
			this.curSpeed = runSpeed;
			m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].wrapMode = WrapMode.Loop;
			m_boxAI.SetBoxState(MyThron.BoxState.RaiseIdle);
			// Paired with SetCharacterRaise(false) when IdleThrow or RunThrow times out.
			SetCharacterRaise(true);
			break;
		case ActionState.IdleThrow:
			// throwIsBack records forwardHasMap at the moment of the throw. m_boxAI is dropped
			// after the box gets its throw state, so the throw states hold no box reference.
			throwIsBack = forwardHasMap;
			timer = 0;
			this.velocity2.x = -dir*10;
			m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].wrapMode = WrapMode.Clamp;
			m_boxAI.SetBoxState(MyThron.BoxState.IdleThrow);
			m_boxAI = null;
			break;
		case ActionState.RunThrow:
			throwIsBack = forwardHasMap;
			timer = 0;
			m_animation[this.bearname+MyBear.ActionState.RaiseIdle+""].wrapMode = WrapMode.Clamp;
			m_boxAI.SetBoxState(MyThron.BoxState.RunThrow);
			m_boxAI = null;
			break;
		case ActionState.RaiseBengChuang:
			break;
			
		case ActionState.Piao:
			// In Piao the parachute is shown only while the game UI is not suspended; PiaoFu and
			// PiaoStart always show it.
			if(!GameingUIController.Instance.suspendedMemory){
				jiangluosan2.SetActive(true);
			}
			break;
		case ActionState.PiaoFu:
			jiangluosan2.SetActive(true);
			break;
		case ActionState.PiaoStart:
			jiangluosan2.SetActive(true);
			break;
		case ActionState.CG:
			
			break;
		case ActionState.SkillAllScreen:
			attckAllScreen.gameObject.SetActive(true);
			break;
			
		default:
			break;
		}

		// Cleared after the switch, so any state change closes the combo window and stops repeated
		// jump hits.
		isAttack = false;
		isAtk_jump = false;
		// These three states keep whatever clip was already playing while the character is
		// repositioned.
		if(state != ActionState.TengmanSetPlayerPos && state != ActionState.PutDown && state != ActionState.DiaoHuanSetPlayerPos)
		{
			setPlayerAnimation(state);
		}

		if(state !=  ActionState.Raise
		   && state != ActionState.RaiseIdle
		   && state != ActionState.Push
		   && state != ActionState.Run
		   && state != ActionState.Jump1_0
		   )
		{
			judgmentAnim();
		}
	}

	/// <summary>
	/// Returns the character to the first Tengman ready pose.
	/// </summary>
	private void SetTengmanPosEnd()
	{
		setPlayerState(ActionState.TengmanReady0);
	}
	
	/// <summary>
	/// Cross-fades over 0.1 s without changing state. RaiseIdle uses this to swap between the Idle
	/// and Run clips under the layer-1 carry clip.
	/// </summary>
	public void setPlayerAnimation(ActionState state){
		m_animation.CrossFade(this.bearname+state.ToString(), 0.1f);
	}

	private void setAnimationSpeed(ActionState state,float speed){
		m_animation[this.bearname+state+""].speed = speed;
	}
	
	/// <summary>
	/// Only -1 and 1 change the rotation (270 and 90 degrees about y). Any other value is stored
	/// but leaves the facing unchanged.
	/// </summary>
	public override void setDir(int d )
	{
		dir = d;
		if(dir == -1)
		{
			this.transform.rotation = Quaternion.Euler(0,270,0);
		}else if(dir == 1)
		{
			this.transform.rotation = Quaternion.Euler(0,90,0);
		}
	}
	
	/// <summary>
	/// The order per frame is: base update, then input and state logic in act(), then gravity, then
	/// move(), then ground handling. Edge-triggered input flags are cleared last, so each press is
	/// seen by exactly one act() call.
	/// </summary>
	private void Update()
	{
		base.UpdateBase ();
		
		// While the camera looks at an organ, the character is forced to Idle unless carrying. The
		// method returns before clearing the button flags, so presses stay pending until the
		// camera returns.
		if(BearCameraController.isCamLookOrgan)
		{
			if(state == ActionState.RaiseIdle){
				return;
			}
			setPlayerState(ActionState.Idle);
			return;
		}
		
		isGrounded = m_controller.isGrounded;
		if(m_isController){
			
			act();
			// No gravity while hanging, sliding on HuaGan or attached to DiaoHuan, so these states
			// keep their own vertical position.
			if( state != ActionState.TengmanReady0 
			   && state != ActionState.TengmanMove0 
			   && state != ActionState.TengmanReady1 
			   && state != ActionState.TengmanMove1 
			   && state != ActionState.TengmanSetPlayerPos 
			   && state != ActionState.HuaGan 
			   && state != ActionState.DiaoHuanSetPlayerPos 
			   && state != ActionState.DiaoHuan 
			   ){
				setGravity();
			}
			move();
			// On the ground a small downward speed is kept so the controller stays in contact, and
			// the jump counters reset for the next takeoff.
			if(m_controller.isGrounded){
				m_velocity.y = -gravity * Time.deltaTime;
				isTengmanJump = false;
				jumpCount = 0;
				jumpBedOnGround();
			}
			// Pins z to 0 every frame so that moves and snaps cannot drift the character off the
			// play plane.
			tempVec.Set(this.transform.position.x,this.transform.position.y,0);
			this.transform.position = tempVec;
		}else{
			// Without player control the character only falls: velocity is zeroed, and then
			// gravity and move still run.
			if(m_controller.enabled){
				this.m_velocity = Vector2.zero;
				setGravity();
				move();
			}
		}
		
		// The attack flag is not cleared here; it stays set until AttackEnd, which lets a held
		// attack sustain JumpAttack1.
		this.m_jumpButtonDown = false;
		this.m_jumpButtonUp = false;
		this.m_leftMoveBtnUp = false;
		this.m_rightMoveBtnUp = false;
		
		if(tengmanColdTime > 0){
			tengmanColdTime -= Time.deltaTime;
		}
		
	}

	/// <summary>
	/// Runs once per controlled frame. It fires any item hit, zeroes horizontal speed, reads input
	/// (from the AI in TYPE_AI mode), turns and runs on input, and handles isSuper blinking. It
	/// then runs the current state's logic, and finally the repeated jump-attack hit timer.
	/// </summary>
	private void act(){
		this.itemAttEnemy (this.atcDamage);

		// Horizontal speed starts at 0 each frame, so only states or run() that set it this frame
		// cause sideways movement.
		m_velocity.x = 0;
		x = moveX;
		if (PLAYER_TYPE == PlayerType.TYPE_AI) {
			// The AI is created lazily on the first AI-controlled frame and kept for later frames.
			if(bear_ai == null){
				bear_ai = new MyBear_LTS_AI(this);	
			}
			bear_ai.Update();
		}
		scriptAct();
		// In Raise the character neither turns nor runs. In DiaoHuan it turns but does not run.
		if (x != 0 &&  state !=  ActionState.Raise) {

			setDir((int)Mathf.Sign(x));
			if(state != ActionState.DiaoHuan){
				this.run(curSpeed, walkSpeed);
			}
		}
		if(isSuper)
		{
			superTime+=Time.deltaTime;
			if(superTime >= superTimeMax)
			{
				isSuper = false;
				isSuperFlash = false;
				superFlashTime = 0;
				m_mesh.SetActive(true);
				superTime = 0;
			}else
			{
				superFlashTime+=1;
				// With superTimeMax 1 at about 60 frames per second, this gives roughly 60 frames,
				// or about six toggles, before the mesh is restored.
				if(superFlashTime % 5 == 0)
				{
					isSuperFlash = !isSuperFlash;
				}
				if(isSuperFlash)
				{
					m_mesh.SetActive(false);
				}else
				{
					m_mesh.SetActive(true);
				}
			}
		}
		switch (this.state)
		{
		case ActionState.BangQiu:
			m_velocity = Vector2.zero;
			if(!m_animation.isPlaying)
			{
				weapon.SetActive(false);
				setPlayerState(ActionState.Idle);
			}
			break;
		case ActionState.BangQiuJump:
			m_velocity = Vector2.zero;
			if(!m_animation.isPlaying)
			{
				weapon.SetActive(false);
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.PiaoStart:
			if(!m_animation.isPlaying)
			{
				setPlayerState(ActionState.Piao);
			}
			break;
		case ActionState.PiaoFu:
			// PiaoFu rises at piaoluofuSpeed until jump is released (back to Piao) or the
			// character lands (back to Idle).
			this.m_velocity.y = piaoluofuSpeed;
			if(this.m_jumpButtonUp)
			{
				m_jumpButtonUp = false;
				m_jumpButtonDown = false;
				setPlayerState(ActionState.Piao);
			}
			
			if(m_controller.isGrounded)
			{
				isJumpAttack = false;
				m_jumpButtonDown = false;
				jumpAttackTime = 0;
				jumpCount = 0;
				setPlayerState(ActionState.Idle);
			}
			break;
		case ActionState.Piao:
			// A scriptState of -1 blocks switching to PiaoFu, while landing is still handled.
			if( scriptState != -1 && m_jumpButtonDown)
			{
				setPlayerState(ActionState.PiaoFu);
			}
			if(m_controller.isGrounded)
			{
				isJumpAttack = false;
				m_jumpButtonDown = false;
				jumpAttackTime = 0;
				jumpCount = 0;
				setPlayerState(ActionState.Idle);
			}
			break;
		case ActionState.Hua:
			// Jumping out of Hua resets facing to +x. Any held box is destroyed every frame of
			// Hua.
			if(m_jumpButtonDown)
			{
				isHua = false;
				m_velocity.x = 0;
				setDir(1);
				setPlayerState(ActionState.Jump1_0);
			}
			if(m_boxAI)
			{
				m_boxAI.Die();
			}
			break;
		case ActionState.Attack1:
			m_velocity= Vector2.zero;
			// Pressing attack during the window opened by attackReady1 chains to Attack2.
			// Otherwise Idle follows when the clip ends.
			if(isAttack && this.m_attackButtonDown)
			{
				setPlayerState(ActionState.Attack2);
			}else if(!m_animation.isPlaying){
				eff_attack.SetActive(false);
				setPlayerState(ActionState.Idle);	
			}
			break;
		case ActionState.Attack2:
			// Attack2 moves the controller directly, then zeroes velocity so that the move() in
			// Update adds no second step.
			if(isAttack2Move)
			{
				m_velocity.x = attack2MoveSpeed*dir;
				m_controller.Move(new Vector3(this.m_velocity.x,this.m_velocity.y,0)*Time.deltaTime);
			}
			m_velocity = Vector2.zero;
			if(isAttack && m_attackButtonDown)
			{
				eff_attack.SetActive(false);
				setPlayerState(ActionState.Attack3);
			}else if(!m_animation.isPlaying){
				eff_attack.SetActive(false);
				setPlayerState(ActionState.Idle);	
			}
			break;
		case ActionState.Attack3:
			m_velocity.x = 0;
			// Slides forward by the decaying attackMoveSpeed only after attackReady3 has set
			// isAttackMove.
			if(isAttackMove)
			{
				if(attackMoveSpeed>0){
					attackMoveSpeed -= 0.5f;//球的移动速度
				}
				m_velocity.x = dir*attackMoveSpeed;
			}
			if(!m_animation.isPlaying){
				isAttackMove = false;
				this.m_velocity = Vector2.zero;
				setPlayerState(ActionState.Attack4);	
			}
			break;
		case ActionState.Attack4:
			m_velocity= Vector2.zero;
			if(!m_animation.isPlaying){
				eff_attack_4.SetActive(false);
				setPlayerState(ActionState.Idle);	
			}
			break;
		case ActionState.PushBallStop:
			// The thresholds here (1.03 to jump, 1.3 to fall) are tighter than Run's 1.3 and 1.5.
			setRunState();
			if(this.m_jumpButtonDown && (m_controller.isGrounded || SampleHeight2(this.transform.position) <= 1.03f)){
				if(!isPushStoneZone){
					setPlayerState(ActionState.Jump1_0);
				}
			}else if(m_attackButtonDown && m_controller.isGrounded){
				setPlayerState(ActionState.Attack1);
			}else if(!m_controller.isGrounded &&SampleHeight2(this.transform.position) > 1.3f){
				setPlayerState(ActionState.JumpDown);
			}
			SetAtkSprite();
			break;
		case ActionState.Run:
		case ActionState.PushBall:
			setRunState();
			this.curSpeed = runSpeed;
			if(x == 0)
			{
				if(state == ActionState.PushBall)
				{
					setPlayerState(ActionState.PushBallStop);
				}
				else
				{
					setPlayerState(ActionState.Idle);
				}
			}
			else
			{
				// An attack press with any object in front raises it. Without attack, only a Box1
				// in front starts a push.
				if(SampleForwardObj() != null){
					if(this.m_attackButtonDown)
					{
						myThronTag = SampleForwardObj().tag;
						m_boxAI = SampleForwardObj().GetComponent<MyThron>();
						setPlayerState(ActionState.Raise);
						// Leaving the case here skips the jump and attack checks for this frame.
						break;
					}
                    else if(SampleForwardObj().tag == "Box1")
                    {
						m_boxAI = SampleForwardObj().GetComponent<MyThron>();
						setPlayerState(ActionState.Push);                        
                    }					
				}else{
					m_boxAI = null;
				}
				
				// A SampleHeight2 value of 1.3 or less still allows a jump. Above 1.5 while not
				// grounded, the character starts falling. Values between these change nothing.
				if(this.m_jumpButtonDown && (m_controller.isGrounded || SampleHeight2(this.transform.position) <= 1.3f)){
					if(!isPushStoneZone){
						setPlayerState(ActionState.Jump1_0);
					}
				}else if(m_attackButtonDown && m_controller.isGrounded){
					// isFightBoss3 swaps the ground attack for BangQiu.
					if(isFightBoss3){
						setPlayerState(ActionState.BangQiu); 
					}else{
						setPlayerState(ActionState.Attack1);
					}
				}else if(!m_controller.isGrounded &&SampleHeight2(this.transform.position) > 1.5f){
					setPlayerState(ActionState.JumpDown);
				}
				SetAtkSprite();
			}
			break;
		case ActionState.Die:
			break;
		case ActionState.HuaGan:
			this.m_velocity = Vector2.zero;
			if(m_jumpButtonDown)
			{
				setPlayerState(ActionState.Jump1_0);
				isJumpAttack = false;
				jumpInterrupt = false;
				jumpAttackTime = 0;
				jumpCount = 0;
				sliderLineRaycaseFire.SetHuaGanState(SliderLineRayCaseFire.actionState.Wait);
			}
			break;
		case ActionState.HuaGanEnd:
			setDir(1);
			// The temp is re-copied from huaGanEndVector2 every frame, so the increase is only one
			// frame's delta. For example, an x of 8 with a delta of 0.016 gives 8.016 each frame.
			huaGanEndVector2Temp = huaGanEndVector2;
			if(huaGanEndVector2Temp.x > 0){
				huaGanEndVector2Temp.x += Time.deltaTime;
			}
			if(dir == -1){
				this.m_velocity.x = huaGanEndVector2Temp.x * dir;
			}else if(dir == 1){
				this.m_velocity.x = huaGanEndVector2Temp.x * dir;
			}
			if(!m_animation.isPlaying){
				attackBack = attackBackMax;
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.Idle:
			// Uses the same 1.5 fall threshold as Run.
			if(!m_controller.isGrounded && SampleHeight2(this.transform.position) >1.5f){
				setPlayerState(ActionState.JumpDown);
			}else{
				SetAtkSprite();
				curSpeed = runSpeed;
				// Script control stops the idle countdown, so no idle variants play during
				// scripted moments.
				if(!isScriptControl){
					idleTime -= Time.deltaTime;
					if(idleTime <= 0)
					{
						// The integer Range with an upper bound of 3 gives 0, 1 or 2, mapping to
						// Idle2, Idle3 and Idle4.
						int randomInt = Random.Range(0,3);
						switch(randomInt)
						{
						case 0:
							setPlayerState(ActionState.Idle2);
							break;
						case 1:
							setPlayerState(ActionState.Idle3);
							break;
						case 2:
							setPlayerState(ActionState.Idle4);
							break;
						default:
							setPlayerState(ActionState.Idle3);
							break;
						}
						// Ends the Idle case for this frame, skipping the input checks.
						break;
					}
				}
				setRunState();
				if(m_jumpButtonDown && m_controller.isGrounded)
				{
					setPlayerState(ActionState.Jump1_0);
				}else if(m_attackButtonDown && m_controller.isGrounded)
				{
					// With an object in front, only Box1 or Box2 reacts to attack, by being
					// raised. Any other object in front makes the attack press do nothing.
					if(SampleForwardObj() !=null){
						if(SampleForwardObj().tag ==  "Box1" ||  SampleForwardObj().tag ==  "Box2"){
							myThronTag = SampleForwardObj().tag;
							m_boxAI = SampleForwardObj().GetComponent<MyThron>();
							setPlayerState(ActionState.Raise);
						}
					}else if(isFightBoss3){
						setPlayerState(ActionState.BangQiu); 
					}else{
						setPlayerState(ActionState.Attack1);
					}
				}
			}
			break;
		case ActionState.Idle2:
		case ActionState.Idle3:
		case ActionState.Idle4:
			setRunState();
			if(m_jumpButtonDown && m_controller.isGrounded)
			{
				setPlayerState(ActionState.Jump1_0);
			}else if(m_attackButtonDown && m_controller.isGrounded)
			{
				if(isFightBoss3){
					setPlayerState(ActionState.BangQiu); 
				}else{
					setPlayerState(ActionState.Attack1);
				}
			}
			// The idle variants return to Idle when their clip stops, unless input has already
			// changed the state.
			if(!m_animation.isPlaying)
			{
				setPlayerState(ActionState.Idle);
			}
			break;
			
		// One-frame state: it applies the jump speed and immediately continues into Jump1_1.
		case ActionState.Jump1_0:
			this.m_velocity.y = this.curJumpSpeed;
			setPlayerState(ActionState.Jump1_1);
			break;
		case ActionState.Jump1_1:
			// Running into a Box1 in the air starts pushing it and picks the box up as m_boxAI if
			// none is held.
			if(m_velocity.x != 0 && SampleForwardObj() && SampleForwardObj().tag == "Box1"){
				if(m_boxAI == null){
					m_boxAI =SampleForwardObj().GetComponent<MyThron>();
				}
				setPlayerState(ActionState.Push);
			}
			if(!isJumpAttack && m_attackButtonDown){
				if(isFightBoss3){
					setPlayerState(ActionState.BangQiuJump); 
				}else{
					setPlayerState(ActionState.JumpAttack1);
				}
			}
			// Checks run in sequence, so when several match in one frame the last setPlayerState
			// call decides the state. The entry work of earlier calls, such as Jump2_0
			// incrementing jumpCount, has still happened.
			if(jumpCount < jumpCountMax && m_jumpButtonDown)
			{
				setPlayerState(ActionState.Jump2_0);
			}
			if(this.m_velocity.y  < 0)
			{
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.Jump2_0:
			this.m_velocity.y = this.jump2Speed;
			setPlayerState(ActionState.Jump2_1);
			break;
		case ActionState.Jump2_1:
			if(m_velocity.x != 0 && SampleForwardObj() && SampleForwardObj().tag == "Box1"){
				if(m_boxAI == null){
					m_boxAI =SampleForwardObj().GetComponent<MyThron>();
				}
				setPlayerState(ActionState.Push);
			}
			if(!isJumpAttack && m_attackButtonDown){
				if(isFightBoss3){
					setPlayerState(ActionState.BangQiuJump); 
				}else{
					setPlayerState(ActionState.JumpAttack1);
				}
			}
			if(this.m_velocity.y <= 0)
			{
				setPlayerState(ActionState.JumpDown);
			}else if(isJumpBed){
				if(m_velocity.y <= 14 && jumpCount < jumpCountMax && m_jumpButtonDown)
				{
					setPlayerState(ActionState.Jump2_0);
				}
			}
			break;
		case ActionState.JumpAttack1:
			// The jump attack hovers: vertical speed is held at 0. It ends into Run on landing, or
			// into JumpDown after jumpAtkTime seconds or when attack is released.
			this.m_velocity.y = 0;
			jumpAtkTimeCount += Time.deltaTime;
			isAtk_jump = true;
			if(m_controller.isGrounded)
			{
				isAtk_jump = false;
				jumpAtkTimeCount = 0;
				eff_JumpAttack.SetActive(false);
				setPlayerState(ActionState.Run);
			}else if(jumpAtkTimeCount >= jumpAtkTime || !m_attackButtonDown){
				isAtk_jump = false;
				jumpAtkTimeCount = 0;
				eff_JumpAttack.SetActive(false);
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.JumpDown:
			if(m_velocity.x != 0 && SampleForwardObj() && SampleForwardObj().tag == "Box1"){
				if(m_boxAI == null){
					m_boxAI =SampleForwardObj().GetComponent<MyThron>();
				}
				setPlayerState(ActionState.Push);
			}
			// On PiaoLuo maps falling becomes Piao. The return also skips the jump-hit timer for
			// this frame.
			if(this.mapType == MapType.PiaoLuo)
			{
				setPlayerState(ActionState.Piao);
				return;
			}
			
			if(jumpCount < jumpCountMax && m_jumpButtonDown)
			{
				setPlayerState(ActionState.Jump2_0);
			}
			if(!isJumpAttack && m_attackButtonDown){
				if(isFightBoss3){
					setPlayerState(ActionState.BangQiuJump); 
				}else{
					setPlayerState(ActionState.JumpAttack1);
				}
			}
			// A SampleHeight2 value below 1.1 counts as landed even before the controller reports
			// ground.
			if(m_controller.isGrounded || SampleHeight2(this.transform.position) < 1.1f)
			{
				isJumpAttack = false;
				jumpInterrupt = false;
				jumpAttackTime = 0;
				jumpCount = 0;
				showJumpGroundEff();
				setPlayerState(ActionState.Idle);
			}
			// Re-enables the Tengman collider each falling frame while a reference is held.
			if(tengmanBoxCollider)
			{
				this.tengmanBoxCollider.enabled = true;
				jumpInterrupt = false;
				jumpAttackTime = 0;
			}
			break;
		case ActionState.UnderAttack:
			// attackBack.x falls by elapsed seconds. From 6, after 0.5 s it is about 5.5, giving
			// m_velocity.x = -dir * 5.5.
			if(attackBack.x>0){
				attackBack.x -= Time.deltaTime;
			}
			if(dir == -1){
				this.m_velocity.x = attackBack.x * -dir;
			}else if(dir == 1){
				this.m_velocity.x = attackBack.x * -dir;
			}
			
			if( !m_animation.isPlaying)
			{
				attackBack = attackBackMax;
				setPlayerState(ActionState.Idle);
			}
			break;
		case ActionState.TengmanSetPlayerPos:
			m_velocity.x = 0;
			isTengman=true;
			isSetTengmanPos = true;
			// Slides at 20 units per second toward tengmanPos and snaps into TengmanReady0 once
			// within 0.05.
			this.transform.position = Vector3.MoveTowards(transform.position,tengmanPos,Time.deltaTime*20);
			if(Vector3.Distance(this.transform.position,tengmanPos) <0.05f){
				setPlayerState(ActionState.TengmanReady0);
			}
			break;
		case ActionState.DiaoHuanSetPlayerPos:
			m_velocity.x = 0;
			this.transform.position = Vector3.MoveTowards(transform.position,diaoHuanPos,Time.deltaTime*20);
			// DiaoHuan uses a looser 0.1 tolerance than the Tengman snap.
			if(Vector3.Distance(this.transform.position,diaoHuanPos) <0.1f){
				setPlayerState(ActionState.DiaoHuan);
			}
			isDiaohuan = true;
			break;
		case ActionState.DiaoHuan:
			if(m_jumpButtonDown){
				m_jumpButtonUp = false;
				m_jumpButtonDown = false;
				diaohuanJump();
			}
			break;
		case ActionState.TengmanReady0:
			isSetTengmanPos = false;
			// Drifting more than 1.21 above tengmanPos starts a new slide back to it.
			if(this.transform.position.y - tengmanPos.y > 1.21f){
				setPlayerState(ActionState.TengmanSetPlayerPos);
			}
			m_velocity = Vector2.zero;
			if(m_jumpButtonDown)
			{
				tengmanJump();
			}
			// Move input walks along the Tengman only when tengmanIsCanMove allows; otherwise the
			// character drops. An attack press also drops it.
			if(x != 0)
			{
				if(tengmanIsCanMove){
					setPlayerState(ActionState.TengmanMove0);
				}else{
					setPlayerState(ActionState.JumpDown);
				}
			}
			if(m_attackButtonDown)
			{
				isJumpAttack = true;
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.TengmanMove0:
			if(this.transform.position.y - tengmanPos.y > 1.21f){
				setPlayerState(ActionState.TengmanSetPlayerPos);
			}
			if(m_jumpButtonDown)
			{
				tengmanJump();
			}
			// Adds one unit in the facing direction on top of whatever run() set this frame.
			m_velocity.x += 1 * dir;
			if(!tengmanIsCanMove){
				setPlayerState(ActionState.JumpDown);
			}
			if(m_attackButtonDown)
			{
				isJumpAttack = true;
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.TengmanReady1:
			
			if(this.transform.position.y - tengmanPos.y > 1.21f){
				setPlayerState(ActionState.TengmanSetPlayerPos);
			}
			if(m_jumpButtonDown)
			{
				tengmanJump();
			}
			m_velocity = Vector2.zero;
			if(x != 0)
			{
				if(tengmanIsCanMove){
					setPlayerState(ActionState.TengmanMove1);
				}else{
					setPlayerState(ActionState.JumpDown);
				}
			}
			if(m_attackButtonDown)
			{
				isJumpAttack = true;
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.TengmanMove1:
			if(this.transform.position.y - tengmanPos.y > 1.21f){
				setPlayerState(ActionState.TengmanSetPlayerPos);
			}
			if(m_jumpButtonDown)
			{
				tengmanJump();
			}
			m_velocity.x += 1 * dir;
			
			if(!tengmanIsCanMove){
				setPlayerState(ActionState.JumpDown);
			}
			if(m_attackButtonDown)
			{
				isJumpAttack = true;
				setPlayerState(ActionState.JumpDown);
			}
			break;
		case ActionState.Push:
			this.curSpeed = pushSpeed;
			// Jumping out of a push stops the box and releases it before the jump begins.
			if(this.m_jumpButtonDown){
				m_jumpButtonDown = false;
				setPlayerState(ActionState.Jump1_0);
				if(m_boxAI){
					m_boxAI.m_velocity = Vector2.zero;
					m_boxAI.SetBoxState(MyThron.BoxState.None);
					m_boxAI = null;
				}				
			}else{
				// Releasing a direction button detaches the box but keeps the Push state. With
				// m_boxAI now null, the character stays in Push until input stops or jump is
				// pressed.
				if(m_leftMoveBtnUp || m_rightMoveBtnUp){
					m_leftMoveBtnUp = m_rightMoveBtnUp = false;
					if(m_boxAI){
						m_boxAI.SetBoxState(MyThron.BoxState.None);
						m_boxAI = null;
					}
				}
				if(x == 0)
				{
					setPlayerState(ActionState.Idle);
					if(m_boxAI != null){
						m_boxAI.m_velocity = Vector2.zero;
						m_boxAI.SetBoxState(MyThron.BoxState.None);
					}
				}else if(m_boxAI != null){
					if(SampleForwardObj() != null){
						if(SampleForwardObj().collider.tag != "Box1"){
							Debug.Log("不是box1 切run");
							m_boxAI.SetBoxState(MyThron.BoxState.None);
							m_boxAI = null;
							setPlayerState(ActionState.Run);
						}else if(m_attackButtonDown)
						{
							myThronTag = SampleForwardObj().tag;
							setPlayerState(ActionState.Raise);
						}else{
							// The player and box move at the same push speed, so they stay in
							// contact.
							m_velocity.x = dir * curSpeed;
							m_boxAI.m_velocity.x =  dir * curSpeed;
							m_boxAI.curState = MyThron.BoxState.Push;
						}
					}else{
						Debug.Log("前面的东西是空的 切run");
						m_boxAI.SetBoxState(MyThron.BoxState.None);
						m_boxAI = null;
						setPlayerState(ActionState.Run);
					}
				}
			}
			break;
		case ActionState.Raise:
			m_velocity.x = 0;
			break;
		case ActionState.RaiseIdle:
			if(forwardHasMap){
				// With map ahead, the carrier is pushed back at throwBack opposite m_curDir.
				this.m_velocity.x = -m_curDir * throwBack;
			}
			
			if(this.x == 0)
			{
				setPlayerAnimation(ActionState.Idle);
			}else{
				setPlayerAnimation(ActionState.Run);
			}
			
			// Standing still on the ground gives IdleThrow; any movement or being airborne gives
			// RunThrow.
			if(m_attackButtonDown){
				if(m_velocity.x == 0 && m_controller.isGrounded){
					setPlayerState(ActionState.IdleThrow);
				}else if(m_velocity.x != 0 || !m_controller.isGrounded){
					setPlayerState(ActionState.RunThrow);
				}
			}
			if(m_jumpButtonDown)
			{
				m_jumpButtonDown = false;
				if(jumpCount < raiseBoxJumpCountMax){
					this.m_velocity.y = this.curJumpSpeed;
					jumpCount ++;
				}
			}
			break;
		case ActionState.IdleThrow:
			// Only Box1 throws push the thrower back. Both throw states return to Idle after
			// m_runThrowExitTime.
			if(throwIsBack && myThronTag=="Box1" ){
				this.m_velocity.x = -dir * throwBack;
			}
			timer+=Time.deltaTime;
			if(timer >= m_runThrowExitTime){
				setPlayerState(ActionState.Idle);
				SetCharacterRaise(false);
			}
			break;
		case ActionState.RunThrow:
			if(throwIsBack && myThronTag=="Box1" ){
				this.m_velocity.x = -dir * throwBack;
			}
			timer+=Time.deltaTime;
			if(timer >= m_runThrowExitTime){
				setPlayerState(ActionState.Idle);
				SetCharacterRaise(false);
			}
			break;
		case ActionState.RaiseBengChuang:
			break;
		case ActionState.CG:
			if( !m_animation.isPlaying )
			{
				// When the CG ends, the penguin is shown except in the ZBS and LeiTaiSai modes.
				// Then play starts.
				if(!UIActivity.isPlayZBS && !UIActivity.isPlayLeiTaiSai)
					GameingController.Instance.PenguinControllerMemory.gameObject.SetActive(true);
				GameingUIController.Instance.initCollectTips();
				setPlayerState(ActionState.Idle);
				UIActivity.isPlayStart = true;
			}
			break;
			
		default:
			// Any state without its own case returns to Idle once its clip stops.
			if( !m_animation.isPlaying )
			{
				setPlayerState(ActionState.Idle);
			}
			break;
		}

		// The timer is reset only when it fires, so leftover time carries into the next jump
		// attack.
		if (isAtk_jump) {
			atkJumpTimer+=Time.deltaTime;
			if(atkJumpTimer >= atkJumpTimerMax){
				atkJumpTimer = 0;
				attackJump();
			}
		}
	}
	
	/// <summary>
	/// Returns true when other lies on the side dir faces. An equal x counts as the left side, so
	/// it is true for dir -1.
	/// </summary>
	private bool isFront(GameObject my,GameObject other,int dir)
	{
		int dirFront = my.transform.position.x < other.transform.position.x ?-1:1;
		if(dirFront == -1){
			if(dir == 1){
				return true;
			}
			return false;
		}else{
			if(dir == -1){
				return true;
			}
			return false;
		}
	}

	
	/// <summary>
	/// Takes a pooled run effect, places it at the player and parents it under the shared object
	/// root.
	/// </summary>
	public void addRunEffect()
	{
		GameObject gameObject = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("Bear_RunEffect");
		gameObject.transform.position = this.transform.position;
		gameObject.name = "kk_10";
		gameObject.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
	}


	/// <summary>
	/// Opens the combo window and makes Attack2 slide forward.
	/// </summary>
	public void attackReady1()
	{
		isAttack = true;
		isAttack2Move = true;
	}

	public void attackReady2()
	{
		isAttack = true;
		isAttack2Move = false;
	}

	/// <summary>
	/// Opens the combo window and starts the Attack3 slide.
	/// </summary>
	public void attackReady3()
	{
		isAttack = true;
		isAttackMove = true;
	}

	/// <summary>
	/// Reapplies knockback from the current attackBack, which may have decayed since UnderAttack
	/// was entered.
	/// </summary>
	public void eventUnderAttack()
	{
		if(this.dir == -1)
		{
			m_velocity.x = attackBack.x * -dir;
			m_velocity.y = attackBack.y;
		}else if(this.dir == 1)
		{
			m_velocity.x = attackBack.x * -dir;
			m_velocity.y = attackBack.y;
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnterBase(other);
		
	}
	
	private void OnTriggerExit(Collider other)
	{
		base.OnTriggerExitBase(other);
	}
	
	private void OnTriggerStay(Collider other)
	{
		base.OnTriggerStayBase(other);
	}

	/// <summary>
	/// The two end hooks alternate the Tengman pose between Ready1 and Ready0.
	/// </summary>
	public void bearTengmanOnceEnd0()
	{
		setPlayerState(ActionState.TengmanReady1);
	}
	
	public void bearTengmanOnceEnd1()
	{
		setPlayerState(ActionState.TengmanReady0);
	}

	/// <summary>
	/// Unlike the jump flags, this flag is held until AttackEnd, so a held attack keeps satisfying
	/// the attack checks in act().
	/// </summary>
	public override void Attack()
	{
		m_attackButtonDown = true;
		
	}

	public override void AttackEnd()
	{
		m_attackButtonDown = false;
	}

	/// <summary>
	/// Turning the effect off and then on re-enables it even when it is already active.
	/// </summary>
	public void attack1Effect()
	{
		attackEffect[0].SetActive(false);
		attackEffect[0].SetActive(true);
	}

	private void closeEffect1()
	{
		attackEffect[0].SetActive(false);
	}

	public void attack1EffectEnd()
	{
		attackEffect[0].SetActive(false);
	}

	public void attack2Effect()
	{
		attackEffect[1].SetActive(false);
		attackEffect[1].SetActive(true);
		// Invoke finds CloseEffect2 by name, so renaming that method stops the effect from
		// closing.
		Invoke("CloseEffect2", 1);
	}

	private void CloseEffect2()
	{
		attackEffect[1].SetActive(false);
	}

	public void attack3EffectStart()
	{
		attackEffect[2].SetActive(false);
		attackEffect[2].SetActive(true);
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack2Clip, false);
	}
	
	public void attack3effectEnd()
	{
		attackEffect[2].SetActive(false);
	}

	public void att4EffStart()
	{
		attackEffect[4].SetActive(false);
		attackEffect[4].SetActive(true);
	}
	public void att4EffEnd()
	{
		attackEffect[4].SetActive(false);
	}

	public void attQbEffStart()
	{
		attackEffect[5].SetActive(false);
		attackEffect[5].SetActive(true);
	}
	public void attQbEffEnd()
	{
		attackEffect[5].SetActive(false);
	}

	/// <summary>
	/// Damage is atcDamage * att4 truncated to int; for example 10 * 1.5 gives 15. It also swaps
	/// the Attack3 effect for the Attack4 one and removes the enemy marks.
	/// </summary>
	public void attack4()
	{
		Debug.Log ("熊5攻击四");
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack3Clip, false);
		eff_attack_3.SetActive (false);
		showAtt4Hongdian (false);
		eff_attack_4.SetActive (true);
		addAtcEvent ((int)(this.atcDamage * att4), attack4dis, attPower4, false);
	}
	
	public void attackJump()
	{
		Debug.Log ("熊5跳攻");
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack2Clip, false);
		addAtcEvent ((int)(this.atcDamage * attJump), attackdis, attPower1,true);
	}
	
	/// <summary>
	/// Hides all attack effects. Idle and DiaoHuan are left as they are, and other states apart
	/// from RaiseIdle return to Idle.
	/// </summary>
	public override void skillEnd()
	{
		for(int i = 0; i < attackEffect.Length; i ++)
		{
			attackEffect[i].gameObject.SetActive(false);
		}
		
		switch(state)
		{
		case ActionState.Idle:
			break;
		case ActionState.RaiseIdle:
			setPlayerState(ActionState.RaiseIdle);
			break;
		case ActionState.DiaoHuan:
			break;
		default:
			for(int i = 0; i < attackEffect.Length; i ++)
			{
				attackEffect[i].SetActive(false);
			}
			setPlayerState(ActionState.Idle);
			break;
		}
	}
	
	public void RaiseEnd()
	{
		Debug.Log("raiseEnd");
	}
	
	public void ThrowEnd()
	{
		setPlayerState(ActionState.Idle);
	}

	private void SetAtkSprite()
	{
	}

	public override void UnderAttack(int damage)
	{
		base.UnderAttack(damage);
	}

	public override void JumpButtonDown()
	{
		m_jumpButtonDown = true;
	}

	public override void JumpButtonUp()
	{
		m_jumpButtonUp = true;
	}
	
	/// <summary>
	/// Setting jumpCount to -1 grants one extra air jump: -1, 0, 1 and then 2 before jumpCountMax
	/// stops it.
	/// </summary>
	public void HuaGaninterrupt()
	{
		m_isController = true;
		this.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		jumpCount = -1;
		setPlayerState(ActionState.Jump1_0);
	}

	/// <summary>
	/// Hands any held box back to the scene root and drops the Tengman references. Layer masks are
	/// restored except in LeiTaiSai mode.
	/// </summary>
	public override void Rest()
	{
		Debug.Log("重置bear 对象");
		if(m_boxAI)
			m_boxAI.transform.parent = ItemSceneController.Instance.transform;

		tengmanGameObject = null;
		tengmanBoxCollider = null;
		if(!UIActivity.isPlayLeiTaiSai){
			MyTools.SetPlayerLayerMask(TagLayerManager.Layer_Player);
			MyTools.SetPetLayerMask(TagLayerManager.Layer_Pet);
		}
	}

	/// <summary>
	/// The sound plays once per BangQiu entry, but a hit is registered on every call.
	/// </summary>
	public void attackBangQiu()
	{
		if(!playAttBangQiuSound)
		{
			playAttBangQiuSound = true;
			AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack2Clip, false);
		}
		addAtcEvent ((int)(this.atcDamage*attBoss3), attack3dis, attPower3, true);
	}
		
	/// <summary>
	/// shoot1 and shoot2 differ only in the damage multiplier (att1 or att2) given to the bullet.
	/// </summary>
	public void shoot1()
	{
		eff_attack.SetActive(false);
		eff_attack.SetActive(true);
		getBullet ().init (this,(int)(this.atcDamage*att1));
	}
	public void shoot2()
	{
		eff_attack.SetActive(false);
		eff_attack.SetActive(true);
		getBullet ().init (this,(int)(this.atcDamage*att2));
	}

	/// <summary>
	/// Creates a new bullet at shootPos with z 0. When isGetTarget finds an enemy on the facing
	/// side within shootY vertically, the loop aims at the nearest such enemy, one unit above its
	/// position. Otherwise the bullet flies straight in the facing direction.
	/// </summary>
	private Player5Bullet getBullet()
	{
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear5_attack1Clip, false);
		GameObject go = (GameObject)GameObject.Instantiate (bullet1);
		Player5Bullet bullet = go.GetComponent<Player5Bullet>();
		go.transform.position = new Vector3 (shootPos.position.x, shootPos.position.y, 0);
		Transform target = null;
		if (isGetTarget () && ItemSceneController.Instance.getEnemysInScreen ().Count > 0) {
						for (int i = 0; i < ItemSceneController.Instance.getEnemysInScreen().Count; i ++) {
								float distance = Vector3.Distance (this.transform.position, ItemSceneController.Instance.getEnemysInScreen () [i].transform.position);
								// The distance to the current best target is recomputed on each
								// pass; float.MaxValue lets the first valid enemy win.
								float distance1 = target == null ? float.MaxValue : Vector3.Distance (this.transform.position, target.position);
								float distanceYZhou = Mathf.Abs (this.transform.position.y - ItemSceneController.Instance.getEnemysInScreen () [i].transform.position.y);
								if (distanceYZhou > shootY) {
										continue;
								}
								if (dir == -1) {
										if (ItemSceneController.Instance.getEnemysInScreen () [i].transform.position.x < this.transform.position.x && distance < distance1) {
												target = ItemSceneController.Instance.getEnemysInScreen () [i].transform;
										}
								} else {
										if (ItemSceneController.Instance.getEnemysInScreen () [i].transform.position.x >= this.transform.position.x && distance < distance1) {
												target = ItemSceneController.Instance.getEnemysInScreen () [i].transform;
										}
								}
						}
						// isGetTarget having found one candidate means the loop has set target
						// before LookAt uses it.
						bullet.transform.LookAt (target.position + Vector3.up);
				} else {
						if (dir == -1) {
								go.transform.rotation = Quaternion.Euler (0, -90, 0);
						} else if (dir == 1) {
								go.transform.rotation = Quaternion.Euler (0, 90, 0);
						}
				}
		return bullet;
	}

	/// <summary>
	/// For dir -1, enemies must be strictly left. For any other dir, enemies at the same x or to
	/// the right count. The vertical gap must be under shootY.
	/// </summary>
	private bool isGetTarget()
	{
		for (int i = 0; i < ItemSceneController.Instance.getEnemysInScreen().Count; i ++) {
			float distanceYZhou = Mathf.Abs (this.transform.position.y - ItemSceneController.Instance.getEnemysInScreen () [i].transform.position.y);
			
			if(dir == -1){
				if (ItemSceneController.Instance.getEnemysInScreen () [i].transform.position.x < this.transform.position.x
				    && distanceYZhou < shootY) {
					return true;
				}
			}else{
				if (ItemSceneController.Instance.getEnemysInScreen () [i].transform.position.x >= this.transform.position.x
				    && distanceYZhou < shootY) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Uses full 3D distance, so enemies behind the character within attack4dis are marked too.
	/// </summary>
	private void showAtt4Hongdian(bool isShow)
	{
		for (int i = 0; i < ItemSceneController.Instance.getEnemysInScreen().Count; i ++) {
			float distance = Vector3.Distance (this.transform.position, ItemSceneController.Instance.getEnemysInScreen () [i].transform.position);
			if(distance <= attack4dis){
				if(isShow)
					ItemSceneController.Instance.getEnemysInScreen () [i].GetComponent<MyEnemy>().showHongdian();
				else
					ItemSceneController.Instance.getEnemysInScreen () [i].GetComponent<MyEnemy>().closeHongdian();
			}
		}
	}
}
