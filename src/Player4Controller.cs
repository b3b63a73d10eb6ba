/*
 * Runs one player character as a per-frame state machine on top of MyBear, covering movement,
 * jumping, jetpack-style flight, attacks, box handling and scripted scene states. Update calls
 * act, which reads the input flags and the current ActionState and may call setPlayerState. Update
 * then applies gravity and move, refills flight energy, and clears the one-frame input flags.
 * setPlayerState is the single place where a state begins: it does that state's entry work
 * (effects, velocities, box parenting) and then crossfades the matching animation. Button methods
 * only set flags that the next act reads. Public methods such as shoot1 to shoot4, jumpAtt,
 * attackBangQiu and attackReady1 to 3 spawn projectiles, register damage or open the combo window
 * whenever they are called.
 */
using UnityEngine;
using DG.Tweening;

public class Player4Controller : MyBear
{
    /// <summary>
    /// Stored by Initlization. Other calls in this class go through the GameingController.Instance
    /// singleton rather than this reference.
    /// </summary>
    internal GameingController m_gameingController;

    /// <summary>
    /// Shared stopwatch for the rope-alignment and throw states. TengmanSetPlayerPos,
    /// DiaoHuanSetPlayerPos, IdleThrow and RunThrow reset it when they are entered. The throw
    /// states leave once it reaches m_runThrowExitTime.
    /// </summary>
    float timer = 0;

    #region 飞行能量
    /// <summary>
    /// Energy deducted once each time Fly is entered. From a full 100 the bar drops to 90 at
    /// takeoff.
    /// </summary>
    public float flyPowerValueMin=10;
    /// <summary>
    /// Cap for flyPowerValue and the denominator of the on-screen fill. With 100, a value of 45
    /// shows as 0.45 fill.
    /// </summary>
    public float flyPowerValueMax=100;
    /// <summary>
    /// Energy drained per second while jump is held in Fly. At 10 per second, a full bar minus the
    /// takeoff cost lasts about 9 seconds of thrust.
    /// </summary>
    public float flyPowerUse=10f;
    /// <summary>
    /// Energy regained per second while grounded or on a rope state. At 5 per second an empty bar
    /// refills to 100 in 20 seconds.
    /// </summary>
    public float flyPowerReply = 5f;

    #endregion
    /// <summary>
    /// Weapon model shown elsewhere. Initlization hides it, and so do the BangQiu and BangQiuJump
    /// states once their animation stops.
    /// </summary>
    public GameObject weapon;
    /// <summary>
    /// Parent object of img_flyPower, taken in Initlization. Update shows it only while the bar is
    /// below full.
    /// </summary>
    GameObject flyPowerCanvas;

    #region 飞行能量
    public UnityEngine.UI.Image img_flyPower;
    /// <summary>
    /// Initlization sets this to flyPowerValueMax. Most transitions into Fly require it to be above
    /// zero.
    /// </summary>
    float flyPowerValue = 0;
    #endregion

    #region 跳跃攻击相关
    /// <summary>
    /// Added together with gravity to upward speed per second while jump is held in Fly.
    /// </summary>
    public float flySpeedMax = 25f;
    /// <summary>
    /// Vertical speed given at the instant Fly is entered.
    /// </summary>
    public float flyInitSpeed = 10f;
    /// <summary>
    /// Jump1_1 allows a second jump only while jumpCount is below this. jumpCount returns to 0 on
    /// landing and rises by one on entering Jump2_0.
    /// </summary>
    int jumpCountMax = 1;
    /// <summary>
    /// Limit on jumps while carrying a box in RaiseIdle. This uses the same jumpCount that landing
    /// resets.
    /// </summary>
    int raiseBoxJumpCountMax = 1;
    float jumpAttackTime = 0f;
    public float jumpAttackTimeMax = 2f;
    /// <summary>
    /// Set on entering JumpAttack1. It stops Jump1_1 and Jump2_1 from starting another jump attack
    /// until a landing or rope state clears it.
    /// </summary>
    bool isJumpAttack = false;
    /// <summary>
    /// Opened by attackReady1 to 3 and closed at the end of every setPlayerState. A held attack
    /// button therefore chains to the next combo stage only after the current stage has called its
    /// ready method.
    /// </summary>
    bool isAttack = false;
    /// <summary>
    /// Attack3 applies forward drift only while this is set. It is cleared when Attack3 or the
    /// Attack4 states finish.
    /// </summary>
    bool isAttackMove = false;
    /// <summary>
    /// Drift speed in Attack3, lowered by 0.5 each frame while positive. Starting from 5 it would
    /// reach 0 after 10 frames.
    /// </summary>
    float attackMoveSpeed = 0f;
    public float attackMoveSpeedMax = 5f;
    /// <summary>
    /// When set, Attack2 moves the controller directly at attack2MoveSpeed in the facing direction.
    /// </summary>
    bool isAttack2Move = false;
    public float attack2MoveSpeed = 1f;

    /// <summary>
    /// Horizontal speed used as curSpeed while in Fly.
    /// </summary>
    public float flySpeed = 11f;
    #endregion

    /// <summary>
    /// World scale recorded at Initlization.
    /// </summary>
    Vector3 laseScale = Vector3.one;
    Vector3 tempVec = Vector3.zero;
    /// <summary>
    /// Knockback speed (x horizontal, y vertical). UnderAttack entry and its end overwrite it with
    /// attackBackMax, and the x part decays by 1 per second while the hit lasts.
    /// </summary>
    Vector2 attackBack = new Vector2(6f, 12f);
    string tagStr = string.Empty;
    /// <summary>
    /// Seconds left in plain Idle before a random idle variation plays. It is re-rolled between
    /// idleTimeMin and idleTimeMax each time Idle is entered.
    /// </summary>
    float idleTime = 0;
    /// <summary>
    /// Seconds elapsed since isSuper was set by a hit. Once it reaches superTimeMax the flashing
    /// stops and the mesh stays visible.
    /// </summary>
    float superTime = 0;
    /// <summary>
    /// Current blink phase. When true the mesh is hidden for that frame.
    /// </summary>
    bool isSuperFlash = false;
    /// <summary>
    /// Frames counted during isSuper; every fifth frame flips the blink phase. At 60 fps and
    /// superTimeMax 1, that is 60 frames and 12 flips, so the mesh shows and hides about six times.
    /// </summary>
    int superFlashTime=0;
    public float attackdis = 3;
    public float attack3dis = 5;
    public float jumpAttDis = 5;
    /// <summary>
    /// Vertical speed set on entering JumpAttackDown. It is negative, so it points downward.
    /// </summary>
    public float jumpAttDownSpeedMin = -20;
    /// <summary>
    /// Fastest allowed dive speed. Once gravity takes the value below -50, JumpAttackDown clamps it
    /// back to -50.
    /// </summary>
    public float jumpAttDownSpeedMax = -50;
    public Vector2 runThrowForce, jumpThrowForce, idleThrowForce;
    /// <summary>
    /// Knockback passed to addAtcEvent by jumpAtt.
    /// </summary>
    public Vector2  attJumpPower = new Vector2(10f, 15f);

    /// <summary>
    /// Range for the random Idle countdown, in seconds. With 3 and 8, an idle variation starts
    /// after somewhere between 3 and 8 seconds of standing still.
    /// </summary>
    public float idleTimeMin = 3;
    public float idleTimeMax = 8;
    /// <summary>
    /// Length in seconds of the blinking phase after a hit.
    /// </summary>
    public float superTimeMax = 1;

    /// <summary>
    /// Per-state playback speeds. initAnimationSpeed copies them onto the named clips once during
    /// Initlization.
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
    public float aSpeed_Raise = 1f;
    public float aSpeed_Push = 1f;
    public float aSpeed_Throw = 1f;
    public float aSpeed_DiaoHuan = 0.1f;
    public float aSpeed_CG = 1f;
    public float aSpeed_BangQiu = 0.6f;
    public float aSpeed_BangQiuJump = 0.6f;
    //全屏大招动画速度
    float sSpeed_skillAllScreen = 1f;

    /// <summary>
    /// Attack3 sub-state flag. setPlayerState clears it on every change.
    /// </summary>
    float atk3Timer;
    float atk3TimerMax = 0.1f;
    bool isAtk3;

    /// <summary>
    /// Muzzle position for bullets, rockets and effects. shoot4 also uses shootPos2 to shootPos4
    /// for its extra rockets, and every spawn is flattened to z 0.
    /// </summary>
    public Transform shootPos;
    public Transform shootPos2;
    public Transform shootPos3;
    public Transform shootPos4;

    public GameObject bullet1;
    public GameObject bullet2;
    public GameObject  att12Effs;
    public GameObject rocket;
    public GameObject jumpAir;
    
    public ParticleSystem jumpLand;

    /// <summary>
    /// Point 5 units above the player, recorded when Raise begins.
    /// </summary>
    Vector3 boxRaisePos;
    float raiseTimer = 0;

    public bool m_isBoxNear=false;
    #region
        /// <summary>
        /// Jet flames for the two jump stages. setFlyFireStartAndStop starts and stops them
        /// together, and Jump1_1 and Jump2_1 start their own pair.
        /// </summary>
        public ParticleSystem jump1Fire1;
        public ParticleSystem jump1Fire2;
        public ParticleSystem jump2Fire1;
        public ParticleSystem jump2Fire2;
    #endregion
    /// <summary>
    /// Reads or writes the state field directly. Writing through it skips setPlayerState, so no
    /// entry work or animation change happens.
    /// </summary>
    internal MyBear.ActionState StateMemory
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }

    /// <summary>
    /// Direct access to the velocity that move() consumes each frame.
    /// </summary>
    internal Vector2 VelocityMemory
    {
        get
        {
            return m_velocity;
        }
        set
        {
            m_velocity = value;
        }
    }

    /// <summary>
    /// Writes dir without the rotation that setDir applies.
    /// </summary>
    internal int DirMemory
    {
        get
        {
            return dir;
        }
        set
        {
            dir = value;
        }
    }
    // Use this for initialization
    public override void Initlization(GameingController gameingController)
    {
        // Base setup runs first so that the fields assigned below are not overwritten by it.
        base.Initlization(gameingController);
        m_gameingController = gameingController;
        // Clears any pending area-attack registrations before play begins.
        resetAtcEvent();
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        // Tag and layer are forced here, so the scene prefab values do not matter.
        tag = "Player"; gameObject.layer = TagLayerManager.Layer_Player;
        m_controller = GetComponent<CharacterController>();
        // Must run after m_animation is usable, since it indexes clips by name.
        initAnimationSpeed();
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
        m_controller.enabled = true;
        m_isController = true;
        // Starts in CG. act waits for that animation to end, then moves to Idle and raises
        // UIActivity.isPlayStart.
        setPlayerState(ActionState.CG);
        isSuper = false;
        curJumpSpeed = jumpSpeed;
        jumpCount = 0;
        m_velocity.y = 0f;
        sliderLineRaycaseFire = null;
        // Every attack effect starts hidden. attQbEffStart later shows attackEffect[0].
        for (int i = 0; i < attackEffect.Length; i++)
        {
            attackEffect[i].SetActive(false);
        }
        tengmanColdTime = 0f;
        // Facing right, the same rotation that setDir(1) applies a few lines below.
        transform.rotation = Quaternion.Euler(0, 90, 0);
        laseScale = transform.lossyScale;
        curSpeed = runSpeed;
        // Push speed is derived from runSpeed once here. Changing runSpeed at runtime does not
        // update it.
        pushSpeed = runSpeed * pushCoe;
        setDir(1);
        setFlyFireStartAndStop(false);
        weapon.SetActive(false);
        // Both throw states return to Idle after 0.4 seconds.
        m_runThrowExitTime = 0.4f;
		// img_flyPower needs a parent object, because that parent is what Update shows and hides.
		flyPowerCanvas = img_flyPower.transform.parent.gameObject;
		flyPowerValue = flyPowerValueMax;


    }
    /// <summary>
    /// Starts (true) or stops (false) all four jet flame systems. It also sets emit on the legacy
    /// ParticleEmitter found on each system's fourth child (index 3), so each system needs at least
    /// four children with that component on the fourth.
    /// </summary>
    public void setFlyFireStartAndStop(bool isOpen)
    {
        if (isOpen)
        {
            jump1Fire1.Play();
            jump1Fire2.Play();
            jump1Fire2.Play();
            jump2Fire1.Play();
            jump2Fire2.Play();
            jump1Fire1.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = true;
            jump1Fire2.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = true;
            jump2Fire1.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = true;            
            jump2Fire2.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = true;
        }
        else
        {
            jump1Fire1.Stop();
            jump1Fire2.Stop();
            jump2Fire1.Stop();
            jump2Fire2.Stop();

            jump1Fire1.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = false;
            jump1Fire2.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = false;
            jump2Fire1.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = false;
            jump2Fire2.transform.GetChild(3).GetComponent<ParticleEmitter>().emit = false;
        }
    }
    /// <summary>
    /// Each clip is looked up as bearname followed by the state name, so every listed state needs a
    /// clip named that way or the lookup throws. The four Tengman states and Attack4 reuse other
    /// fields' speeds.
    /// </summary>
    private void initAnimationSpeed()
    {
        setAnimationSpeed(ActionState.Attack1, aSpeed_Attack1);
        setAnimationSpeed(ActionState.Attack2, aSpeed_Attack2);
        setAnimationSpeed(ActionState.Attack3,aSpeed_Attack3);
        setAnimationSpeed(ActionState.Attack4, aSpeed_Attack3);
        setAnimationSpeed(ActionState.Run, aSpeed_Run);
        setAnimationSpeed(ActionState.Die, aSpeed_Die);
        setAnimationSpeed(ActionState.CG, aSpeed_CG);
        setAnimationSpeed(ActionState.HuaGan, aSpeed_HuaGan);
        setAnimationSpeed(ActionState.Idle, aSpeed_Idle);
        setAnimationSpeed(ActionState.Idle2, aSpeed_Idle2);
        setAnimationSpeed(ActionState.Idle3, aSpeed_Idle3);
        setAnimationSpeed(ActionState.Idle4, aSpeed_Idle4);
        setAnimationSpeed(ActionState.Jump1_1, aSpeed_Jump1_1);
        setAnimationSpeed(ActionState.Jump2_1, aSpeed_Jump2_1);
        setAnimationSpeed(ActionState.JumpAttack1, aSpeed_JumpAttack1);
        setAnimationSpeed(ActionState.JumpDown, aSpeed_JumpDown);
        setAnimationSpeed(ActionState.UnderAttack, aSpeed_UnderAttack);
        setAnimationSpeed(ActionState.TengmanReady0, aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.TengmanMove0, aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.TengmanReady1, aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.TengmanMove1, aSpeed_TengmanReady0);
        setAnimationSpeed(ActionState.DiaoHuan, aSpeed_DiaoHuan);
        setAnimationSpeed(ActionState.BangQiu, aSpeed_BangQiu);
        setAnimationSpeed(ActionState.BangQiuJump, aSpeed_BangQiuJump);
        // Limits RaiseIdle to the two clavicle branches and puts it on layer 1 with ClampForever.
        // The arms then hold the carry pose while RaiseIdle crossfades Idle or Run on the base
        // layer for the body.
        m_animation[bearname + ActionState.RaiseIdle + ""].AddMixingTransform(transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle"));
        m_animation[bearname + ActionState.RaiseIdle + ""].AddMixingTransform(transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle"));
        m_animation[bearname + ActionState.RaiseIdle + ""].layer = 1;
        m_animation[bearname + ActionState.RaiseIdle + ""].wrapMode = WrapMode.ClampForever;
    }

    /// <summary>
    /// Scheduled by Invoke 0.2 seconds after Fly starts, following the takeoff clip. Unlike that
    /// clip, it passes true as the second argument.
    /// </summary>
    void playFlySoound()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_fly2Clip, true);
    }

    /// <summary>
    /// A request for the current state returns at once, so entry work such as the Fly energy cost
    /// never repeats while already in that state.
    /// </summary>
    public override void setPlayerState(ActionState state)
    {
        if (this.state == state)
        {
            return;
        }
		
        // The new state is stored before the entry work, so any nested setPlayerState call sees
        // it.
        this.state = state;

        // Scene effects and the BangQiu sound latch are reset on every change; the cases below
        // turn back on only what the new state needs.
        jumpAir.SetActive(false);
        jiangluosan2.SetActive(false);
        eff_hua_dust.SetActive(false);
        eff_hua_ice.SetActive(false);
        playAttBangQiuSound = false;
        switch (state)
        {
            #region 场景剧情
            #region 滑翔
            case ActionState.Hua:
                // Chapter index 2 shows the ice trail; every other chapter shows the dust trail.
                if (GameBean.zhangIndex == 2)
                {
                    eff_hua_ice.SetActive(true);
                }
                else
                {
                    eff_hua_dust.SetActive(true);
                }
                break;
            #endregion
            #region 漂流
            case ActionState.Piao:
                // Plain Piao shows its effect only while the UI is not suspended. PiaoFu and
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
            #endregion    
            #endregion
            #region 攻击1
            case ActionState.Attack1:
                
                break;
            #endregion
            #region 攻击2
            case ActionState.Attack2:
                
                break;
            #endregion
            #region 攻击3
            case ActionState.Attack3:
                
                break;
            #endregion
            #region 攻击4
            case ActionState.Attack4:
               
                break;
            case ActionState.Attack4Start:
               
                break;
            case ActionState.Attack4End:
             
                break;
            #endregion
           
            case ActionState.Run:
                
                break;
            #region 死亡
            case ActionState.Die:
                
                break;
            #endregion
            #region 滑赶
            case ActionState.HuaGan:
               
                break;
            case ActionState.HuaGanEnd:
                // Launch velocity comes from huaGanEndVector2Temp, which act refreshes each frame
                // while in HuaGanEnd. On entry it still holds whatever act last computed.
                m_velocity.x = huaGanEndVector2Temp.x * dir;
                m_velocity.y = huaGanEndVector2Temp.y;
                break;
            #endregion 
            #region 待机
            case ActionState.Idle:
                // Each return to Idle restarts the countdown to an idle variation.
                idleTime = Random.Range(idleTimeMin, idleTimeMax);
               
                break;
            case ActionState.Idle2:
               
                break;
            case ActionState.Idle3:
               
                break;
            case ActionState.Idle4:
               
                break;
            #endregion            
            #region 飞行
            case ActionState.Fly:
                // Plays the takeoff clip now and the second flight clip 0.2 seconds later.
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_fly1Clip, false);	
                Invoke("playFlySoound", 0.2f);
				setFlyFireStartAndStop(true);
                // Entry checks only require energy above zero, so this can go negative. For
                // example 4 becomes -6, and the above-zero checks then block Fly until refill
                // brings it back up.
                flyPowerValue-=flyPowerValueMin;
                m_velocity.y = flyInitSpeed;
                break;
            #endregion
            #region 跳一段
            case ActionState.Jump1_0:
              
                break;
            #endregion
            #region 跳一段起跳时间      
            case ActionState.Jump1_1:
                jump1Fire1.Play();
                jump1Fire2.Play();
                break;
#endregion            
            #region 跳二段      
            case ActionState.Jump2_0:
                
                // Counting happens on entry, so one Jump2_0 uses up the single extra jump allowed
                // by jumpCountMax 1.
                jumpCount++;
                break;
            #endregion
            #region 跳二段起跳时间  
            case ActionState.Jump2_1:
                jump2Fire1.Play();
                jump2Fire2.Play();
                break;
            #endregion  
            #region 跳发波 
            case ActionState.JumpAttack1:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_fly4Clip, false);
                // Blocks a second jump attack until a landing clears the flag.
                isJumpAttack = true;
                break;
            #endregion 
            #region 跳下来踩
            case ActionState.JumpAttackDown:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_fly3Clip, false);
                jumpAir.SetActive(true);
                // The dive starts at this downward speed. Gravity and the clamp in act then carry
                // it toward jumpAttDownSpeedMax.
                m_velocity.y = jumpAttDownSpeedMin; 
                
                break;
            #endregion 
            #region 跳跃下落
            case ActionState.JumpDown:
                //下
                GameingController.Instance.CameraControllerMemory.setSmoothing(10);
                if (ItemSceneController.Instance.HuagansControllerMemory != null)
                { ItemSceneController.Instance.HuagansControllerMemory.rest(); }
                // Falling off a ring re-enables the ring colliders, which only happens when a ring
                // collider is currently held.
                if (diaohuanBoxCollider)
                {
                    ItemSceneController.Instance.DiaohuanControllerMemory.resetCollider(true);

                }
                setFlyFireStartAndStop(false);
				break;
			#endregion  
            #region 受击
            case ActionState.UnderAttack:
                
                // isSuper makes act start the blink timer. The knockback pushes opposite to
                // facing: with dir 1 and attackBack.x 6 the x velocity becomes -6.
                isSuper = true;
                attackBack = attackBackMax;
                if (dir==-1)
                {                
                    m_velocity.x = attackBack.x * -dir;
                    m_velocity.y = attackBack.y;
                }
                else if (dir == 1)
                {
                    m_velocity.x = attackBack.x * -dir;
                    m_velocity.y = attackBack.y;
                }
                break;
            #endregion 
            #region 藤蔓
            case ActionState.TengmanReady0:
                // Entry slows the rope clip to 0.1, replacing the speed set in initAnimationSpeed.
                setAnimationSpeed(ActionState.TengmanReady0, 0.1f);
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                
                break;
            case ActionState.TengmanMove0:
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanReady1:
                setAnimationSpeed(ActionState.TengmanReady1, 0.1f);
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanMove1:
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);
                break;
            case ActionState.TengmanSetPlayerPos:
                // Alignment states stop all velocity, and Update skips gravity for them, so
                // MoveTowards in act fully controls the position.
                m_velocity = Vector2.zero;
                timer=0;
                ItemSceneController.Instance.TengwanControllerMemory.restCollider(true);

                break;
            #endregion        
            #region 吊环  
            case ActionState.DiaoHuanSetPlayerPos:
                // Grabbing a ring resets jumpCount, which restores the second jump for later.
                jumpCount = 0;
                m_velocity = Vector2.zero;
                timer = 0;
                break;
            case ActionState.DiaoHuan:
                //开始                
                 setAnimationSpeed(ActionState.DiaoHuan, 0.1f);
                break;
            #endregion 
            #region 推箱子
            case ActionState.Push:
                curSpeed = pushSpeed;
                // The box near the player, held in m_boxAI, must already be set before Push is
                // entered.
                m_boxAI.SetBoxState(MyThron.BoxState.Push);               
                break;
            #endregion   
            #region 举箱子 
            case ActionState.Raise:

                // In arena mode the barrel component on the box is told which bear holds it.
                if (UIActivity.isPlayLeiTaiSai)
                {
                    LTS_Tong lts_tong = m_boxAI.GetComponent<LTS_Tong>();
                    lts_tong.setBear(this);
                }
                m_animation[bearname + ActionState.RaiseIdle + ""].wrapMode = WrapMode.ClampForever;
                boxRaisePos = transform.position + new Vector3(0, 5, 0);
                m_boxAI.SetBoxState(MyThron.BoxState.Raise);           
                raiseTimer = 0;

                break;
            case ActionState.RaiseIdle:
                
                curSpeed = runSpeed;                
                SetCharacterRaise(true);
                m_animation[bearname + ActionState.RaiseIdle + ""].wrapMode = WrapMode.ClampForever;
                // Parenting the box to the player makes it follow the player's movement while
                // carried.
                m_boxAI.transform.parent = transform;
                m_boxAI.SetBoxState(MyThron.BoxState.RaiseIdle);                
                break;
            #endregion     
            #region 待机拿着箱子投掷
            case ActionState.IdleThrow:
                timer = 0;
                // throwIsBack records whether the way ahead is blocked; the throw states then use
                // it to push the player backward.
                throwIsBack = forwardHasMap;
                m_animation[bearname + ActionState.RaiseIdle + ""].wrapMode = WrapMode.Once;
                // The box is released under InitObjParent while SetBoxState runs, then moved under
                // ItemSceneController. m_boxAI is cleared last, so nothing else touches the box
                // after the throw.
                m_boxAI.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
                m_boxAI.SetBoxState(MyThron.BoxState.IdleThrow);
                m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                m_boxAI = null;
                break;
            #endregion 
            #region 奔跑中投掷箱子
            case ActionState.RunThrow:
                timer = 0;
                throwIsBack = forwardHasMap;
                m_animation[bearname + ActionState.RaiseIdle + ""].wrapMode = WrapMode.Once;
                // Unlike IdleThrow, the thrown box stays under InitObjParent.
                m_boxAI.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
                m_boxAI.SetBoxState(MyThron.BoxState.RunThrow);
                m_boxAI = null;
                break;
            #endregion 
            #region 大招
            case ActionState.SkillAllScreen:
                // The full-screen skill object is only shown here. Nothing in this class hides it
                // again.
                attckAllScreen.gameObject.SetActive(true);
                break;
            #endregion 
            default:
                break;
        }               
        // Runs for every change, so the combo window and the Attack3 flag never carry over into a
        // new state.
        isAttack = false;
        isAtk3 = false;
        // Alignment and PutDown states keep the previous animation.
        if (state != ActionState.TengmanSetPlayerPos && state != ActionState.PutDown && state != ActionState.DiaoHuanSetPlayerPos)
        {
            setPlayerAnimation(state);
        }
        // Box handling, Run and Jump1_0 skip judgmentAnim.
        if (state != ActionState.Raise && state != ActionState.RaiseIdle && state != ActionState.Push && state != ActionState.Run && state != ActionState.Jump1_0)
        {
            judgmentAnim();
        }
    }

    #region 藤蔓
    /// <summary>
    /// Returns to the first rope-ready pose.
    /// </summary>
    void SetTengmanPosEnd()
    {
        setPlayerState(ActionState.TengmanReady0);
    }
    #endregion 

    public void setPlayerAnimation(ActionState state)
    {
        // Crossfades over 0.1 seconds to the clip named bearname plus the state name. RaiseIdle
        // also calls it without changing state to switch between the Idle and Run clips.
        m_animation.CrossFade(bearname + state.ToString(), 0.1f);
    }

    void setAnimationSpeed(ActionState state, float speed)
    {
        // A missing clip name makes the indexer return null, and this assignment then throws.
        m_animation[bearname + state + ""].speed = speed;
        
    }



    public override void setDir(int d)
    {
        // Only -1 and 1 turn the model: 270 degrees around Y faces left and 90 faces right. Any
        // other value is stored but leaves the rotation unchanged.
        dir = d;
        if (dir == -1)
        {
            transform.rotation = Quaternion.Euler(0f,270f, 0f);
        }
        else if (dir == 1)
        {
            transform.rotation = Quaternion.Euler(0f,90f, 0f);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Base per-frame work runs before any input or state handling.
        base.UpdateBase();
        // While the camera looks at an organ, the player is forced to Idle unless carrying a box,
        // and no movement happens that frame.
        if (BearCameraController.isCamLookOrgan)
        {
            if (state == ActionState.RaiseIdle)
            {
                return;
            }
            setPlayerState(ActionState.Idle);
            return;
        }
        if (BearCameraController.isCamLookOrgan)
        {
            if (state == ActionState.RaiseIdle)
            {
                return;
            }
            setPlayerState(ActionState.Idle);
            return;
        }
        // Normal play path. When not under control, the character only falls in place.
        if (m_isController)
        {
            
            act();
            // Rope, ring and HuaGan states skip gravity so the character stays where those states
            // put it.
            if (state != ActionState.TengmanReady0 && state != ActionState.TengmanMove0 && state != ActionState.TengmanReady1 && state != ActionState.TengmanMove1
                && state != ActionState.TengmanSetPlayerPos && state != ActionState.HuaGan && state != ActionState.DiaoHuanSetPlayerPos && state != ActionState.DiaoHuan)
            {
                setGravity();
            }
            move();

            // Keeping a small downward speed while grounded helps CharacterController keep
            // reporting isGrounded on the next frame. Landing also resets the jump count and
            // rope-jump flag.
            if (m_controller.isGrounded)
            {
                m_velocity.y = -gravity * Time.deltaTime;
                isTengmanJump = false;
                jumpCount = 0;
                jumpBedOnGround();
             }
            // Energy refills while grounded or hanging on a rope or ring, but not in the air.
            if (m_controller.isGrounded
                || state == ActionState.TengmanMove0 || state == ActionState.TengmanMove1 || state == ActionState.TengmanReady0
                || state == ActionState.TengmanReady1 || state == ActionState.DiaoHuan)
            {
                // Adds reply times deltaTime and clamps only on a later frame. At 60 fps and 5 per
                // second, 99.95 becomes about 100.03 for one frame and then 100.
                if (flyPowerValue < flyPowerValueMax)
                {
                    flyPowerValue += flyPowerReply * Time.deltaTime;
                }
                else
                {
                    flyPowerValue = flyPowerValueMax;
                }
            }
            // Image.fillAmount keeps values between 0 and 1. The bar hides once it reads full.
            img_flyPower.fillAmount = flyPowerValue / flyPowerValueMax;
            if (img_flyPower.fillAmount < 1)
            {
                flyPowerCanvas.SetActive(true);
            }
            else
            {
                flyPowerCanvas.SetActive(false);
            }
			// Pins z to 0 each frame so the character stays on the 2D play plane.
			tempVec.Set(transform.position.x,transform.position.y,0f);
	
			transform.position=tempVec;

        }
        else
        { 
            if (m_controller.enabled)
            {
              
                    // Not under control, horizontal and vertical input are dropped but gravity
                    // still pulls the character down.
                    m_velocity = Vector2.zero;
                    setGravity();
                    move();
               
            }
          
        }
        // In Fly the jump flag stays set while the button is held; in other states a press counts
        // for one frame only. The release and move-up flags always last one frame.
        if (state != ActionState.Fly)
        {
            m_jumpButtonDown = false;
        }
        m_jumpButtonUp = false;
        m_leftMoveBtnUp = false;
        m_rightMoveBtnUp = false;
        // Counts the rope cooldown down by frame time.
        if (tengmanColdTime > 0f)
        {
            tengmanColdTime -= Time.deltaTime;
        }
    }
   
    private void act()
    {
        // Item damage against enemies runs every controlled frame, before input is read.
        itemAttEnemy(atcDamage); 
        // Horizontal speed starts at zero each frame. Only run or a state case sets it again.
        m_velocity.x = 0;        
        x = moveX;

        // AI-driven players create their controller the first time it is needed and update it
        // before scriptAct, every frame.
        if (PLAYER_TYPE == PlayerType.TYPE_AI)
        {
            if (bear_ai == null)
            {
                bear_ai = new MyBear_LTS_AI(this);
            }

            bear_ai.Update();
        }
        scriptAct();
        // Any horizontal input turns the character toward its sign and runs, except while lifting
        // a box (no turn) or hanging on a ring (turn but no run).
        if (x != 0 && state != ActionState.Raise)
        {
            setDir((int)Mathf.Sign(x));
            if (state != ActionState.DiaoHuan)
            {
                run(curSpeed, walkSpeed);
            }
        }
        // Blinks the mesh for superTimeMax seconds after a hit, then restores it and clears all
        // three blink fields.
        if (isSuper)
        {
            superTime += Time.deltaTime;
            if (superTime >= superTimeMax)
            {
                isSuper = false;
                isSuperFlash = false;
                superFlashTime = 0;
                m_mesh.SetActive(true);
                superTime = 0;
            }
            else
            {
				
                superFlashTime++;
                if (superFlashTime % 5 == 0)
                {
                    isSuperFlash = !isSuperFlash;
                }
                if (isSuperFlash)
                {
                    m_mesh.SetActive(false);
                }
                else
                {
                    m_mesh.SetActive(true);
                }

            }

        }
        switch (state)
        {
            #region 大钉锤
            // The hammer swing freezes movement and returns to Idle (or JumpDown in the air
            // version) once the clip stops, hiding the weapon.
            case ActionState.BangQiu:
                m_velocity = Vector2.zero;
                if (!m_animation.isPlaying)
                {
                    weapon.SetActive(false);
                    setPlayerState(ActionState.Idle);
                }
                break;
            #endregion
            #region 大钉锤跳跃
            case ActionState.BangQiuJump:
                m_velocity = Vector2.zero;
                if (!m_animation.isPlaying)
                {
                    weapon.SetActive(false);
                    setPlayerState(ActionState.JumpDown);
                }
                break;
            #endregion
            #region 场景剧情
            #region 漂流起跳
            case ActionState.PiaoStart:
                if (!m_animation.isPlaying)
                {
                    setPlayerState(ActionState.Piao);
                }
                break;
            #endregion           
            #region 漂流
            // While jump is held the character rises at a fixed piaoluofuSpeed. Releasing returns
            // to Piao, and touching ground returns to Idle with the jump-attack state cleared.
            case ActionState.PiaoFu:            
                m_velocity.y = piaoluofuSpeed;
                if (m_jumpButtonUp)
                {
                    m_jumpButtonUp = false;
                    m_jumpButtonDown = false;
                   
                    setPlayerState(ActionState.Piao);
                   
                }
                if (m_controller.isGrounded)
                {
                    isJumpAttack = false;
                    m_jumpButtonDown = false;
                    jumpAttackTime = 0;
                    jumpCount = 0;                    
                    setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Piao:
                // Rising is allowed only while scriptState is not -1.
                if (scriptState != -1 && m_jumpButtonDown)
                {
                    setPlayerState(ActionState.PiaoFu);
                }
                if (m_controller.isGrounded)
                {
                    isJumpAttack = false;
                    m_jumpButtonDown = false;
                    jumpAttackTime = 0;
                    jumpCount = 0;
                    
                    setPlayerState(ActionState.Idle);
                }
                
                break;
            #endregion
            #region 滑翔
            case ActionState.Hua:
                // Jump during Hua takes off into Fly facing right.
                if (m_jumpButtonDown)
                {
                    
                    setDir(1);
                    isHua = false;
                    velocity2.y = 0;
                    setPlayerState(ActionState.Fly);
                }
                break;
            #endregion            
            #endregion
            #region 飞行

            case ActionState.Fly:                
                curSpeed = flySpeed;
               // When SampleHeightUp at the position is below 2.15, vertical speed is zeroed.
               if(SampleHeightUp(transform.position)<2.15f)
                {
                    m_velocity.y = 0;
                }
                // Release sets jumpInterrupt, which clears the held jump flag in the same frame,
                // so thrust stops at once.
                if (m_jumpButtonUp)
                {
                    jumpInterrupt = true;
                }
                if (jumpInterrupt)
                {
                    jumpInterrupt = false;
                    m_jumpButtonDown = false;
                }
                // Attack in flight ends the flight with a dive (or the hammer jump in the Boss3
                // fight) and stops the flames.
                if (m_attackButtonDown)
                {

                    jumpInterrupt = false;                    
                    m_jumpButtonDown = false;
                    if (isFightBoss3) {
                        setPlayerState(ActionState.BangQiuJump);
                    }
                    else
                    {
                        setPlayerState(ActionState.JumpAttackDown);
                    }
					setFlyFireStartAndStop(false);

                }
                else
                {

					// Camera smoothing grows with vertical speed: at -20 it is 2 + 4 = 6.
					GameingController.Instance.CameraControllerMemory.setSmoothing(2+Mathf.Abs(m_velocity.y/5));
                    
                    // Thrust runs only while jump is held and energy remains. Each second it
                    // spends flyPowerUse and adds flySpeedMax plus gravity to upward speed.
                    if (m_jumpButtonDown && flyPowerValue>0)
                    {
                        if (flyPowerValue<=0)
                        {
                            AudioController.Instance.StopBearSound();
                            flyPowerValue = 0;
                        }
                        else
                        {
                            flyPowerValue -= flyPowerUse * Time.deltaTime;
                        if (m_velocity.y < flyPowerValueMax)
                        {                     
                         
                              m_velocity.y += (flySpeedMax + gravity) * Time.deltaTime;                           
                        }
                        else
                        {
                            m_velocity.y = flyPowerValueMax;
                        }
                        }
                    }
                   
                       else if (m_velocity.y <= 0 ) 
                       {
                            m_jumpButtonDown = false;
                            AudioController.Instance.StopBearSound();
                            setPlayerState(ActionState.JumpDown);
							setFlyFireStartAndStop(false);
                        }
					
                    // Touching ground at any point ends the flight in Idle.
                    if (m_controller.isGrounded)
                    {
                        m_jumpButtonDown = false;
						setFlyFireStartAndStop(false);
                        AudioController.Instance.StopBearSound();
                        setPlayerState(ActionState.Idle);
                    }
                }
                break;
            #endregion
            #region 攻击
            #region 攻击1
            case ActionState.Attack1:
                m_velocity = Vector2.zero;
                // Holding attack once Attack1 has called attackReady1 chains to Attack2. Otherwise
                // Attack1 stands still until its clip ends.
                if (isAttack && m_attackButtonDown)
                {
                    
                    setPlayerState(ActionState.Attack2);
                }
                else
                {
                    if (!m_animation.isPlaying)
                    {
                        setPlayerState(ActionState.Idle);                      
                    }
                }
                break;
            #endregion
            #region 攻击2
            case ActionState.Attack2:

                // Attack2 moves the controller directly because velocity is zeroed right after and
                // move() would apply nothing.
                if (isAttack2Move)
                {                    
                    m_velocity.x = attack2MoveSpeed * dir;                                        
                    m_controller.Move(new Vector3(m_velocity.x, m_velocity.y, 0) * Time.deltaTime);  
                }
                m_velocity = Vector2.zero;
                if (isAttack && m_attackButtonDown)
                {
                    setPlayerState(ActionState.Attack3);
                }
                else
                {
                    if (!m_animation.isPlaying)
                    {
                        setPlayerState(ActionState.Idle);
                    }
                }
                break;
            #endregion
            #region 攻击3
            case ActionState.Attack3:
                m_velocity.x = 0;
                // Forward drift for Attack3 shrinks by 0.5 per frame and is applied in the facing
                // direction.
                if (isAttackMove)
                {
                    
                    if (attackMoveSpeed > 0)
                    {
                        attackMoveSpeed -= 0.5f;
                    }
                    m_velocity.x = dir * attackMoveSpeed;
                }
                if (isAttack && m_attackButtonDown)
                {
                    setPlayerState(ActionState.Attack4);
                }
                else
                {
                    if (!m_animation.isPlaying)
                    {
                        isAttackMove = false;
                        setPlayerState(ActionState.Idle);
                    }
                }
                break;
            #endregion
            #region 攻击4
            // Attack4 ends the combo. All three Attack4 states hold still and clear the drift flag
            // when their clip ends, with Attack4Start leading into Attack4.
            case ActionState.Attack4:
                m_velocity.x = 0;
                if (!m_animation.isPlaying)
                {
                    isAttackMove = false;
                    setPlayerState(ActionState.Idle);
                }
                break;
            case ActionState.Attack4Start:
                m_velocity.x = 0;
                if (!m_animation.isPlaying)
                {
                    isAttackMove = false;
                    setPlayerState(ActionState.Attack4);
                }
                break;
            case ActionState.Attack4End:
                m_velocity.x = 0;
                if (!m_animation.isPlaying)
                {
                    isAttackMove = false;
                    setPlayerState(ActionState.Idle);
                }
                break;
            #endregion
            #endregion
            #region 跑
            #region 推箱子跑的起跳跳跃下落判定处理
            case ActionState.PushBallStop:
                setRunState();
                // Jumping to Fly is allowed when grounded or when SampleHeight2 is at most 1.3
                // above ground. Unlike Run, this check does not look at energy.
                if (m_jumpButtonDown && (m_controller.isGrounded || SampleHeight2(transform.position) <= 1.3f))
                {
                    if (!isPushStoneZone)
                    {
                        setPlayerState(ActionState.Fly);
                    }
                }
                else if (m_attackButtonDown && m_controller.isGrounded)
                {                    
                        setPlayerState(ActionState.Attack1);
                }
                else if (!m_controller.isGrounded && SampleHeight2(transform.position) > 1.3f)
                {
                    setPlayerState(ActionState.JumpDown);
                }
                SetAtkSprite();
                break;

            #endregion
            #region 跑的起跳跳跃下降判定处理
            case ActionState.Run:
            // Run and PushBall share this handler. PushBall without input becomes PushBallStop,
            // while Run becomes Idle.
            case ActionState.PushBall:
                setRunState();

                curSpeed = runSpeed;
                // A blocked path ahead zeroes velocity3.x.
                if (forwardHasMap)
                {
                    velocity3.x = 0;
                }
               
                // Checks later in this case still run this frame, so a later transition replaces
                // the Idle set here.
                if (x == 0)
                {
                    if (state == ActionState.PushBall)
                    {
                        setPlayerState(ActionState.PushBallStop);
                    }
                    else
                    {
                        setPlayerState(ActionState.Idle);
                    }                   
                }
                else if (SampleForwardObj() != null)
                {
                    // Attack facing any sampled object lifts it and records its tag. A Box1 ahead
                    // without attack starts pushing. The break skips the jump and attack checks
                    // for this frame.
                    if (m_attackButtonDown)
                    {
                        myThronTag = SampleForwardObj().tag;
                        m_boxAI = SampleForwardObj().GetComponent<MyThron>();
                        setPlayerState(ActionState.Raise);
                        break;
                    }
                    else if (SampleForwardObj().tag == "Box1")
                    {
                        m_boxAI = SampleForwardObj().GetComponent<MyThron>();
                        setPlayerState(ActionState.Push);
                    }
                  
                }
                else if (m_boxAI != null)
                {
                    m_boxAI.SetBoxState(MyThron.BoxState.None);
                    m_boxAI = null;
                }


                // Taking off here needs energy above zero and ground contact, or SampleHeight2 of
                // at most 1.3. It is blocked inside a push-stone zone.
                if (m_jumpButtonDown && (m_controller.isGrounded || SampleHeight2(transform.position) <= 1.3f) && flyPowerValue>0)
                {
                    if (!isPushStoneZone)
                    {
                        setPlayerState(ActionState.Fly);
                    }
                }
                else if (m_attackButtonDown && m_controller.isGrounded)
                {

                    if (isFightBoss3)
                    {
                        setPlayerState(ActionState.BangQiu);
                    }
                    else
                    {
                        setPlayerState(ActionState.Attack1);
                    }

                }
                else if (!m_controller.isGrounded && SampleHeight2(transform.position) > 1.5f)
                {
                    setPlayerState(ActionState.JumpDown);
                }                
                SetAtkSprite();
                break;
                #endregion
            #endregion
            #region 死亡
            case ActionState.Die:
              

                break;
            #endregion
            #region 滑赶
            case ActionState.HuaGan:
                m_velocity = Vector2.zero;
                // Jump leaves HuaGan into Fly and resets the jump state. sliderLineRaycaseFire
                // must be non-null here, because Initlization sets it to null.
                if (m_jumpButtonDown)
                {
                    setPlayerState(ActionState.Fly);
                    isJumpAttack = false;
                    jumpInterrupt = false;
                    jumpAttackTime = 0;
                    jumpCount = 0;
                    sliderLineRaycaseFire.SetHuaGanState(SliderLineRayCaseFire.actionState.Wait);
                }
                break;
            case ActionState.HuaGanEnd:
                setDir(1);
                // Rebuilt from huaGanEndVector2 each frame, so the deltaTime bump does not add up.
                // With x 8 and a 0.016 frame, the x velocity is 8.016 facing right, since
                // setDir(1) runs first.
                huaGanEndVector2Temp = huaGanEndVector2;
                if (huaGanEndVector2Temp.x > 0)
                { huaGanEndVector2Temp.x += Time.deltaTime; }
                
                if (dir == -1)
                {
                    m_velocity.x = huaGanEndVector2Temp.x * dir;
                }
                else if (dir == 1)
                {
                    m_velocity.x = huaGanEndVector2Temp.x * dir;

                }
                // When the clip ends the knockback is restored and the character falls.
                if (!m_animation.isPlaying)
                {
                    attackBack = attackBackMax;
                    setPlayerState(ActionState.JumpDown);
                }

                break;
            #endregion
            #region 待机
            #region 待机处理步骤
            case ActionState.Idle:
                // Standing more than 1.5 above ground while not grounded counts as falling.
                if(!m_controller.isGrounded && SampleHeight2(transform.position) > 1.5f)
                {
                    setPlayerState(ActionState.JumpDown);
                }
                else
                {
                    SetAtkSprite();
                    curSpeed = runSpeed;
                    if (!isScriptControl)
                    {
                        // Script control freezes the idle countdown.
                        idleTime -= Time.deltaTime;
                        if (idleTime <= 0)
                        {
                            // The integer overload of Random.Range excludes its upper bound, so
                            // rand is 0, 1 or 2. The return skips the jump and attack checks for
                            // this frame.
                            int rand = Random.Range(0, 3);
                            switch (rand)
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
                            return;
                        }
                    }
                    setRunState();                  
                    
                    // Jumping from Idle goes straight to Fly when energy remains. There is no
                    // ground jump state here.
                    if (m_jumpButtonDown && m_controller.isGrounded && flyPowerValue>0)
                    {
                        setPlayerState(ActionState.Fly);
                    }
                    else if (m_attackButtonDown && m_controller.isGrounded)
                    {
                        // Attack facing a Box1 or Box2 lifts it. Facing any other object does
                        // nothing. Facing nothing starts an attack, or the hammer swing in the
                        // Boss3 fight.
                        if (SampleForwardObj() != null)
                        {
                            if (SampleForwardObj().tag == "Box1" || SampleForwardObj().tag == "Box2")
                            {
                                if (m_attackButtonDown)
                                {
                                    myThronTag = SampleForwardObj().tag;
                                    m_boxAI = SampleForwardObj().GetComponent<MyThron>();
                                    setPlayerState(ActionState.Raise);
                                }

                            }
                        }
                        else { 
                  
                            if (isFightBoss3)
                            {
                                setPlayerState(ActionState.BangQiu);
                            }
                            else
                            {                        
                                setPlayerState(ActionState.Attack1);
                            }
                        }


                    }
                }
                break;
            #endregion
            #region 待机2
            // Idle variations accept the same jump and attack as Idle and return to Idle when
            // their clip ends.
            case ActionState.Idle2:
                setRunState();                
                if (m_jumpButtonDown && m_controller.isGrounded && flyPowerValue > 0)
                {
                    setPlayerState(ActionState.Fly);
                }
                else if (m_attackButtonDown && m_controller.isGrounded)
                {
                    if (isFightBoss3)
                    {
                        setPlayerState(ActionState.BangQiu);
                    }
                    else
                    { 
                        setPlayerState(ActionState.Attack1);
                    }
                }
                if (!m_animation.isPlaying)
                {
                    setPlayerState(ActionState.Idle);
                }                
                break;
            #endregion
            #region 待机3
            case ActionState.Idle3:
                setRunState();
                if (m_jumpButtonDown && m_controller.isGrounded && flyPowerValue > 0)
                {
                    setPlayerState(ActionState.Fly);
                }
                else if (m_attackButtonDown && m_controller.isGrounded)
                {
                    if (isFightBoss3)
                    {
                        setPlayerState(ActionState.BangQiu);
                    }
                    else
                    {
                       setPlayerState(ActionState.Attack1);
                    }
                }
                if (!m_animation.isPlaying)
                {
                    setPlayerState(ActionState.Idle);
                }
                break;
            #endregion
            #region 待机4
            case ActionState.Idle4:
                setRunState();
                if (m_jumpButtonDown && m_controller.isGrounded && flyPowerValue > 0)
                {
                    setPlayerState(ActionState.Fly);
                }
                else if (m_attackButtonDown && m_controller.isGrounded)
                {
                    if (isFightBoss3)
                    {
                        setPlayerState(ActionState.BangQiu);
                    }
                    else { 
                       setPlayerState(ActionState.Attack1);
                    }
                }
                if (!m_animation.isPlaying)
                {
                    setPlayerState(ActionState.Idle);
                }
                break;
            #endregion  
            #endregion
            #region 跳跃
            #region 跳跃一段起跳
            // Launch state lasting one frame. It sets upward speed and moves on to Jump1_1 at
            // once. Push and HuaGaninterrupt enter jumps through it.
            case ActionState.Jump1_0:
                m_velocity.y = curJumpSpeed;                
                setPlayerState(ActionState.Jump1_1);
                break;
            #endregion
            #region 跳跃一段
            // These checks are separate ifs, so several can fire in one frame, and the last
            // setPlayerState wins.
            case ActionState.Jump1_1:
                if (!isJumpAttack && m_attackButtonDown)
                {
                    setPlayerState(ActionState.JumpAttack1);
                }
                if (jumpCount < jumpCountMax && m_jumpButtonDown)

                {
                    setPlayerState(ActionState.Jump2_0);
                }
                if (m_velocity.y <= 0)
                {
                    setPlayerState(ActionState.JumpDown);
                }
                if (m_velocity.x != 0)
                {
                    if (SampleForwardObj() && SampleForwardObj().tag == "Box1")
                    {
                        if (m_boxAI == null)
                        {
                            m_boxAI = SampleForwardObj().GetComponent<MyThron>();
                        }
                        setPlayerState(ActionState.Push);
                    }
                }
                break;
            #endregion
            #region 跳跃二段起跳
            // Second-stage launch using jump2Speed, also lasting one frame.
            case ActionState.Jump2_0:                
                m_velocity.y = jump2Speed;                
                setPlayerState(ActionState.Jump2_1);
                break;
            #endregion
            #region 跳跃二段
            case ActionState.Jump2_1:
                if (!isJumpAttack && m_attackButtonDown)
                {
                    setPlayerState(ActionState.JumpAttack1);
                }
                if (m_velocity.y <= 0)
                {
                    setPlayerState(ActionState.JumpDown);
                }
                else if (isJumpBed && m_velocity.y <=14 && flyPowerValue > 0&&m_jumpButtonDown)
                {
                    setPlayerState(ActionState.Fly);
                }
                // Moving into a Box1 in midair switches to pushing it, keeping any box already
                // held.
                if (m_velocity.x != 0)
                {
                    if (SampleForwardObj() && SampleForwardObj().tag == "Box1")
                    {
                        if (m_boxAI == null)
                        {
                            m_boxAI = SampleForwardObj().GetComponent<MyThron>();
                        }
                        setPlayerState(ActionState.Push);
                    }
                }
                break;
            #endregion
            #region 跳跃攻击
            case ActionState.JumpAttack1:
                m_velocity.x = 0;
                if (!m_animation.isPlaying)
                {
                    setPlayerState(ActionState.Idle);
                }
                break;
            #endregion
            #region 跳跃攻击往下
            case ActionState.JumpAttackDown:
                m_velocity.x = 0;
                // Speeds below the floor are clamped, which caps the dive at jumpAttDownSpeedMax.
                if (m_velocity.y < jumpAttDownSpeedMax)
                {
                    m_velocity.y = jumpAttDownSpeedMax;
                }
                // Within 1.8 of the ground the landing strike plays. Higher up, jump with energy
                // cancels the dive into Fly.
                if (SampleHeight2(transform.position) < 1.8f|| m_controller.isGrounded)
                {
                    setPlayerState(ActionState.JumpAttack1);
                }
                else
                {
                    if (m_jumpButtonDown && flyPowerValue > 0)
                    {
                            setPlayerState(ActionState.Fly);
                        } 
                   
                }
                break;
            #endregion
            #region 跳跃下降
            case ActionState.JumpDown:
                //球箱子判定
                if (m_velocity.x != 0)
                {
                    if (SampleForwardObj() && SampleForwardObj().tag == "Box1")
                    {
                        if (m_boxAI == null)
                        {
                            m_boxAI = SampleForwardObj().GetComponent<MyThron>();
                        }
                        setPlayerState(ActionState.Push);
                    }
                }
                // On drift maps, falling switches to Piao at once and skips the checks below.
                if (mapType == MapType.PiaoLuo)
                {
                    setPlayerState(ActionState.Piao);
                    
                    break;
                }
                #region 下降时候的长按判定
                // Fly, then attack, are checked in order, so an attack in the same frame overrides
                // the Fly request.
                if (m_jumpButtonDown && flyPowerValue > 0)
                {
                    setPlayerState(ActionState.Fly);
                }
                if (m_attackButtonDown)
                {
                    if (isFightBoss3)
                    {
                        setPlayerState(ActionState.BangQiuJump);
                    }
                    else
                    {
                    setPlayerState(ActionState.JumpAttackDown);
                    }
                }
                // Below 15 upward speed, camera smoothing follows speed: falling at -30 gives 2 +
                // 6 = 8.
                if (m_velocity.y < 15)
                {
					
					GameingController.Instance.CameraControllerMemory.setSmoothing(2+Mathf.Abs(m_velocity.y/5));
                   
                }

                #endregion
                // Landing counts as grounded or less than 1.1 above ground. It clears the jump and
                // attack state, plays the landing effect and returns to Idle.
                if (m_controller.isGrounded || SampleHeight2(transform.position) < 1.1f)
                {
                    isJumpAttack = false;
                    jumpInterrupt = false;
                    jumpAttackTime = 0;
                    jumpCount = 0;
                    showJumpGroundEff();
                    setPlayerState(ActionState.Idle);
                }

                // Re-enables a held rope collider while falling, so the rope can be grabbed again.
                if (tengmanBoxCollider)
                {
                    tengmanBoxCollider.enabled = true;
                    isJumpAttack = false;
                    jumpInterrupt = false;
                    jumpAttackTime = 0;
                    
                }
                break;
            #endregion
            #endregion
            #region 受击
            case ActionState.UnderAttack:
                // Knockback x loses 1 per second: 6 becomes 5.5 after half a second, always
                // pushing away from facing.
                if (attackBack.x > 0)
                {
                    attackBack.x -= Time.deltaTime;                                
                }                  

                
                if (dir == -1)
                {
                  
                    m_velocity.x = attackBack.x * -dir;
                }
                else if (dir == 1)
                {    
                    m_velocity.x = attackBack.x * -dir;
                }
                
                if (!m_animation.isPlaying)
                {
                    attackBack = attackBackMax;
                    setPlayerState(ActionState.Idle);
                }
                break;
            #endregion
            #region 藤蔓
            case ActionState.TengmanSetPlayerPos:
                m_velocity.x = 0;
                isTengman = true;
                // Slides toward the rope point at 20 units per second and counts as arrived within
                // 0.1.
                transform.position = Vector3.MoveTowards(transform.position, tengmanPos, Time.deltaTime * 20f);
                timer += Time.deltaTime;
                if (Vector3.Distance(transform.position, tengmanPos) < 0.1f )
                {
                  
                    setPlayerState(ActionState.TengmanReady0);
                }
                break;
            case ActionState.TengmanReady0:
                Vector3 pos = transform.position;
                // More than 0.71 above the rope point (y minus point plus 0.5 over 1.21) starts
                // alignment again.
                if (pos.y - tengmanPos.y + 0.5f > 1.21f)
                {        
                    setPlayerState(ActionState.TengmanSetPlayerPos);   
                }
                m_velocity = Vector2.zero;
                // tengmanJump handles the jump. A horizontal press moves along the rope if
                // allowed, otherwise drops. Attack drops with isJumpAttack set, which blocks a
                // jump attack on the way down.
                if (m_jumpButtonDown)
                {
                    tengmanJump();
                }
                //向前
                if (x !=0)
                {
                    if (tengmanIsCanMove)
                    {
                        setPlayerState(ActionState.TengmanMove0);
                    }
                    else
                    {
                        setPlayerState(ActionState.JumpDown);
                    }
                }
                //起跳
                if (m_attackButtonDown )
                {
                    isJumpAttack = true;
                    setPlayerState(ActionState.JumpDown);        
                }

                break;
            case ActionState.TengmanMove0:
                
                pos = transform.position;
                if (pos.y - tengmanPos.y + 0.5f > 1.21f)
                {
                    setPlayerState(ActionState.TengmanSetPlayerPos);
                }
                
                if (m_jumpButtonDown)
                {
                    tengmanJump();
                }
                // Adds one unit in the facing direction on top of whatever run set this frame.
                m_velocity.x += 1 * dir;
                if (!tengmanIsCanMove)
                {
                    setPlayerState(ActionState.JumpDown);
                }

                //起跳
                if (m_attackButtonDown)
                {
                    isJumpAttack = true;
                    setPlayerState(ActionState.JumpDown);
                }
                break;
            // Second rope pose. It works like TengmanReady0 and moves into TengmanMove1.
            case ActionState.TengmanReady1:
                pos = transform.position;
                if (pos.y - tengmanPos.y + 0.5f > 1.21f)
                {
                    setPlayerState(ActionState.TengmanSetPlayerPos);
                }
                if (m_jumpButtonDown)
                {
                    tengmanJump();
                }
                m_velocity = Vector2.zero;
                if (x!=0)
                {
                    if (tengmanIsCanMove)
                    {
                        setPlayerState(ActionState.TengmanMove1);
                    }
                    else
                    {
                        setPlayerState(ActionState.JumpDown);
                    }
                }
                //起跳
                if (m_attackButtonDown)
                {
                    isJumpAttack = true;
                    setPlayerState(ActionState.JumpDown);
                }
                break;

            case ActionState.TengmanMove1:
                pos = transform.position;
                if (pos.y - tengmanPos.y + 0.5f > 1.21f)
                {
                    setPlayerState(ActionState.TengmanSetPlayerPos);
                }
                
                if (m_jumpButtonDown)
                {
                    tengmanJump();
                }
                m_velocity.x += 1 * dir;
                if (!tengmanIsCanMove)
                {
                    setPlayerState(ActionState.JumpDown);
                }

                //起跳
                if (m_attackButtonDown)
                {
                    isJumpAttack = true;
                    setPlayerState(ActionState.JumpDown);
                }
                break;

            #endregion
            #region 吊环
            case ActionState.DiaoHuanSetPlayerPos:
                m_velocity.x = 0;
                // Ring alignment works like the rope: 20 units per second toward diaoHuanPos,
                // arriving within 0.1, then DiaoHuan.
                transform.position = Vector3.MoveTowards(transform.position, diaoHuanPos, Time.deltaTime * 20f);
                if (Vector3.Distance(transform.position, diaoHuanPos) < 0.1f)
                {
                    setPlayerState(ActionState.DiaoHuan);
                }
                isDiaohuan = true;
                break;
            case ActionState.DiaoHuan:
                //跳跃
                if (m_jumpButtonDown)
                {
                    m_jumpButtonUp = false;
                    m_jumpButtonDown = false;
                    diaohuanJump();
                }              
                break;
            #endregion
            #region 推箱子  
            case ActionState.Push:
                curSpeed = pushSpeed;
                // Jumping off a box releases it with zero velocity back under ItemSceneController
                // and launches through Jump1_0.
                if (m_jumpButtonDown)
                {
                    m_jumpButtonDown = false;
                    setPlayerState(ActionState.Jump1_0);
                    m_boxAI.m_velocity = Vector2.zero;
                    m_boxAI.SetBoxState(MyThron.BoxState.None);
                    m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                    m_boxAI = null;
                }
                else
                {
                    // Releasing a move button lets go of the box, so the checks below see no box.
                    if (m_leftMoveBtnUp || m_rightMoveBtnUp)
                    {
                        m_leftMoveBtnUp = m_rightMoveBtnUp = false;
                        m_boxAI.SetBoxState(MyThron.BoxState.None);
                        m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                        m_boxAI = null;
                    }
                    if (x == 0)
                    {
                        setPlayerState(ActionState.Idle);
                        if (m_boxAI != null)
                        {
                            m_boxAI.m_velocity = Vector2.zero;
                            m_boxAI.SetBoxState(MyThron.BoxState.None);
                        }
                    }
                    else if (m_boxAI!=null)
                    {
                        if (SampleForwardObj())
                        {
                            if (SampleForwardObj().collider.tag != "Box1")
                            {                           
                                m_boxAI.SetBoxState(MyThron.BoxState.None);
                                m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                                m_boxAI = null;
                                setPlayerState(ActionState.Run);
                            }
                            else if (m_attackButtonDown)
                            {
                                myThronTag = SampleForwardObj().tag;
                                setPlayerState(ActionState.Raise);
                            }
                            else
                            {
                                m_velocity.x = dir * curSpeed;
                                m_boxAI.m_velocity.x = dir * curSpeed;
                                m_boxAI.curState = MyThron.BoxState.Push;
                            }
                        }
                        else
                        {
                            m_boxAI.SetBoxState(MyThron.BoxState.None);
                            m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                            m_boxAI = null;
                            setPlayerState(ActionState.Run);
                        }
                    }
                }
                break;
            #endregion
            #region 举起箱子
            case ActionState.Raise:
                // Raise holds still until another call changes the state.
                m_velocity.x = 0;
                break;
            #region 举着待机
            case ActionState.RaiseIdle:
                // A blocked path ahead stops the carrier.
                if (forwardHasMap)
                {
                    
                    m_velocity.x = 0;
                }
                // Switches only the base-layer clip; the carry pose stays on layer 1.
                if (x == 0)
                {
                    setPlayerAnimation(ActionState.Idle);
                }
                else
                {
                    setPlayerAnimation(ActionState.Run);
                }
                if (m_attackButtonDown)
                {
                    // Attack throws: standing on ground gives IdleThrow, while moving or airborne
                    // gives RunThrow.
                    if (m_velocity.x == 0 && m_controller.isGrounded)
                    {
                        setPlayerState(ActionState.IdleThrow);
                    }
                    else if (m_velocity.x != 0 || !m_controller.isGrounded)
                    {
                        setPlayerState(ActionState.RunThrow);
                    }
                }
                if (m_jumpButtonDown)
                {
                    m_jumpButtonDown = false;
                    // Jumps while carrying are limited by raiseBoxJumpCountMax, and landing resets
                    // the count.
                    if (jumpCount < raiseBoxJumpCountMax)
                    {
                        m_velocity.y = curJumpSpeed;                        
                        jumpCount++;
                    }
                } 
                break;
            #endregion
            #region 待机时投正     
            case ActionState.IdleThrow:  
                // Throwing a Box1 toward a blocked path pushes the thrower back by throwBack for
                // the throw's duration.
                if (throwIsBack && myThronTag == "Box1")
                {
                    m_velocity.x = -dir * throwBack;
                }
                timer += Time.deltaTime;
                // After m_runThrowExitTime (0.4 s) the state returns to Idle and the carry setting
                // is turned off.
                if (timer >= m_runThrowExitTime)
                {
                    setPlayerState(ActionState.Idle);
                    SetCharacterRaise(false);
                }
                break;
            #endregion
            #region 跑着投掷     
            case ActionState.RunThrow:
                if (throwIsBack && myThronTag == "Box1")
                {
                    m_velocity.x = -dir * throwBack;
                }
                timer += Time.deltaTime;
                if (timer >= m_runThrowExitTime)
                {
                    setPlayerState(ActionState.Idle);
                    SetCharacterRaise(false);
                }
                break;
                #endregion

            #endregion
            #region 动画播放中
            case ActionState.CG:
                if (!m_animation.isPlaying)
                {
                    // Outside the contest and arena modes the penguin controller object is
                    // activated when the opening clip ends.
                    if (!UIActivity.isPlayZBS && !UIActivity.isPlayLeiTaiSai)
                    {
                        GameingController.Instance.PenguinControllerMemory.gameObject.SetActive(true);
                    }                    
                    GameingUIController.Instance.initCollectTips();
                    setPlayerState(ActionState.Idle);
                    UIActivity.isPlayStart = true;
                }
                break;
            #endregion 
            default:
                // Any state without its own case returns to Idle when its clip stops.
                if (!m_animation.isPlaying)
                {
                    setPlayerState(ActionState.Idle);
                }
                break;
        }
    }
    /// <summary>
    /// Returns true when dir points toward other. With my.x at 0, other.x at 3 and dir 1 it returns
    /// true. Equal x counts as other being on the left.
    /// </summary>
    private bool isFront(GameObject my, GameObject other, int dir)
    {
        int newDir = (my.transform.position.x < other.transform.position.x) ? -1 : 1;
        if (newDir == -1)
        {
            if (dir == 1)
            {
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

    public void addRunEffect()
    {

	  // Takes a run effect from the spawn pool, places it at the player's feet and parents it
	  // under InitObjParent.
	  GameObject effectClone=BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("Bear_RunEffect");
        effectClone.transform.position = transform.position;
        effectClone.name = "kk_10";
        effectClone.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
    }

    #region 攻击事件
    /// <summary>
    /// Opens the combo window that Attack1 to Attack3 read. The next setPlayerState closes it.
    /// </summary>
    public void attackReady1()
    {
        isAttack = true;
    }
    public void attackReady2()
    {
        isAttack = true;
    }
    public void attackReady3()
    {
        isAttack = true;
    }

    #endregion
    

    /// <summary>
    /// Reapplies the current knockback, pushing away from facing.
    /// </summary>
    public void eventUnderAttack()
    {
        if (dir == -1)
        {
            m_velocity.x = attackBack.x * -dir;
            m_velocity.y = attackBack.y;
        }
        else if (dir == 1)
        {
            m_velocity.x = attackBack.x * -dir;
            m_velocity.y = attackBack.y;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // Trigger handling is left entirely to the base class.
        base.OnTriggerEnterBase(other);
    }
    void OnTriggerExit(Collider other)
    {

        base.OnTriggerExitBase(other);
       
    }
    
    /// <summary>
    /// The two rope callbacks alternate Ready1 and Ready0.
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
    /// The attack flag stays set until AttackEnd or skillEnd clears it; Update does not reset it
    /// each frame.
    /// </summary>
    public override void Attack()
    {
        m_attackButtonDown = true;
    }
    public override void AttackEnd()
    {
        m_attackButtonDown = false;
    }

  
    #region 序列帧动画
    #region 大爪子序列帧动画

    public void attQbEffStart()
    {
        // Switching the effect off first means an effect that is already active is enabled again.
        attackEffect[0].SetActive(false);
        attackEffect[0].SetActive(true);
    }
    public void attQbEffEnd()
    {
        attackEffect[0].SetActive(false);
    }
    #endregion

    #endregion
    public void RaiseEnd()
    {
        Debug.Log("raiseEnd");
    }
    /// <summary>
    /// Returns to Idle when called.
    /// </summary>
    public void ThrowEnd() {
        setPlayerState(ActionState.Idle);
    }
    void SetAtkSprite()
    {
     
    }

    public override void UnderAttack(int damage)
    {
        base.UnderAttack(damage);
    }

    /// <summary>
    /// Sets the jump flag that act reads. Update clears it after one frame except in Fly.
    /// </summary>
    public override void JumpButtonDown()
    {
        m_jumpButtonDown = true;
    }

    public override void JumpButtonUp()
    {
        m_jumpButtonUp = true;
    }

    public void HuaGaninterrupt()
    {
        // Reattaches to the scene root, restores control and scale, then launches a jump.
        // jumpCount -1 passes Jump1_1's check against jumpCountMax 1.
        transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
        m_isController = true;
        transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        jumpCount = -1;
        setPlayerState(ActionState.Jump1_0);
    }

    public override void skillEnd()
    {
        // Idle and DiaoHuan are left alone, RaiseIdle stays as it is, and every other state
        // returns to Idle. The attack flag and drift are cleared in all cases.
        switch (state)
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
        isAttackMove = false;
        m_attackButtonDown = false;
    }

    public override void Rest()
    {
        // Returns a held box to the scene item parent and forgets the rope references.
        if (m_boxAI)
        {
            m_boxAI.transform.parent = ItemSceneController.Instance.transform;
        }
        tengmanGameObject = null;
        tengmanBoxCollider = null;
    }

    public void shoot1()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_attack1Clip, false);
        GameObject newGo = Instantiate(bullet1) as GameObject;
        PlayerBullet playerBullet = newGo.GetComponent<PlayerBullet>();
        // Damage is truncated to int: atcDamage 10 times att1 1.25 gives 12.
        playerBullet.init(this, dir, (int)(atcDamage * att1));
        newGo.transform.position = new Vector3(shootPos.position.x,shootPos.position.y,0);


        // Muzzle effect turned to the facing direction and destroyed after 2.5 seconds.
        GameObject effectClone = (GameObject)Instantiate(att12Effs) as GameObject;

        if (dir == -1)
        {
            effectClone.transform.rotation = Quaternion.Euler(0f,-90f,0f);
        }
        else if (dir == 1)
        {
            effectClone.transform.rotation = Quaternion.Euler(0f,90f,0f);
        }
        effectClone.transform.position = new Vector3(shootPos.position.x,shootPos.position.y,0);
        Destroy(effectClone, 2.5f);
    }
    public void shoot2()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_attack2Clip, false);
        GameObject newGo = Instantiate(bullet2) as GameObject;
        PlayerBullet playerBullet = newGo.GetComponent<PlayerBullet>();
        playerBullet.init(this, dir, (int)(atcDamage * att2));        
        newGo.transform.position = new Vector3(shootPos.position.x, shootPos.position.y, 0);
       
        GameObject effectClone = (GameObject)Instantiate(att12Effs) as GameObject;
        if (dir == -1)
        {
            effectClone.transform.rotation = Quaternion.Euler(0f,-90f, 0f);
        }
        else if (dir == 1)
        {
            effectClone.transform.rotation = Quaternion.Euler(0f,90f, 0f);
        }
        effectClone.transform.position = new Vector3(shootPos.position.x,shootPos.position.y,0);
       Destroy(effectClone, 2.5f);
    }
    public void shoot3()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_attack3Clip, false);
        GameObject rocketClone = (GameObject)Instantiate(rocket) as GameObject;
        RocketControl rocketControl = rocketClone.GetComponent<RocketControl>();
        // The rocket targets the first enemy on screen if there is one. Otherwise its target is
        // not assigned here.
        if (ItemSceneController.Instance.getEnemysInScreen().Count > 0)
        {
            rocketControl.target = ItemSceneController.Instance.getEnemysInScreen()[0].transform;
        }
        else {
        }
        rocketControl.init(this, dir, (int)(atcDamage * att3));
        rocketClone.transform.position = new Vector3(shootPos.position.x,shootPos.position.y,0);
    }
    public void shoot4()
    {
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear4_attack4Clip, false);
        // Fires four rockets, one from each shoot position, all aimed at the same first on-screen
        // enemy.
        for (int i = 0; i < 4; i++)
        {
            GameObject rocketClone = (GameObject)Instantiate(rocket) as GameObject;
            RocketControl rocketControl = rocketClone.GetComponent<RocketControl>();
            if (ItemSceneController.Instance.getEnemysInScreen().Count > 0)
            {
                rocketControl.target = ItemSceneController.Instance.getEnemysInScreen()[0].transform;
            }
            else { }
            switch (i)
            {
                case 0:
                    rocketClone.transform.position = new Vector3(shootPos.position.x,shootPos.position.y,0);
                    break;
                case 1:
                    rocketClone.transform.position = new Vector3(shootPos2.position.x,shootPos2.position.y,0);
                    break;
                case 2:
                    rocketClone.transform.position = new Vector3(shootPos3.position.x,shootPos3.position.y,0);
                    break;
                case 3:
                    rocketClone.transform.position = new Vector3(shootPos4.position.x,shootPos4.position.y,0);
                    break;
                default:
                    rocketClone.transform.position = new Vector3(shootPos.position.x,shootPos.position.y,0);
                    break;
            }

            rocketControl.init(this, dir, (int)(atcDamage * att4));
        }
      
    }
    void shoot4End()
    { 
     

    }

    #region 跳跃攻击
    public void jumpAtt()
    {
        // Registers area damage within jumpAttDis with attJumpPower knockback. The particle clone
        // is stopped and played to restart it, and destroyed after 1.2 seconds.
        addAtcEvent((int)(atcDamage * attJump), jumpAttDis, attJumpPower,false);
        GameObject effectClone = (GameObject)Instantiate(jumpLand.gameObject) as GameObject;
        ParticleSystem particleSystem = effectClone.GetComponent<ParticleSystem>();
        particleSystem.Stop();
        particleSystem.Play();
        effectClone.transform.position = new Vector3(shootPos.position.x, shootPos.position.y, 0);
        Destroy(effectClone, 1.2f);
    }
    #endregion
    #region 使用武器
    /// <summary>
    /// Sound latch for attackBangQiu, reset by every setPlayerState. Repeated calls within one
    /// state play the sound once.
    /// </summary>
    bool playAttBangQiuSound = false;
    public void attackBangQiu()
    {
        if (!playAttBangQiuSound)
        {
            playAttBangQiuSound=true;
            AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear1_attack2Clip, false);        
        }
        // Damage is registered on every call, even when the sound is skipped.
        addAtcEvent((int)(atcDamage * attBoss3),attack3dis, attPower3,true);
    }


    #endregion
}
