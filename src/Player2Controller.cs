/*
 * Runs one bear character as a per-frame state machine over ActionState, steered by player input
 * or, when PLAYER_TYPE is TYPE_AI, by a lazily created MyBear_LTS_AI. Each Update calls act, which
 * reads the input flags and picks the next state. It then applies gravity, except in hanging, vine
 * and climbing states, moves the CharacterController and pins z to 0. setPlayerState is the one
 * transition point: it ignores a repeat of the current state, runs one-time entry work such as
 * effects, launch velocities, box parenting and collider resets, and cross-fades the clip named
 * bearname plus the state name. Animation events such as attack1, attack3Start, shoot1 and
 * bearTengmanOnceEnd0 call back in to deal hits, spawn bullets or advance states. Initlization
 * must run before the first Update, because it fetches the CharacterController that Update uses.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Player2Controller : MyBear
{
    /// <summary>
    /// Stored by Initlization; no other code in this class reads it.
    /// </summary>
    internal GameingController m_gameingController;
    /// <summary>
    /// Horizontal speed while in ClimbLeft or ClimbRight. The state gives the sign, so a value of 8
    /// gives -8 in ClimbLeft and +8 in ClimbRight.
    /// </summary>
    [Header("攀爬的速度")]
    public float climbSpeed = 8f;
    /// <summary>
    /// Shared elapsed-time counter. Entering TengmanSetPlayerPos, DiaoHuanSetPlayerPos, IdleThrow
    /// or RunThrow resets it to 0. The throw states advance it each frame and leave once it reaches
    /// m_runThrowExitTime.
    /// </summary>
    private float timer;
    public GameObject weapon;
    /// <summary>
    /// A second jump (Jump2_0) is allowed only while jumpCount is below this value. Entering
    /// Jump2_0 increments jumpCount, and landing resets it to 0, so the value 1 allows one extra
    /// jump per airtime.
    /// </summary>
    [Header("jumpCountMax次大跳")]
    private int jumpCountMax = 1;
    /// <summary>
    /// Caps the jumps taken in RaiseIdle while holding a box. jumpCount is shared with normal
    /// jumping and resets on the ground in Update.
    /// </summary>
    [Header("举箱子情况被大跳的次数")]
    private int raiseBoxJumpCountMax = 1;
    [Header("最长跳跃攻击时间")]
    public float jumpAttackTimeMax = 2f;
    /// <summary>
    /// Zeroed on landing and on leaving the zip line or vine. No code in this class reads it.
    /// </summary>
    [Header("本人的攻击生存时间")]
    private float jumpAttackTime;
    /// <summary>
    /// Set on entering JumpAttack1 or when attacking off a vine. While it is true, Jump1_1, Jump2_1
    /// and JumpDown ignore the attack button, which allows one air attack per airtime. Landing in
    /// JumpDown, Piao or PiaoFu clears it.
    /// </summary>
    private bool isJumpAttack;
    [Header("攻击")]
    public float attackMoveSpeedMax = 5f;
    /// <summary>
    /// Combo window. The attackReady1..3 animation events open it, and every setPlayerState closes
    /// it. Attack1→Attack2→Attack3→Attack4 advances only when this is true and the attack button is
    /// held in the same frame.
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// When true, Attack3 and Attack4 slide the bear forward at attackMoveSpeed, which drops by 0.5
    /// each frame while it is positive. It is cleared when those clips finish.
    /// </summary>
    private bool isAttackMove;
    private float attackMoveSpeed;
    /// <summary>
    /// While isAttack2Move is true, Attack2 moves the bear directly through
    /// CharacterController.Move at this speed times dir.
    /// </summary>
    [Header("Attack2向前移动速度")]
    public float attack2MoveSpeed = 1f;
    private bool isAttack2Move;
    /// <summary>
    /// Hit range passed to addAtcEvent by attack1 and attack2. attack3dis is the range used by
    /// attackBangQiu.
    /// </summary>
    public float attackdis = 3f;
    public float attack3dis = 1f;
    /// <summary>
    /// When Idle starts, idleTime gets a random value in [idleTimeMin, idleTimeMax] seconds. When
    /// it runs out, Idle switches to one of Idle2, Idle3 or Idle4.
    /// </summary>
    [Header("待机动作随机时间")]
    public float idleTimeMin = 3f;
    public float idleTimeMax = 8f;
    private float idleTime;
    /// <summary>
    /// Duration in seconds of invulnerability (isSuper) after being hit. superTime counts up to it
    /// in act.
    /// </summary>
    [Header("无敌状态时间")]
    [Range(0f, 100f)]
    public float superTimeMax = 1f;
    private float superTime;
    /// <summary>
    /// isSuperFlash drives the blinking mesh during invulnerability. superFlashTime counts frames,
    /// not seconds, and the blink flips every 5 frames, so the blink rate depends on the frame
    /// rate.
    /// </summary>
    private bool isSuperFlash;
    private int superFlashTime;
    /// <summary>
    /// Playback speed multipliers that initAnimationSpeed pushes into the matching animation clips
    /// once, at initialisation.
    /// </summary>
    [Header("以下参数与动画速度有关")]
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
    public float aSpeed_Raise = 1f;
    public float aSpeed_Push = 1f;
    public float aSpeed_Throw = 1f;
    public float aSpeed_DiaoHuan = 0.1f;
    public float aSpeed_ClimbIdle = 1f;
    public float aSpeed_ClimbLeft = 1f;
    public float aSpeed_ClimbRight = 1f;
    public float aSpeed_CG = 1f;
    public float aSpeed_BangQiu = 0.6f;
    public float aSpeed_BangQiuJump = 0.6f;
    public Vector2 runThrowForce;
    public Vector2 jumpThrowForce;
    public Vector2 idleThrowForce;
    /// <summary>
    /// Seconds spent in Raise. At 0.6 the bear moves on to RaiseIdle with the box snapped overhead.
    /// </summary>
    private float raiseTimer = 0f;
    public Transform bonesParent;
    public bool m_isBoxNear;
    private bool isAtk3;
    private float sSpeed_skillAllScreen = 1f;
    /// <summary>
    /// While isAtk3 is set, act adds delta time here and fires attack3 each time it reaches
    /// atk3TimerMax (0.1 s), so a held Attack3 clip deals repeated hits.
    /// </summary>
    private float atk3Timer;
    /// <summary>
    /// Scratch vector used in Update to write the position back with z forced to 0.
    /// </summary>
    private Vector3 tempVec = Vector3.zero;
    public GameObject cameraCube;
    public Transform shootPos;
    public GameObject bullet1;
    public GameObject bullet2;
    /// <summary>
    /// Target position for a lifted box, taken as 5 units above the bear when Raise starts.
    /// </summary>
    private Vector3 boxRaisePos;
    /// <summary>
    /// Current knockback velocity. UnderAttack entry reloads it from attackBackMax, and the
    /// UnderAttack case shrinks x by delta time each frame.
    /// </summary>
    private Vector2 attackBack = new Vector2(6f, 12f);
    private string tagStr = string.Empty;
    private float atk3TimerMax = 0.1f;
    /// <summary>
    /// Makes the bat sound in attackBangQiu play once per state entry. Every setPlayerState resets
    /// it.
    /// </summary>
    private bool playAttBangQiuSound;

    /// <summary>
    /// Writes the base state directly. Unlike setPlayerState, it skips entry logic, effects and the
    /// animation change.
    /// </summary>
    internal ActionState StateMemory
    {
        get => this.state;
        set => this.state = value;
    }
    /// <summary>
    /// Direct access to the base velocity. act and Update overwrite it each frame in most states.
    /// </summary>
    internal Vector2 VelocityMemory
    {
        get => m_velocity;
        set => m_velocity = value;
    }

    /// <summary>
    /// Writes dir without rotating the model. Use setDir to turn the bear visibly.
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
    /// Order matters here. The base setup runs first, then the CharacterController is fetched
    /// before it is enabled, and clip speeds are set before the CG clip is requested.
    /// setPlayerState(CG) returns early if the state is already CG, so the intro clip is not
    /// restarted in that case.
    /// </summary>
    public override void Initlization(GameingController gameingController)
    {
        base.Initlization(gameingController);
        Debug.Log(" =============================== ");
        this.m_gameingController = gameingController;
        resetAtcEvent();
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        base.tag = "Player";
        base.gameObject.layer = TagLayerManager.Layer_Player;
        this.m_controller = base.GetComponent<CharacterController>();
        initAnimationSpeed();
        this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
        this.m_controller.enabled = true;
        this.m_isController = true;
        // The CG case in act waits for this intro clip to stop, then enters Idle and marks play as
        // started.
        setPlayerState(ActionState.CG);
        this.isSuper = false;
        this.curJumpSpeed = this.jumpSpeed;
        this.jumpCount = 0;
        this.m_velocity.y = 0f;
        this.sliderLineRaycaseFire = null;
        this.weapon.SetActive(false);
        // Every attack effect starts hidden. attQbEffStart later shows the first one.
        for (int i = 0; i < this.attackEffect.Length; i++)
        {
            this.attackEffect[i].SetActive(false);
        }
        this.tengmanColdTime = 0f;
        // Facing right is a y rotation of 90 degrees. setDir(1) below sets the same rotation and
        // also sets dir to 1.
        base.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        this.curSpeed = this.runSpeed;
        // Push speed is a fraction of run speed. For example, runSpeed 10 with pushCoe 0.5 gives
        // 5.
        this.pushSpeed = this.runSpeed * this.pushCoe;
        setDir(1);
    }

    /// <summary>
    /// Clips are looked up by bearname concatenated with the ActionState name. Several states share
    /// one multiplier: Attack4 uses aSpeed_Attack3, and all four Tengman states use
    /// aSpeed_TengmanReady0.
    /// </summary>
    private void initAnimationSpeed()
    {
        setAnimationSpeed(ActionState.Attack1, this.aSpeed_Attack1);
        setAnimationSpeed(ActionState.Attack2, this.aSpeed_Attack2);
        setAnimationSpeed(ActionState.Attack3, this.aSpeed_Attack3);
        setAnimationSpeed(ActionState.Attack4, this.aSpeed_Attack3);
        setAnimationSpeed(ActionState.Run, this.aSpeed_Run);
        setAnimationSpeed(ActionState.Die, this.aSpeed_Die);
        setAnimationSpeed(ActionState.CG, this.aSpeed_CG);
        setAnimationSpeed(ActionState.HuaGan, this.aSpeed_HuaGan);
        setAnimationSpeed(ActionState.Idle, this.aSpeed_Idle);
        setAnimationSpeed(ActionState.Idle2, this.aSpeed_Idle2);
        setAnimationSpeed(ActionState.Idle3, this.aSpeed_Idle3);
        setAnimationSpeed(ActionState.Idle4, this.aSpeed_Idle4);
        setAnimationSpeed(ActionState.Jump1_1, this.aSpeed_Jump1_1);
        setAnimationSpeed(ActionState.Jump2_1, this.aSpeed_Jump2_1);
        setAnimationSpeed(ActionState.JumpAttack1, this.aSpeed_JumpAttack1);
        setAnimationSpeed(ActionState.JumpDown, this.aSpeed_JumpDown);
        setAnimationSpeed(ActionState.UnderAttack, this.aSpeed_UnderAttack);
        setAnimationSpeed(ActionState.TengmanReady0, this.aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.TengmanMove0, this.aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.TengmanReady1, this.aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.TengmanMove1, this.aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.DiaoHuan, this.aSpeed_DiaoHuan);
        setAnimationSpeed(ActionState.ClimbIdle, this.aSpeed_ClimbIdle);
        setAnimationSpeed(ActionState.ClimbLeft, this.aSpeed_ClimbLeft);
        setAnimationSpeed(ActionState.ClimbRight, this.aSpeed_ClimbRight);
        setAnimationSpeed(ActionState.BangQiu, this.aSpeed_BangQiu);
        setAnimationSpeed(ActionState.BangQiuJump, this.aSpeed_BangQiuJump);
        // RaiseIdle is limited to the two clavicle branches and placed on animation layer 1. The
        // arms holding a box therefore play over the layer-0 Idle or Run clip that the RaiseIdle
        // case cross-fades for the legs. ClampForever keeps the final pose until a throw sets
        // WrapMode.Once.
        this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].AddMixingTransform(base.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle"));
        this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].AddMixingTransform(base.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle"));
        this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].layer = 1;
        this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.ClampForever;
    }

    /// <summary>
    /// Only transition point for states. Requesting the current state does nothing: no entry work
    /// runs and the animation is not restarted. For example, skillEnd asking for RaiseIdle while
    /// already in RaiseIdle is a no-op.
    /// </summary>
    public override void setPlayerState(ActionState state)
    {
        if (this.state == state)
        {
            return;
        }
        this.state = state;
        // Every transition first hides the parachute and slide effects. The cases below turn back
        // on only what the new state needs.
        this.jiangluosan2.SetActive(false);
        this.eff_hua_dust.SetActive(false);
        this.eff_hua_ice.SetActive(false);
        playAttBangQiuSound = false;
        switch (state)
        {
            case ActionState.Hua:
                // GameBean.zhangIndex 2 selects the ice slide effect. Any other value shows dust.
                if (GameBean.zhangIndex == 2)
                {
                    this.eff_hua_ice.SetActive(true);
                }
                else
                {
                    this.eff_hua_dust.SetActive(true);
                }
                break;
            case ActionState.Piao:
                // Piao shows the parachute only when the UI is not suspended. PiaoFu and PiaoStart
                // always show it.
                if (!GameingUIController.Instance.suspendedMemory)
                {
                    this.jiangluosan2.SetActive(true);
                }
                break;
            case ActionState.PiaoFu:
                this.jiangluosan2.SetActive(true);
                break;
            case ActionState.PiaoStart:
                this.jiangluosan2.SetActive(true);
                break;
            case ActionState.ClimbIdle:
                // Climbing always faces right and restores both jump chances.
                this.setDir(1);
                this.jumpInterrupt = false;
                this.jumpCount = 0;
                break;
            case ActionState.HuaGanEnd:
                // Launches the bear off the end of the zip line using huaGanEndVector2Temp, which
                // the HuaGanEnd case in act refreshes every frame.
                this.m_velocity.x = this.huaGanEndVector2Temp.x * (float)this.dir;
                this.m_velocity.y = this.huaGanEndVector2Temp.y;
                break;
            case ActionState.Idle:
                this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
                break;
            case ActionState.Jump2_0:
                // The jump count is taken here on entry. The Jump2_0 case in act applies
                // jump2Speed on the next act pass.
                this.jumpCount++;
                break;
            case ActionState.JumpAttack1:
                this.isJumpAttack = true;
                break;
            case ActionState.JumpDown:
                // On starting to fall, camera smoothing is set to 10, zip lines are reset, and any
                // recorded hanging-ring collider is re-enabled so it can catch the bear again.
                GameingController.Instance.CameraControllerMemory.setSmoothing(10f);
                if (ItemSceneController.Instance.HuagansControllerMemory != null)
                {
                    ItemSceneController.Instance.HuagansControllerMemory.rest();
                }
                if (this.diaohuanBoxCollider)
                {
                    ItemSceneController.Instance.DiaohuanControllerMemory.resetCollider(true);
                }
                break;
            case ActionState.UnderAttack:
                // Grants invulnerability and launches the bear away from its facing. For example,
                // if attackBackMax were (6, 12) and dir 1, velocity becomes (-6, 12). If dir is
                // neither 1 nor -1, velocity is left unchanged.
                this.isSuper = true;
                this.attackBack = this.attackBackMax;
                if (this.dir == -1)
                {
                    this.m_velocity.x = this.attackBack.x * (float)(-(float)this.dir);
                    this.m_velocity.y = this.attackBack.y;
                }
                else if (this.dir == 1)
                {
                    this.m_velocity.x = this.attackBack.x * (float)(-(float)this.dir);
                    this.m_velocity.y = this.attackBack.y;
                }
                break;
            case ActionState.TengmanReady0:
                // Each entry sets this clip's speed to 0.1, replacing the value initAnimationSpeed
                // applied.
                this.setAnimationSpeed(ActionState.TengmanReady0, 0.1f);
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanMove0:
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanReady1:
                this.setAnimationSpeed(ActionState.TengmanReady1, 0.1f);
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanMove1:
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanSetPlayerPos:
                this.m_velocity = Vector2.zero;
                this.timer = 0f;
                // Derived time is the vertical gap divided by 10. A 5-unit gap gives 0.5. This
                // class does not read it.
                this.tengmanSetPlayerPosTime = Mathf.Abs(base.transform.position.y - this.tengmanGameObject.transform.position.y) / 10f;
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.DiaoHuanSetPlayerPos:
                this.jumpCount = 0;
                this.m_velocity = Vector2.zero;
                this.timer = 0f;
                break;
            case ActionState.DiaoHuan:
                this.setAnimationSpeed(ActionState.DiaoHuan, 0.1f);
                break;
            case ActionState.Push:
                // Pushing slows the bear to pushSpeed and puts the box into its Push state. The
                // Push case in act then drives both at the same speed.
                this.curSpeed = this.pushSpeed;
                this.m_boxAI.SetBoxState(MyThron.BoxState.Push);
                break;
            case ActionState.Raise:
                // In the arena mode (UIActivity.isPlayLeiTaiSai), the lifted object's LTS_Tong
                // component is told which bear holds it.
                if (UIActivity.isPlayLeiTaiSai)
                {
                    LTS_Tong tong = this.m_boxAI.GetComponent<LTS_Tong>();
                    tong.setBear(this);
                }
                this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.ClampForever;
                // The lift target is fixed at the moment Raise starts. The Raise case moves the
                // box toward it for 0.6 s.
                this.boxRaisePos = base.transform.position + new Vector3(0f, 5f, 0f);
                this.m_boxAI.SetBoxState(MyThron.BoxState.Raise);
                this.raiseTimer = 0f;
                break;
            case ActionState.RaiseIdle:
                this.curSpeed = this.runSpeed;
                this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.ClampForever;
                // Parenting the box to the bear makes it follow every later move.
                // SetCharacterRaise(true) marks the carrying pose.
                this.m_boxAI.transform.parent = base.transform;
                this.m_boxAI.SetBoxState(MyThron.BoxState.RaiseIdle);
                this.SetCharacterRaise(true);
                break;
            case ActionState.IdleThrow:
                // throwIsBack records whether the way ahead was blocked when the throw started.
                // Reparenting the box before SetBoxState detaches it from the bear, and clearing
                // m_boxAI makes later box checks look for a new object. IdleThrow then moves the
                // box under ItemSceneController, while RunThrow leaves it under InitObjParent.
                this.throwIsBack = this.forwardHasMap;
                this.timer = 0f;
                this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
                this.m_boxAI.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
                this.m_boxAI.SetBoxState(MyThron.BoxState.IdleThrow);
                this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                this.m_boxAI = null;
                break;
            case ActionState.RunThrow:
                this.throwIsBack = this.forwardHasMap;
                this.timer = 0f;
                this.m_animation[this.bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
                this.m_boxAI.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
                this.m_boxAI.SetBoxState(MyThron.BoxState.RunThrow);
                this.m_boxAI = null;
                break;
            case ActionState.SkillAllScreen:
                this.attckAllScreen.gameObject.SetActive(true);
                break;
        }
        // Leaving any state closes the combo window and stops repeated attack3 hits.
        this.isAttack = false;
        this.isAtk3 = false;
        // The two SetPlayerPos states only slide the bear into place and keep the previous clip.
        // PutDown also plays no clip here.
        if (state != ActionState.TengmanSetPlayerPos && state != ActionState.PutDown && state != ActionState.DiaoHuanSetPlayerPos)
        {
            this.setPlayerAnimation(state);
        }
        // judgmentAnim runs for every entered state except the box, run and jump-start states
        // listed here.
        if (state != ActionState.Raise && state != ActionState.RaiseIdle && state != ActionState.Push && state != ActionState.Run && state != ActionState.Jump1_0)
        {
            this.judgmentAnim();
        }
    }

    private void SetTengmanPosEnd()
    {
        this.setPlayerState(ActionState.TengmanReady0);
    }

    /// <summary>
    /// Cross-fades over 0.1 s to the clip for the given state. RaiseIdle also calls it directly to
    /// swap the leg clip without changing state.
    /// </summary>
    public void setPlayerAnimation(ActionState state)
    {
        this.m_animation.CrossFade(this.bearname + state.ToString(), 0.1f);
    }

    private void setAnimationSpeed(ActionState state, float speed)
    {
        this.m_animation[this.bearname + state + string.Empty].speed = speed;
    }

    /// <summary>
    /// Rotation turns only for 1 (y 90) or -1 (y 270). Any other value is stored in dir without
    /// turning the model.
    /// </summary>
    public override void setDir(int d)
    {
        this.dir = d;
        if (this.dir == -1)
        {
            base.gameObject.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
        }
        else if (this.dir == 1)
        {
            base.gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        }
    }

    /// <summary>
    /// Per-frame order: UpdateBase, the camera-look override, then act, gravity, move, the grounded
    /// reset, and finally z pinned to 0. One-frame input flags are cleared at the end.
    /// </summary>
    private void Update()
    {
        UpdateBase();
        // While the camera looks at an organ, the bear is held in Idle unless it is carrying a
        // box. All movement, gravity and flag clearing are skipped for that frame.
        if (BearCameraController.isCamLookOrgan)
        {
            if (this.state != ActionState.RaiseIdle)
            {
                this.setPlayerState(ActionState.Idle);
            }
            return;
        }
        if (this.m_isController)
        {
            this.act();
            // Gravity is skipped while hanging, on a vine or climbing, because those states place
            // the bear directly.
            if (this.state != ActionState.TengmanReady0 && this.state != ActionState.TengmanMove0 && this.state != ActionState.TengmanReady1 && this.state != ActionState.TengmanMove1 && this.state != ActionState.TengmanSetPlayerPos && this.state != ActionState.HuaGan && this.state != ActionState.DiaoHuanSetPlayerPos && this.state != ActionState.DiaoHuan && this.state != ActionState.ClimbIdle && this.state != ActionState.ClimbLeft && this.state != ActionState.ClimbRight)
            {
                setGravity();
            }
            this.move();
            // When grounded, vertical velocity is reset to a small downward value so the
            // CharacterController keeps touching the floor and isGrounded stays true next frame.
            // For example, gravity 30 at 60 fps gives -0.5. Jump chances are also restored here.
            if (this.m_controller.isGrounded)
            {
                this.m_velocity.y = -gravity * Time.deltaTime;
                this.isTengmanJump = false;
                this.jumpCount = 0;
                jumpBedOnGround();
            }
            // Forces z to 0 so the bear stays on the 2D play plane.
            this.tempVec.Set(base.transform.position.x, base.transform.position.y, 0);
            base.transform.position = tempVec;
        }
        else if (this.m_controller.enabled)
        {
            this.m_velocity = Vector2.zero;
            setGravity();
            this.move();
        }
        // Jump and move-release presses last one frame. The attack flag is not cleared here and
        // stays set until AttackEnd or a state clears it.
        this.m_jumpButtonDown = false;
        this.m_jumpButtonUp = false;
        this.m_leftMoveBtnUp = false;
        this.m_rightMoveBtnUp = false;
        // Vine cooldown counts down in seconds and can end slightly below zero.
        if (this.tengmanColdTime > 0f)
        {
            this.tengmanColdTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Horizontal velocity is zeroed every frame, so sideways motion comes only from this frame's
    /// run call or state logic. The AI update and scriptAct run after x is read from moveX and can
    /// change it before it is used.
    /// </summary>
    private void act()
    {
        this.itemAttEnemy(this.atcDamage);
        this.m_velocity.x = 0f;
        this.x = this.moveX;
        if (this.PLAYER_TYPE == PlayerType.TYPE_AI)
        {
            if (this.bear_ai == null)
            {
                this.bear_ai = new MyBear_LTS_AI(this);
            }
            this.bear_ai.Update();
        }
        scriptAct();
        // Any horizontal input turns the bear and runs it, except while lifting or climbing. In
        // DiaoHuan it turns without running.
        if (this.x != 0f && this.state != ActionState.Raise && this.state != ActionState.ClimbIdle && this.state != ActionState.ClimbLeft && this.state != ActionState.ClimbRight)
        {
            this.setDir((int)Mathf.Sign(this.x));
            if (this.state != ActionState.DiaoHuan)
            {
                this.run(this.curSpeed, this.walkSpeed);
            }
        }
        // Invulnerability lasts superTimeMax seconds. The mesh flips visibility every 5 frames, so
        // at 60 fps with superTimeMax 1 it blinks about 12 times. When the time is up, the mesh is
        // shown again.
        if (this.isSuper)
        {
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
            // The bat swing holds the bear still. When the clip ends, the weapon is hidden and the
            // bear returns to Idle, or falls if the swing was started in the air.
            case ActionState.BangQiu:
                this.m_velocity = Vector2.zero;
                if (m_animation.isPlaying == false)
                {
                    weapon.SetActive(false);
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.BangQiuJump:
                this.m_velocity = Vector2.zero;
                if (m_animation.isPlaying == false)
                {
                    weapon.SetActive(false);
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            case ActionState.PiaoStart:
                if (m_animation.isPlaying == false)
                {
                    this.setPlayerState(ActionState.Piao);
                }
                break;
            case ActionState.PiaoFu:
                // Drifts upward at piaoluofuSpeed until jump is released, then drops back to Piao.
                // Touching ground ends the parachute.
                m_velocity.y = piaoluofuSpeed;
                if (m_jumpButtonUp)
                {
                    m_jumpButtonUp = false; m_jumpButtonDown = false;
                    this.setPlayerState(ActionState.Piao);
                }
                if (this.m_controller.isGrounded)
                {
                    this.isJumpAttack = false;
                    this.m_jumpButtonDown = false;
                    this.jumpAttackTime = 0f;
                    this.jumpCount = 0;
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Piao:
                // Pressing jump lifts the parachute unless scriptState is -1.
                if (scriptState != -1 && this.m_jumpButtonDown)
                {
                    this.setPlayerState(ActionState.PiaoFu);
                }
                if (this.m_controller.isGrounded)
                {
                    this.isJumpAttack = false;
                    this.m_jumpButtonDown = false;
                    this.jumpAttackTime = 0f;
                    this.jumpCount = 0;
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            // While climbing, the attack button drops the bear off and clears isClimb. The jump
            // button leaps with a normal jump.
            case ActionState.ClimbIdle:
                this.m_velocity = Vector2.zero;
                if (this.x < 0f)
                {
                    this.setPlayerState(ActionState.ClimbLeft);
                }
                else if (this.x > 0f)
                {
                    this.setPlayerState(ActionState.ClimbRight);
                }
                if (this.m_attackButtonDown)
                {
                    this.m_attackButtonDown = false;
                    this.isClimb = false;
                    this.setPlayerState(ActionState.JumpDown);
                }
                if (this.m_jumpButtonDown)
                {
                    this.setPlayerState(ActionState.Jump1_0);
                }
                break;
            case ActionState.ClimbLeft:
            case ActionState.ClimbRight:
                this.m_velocity = Vector2.zero;
                // Velocity is fully reset, then x is set from the state, so there is no vertical
                // movement while climbing.
                this.m_velocity.x = ((this.state != ActionState.ClimbLeft) ? this.climbSpeed : (-this.climbSpeed));
                if (this.x == 0f)
                {
                    this.setPlayerState(ActionState.ClimbIdle);
                }
                if (this.m_attackButtonDown)
                {
                    this.m_attackButtonDown = false;
                    this.isClimb = false;
                    this.setPlayerState(ActionState.JumpDown);
                }
                if (this.m_jumpButtonDown)
                {
                    this.setPlayerState(ActionState.Jump1_0);
                }
                break;
            case ActionState.Hua:
                // Jumping ends the slide facing right with the slide velocity's y cleared.
                if (this.m_jumpButtonDown)
                {
                    this.setDir(1);
                    this.isHua = false;
                    this.velocity2.y = 0f;
                    this.setPlayerState(ActionState.Jump1_0);
                }
                break;
            case ActionState.Attack1:
                // The first combo hit stands still. Attack with the window open advances the
                // combo; otherwise the bear idles when the clip ends.
                this.m_velocity = Vector2.zero;
                if (this.isAttack && this.m_attackButtonDown)
                {
                    this.setPlayerState(ActionState.Attack2);
                }
                else if (!m_animation.isPlaying)
                {
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Attack2:
                if (this.isAttack2Move)
                {
                    // Attack2 moves the bear here, then zeroes m_velocity so move() in Update does
                    // not apply the same motion again.
                    this.m_velocity.x = this.attack2MoveSpeed * this.dir;
                    this.m_controller.Move(new Vector3(this.m_velocity.x, this.m_velocity.y, 0f) * Time.deltaTime);
                }
                this.m_velocity = Vector2.zero;
                if (this.isAttack && this.m_attackButtonDown)
                {
                    this.setPlayerState(ActionState.Attack3);
                }
                else if (!m_animation.isPlaying)
                {
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Attack3:
                // The forward slide decays by 0.5 per frame while positive. For example, 5 reaches
                // 0 after 10 frames.
                this.m_velocity.x = 0f;
                if (this.isAttackMove)
                {
                    if (this.attackMoveSpeed > 0f)
                    {
                        this.attackMoveSpeed -= 0.5f;
                    }
                    this.m_velocity.x = (float)this.dir * this.attackMoveSpeed;
                }
                if (this.isAttack && this.m_attackButtonDown)
                {
                    this.setPlayerState(ActionState.Attack4);
                }
                else if (!m_animation.isPlaying)
                {
                    this.isAttackMove = false;
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Attack4:

                // Last combo hit: no further chaining, only the optional slide, then Idle when the
                // clip ends.
                this.m_velocity.x = 0f;
                if (this.isAttackMove)
                {
                    if (this.attackMoveSpeed > 0f)
                    {
                        this.attackMoveSpeed -= 0.5f;
                    }
                    this.m_velocity.x = (float)this.dir * this.attackMoveSpeed;
                }
                if (!m_animation.isPlaying)
                {
                    this.isAttackMove = false;
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.PushBallStop:
                // A stopped ball push behaves like standing, with jump, attack and fall checks.
                setRunState();
                // Jumping is allowed when grounded or within 1.3 units of the ground per
                // SampleHeight2, which gives leeway at edges. It is blocked in push-stone zones.
                if (this.m_jumpButtonDown && (this.m_controller.isGrounded || this.SampleHeight2(base.transform.position) <= 1.3f))
                {
                    if (!this.isPushStoneZone)
                    {
                        this.setPlayerState(ActionState.Jump1_0);
                    }
                }
                else if (this.m_attackButtonDown && this.m_controller.isGrounded)
                {
                    this.setPlayerState(ActionState.Attack1);
                }
                else if (!this.m_controller.isGrounded && this.SampleHeight2(base.transform.position) > 1.3f)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                SetAtkSprite();
                break;
            case ActionState.Run:
            case ActionState.PushBall:
                // While running, a forward object plus attack starts a lift whatever its tag. A
                // forward Box1 without attack starts a push. The break on lift skips the jump and
                // attack checks for that frame.
                setRunState();
                this.curSpeed = this.runSpeed;
                if (this.forwardHasMap)
                {
                    this.velocity3.x = 0f;
                }
                if (this.x == 0f)
                {
                    if (this.state == ActionState.PushBall)
                    {
                        this.setPlayerState(ActionState.PushBallStop);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.Idle);
                    }
                }
                else if (this.SampleForwardObj() != null)
                {
                    if (m_attackButtonDown)
                    {
                        this.myThronTag = this.SampleForwardObj().tag;
                        this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
                        this.setPlayerState(ActionState.Raise);
                        break;
                    }
                    else if (this.SampleForwardObj().tag == "Box1")
                    {
                        this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
                        this.setPlayerState(ActionState.Push);
                    }
                }
                else if (this.m_boxAI != null)
                {
                    this.m_boxAI.SetBoxState(MyThron.BoxState.None);
                    this.m_boxAI = null;
                }
                if (this.m_jumpButtonDown && (this.m_controller.isGrounded || this.SampleHeight2(base.transform.position) <= 1.3f))
                {
                    if (!this.isPushStoneZone)
                    {
                        this.setPlayerState(ActionState.Jump1_0);
                    }
                }
                else if (this.m_attackButtonDown && this.m_controller.isGrounded)
                {
                    // In the boss-3 fight (isFightBoss3) the ground attack is the bat swing
                    // instead of the combo.
                    if (this.isFightBoss3)
                    {
                        this.setPlayerState(ActionState.BangQiu);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.Attack1);
                    }
                }
                else if (!this.m_controller.isGrounded && this.SampleHeight2(base.transform.position) > 1.5f)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                SetAtkSprite();
                break;
            case ActionState.Die:
                break;
            case ActionState.HuaGan:
                // Jumping off the zip line resets the jump counters and returns the zip line to
                // Wait before leaving.
                this.m_velocity = Vector2.zero;
                if (this.m_jumpButtonDown)
                {
                    this.setPlayerState(ActionState.Jump1_0);
                    this.isJumpAttack = false;
                    this.jumpInterrupt = false;
                    this.jumpAttackTime = 0f;
                    this.jumpCount = 0;
                    this.sliderLineRaycaseFire.SetHuaGanState(SliderLineRayCaseFire.actionState.Wait);
                }
                break;
            case ActionState.HuaGanEnd:
                this.setDir(1);
                // The launch vector is copied fresh each frame, so the delta-time added to a
                // positive x does not build up. For example, x 8 at dt 0.016 gives 8.016. dir is 1
                // after setDir(1), so velocity x equals that value.
                this.huaGanEndVector2Temp = this.huaGanEndVector2;
                if (this.huaGanEndVector2Temp.x > 0f)
                {
                    this.huaGanEndVector2Temp.x = this.huaGanEndVector2Temp.x + Time.deltaTime;
                }
                if (this.dir == -1)
                {
                    this.m_velocity.x = this.huaGanEndVector2Temp.x * (float)this.dir;
                }
                else if (this.dir == 1)
                {
                    this.m_velocity.x = this.huaGanEndVector2Temp.x * (float)this.dir;
                }
                if (!this.m_animation.isPlaying)
                {
                    this.attackBack = this.attackBackMax;
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            case ActionState.Idle:
                // Idle falls into JumpDown when airborne more than 1.5 units above ground.
                if (!this.m_controller.isGrounded && this.SampleHeight2(base.transform.position) > 1.5f)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                else
                {
                    this.SetAtkSprite();
                    this.curSpeed = this.runSpeed;
                    if (!this.isScriptControl)
                    {
                        // The idle timer runs only outside script control. Random.Range(0, 3) on
                        // integers returns 0, 1 or 2, which selects Idle2, Idle3 or Idle4. The
                        // break after it skips input for that frame.
                        this.idleTime -= Time.deltaTime;
                        if (this.idleTime <= 0f)
                        {
                            int num = UnityEngine.Random.Range(0, 3);
                            switch (num)
                            {
                                case 0:
                                    this.setPlayerState(ActionState.Idle2);
                                    break;
                                case 1:
                                    this.setPlayerState(ActionState.Idle3);
                                    break;
                                case 2:
                                    this.setPlayerState(ActionState.Idle4);
                                    break;
                                default:
                                    this.setPlayerState(ActionState.Idle3);
                                    break;
                            }
                            break;
                        }
                    }
                    this.setRunState();
                    if (this.m_jumpButtonDown && this.m_controller.isGrounded)
                    {
                        this.setPlayerState(ActionState.Jump1_0);
                    }
                    else if (this.m_attackButtonDown && this.m_controller.isGrounded)
                    {
                        // Attack next to a Box1 or Box2 lifts it. If some other object is ahead,
                        // the press does nothing. With nothing ahead, it swings the bat in the
                        // boss-3 fight or starts the combo.
                        if (this.SampleForwardObj() != null)
                        {
                            if (this.SampleForwardObj().tag == "Box1" || this.SampleForwardObj().tag == "Box2")
                            {
                                if (m_attackButtonDown)
                                {
                                    this.myThronTag = this.SampleForwardObj().tag;
                                    this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
                                    this.setPlayerState(ActionState.Raise);
                                }
                            }
                        }
                        else if (this.isFightBoss3)
                        {
                            this.setPlayerState(ActionState.BangQiu);
                        }
                        else
                        {
                            this.setPlayerState(ActionState.Attack1);
                        }
                    }
                    break;
                }
                break;
            case ActionState.Idle2:
            case ActionState.Idle3:
            case ActionState.Idle4:
                // Idle variants accept jump and attack and return to Idle when their clip ends.
                this.setRunState();
                if (this.m_jumpButtonDown && this.m_controller.isGrounded)
                {
                    this.setPlayerState(ActionState.Jump1_0);
                }
                else if (this.m_attackButtonDown && this.m_controller.isGrounded)
                {
                    if (this.isFightBoss3)
                    {
                        this.setPlayerState(ActionState.BangQiu);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.Attack1);
                    }
                }
                if (!m_animation.isPlaying)
                {
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Jump1_0:
                // One-frame launch state: applies curJumpSpeed and goes straight to Jump1_1.
                this.m_velocity.y = this.curJumpSpeed;
                this.setPlayerState(ActionState.Jump1_1);
                break;
            case ActionState.Jump1_1:
                // Several checks can change state in one frame, and the last one wins. For
                // example, attack pressed at the top of the arc enters JumpAttack1 and then
                // JumpDown, with isJumpAttack left set.
                if (!this.isJumpAttack && this.m_attackButtonDown)
                {
                    if (this.isFightBoss3)
                    {
                        this.setPlayerState(ActionState.BangQiuJump);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.JumpAttack1);
                    }
                }
                if (this.jumpCount < this.jumpCountMax && this.m_jumpButtonDown)
                {
                    this.setPlayerState(ActionState.Jump2_0);
                }
                if (this.m_velocity.y <= 0f)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                // 跳跃到箱子上
                if (this.m_velocity.x != 0f)
                {
                    // Moving sideways into a Box1 in the air switches to pushing it, and takes the
                    // box reference if none is held.
                    if (this.SampleForwardObj() && this.SampleForwardObj().tag == "Box1")
                    {
                        if (this.m_boxAI == null)
                        {
                            this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
                        }
                        this.setPlayerState(ActionState.Push);
                    }
                }
                break;
            case ActionState.Jump2_0:
                // Applies the second-jump speed once, then rises in Jump2_1.
                this.m_velocity.y = this.jump2Speed;
                this.setPlayerState(ActionState.Jump2_1);
                break;
            case ActionState.Jump2_1:
                if (!this.isJumpAttack && this.m_attackButtonDown)
                {
                    if (this.isFightBoss3)
                    {
                        this.setPlayerState(ActionState.BangQiuJump);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.JumpAttack1);
                    }
                }
                if (this.m_velocity.y <= 0f)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                else if (this.isJumpBed && this.m_velocity.y <= 14f)
                {
                    if (this.jumpCount < this.jumpCountMax && this.m_jumpButtonDown)
                    {
                        this.setPlayerState(ActionState.Jump2_0);
                    }
                }
                // 跳跃到箱子上 
                if (this.m_velocity.x != 0f)
                {
                    if (this.SampleForwardObj() && this.SampleForwardObj().tag == "Box1")
                    {
                        if (this.m_boxAI == null)
                        {
                            this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
                        }
                        this.setPlayerState(ActionState.Push);
                    }
                }
                break;
            case ActionState.JumpAttack1:
                // An air attack freezes the bear in place until its clip ends.
                this.m_velocity = Vector2.zero;
                if (!m_animation.isPlaying)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            case ActionState.JumpDown:
                // 右方向到箱子上去推箱子 
                if (this.m_velocity.x != 0f)
                {
                    // Landing sideways against a Box1 while falling switches to pushing it.
                    if (this.SampleForwardObj() && this.SampleForwardObj().tag == "Box1")
                    {
                        if (this.m_boxAI == null)
                        {
                            this.m_boxAI = this.SampleForwardObj().GetComponent<MyThron>();
                        }
                        this.setPlayerState(ActionState.Push);
                    }
                }
                // On a PiaoLuo map, falling always turns into parachuting, and the return skips
                // the attack3 timer for this frame.
                if (this.mapType == MapType.PiaoLuo)
                {
                    this.setPlayerState(ActionState.Piao);
                    return;
                }
                if (this.isClimb)
                {
                    this.jumpCount = 0;
                    this.m_attackButtonDown = false;
                    this.setPlayerState(ActionState.ClimbIdle);
                }
                else
                {
                    if (this.jumpCount < this.jumpCountMax && this.m_jumpButtonDown)
                    {
                        this.setPlayerState(ActionState.Jump2_0);
                    }
                    if (!this.isJumpAttack && this.m_attackButtonDown)
                    {
                        if (this.isFightBoss3)
                        {
                            this.setPlayerState(ActionState.BangQiuJump);
                        }
                        else
                        {
                            this.setPlayerState(ActionState.JumpAttack1);
                        }
                    }
                    // Counts as landed when grounded or within 1.1 units of the ground. Air-attack
                    // and jump state are cleared and the landing effect plays.
                    if (this.m_controller.isGrounded || this.SampleHeight2(base.transform.position) < 1.1f)
                    {
                        this.isJumpAttack = false;
                        this.jumpInterrupt = false;
                        this.jumpAttackTime = 0f;
                        this.jumpCount = 0;
                        this.showJumpGroundEff();
                        this.setPlayerState(ActionState.Idle);
                    }
                    //踩到天蓬元帅头上
                    if (this.tengmanBoxCollider)
                    {
                        this.tengmanBoxCollider.enabled = true;
                        this.jumpInterrupt = false;
                        this.jumpAttackTime = 0f;
                    }
                }
                break;
            case ActionState.UnderAttack:
                // Knockback x shrinks by delta time each frame, so 6 drops to about 5 after one
                // second. It is pushed opposite the facing, and the stored knockback is restored
                // when the clip ends.
                if (this.attackBack.x > 0f)
                {
                    this.attackBack.x -= Time.deltaTime;
                }
                if (this.dir == -1)
                {
                    this.m_velocity.x = this.attackBack.x * (float)(-(float)this.dir);
                }
                else if (this.dir == 1)
                {
                    this.m_velocity.x = this.attackBack.x * (float)(-(float)this.dir);
                }
                if (!m_animation.isPlaying)
                {
                    this.attackBack = this.attackBackMax;
                    this.setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.TengmanSetPlayerPos:
                // Moves the bear at 20 units per second straight toward the vine anchor, bypassing
                // the controller. It snaps into TengmanReady0 within 0.1 units.
                this.isTengman = true;

                base.transform.position = Vector3.MoveTowards(base.transform.position, this.tengmanPos, Time.deltaTime * 20f);
                this.timer += Time.deltaTime;
                if (Vector3.Distance(base.transform.position, this.tengmanPos) < 0.1f)
                {
                    this.setPlayerState(ActionState.TengmanReady0);
                }
                break;
            case ActionState.TengmanReady0:
                // If the bear ends up more than 1.21 units above the anchor, it is pulled back
                // down. Sideways input moves it along the vine when allowed, otherwise drops it.
                // Attack drops it with isJumpAttack set, so no air attack follows.
                this.isSetTengmanPos = false;
                {
                    Vector3 position = base.transform.position;
                    if (position.y - this.tengmanPos.y > 1.21f)
                    {
                        this.setPlayerState(ActionState.TengmanSetPlayerPos);
                    }
                }
                this.m_velocity = Vector2.zero;
                if (this.m_jumpButtonDown)
                {
                    this.tengmanJump();
                }
                if (this.x != 0f)
                {
                    if (this.tengmanIsCanMove)
                    {
                        this.setPlayerState(ActionState.TengmanMove0);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.JumpDown);
                    }
                }
                if (this.m_attackButtonDown)
                {
                    this.isJumpAttack = true;
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            case ActionState.TengmanMove0:
                {
                    Vector3 position = base.transform.position;
                    if (position.y - this.tengmanPos.y > 1.21f)
                    {
                        this.setPlayerState(ActionState.TengmanSetPlayerPos);
                    }
                }
                if (this.m_jumpButtonDown)
                {
                    this.tengmanJump();
                }
                // Adds 1 times dir to whatever x velocity run produced this frame.
                this.m_velocity.x = this.m_velocity.x + 1f * this.dir;
                if (!this.tengmanIsCanMove)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                if (this.m_attackButtonDown)
                {
                    this.isJumpAttack = true;
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            // Mirror of TengmanReady0 for the second vine pose, leading to TengmanMove1.
            case ActionState.TengmanReady1:
                {
                    Vector3 position = base.transform.position;
                    if (position.y - this.tengmanPos.y > 1.21f)
                    {
                        this.setPlayerState(ActionState.TengmanSetPlayerPos);
                    }
                }
                if (this.m_jumpButtonDown)
                {
                    this.tengmanJump();
                }
                this.m_velocity = Vector2.zero;
                if (this.x != 0f)
                {
                    if (this.tengmanIsCanMove)
                    {
                        this.setPlayerState(ActionState.TengmanMove1);
                    }
                    else
                    {
                        this.setPlayerState(ActionState.JumpDown);
                    }
                }
                if (this.m_attackButtonDown)
                {
                    this.isJumpAttack = true;
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            case ActionState.TengmanMove1:
                {
                    Vector3 position = base.transform.position;
                    if (position.y - this.tengmanPos.y > 1.21f)
                    {
                        this.setPlayerState(ActionState.TengmanSetPlayerPos);
                    }
                }
                if (this.m_jumpButtonDown)
                {
                    this.tengmanJump();
                }
                this.m_velocity.x = this.m_velocity.x + 1f * this.dir;
                if (!this.tengmanIsCanMove)
                {
                    this.setPlayerState(ActionState.JumpDown);
                }
                if (this.m_attackButtonDown)
                {
                    this.isJumpAttack = true;
                    this.setPlayerState(ActionState.JumpDown);
                }
                break;
            case ActionState.DiaoHuanSetPlayerPos:
                this.m_velocity.x = 0f;
                // Slides the bear at 20 units per second to the hanging ring, then hangs in
                // DiaoHuan once within 0.1 units.
                base.transform.position = Vector3.MoveTowards(base.transform.position, this.diaoHuanPos, Time.deltaTime * 20f);
                if (Vector3.Distance(base.transform.position, this.diaoHuanPos) < 0.1f)
                {
                    this.setPlayerState(ActionState.DiaoHuan);
                }
                this.isDiaohuan = true;
                break;
            case ActionState.DiaoHuan:
                // Both jump flags are cleared before diaohuanJump so the press is not reused.
                if (this.m_jumpButtonDown)
                {
                    m_jumpButtonUp = false;
                    m_jumpButtonDown = false;
                    this.diaohuanJump();
                }
                break;
            case ActionState.Push:
                // Check order matters. Jump releases the box first, and the break avoids touching
                // the cleared reference. A released move button detaches the box, and the bear
                // then stays in Push without a box until horizontal input stops.
                this.curSpeed = this.pushSpeed;
                {
                    // 推箱子时如果有跳跃则放开
                    if (this.m_jumpButtonDown)
                    {
                        this.m_jumpButtonDown = false;
                        this.setPlayerState(ActionState.Jump1_0);
                        this.m_boxAI.m_velocity = Vector2.zero;
                        this.m_boxAI.SetBoxState(MyThron.BoxState.None);
                        this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                        this.m_boxAI = null;
                        break;
                    }
                    if (m_leftMoveBtnUp || m_rightMoveBtnUp)
                    {
                        m_leftMoveBtnUp = m_rightMoveBtnUp = false;
                        this.m_boxAI.SetBoxState(MyThron.BoxState.None);
                        this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                        this.m_boxAI = null;
                    }

                    // 按下X方向无移动
                    if (this.x == 0f)
                    {
                        // With no input the bear idles and the box stops, with its velocity
                        // zeroed.
                        this.setPlayerState(ActionState.Idle);
                        if (this.m_boxAI != null)
                        {
                            this.m_boxAI.m_velocity = Vector2.zero;
                            this.m_boxAI.SetBoxState(MyThron.BoxState.None);
                        }
                    }
                    else if (this.m_boxAI != null)
                    {
                        if (this.SampleForwardObj())
                        {                    
                            // 前方无 箱子 阻挡 ，移动中或跳跃中要推开箱子
                            if (this.SampleForwardObj().collider.tag != "Box1")
                            {
                                // If the object ahead is no longer a Box1, the box is released and
                                // the bear runs.
                                this.m_boxAI.SetBoxState(MyThron.BoxState.None);
                                this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                                this.m_boxAI = null;
                                this.setPlayerState(ActionState.Run);                           
                            }
                            // 前方有 箱子障碍物时，按下举箱子键， 切换到 举 箱子状态
                            else if (this.m_attackButtonDown)
                            {
                                // Attack while pressed against the Box1 lifts it, keeping the
                                // current m_boxAI.
                                this.myThronTag = this.SampleForwardObj().tag;
                                this.setPlayerState(ActionState.Raise);
                            }
                            else
                            {
                                // Bear and box get the same x velocity, dir times curSpeed, which
                                // here is pushSpeed.
                                m_velocity.x = this.dir * curSpeed;
                                this.m_boxAI.m_velocity.x = this.dir * curSpeed;
                                this.m_boxAI.curState = MyThron.BoxState.Push;
                            }
                        }
                        else
                        {
                            // Once nothing is ahead, the box is released and the bear runs.
                            this.m_boxAI.SetBoxState(MyThron.BoxState.None);
                            this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                            this.m_boxAI = null;
                            this.setPlayerState(ActionState.Run);
                        }
                    }
                    break;
                }
            case ActionState.Raise:
                // The box rises toward boxRaisePos at 4 units per second for 0.6 s, a maximum of
                // 2.4 units, then is snapped onto the target. If it starts level with the bear,
                // the snap covers the remaining 2.6 of the 5 units.
                m_velocity.x = 0;
                this.m_boxAI.transform.position = Vector3.MoveTowards(m_boxAI.transform.position, boxRaisePos, 4f * Time.deltaTime);
                raiseTimer += Time.deltaTime;
                this.m_boxAI.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                if (raiseTimer >= 0.6f)
                {
                    this.setPlayerState(ActionState.RaiseIdle);
                    this.m_boxAI.transform.parent = base.transform;
                    this.m_boxAI.transform.position = boxRaisePos;
                }
                break;
            case ActionState.RaiseIdle:
                // Only the leg clip changes with input. The state stays RaiseIdle and the arm
                // layer keeps holding the box.
                if (this.x == 0f)
                {
                    this.setPlayerAnimation(ActionState.Idle);
                }
                else
                {
                    this.setPlayerAnimation(ActionState.Run);
                }
                if (this.m_attackButtonDown)
                {
                    // Standing on the ground throws with IdleThrow. Moving or airborne throws with
                    // RunThrow. The attack flag is consumed either way.
                    if (this.m_velocity.x == 0f && this.m_controller.isGrounded)
                    {
                        this.m_attackButtonDown = false;
                        this.setPlayerState(ActionState.IdleThrow);
                    }
                    else if (this.m_velocity.x != 0f || !this.m_controller.isGrounded)
                    {
                        this.m_attackButtonDown = false;
                        this.setPlayerState(ActionState.RunThrow);
                    }
                }
                if (this.m_jumpButtonDown)
                {
                    this.m_jumpButtonDown = false;
                    // Jumping while carrying uses curJumpSpeed, limited by raiseBoxJumpCountMax.
                    if (this.jumpCount < this.raiseBoxJumpCountMax)
                    {
                        this.m_velocity.y = this.curJumpSpeed;
                        this.jumpCount++;
                    }
                }
                break;
            case ActionState.IdleThrow:
                // A Box1 throw with the way blocked pushes the bear back at throwBack opposite its
                // facing. After m_runThrowExitTime seconds the bear idles and leaves the carry
                // pose.
                if (this.throwIsBack && this.myThronTag == "Box1")
                {
                    this.m_velocity.x = (float)(-(float)this.dir) * this.throwBack;
                }
                this.timer += Time.deltaTime;
                if ((double)this.timer >= m_runThrowExitTime)
                {
                    this.setPlayerState(ActionState.Idle);
                    this.SetCharacterRaise(false);
                }
                break;
            case ActionState.RunThrow:
                if (this.throwIsBack && this.myThronTag == "Box1")
                {
                    this.m_velocity.x = (float)(-(float)this.dir) * this.throwBack;
                }
                this.timer += Time.deltaTime;
                if ((double)this.timer >= m_runThrowExitTime)
                {
                    this.setPlayerState(ActionState.Idle);
                    this.SetCharacterRaise(false);
                }
                break;
            case ActionState.CG:
                // When the intro clip ends, the penguin is shown except in the ZBS and arena
                // modes, then collect tips are set up and play begins.
                if (this.m_animation.isPlaying == false)
                {
                    if (!UIActivity.isPlayZBS && !UIActivity.isPlayLeiTaiSai)
                    {
                        GameingController.Instance.PenguinControllerMemory.gameObject.SetActive(true);
                    }
                    GameingUIController.Instance.initCollectTips();
                    this.setPlayerState(ActionState.Idle);
                    UIActivity.isPlayStart = true;
                }
                break;
            default:
                // Any state without its own case returns to Idle once its clip stops. Die has an
                // empty case, so act makes no transition out of it.
                if (this.m_animation.isPlaying == false)
                {
                    this.setPlayerState(ActionState.Idle);
                }
                break;
        }
        // attack3Start primes atk3Timer at the maximum, so the first attack3 fires on the next
        // pass and then every 0.1 s until attack3End or a state change.
        if (this.isAtk3)
        {
            this.atk3Timer += Time.deltaTime;
            if (this.atk3Timer >= this.atk3TimerMax)
            {
                this.atk3Timer = 0f;
                this.attack3();
            }
        }
    }

    /// <summary>
    /// Returns true when other lies on the side the bear faces. For example, my x 0, other x 3 and
    /// dir 1 gives true. Equal x counts as other being behind, so only dir -1 returns true.
    /// </summary>
    private bool isFront(GameObject my, GameObject other, int dir)
    {
        int num = (my.transform.position.x >= other.transform.position.x) ? 1 : -1;
        if (num == -1)
        {
            if (dir == 1)
            {
                return true;
            }
        }
        else if (dir == -1)
        {
            return true;
        }
        return false;
    }

    public void addRunEffect()
    {
        // Takes a pooled run effect, places it at the bear and parents it under InitObjParent.
        GameObject gameObject = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("Bear_RunEffect");
        gameObject.transform.position = base.transform.position;
        gameObject.name = "kk_10";
        gameObject.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
    }

    /// <summary>
    /// Animation events that open the combo window, read by the Attack1, Attack2 and Attack3 cases.
    /// </summary>
    public void attackReady1()
    {
        this.isAttack = true;
    }

    public void attackReady2()
    {
        this.isAttack = true;
    }

    public void attackReady3()
    {
        this.isAttack = true;
    }

    /// <summary>
    /// Animation event that reapplies the knockback velocity from the current attackBack, opposite
    /// the facing.
    /// </summary>
    public void eventUnderAttack()
    {
        if (this.dir == -1)
        {
            this.m_velocity.x = this.attackBack.x * (float)(-(float)this.dir);
            this.m_velocity.y = this.attackBack.y;
        }
        else if (this.dir == 1)
        {
            this.m_velocity.x = this.attackBack.x * (float)(-(float)this.dir);
            this.m_velocity.y = this.attackBack.y;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        OnTriggerEnterBase(other);
    }

    private void OnTriggerExit(Collider other)
    {
        OnTriggerExitBase(other);
    }

    /// <summary>
    /// Vine clip end events alternate the bear between the two ready poses.
    /// </summary>
    public void bearTengmanOnceEnd0()
    {
        this.setPlayerState(ActionState.TengmanReady1);
    }

    public void bearTengmanOnceEnd1()
    {
        this.setPlayerState(ActionState.TengmanReady0);
    }

    /// <summary>
    /// The attack flag stays set until AttackEnd. Climb, throw and JumpDown code clear it
    /// themselves where a press must not carry over.
    /// </summary>
    public override void Attack()
    {
        this.m_attackButtonDown = true;
    }

    public override void AttackEnd()
    {
        this.m_attackButtonDown = false;
    }

    /// <summary>
    /// Animation event for the first combo hit: registers a hit of atcDamage within attackdis with
    /// knockback power attPower1.
    /// </summary>
    public void attack1()
    {
        addAtcEvent(this.atcDamage, attackdis, this.attPower1, true);
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack1Clip);
    }

    public void attack2()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack1Clip);
        addAtcEvent(this.atcDamage, attackdis, this.attPower2, true);
    }

    /// <summary>
    /// Starts the repeated-hit window described at the isAtk3 check in act.
    /// </summary>
    public void attack3Start()
    {
        this.isAtk3 = true;
        this.atk3Timer = this.atk3TimerMax;
    }

    /// <summary>
    /// Each repeat uses a fixed range of 3 and attPower3.
    /// </summary>
    public void attack3()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack1Clip);
        addAtcEvent(this.atcDamage, 3f, this.attPower3, true);
    }

    /// <summary>
    /// Deactivating first makes the activation restart the effect even if it was already showing.
    /// </summary>
    public void attQbEffStart()
    {
        this.attackEffect[0].SetActive(false);
        this.attackEffect[0].SetActive(true);
    }

    public void attQbEffEnd()
    {
        this.attackEffect[0].SetActive(false);
    }

    public void attack3End()
    {
        this.isAtk3 = false;
    }

    public void RaiseEnd()
    {
        Debug.Log("raiseEnd");
        
    }

    /// <summary>
    /// Animation event that ends a throw early by returning to Idle.
    /// </summary>
    public void ThrowEnd()
    {
        this.setPlayerState(ActionState.Idle);
    }

    private void SetAtkSprite()
    {

    }

    public override void UnderAttack(int damage)
    {
        base.UnderAttack(damage);
    }

    /// <summary>
    /// Input hooks only set flags. Update clears the jump flags after one act pass.
    /// </summary>
    public override void JumpButtonDown()
    {
        this.m_jumpButtonDown = true;
    }

    public override void JumpButtonUp()
    {
        this.m_jumpButtonUp = true;
    }

    /// <summary>
    /// Drops off the zip line: reparents to InitObjParent, restores control and the original scale,
    /// and sets jumpCount to -1. With jumpCountMax 1, two second jumps are then possible: -1 to 0
    /// still passes the check, then 0 to 1 stops it.
    /// </summary>
    public void HuaGaninterrupt()
    {
        base.gameObject.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
        this.m_isController = true;
        base.transform.localScale = BearMainController.s_bearMainController.bearOriginalScale;
        this.jumpCount = -1;
        this.setPlayerState(ActionState.Jump1_0);
    }

    /// <summary>
    /// Idle and DiaoHuan are kept. The RaiseIdle request is a no-op because the state is unchanged.
    /// Every other state is sent to Idle.
    /// </summary>
    public override void skillEnd()
    {
        switch (this.state)
        {
            case ActionState.Idle:
                break;
            case ActionState.RaiseIdle:
                setPlayerState(ActionState.RaiseIdle);
                break;
            case ActionState.DiaoHuan:
                break;
            default:
                setPlayerState(ActionState.Idle);
                break;
        }
    }

    /// <summary>
    /// Hands any held box back to the scene root and forgets the vine references.
    /// </summary>
    public override void Rest()
    {
        if (this.m_boxAI)
        {
            this.m_boxAI.transform.parent = ItemSceneController.Instance.transform;
        }
        this.tengmanGameObject = null;
        this.tengmanBoxCollider = null;
    }

    public void shoot1()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack1Clip);

        // Spawns bullet1 at the muzzle with z 0, facing dir. Damage is atcDamage times att1
        // truncated to int, so 10 × 1.25 gives 12.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.bullet1) as GameObject;
        PlayerBullet component = gameObject.GetComponent<PlayerBullet>();
        component.init(this, this.dir, (int)(this.atcDamage * this.att1));
        gameObject.transform.position = new Vector3(this.shootPos.position.x, this.shootPos.position.y, 0f);
    }

    public void shoot2()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack1Clip);
        // Same as shoot1 but scaled by att2.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.bullet1) as GameObject;
        PlayerBullet component = gameObject.GetComponent<PlayerBullet>();
        component.init(this, this.dir, (int)(this.atcDamage * this.att2));
        gameObject.transform.position = new Vector3(this.shootPos.position.x, this.shootPos.position.y, 0f);
    }

    public void shoot3()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack1Clip);
        // Same as shoot1 but scaled by att3.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.bullet1) as GameObject;
        PlayerBullet component = gameObject.GetComponent<PlayerBullet>();
        component.init(this, this.dir, (int)(this.atcDamage * this.att3));
        gameObject.transform.position = new Vector3(this.shootPos.position.x, this.shootPos.position.y, 0f);
    }

    public void shoot4()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack2Clip);
        // Uses bullet2 and the second attack sound, with damage scaled by att4.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.bullet2) as GameObject;
        PlayerBullet component = gameObject.GetComponent<PlayerBullet>();
        component.init(this, this.dir, (int)(this.atcDamage * this.att4));
        gameObject.transform.position = new Vector3(this.shootPos.position.x, this.shootPos.position.y, 0f);
    }

    public void shootJump()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear2_attack2Clip);
        // Air shot, also with bullet2 and damage scaled by attJump.
        GameObject gameObject = UnityEngine.Object.Instantiate(this.bullet2) as GameObject;
        PlayerBullet component = gameObject.GetComponent<PlayerBullet>();
        component.init(this, this.dir, (int)(this.atcDamage * this.attJump));
        gameObject.transform.position = new Vector3(this.shootPos.position.x, this.shootPos.position.y, 0f);
    }

    public void attackBangQiu()
    {
        // The sound plays once per state entry, while the hit is registered on every call: damage
        // atcDamage times attBoss3 truncated to int, range attack3dis and power attPower3.
        if (playAttBangQiuSound == false)
        {
            playAttBangQiuSound = true;
            AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack2Clip);
        }

        addAtcEvent((int)(this.atcDamage * this.attBoss3), attack3dis, this.attPower3, true);
    }

}
