/*
 * MyBear is the shared base for a bear character that is either player-driven or an AI foe. It
 * keeps movement tuning, velocity parts, prop timers and contact flags. UpdateBase is the
 * per-frame entry: it ticks prop 1, the scene-prop timers and a forward raycast. move and
 * setGravity turn m_velocity, velocity2 and velocity3 into CharacterController motion, and
 * UnderAttack takes HP from the shared gameCache and ends the run at zero. State changes go
 * through the virtual setPlayerState, which is empty here. Initlization must run first, because it
 * fetches gameCache and resets everything through InitBear.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The virtual hooks in this class (setPlayerState, JumpButtonDown, Attack and the rest) have empty
/// bodies, so calls to them from here do nothing unless a subclass overrides them; the fields are
/// the state those methods share.
/// </summary>
public class MyBear : MyActor
{
    /// <summary>
    /// TYPE_HUMAN is an alias of TYPE_Player, so both names are value 0 and TYPE_AI is 1.
    /// UnderAttack uses the value to choose which HP pool a hit comes out of in arena mode.
    /// </summary>
    public enum PlayerType
    {
        TYPE_Player = 0,    // 角色
        TYPE_HUMAN = TYPE_Player,
        TYPE_AI             // AI
    }
    public PlayerType PLAYER_TYPE = PlayerType.TYPE_Player;
    /// <summary>
    /// Animation clips are looked up as bearname plus an ActionState name, so with this default the
    /// carry-idle clip is "Bear_RaiseIdle".
    /// </summary>
    public string bearname = "Bear_";
    public Animation m_animation;
    public float att1 = 1;
    public float att2 = 1;
    public float att3 = 1;
    public float att4 = 1;
    public float attJump = 1;
	public float attBoss3 = 4;
	public float walkSpeed = 4;
	public float runSpeed = 10;
	public float pushCoe = 0.6f;
    [HideInInspector]
    public float curSpeed;
    /// <summary>
    /// piaoluoXSpeed is the run speed on PiaoLuo maps, and piaoluoSpeed is the fall-speed limit
    /// setGravity holds there.
    /// </summary>
    [HideInInspector]
    public float piaoluoXSpeed = 15;
    [HideInInspector]
    public float piaoluoSpeed = -20;
    [HideInInspector]
    public float piaoluofuSpeed = 10;
    /// <summary>
    /// velocity2 is an extra horizontal push that move bleeds toward zero at speedDown per second;
    /// while sliding (isHua) it also supplies part of the vertical motion.
    /// </summary>
    [HideInInspector]
    public Vector3 velocity2 = Vector3.zero;
    /// <summary>
    /// velocity3 is added to the horizontal motion in move, and jumpBedOnGround clears it on
    /// landing after a bounce bed.
    /// </summary>
    [HideInInspector]
    public Vector3 velocity3 = Vector3.zero;
    public Transform BearHandTras;
    [HideInInspector]
    public bool isClimb = false;
    [HideInInspector]
    public bool isJumpBed = false;
    /// <summary>
    /// itemTimeAtt counts up toward itemTimeAttMax in itemAttEnemy. Starting it at the max makes
    /// the first call after prop 1 begins fire at once.
    /// </summary>
    public float itemTimeAttMax = 0.8f;
    protected float itemTimeAtt = 0.8f;
    public Vector2 attPower1 = Vector2.zero;
    public Vector2 attPower2 = Vector2.zero;
    public Vector2 attPower3 = Vector2.zero;
    public Vector2 attPower4 = Vector2.zero;
    public float pushSpeed;
    [HideInInspector]
    public float xPos;
    [HideInInspector]
    public MapType mapType = MapType.Normal;
    protected string XAxis = "Horizontal";
    protected string YAxis = "Vertical";
    protected string JumpButton = "Jump";
    protected string AttackButton = "Fire1";
	/// <summary>
	/// curJumpSpeed is set to jumpBed while inside a bounce-bed trigger, and it goes back to
	/// jumpSpeed when the bear leaves the trigger.
	/// </summary>
	public float jumpSpeed = 25;
	public float jump2Speed = 25;
    public float jumpBed = 25;
    [HideInInspector]
    public float huapoRotation;
    [HideInInspector, NonSerialized]
    public GameingCacheController gameCache = new GameingCacheController();
    [HideInInspector]
    public bool isPushStone = false;
    [HideInInspector]
    public bool isPushStoneZone = false;
    /// <summary>
    /// With speedDown 10 at 60 frames per second, velocity2.x loses about 0.167 each frame, so a
    /// push of 5 reaches the 0.3 snap after about 29 frames.
    /// </summary>
    public float speedDown = 10;
    public float piaoSpeedMax = 10;
    [HideInInspector]
    public int jumpCount = 0;
    public Transform itemPos;
    public Vector2 attackBackMax = new Vector2(6, 12);
    protected float x;
    protected float y;
    /// <summary>
    /// atcDamage is set by GetAtcDamage in InitBear; scene prop 35 doubles it while its timer runs.
    /// </summary>
    protected int atcDamage;
    private int tempAtcDamager;
    public float m_runThrowExitTime;
    public string myThronTag;
    /// <summary>
    /// UnderAttack, DropBox, run and the trigger handlers read this state to choose a branch;
    /// setPlayerState in this class does not write it.
    /// </summary>
    public ActionState state = ActionState.Idle;
    public bool m_isController = true;
    public float gravity = 45;
    /// <summary>
    /// m_velocity.x comes from run and m_velocity.y from setGravity, jumps and bounce beds; move
    /// consumes both each frame.
    /// </summary>
    public Vector2 m_velocity = Vector2.zero;
    public Transform m_hand;
    private bool m_isOpetionbuttonDown = false;
    private bool m_isOpetionbuttonUp = false;
    public float curJumpSpeed;
    protected bool jumpInterrupt;
    [HideInInspector]
    public bool isHua = false;
    [HideInInspector]
    public bool isJump = false;
    [HideInInspector]
    public bool isRaiseBox = false;
    public Transform oPointPlayer;
    public Vector2 huaGanEndVector2 = new Vector2(10, 5);
    protected Vector2 huaGanEndVector2Temp = Vector2.zero;
    /// <summary>
    /// The event is static, so every bear shares one subscriber list; SetPropEvent raises it with a
    /// scene-prop id when that prop's timer ends.
    /// </summary>
    public static event PlayScenePropEffectDelegete PlayPropEffectEvent;
    public CharacterController m_controller;
    public GameObject m_mesh;
    [HideInInspector]
    public bool m_leftMoveBtnDown = false;
    [HideInInspector]
    public bool m_rightMoveBtnDown = false;
    [HideInInspector]
    public bool m_leftMoveBtnUp = false;
    [HideInInspector]
    public bool m_rightMoveBtnUp = false;
    public Transform raiseBox1;
    public Transform raiseBox2;
    public Transform raiseBox3;
    public float raiseBox1Time;
    [HideInInspector]
    public bool isFightBoss3 = false;
    [HideInInspector]
    public bool isDiantiOut = false;
    /// <summary>
    /// The first damaging hit in UnderAttack sets this, and from then on UnderAttack ignores damage
    /// until InitBear clears it.
    /// </summary>
    internal bool isSuper;
    public SliderLineRayCaseFire sliderLineRaycaseFire;

    public GameObject eff_hua_dust;
    public GameObject eff_hua_ice;

    public GameObject jiangluosan2;
    public GameObject myJiangluosan;

    protected HuaGanAI huaganAI;
    protected Vector3 huaGanTempPos = Vector3.zero;

    protected GameObject tengmanGameObject;
    protected BoxCollider tengmanBoxCollider;
    protected bool isTengmanJump = false;

    protected float tengmanColdTime = 0.5f;
    protected bool tengmanIsCanMove = true;
    protected float tengmanSetPlayerPosTime;
    protected bool isSetTengmanPos = false;

    public Vector3 tengmanPos = Vector3.zero;

    protected BoxCollider diaohuanBoxCollider;
    protected Vector3 diaoHuanPos = Vector3.zero;

    /// <summary>
    /// originScale and targetScale are reset in InitProp1About from the controller's original scale
    /// and updated each time prop 1 is released.
    /// </summary>
    private float originScale = 1.5f;
    private float targetScale = 2.3f;
    public float scaleSpeed = 0.1f;
    private Vector3 curScale = Vector3.one;

    private GameObject chijinbiEffect;
    private int score;

    /// <summary>
    /// length2 is the range of the short second ray in SampleForwardObj that looks for a Map
    /// collider just ahead.
    /// </summary>
    private float length2 = 1.6f;
    public float throwBack = 2;

    [HideInInspector]
    public MyBear_LTS_AI bear_ai;

    public GameObject jumpGroundEffect;

    /// <summary>
    /// Spawns the landing effect at the bear's feet and destroys it after 1.1 seconds; nothing is
    /// spawned while the UI's suspendedMemory flag is set.
    /// </summary>
    public void showJumpGroundEff()
    {
        if(GameingUIController.Instance.suspendedMemory)
        {
            return;
        }
        GameObject jumpEff = Instantiate(jumpGroundEffect) as GameObject;
        jumpEff.transform.position = transform.position;
        Destroy(jumpEff, 1.1f);
    }

    private UnderAttackFont atkFont;
    private GameObject atkFontObj;

    internal int dieType;

    /// <summary>
    /// hit and ray are shared fields, so SampleForwardObj and every SampleHeight variant overwrite
    /// each other's origin, direction and hit data.
    /// </summary>
    public RaycastHit hit;
    private Ray ray;
    /// <summary>
    /// Filled in Initlization with the "Map" layer mask, so the ground probes ignore every other
    /// layer.
    /// </summary>
    private int groundLaskLayer;
    /// <summary>
    /// 射线长度
    /// </summary>
    public float m_rayLength;
    internal GameObject HitObj;
    public bool forwardHasMap;
    public bool throwIsBack = false;

    /// <summary>
    /// propData holds the table row of the scene prop picked up most recently, and scenePropId
    /// holds its id.
    /// </summary>
    private DataSceneProp propData = new DataSceneProp();
    private int scenePropId = 0;
    /// <summary>
    /// 场景道具时间控制
    /// </summary>
    private float scenePropTimer = 0;
    /// <summary>
    /// The magnet prop (33) rescans gold every refreshTime seconds rather than every frame.
    /// </summary>
    private float refreshTime = 0.2f;

    private List<GameObject> goldList = new List<GameObject>();
    private List<GameObject> goldPoolList = new List<GameObject>();

    /// <summary>
    /// Each scene prop 33–37 has its own scan timer, remaining duration and running flag, so
    /// several can run at once and a repeat pickup refreshes only its own duration.
    /// </summary>
    private float sceneProptimer33;
    private float sceneProptimer34;
    private float sceneProptimer35;
    private float sceneProptimer36;
    private float sceneProptimer37;
    private float bufftime33;
    private float bufftime34;
    private float bufftime35;
    private float bufftime36;
    private float bufftime37;
    private bool isRun33 = false;
    private bool isRun34 = false;
    private bool isRun35 = false;
    private bool isRun36 = false;
    private bool isRun37 = false;
    /// <summary>
    /// Used by prop 36 to hold the HP values from before its bonus so they can be put back when it
    /// ends.
    /// </summary>
    private int bearMaxHpTemp;
    private int bearcurHpTemp;

    /// <summary>
    /// The order is prop 1 checks, then scene-prop timers, then the forward raycast. A subclass
    /// calls it from its own update; Prop2Update does nothing.
    /// </summary>
    public virtual void UpdateBase()
    {
        Prop1Update();
        Prop2Update();
        RunSceneProp();
        SampleForwardObj();
    }

    public void setPlayerType(PlayerType type)
    {
        this.PLAYER_TYPE = type;
    }

    /// <summary>
    /// On the Windows editor x comes from the "Horizontal" axis, and on Android it comes from
    /// moveX. On any other platform x keeps its previous value.
    /// </summary>
    public void atcBase()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            x = Input.GetAxis("Horizontal");
        } else if(Application.platform == RuntimePlatform.Android)
        {
            x = this.moveX;
        }
    }

    /// <summary>
    /// Hits are ignored during prop 1 or a jump attack, during prop 34 or the pet 5 skill, and
    /// while isSuper is set. Otherwise the hit lands: a carried box is dropped, HP is reduced, a
    /// damage number is shown, and the run ends if HP reaches zero.
    /// </summary>
    public virtual void UnderAttack(int damage)
    {
        if (isSupperProp || state == ActionState.JumpAttack1 || state == ActionState.JumpAttackDown)
        {
            return;
        }
        // isSupperProp2 is the flag scene prop 34 sets on
        // GameingController.Instance.PlayerControllerMemory.
        if (isSupperProp2)
        {
            return;
        }

        // Set by doPet5Skill and cleared by endPet5Skill.
        if (isSuperPetSkill) {
            return;
        }

        if (!isSuper)
        {
            // DropBox throws the box only in RaiseIdle or PiaoStart. In any other state the box
            // still held in m_boxAI is released here with the Drop state and put back under
            // ItemSceneController.
            DropBox();
            if (m_boxAI != null)
            {
                m_boxAI.SetBoxState(MyThron.BoxState.Drop);
                m_boxAI.transform.parent = ItemSceneController.Instance.transform;
                m_boxAI = null;
            }

            isSuper = true;
            AudioController.Instance.PlayBearSound(AudioController.Instance.m_bear_hurtClip);
            // With pet 3 selected, incoming damage goes through MyTools.PetPassiveSkillsValus
            // before it is subtracted, and the damage number shows the changed value.
            if (GameBean.player_selectPetID == 3) {
                damage = (int)MyTools.PetPassiveSkillsValus(damage);
            }

            // In arena mode the AI bear's HP is kept in bearCurHP_LTS and the player's in
            // bearCurHP; outside arena mode every bear uses bearCurHP.
            if (UIActivity.isPlayLeiTaiSai) {
                if (PLAYER_TYPE == PlayerType.TYPE_AI) {
                    gameCache.gameDataMemory.bearCurHP_LTS -= damage;
                } else {
                    gameCache.gameDataMemory.bearCurHP -= damage;
                }
            } else {
                gameCache.gameDataMemory.bearCurHP -= damage;
            }

            BearMainController.s_bearMainController.BearGameCacheControllerMemory.UpdateHp();
            // The RaiseIdle clip is set to play once so a carry pose does not loop; the hurt state
            // is skipped while sliding, so the slide goes on.
            if (state != ActionState.Hua)
            {
                m_animation[bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
                setPlayerState(ActionState.UnderAttack);
            }

            // The damage number comes from the spawn pool and sits 2 units above the bear, showing
            // for example "-15" for 15 damage; the field reference is cleared once it is set up.
            atkFontObj = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("underAttackFont");
            atkFontObj.SetActive(true);
            atkFontObj.transform.position = transform.position + new Vector3(0, 2, 0);
            atkFont = atkFontObj.GetComponent<UnderAttackFont>();
            atkFont.showString = "-" + damage;
            atkFont.IniFunc();
            atkFontObj = null;
            BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
            // Arena result: over_type 1 when the player's HP reaches zero and 0 when the AI's
            // does. The AI branch also updates the foe HP bar and tells bear_ai about the hit.
            if (UIActivity.isPlayLeiTaiSai) {
                bool isOver = false;
                int over_type = 0;
                if ((int)PLAYER_TYPE == (int)PlayerType.TYPE_Player) {
                    if (gameCache.gameDataMemory.bearCurHP <= 0) {
                        isOver = true;
                        over_type = 1;
                    }
                } else {
                    if (gameCache.gameDataMemory.bearCurHP_LTS <= 0) {
                        isOver = true;
                        over_type = 0;
                    }

                    if (bear_ai != null) {
                        bear_ai.UnderAttack();
                    }

                    GameingUIController.Instance.setJinbieleitaiFoeHp(gameCache.gameDataMemory.bearCurHP_LTS, gameCache.gameDataMemory.bearMaxHP_LTS);
                }

                // Disabling the component stops Unity from calling its Update; dieType is reset so
                // the next death starts from the default.
                if (isOver) {
                    UIActivity.isPlayStart = false;
                    setPlayerState(ActionState.Die);
                    enabled = false;
                    dieType = 0;
                    GameingUIController.Instance.openJinbileitaiEnd(over_type);
                }
            } else if (gameCache.gameDataMemory.bearCurHP <= 0)
            {
                // In a normal run, death with dieType 0 opens the game-over UI after the 2-second
                // coroutine; any other dieType opens it at once.
                UIActivity.isPlayStart = false;
                setPlayerState(ActionState.Die);
                enabled = false;
                if (dieType == 0)
                {
                    StartCoroutine(IeOpenGameOverUI());
                } else
                {
                    GameingUIController.Instance.OpenGameOverUI(0);
                }
                dieType = 0;
            }
        }
    }

    /// <summary>
    /// Waits 2 seconds of scaled time before opening the game-over UI, leaving time for the death
    /// animation set just before.
    /// </summary>
    private IEnumerator IeOpenGameOverUI()
    {
        yield return new WaitForSeconds(2f);
        GameingUIController.Instance.OpenGameOverUI(0);
    }

    /// <summary>
    /// Empty in this class; every state change requested from here takes effect only through an
    /// override.
    /// </summary>
    public virtual void setPlayerState(ActionState state)
    {
    }

    /// <summary>
    /// atcBase copies this into x on Android.
    /// </summary>
    [HideInInspector]
    public float moveX
    {
        get;
        set;
    }

    /// <summary>
    /// JumpButtonDown, JumpButtonUp, Attack, AttackEnd and skillEnd are empty here, for subclasses
    /// to fill in.
    /// </summary>
    public virtual void JumpButtonDown()
    {

    }

    public virtual void JumpButtonUp()
    {

    }

    public virtual void Attack()
    {

    }

    public virtual void AttackEnd()
    {

    }

    public virtual void skillEnd()
    {

    }

    /// <summary>
    /// With any horizontal input the bear enters PushBall while pushing a stone, or Run otherwise.
    /// With x at 0 the state is left as it is.
    /// </summary>
    protected void setRunState()
    {
        if (x != 0)
        {
            if (isPushStone)
            {
                setPlayerState(ActionState.PushBall);
            }
            else
            {
                setPlayerState(ActionState.Run);
            }
        }
    }

    /// <summary>
    /// Nothing moves while pet 1's skill is active. Otherwise the horizontal move is m_velocity.x +
    /// velocity2.x + velocity3.x with m_velocity.y vertically. When sliding it is velocity2.x
    /// horizontally and velocity2.y + m_velocity.y vertically. Velocities are scaled by
    /// Time.deltaTime because Move takes a displacement.
    /// </summary>
    protected void move()
    {
        if(null == GameingController.Instance)
        {
            return;
        }
        if (!GameingController.Instance.PenguinControllerMemory.m_pet1isReleseSkill)
        {
            if (!isHua)
            {
                // velocity2.x is pulled toward zero from either side; a step can overshoot past
                // zero, and the 0.3 snap stops it swinging back and forth around it.
                if (velocity2.x > 0)
                {
                    velocity2.x -= speedDown * Time.deltaTime;
                }
                else if (velocity2.x < 0)
                {
                    velocity2.x += speedDown * Time.deltaTime;
                }
                if (Mathf.Abs(velocity2.x) < 0.3f)
                {
                    velocity2.x = 0;
                }
                m_controller.Move(new Vector3(m_velocity.x + velocity2.x + velocity3.x, m_velocity.y, 0) * Time.deltaTime);
            }
            else
            {
                m_controller.Move(new Vector3(velocity2.x, velocity2.y + m_velocity.y, 0) * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Landing after a bounce bed hands control back from scripted movement. When not sliding, a
    /// tenth of velocity3.x carries on as velocity2.x: 20 becomes 2, which then bleeds off in move.
    /// If GameingController.Instance is null the method returns before velocity3 is cleared.
    /// </summary>
    public void jumpBedOnGround()
    {
        if (isJumpBed)
        {
            isJumpBed = false;
            isScriptControl = false;
            isJump = false;
            if (!isHua)
            {
                scriptState = 0;
                velocity2.x = velocity3.x / 10;
                if(null == GameingController.Instance)
                {
                    return;
                }
                GameingController.Instance.CameraControllerMemory.resetSmoothing();
            }
        }
        velocity3 = Vector2.zero;
    }

    /// <summary>
    /// The parameters hide the fields of the same names, so callers pick the speeds. Only the size
    /// is chosen here; the final line applies the stick direction, for example x = -0.8 with
    /// runSpeed 10 gives -10.
    /// </summary>
    protected void run(float runSpeed, float walkSpeed)
    {
        switch (mapType)
        {
            case MapType.Normal:
            case MapType.JumpJump:
            case MapType.HuaPo:
            default:
                {
                    if (state == ActionState.PushBall)
                    {
                        // SampleHeight2 measures the drop to ground from 1 unit above a point. A
                        // larger drop under the bear than one unit ahead in dir means the ground
                        // rises ahead, so pushing uphill goes at half walk speed, 2 for walkSpeed
                        // 4.
                        if (SampleHeight2(transform.position) > SampleHeight2(transform.position + Vector3.right * dir))
                        {
                            m_velocity.x = walkSpeed * 0.5f;
                        }
                        else
                        {
                            m_velocity.x = walkSpeed;
                        }
                    }
                    else
                    {
                        // The 0.6 threshold splits walk from run: x = 0.5 walks and x = 0.8 runs.
                        m_velocity.x = Mathf.Abs(x) > 0.6f ? runSpeed : walkSpeed;
                    }
                    break;
                }
            case MapType.PiaoLuo:
                m_velocity.x = Mathf.Abs(x) > 0.6f ? piaoluoXSpeed : walkSpeed;
                break;
        }
        m_velocity.x *= Mathf.Sign(x);
    }

    /// <summary>
    /// While isScriptControl is set, scriptState overrides input: -1 holds still and drops the jump
    /// and attack presses, 0 drives right, 1 drives left, and any other value leaves x alone. Call
    /// it after reading input so the override wins.
    /// </summary>
    protected void scriptAct()
    {
        if (isScriptControl)
        {
            switch (scriptState)
            {
                case -1:
                    x = 0;
                    m_jumpButtonDown = false;
                    m_attackButtonDown = false;
                    break;
                case 0:
                    x = 1;
                    break;
                case 1:
                    x = -1;
                    break;
                default:
                    break;
            }
        }
    }

    public float getX()
    {
        return x;
    }

    public float getY()
    {
        return y;
    }

    /// <summary>
    /// No change while pet 1's skill is active. On PiaoLuo maps the fall is limited to
    /// piaoluoSpeed: with gravity 45 and 0.02 s frames, -19.5 becomes -20.4, and the next frame
    /// sets it back to -20. Every other map type keeps accelerating.
    /// </summary>
    protected void setGravity()
    {
        if(null == GameingController.Instance)
        {
            return;
        }
        if (!GameingController.Instance.PenguinControllerMemory.m_pet1isReleseSkill)
        {
            switch (mapType)
            {
                case MapType.Normal:
                    m_velocity.y -= gravity * Time.deltaTime;
                    break;
                case MapType.PiaoLuo:
                    if (m_velocity.y > piaoluoSpeed)
                    {
                        m_velocity.y -= gravity * Time.deltaTime;
                    }
                    else
                    {
                        m_velocity.y = piaoluoSpeed;
                    }
                    break;
                default:
                    m_velocity.y -= gravity * Time.deltaTime;
                    break;
            }
        }
    }

    /// <summary>
    /// While prop 1 is active, every itemTimeAttMax seconds this sends an attack of 99999 through
    /// addAtcEvent, with a radius equal to the sphere collider's radius times the bear's x scale.
    /// </summary>
    protected void itemAttEnemy(int damage)
    {
        if (isSupperProp)
        {
            itemTimeAtt += Time.deltaTime;
            if (itemTimeAtt > itemTimeAttMax)
            {
                itemTimeAtt = 0;
                addAtcEvent(99999, m_sphererCollider.radius * transform.localScale.x, Vector2.zero, false);
            }
        }
    }

    /// <summary>
    /// 触发道具飘落结束粒子
    /// </summary>
    public void piaoluoEnd(Transform tranf)
    {
        GameObject jiangluosanObj = (Instantiate(myJiangluosan) as GameObject);
        jiangluosanObj.transform.localScale = tranf.parent.localScale;
        jiangluosanObj.transform.position = tranf.position;
        jiangluosanObj.transform.rotation = tranf.parent.rotation;
    }

    public int getDamage()
    {
        return atcDamage;
    }

    /// <summary>
    /// isSupperProp marks prop 1 (the giant form) as active; UnderAttack and OnTriggerEnterBase
    /// read it.
    /// </summary>
    public bool isSupperProp;
    public Vector3 curTengmanPos;
    public bool isTengman;
    public Vector3 curDiaohuanPos;
    public bool isDiaohuan;
    private float bigOff;
    private float curScaleTemp;
    public bool isReleseing = false;
    public bool isBig = false;
    /// <summary>
    /// The sphere collider is the area prop 1 attacks with; it is enabled only between releasing
    /// prop 1 and HidePropDuartion.
    /// </summary>
    private SphereCollider m_sphererCollider;
    public ParticleSystem prop1Start;
    public ParticleSystem[] wudiList;
    private DataShopItem prop1Data;
    /// <summary>
    /// duarTime is the time left on the AI's prop 1; isAI_Skill_HuDun reports whether it is above
    /// zero.
    /// </summary>
    private float duarTime;

    /// <summary>
    /// Caches the sphere collider and clears every prop 1 flag. The prop's duration comes from the
    /// first shop-item entry, and both scales come from the controller's original bear scale.
    /// </summary>
    private void InitProp1About()
    {
        if (m_sphererCollider == null)
        {
            m_sphererCollider = (SphereCollider)GetComponent(typeof(SphereCollider));
        }
        isBig = false;
        isReleseing = false;
        isSupperProp = false;
        itemTimeAtt = itemTimeAttMax;
        m_sphererCollider.enabled = false;
        prop1Start.gameObject.SetActive(false);
        prop1Data = GameData.DATA_ShopItem[0];
        originScale = BearMainController.s_bearMainController.bearOriginalScale.x;
        targetScale = BearMainController.s_bearMainController.bearProp1ScaleOffese * originScale;
    }

    /// <summary>
    /// 行动道具1
    /// </summary>
    public void ReleseProp1()
    {
        originScale = transform.lossyScale.x;
        targetScale = BearMainController.s_bearMainController.bearProp1ScaleOffese * transform.localScale.x;
        transform.localScale *= BearMainController.s_bearMainController.bearProp1ScaleOffese;
        m_animation[bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
        DropBox();
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_item_invincibleClip);
        m_sphererCollider.enabled = true;
        isBig = true;
        SetBearPosWhenProp1();
        isSupperProp = true;
        itemTimeAtt = itemTimeAttMax;
        curScaleTemp = originScale;
        prop1Start.gameObject.SetActive(true);
        prop1Start.Play();
        float time = 0;
        // With pet 2 the duration goes through MyTools.PetPassiveSkillsValus; otherwise it is the
        // shop item's buffTime.
        if (GameBean.player_selectPetID == 2)
        {
            time = MyTools.PetPassiveSkillsValus(prop1Data.buffTime);
        }
        else
        {
            time = prop1Data.buffTime;
        }
        // The Invoke is by method name; InitBear cancels it so a restart does not shrink a bear
        // that has already been reset.
        Invoke("HidePropDuartion", time);
        Debug.Log("熊的道具一持续时间是 " + time);
    }

    /// <summary>
    /// AI 行动道具1
    /// </summary>
    public void ReleseProp1_LTS()
    {
        if (duarTime > 0) {
            duarTime = prop1Data.buffTime;
            return;
        }

        originScale = transform.lossyScale.x;
        targetScale = BearMainController.s_bearMainController.bearProp1ScaleOffese * transform.localScale.x;
        transform.localScale *= BearMainController.s_bearMainController.bearProp1ScaleOffese;
        m_animation[bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
        DropBox();
        AudioController.Instance.PlayBearSound(AudioController.Instance.m_item_invincibleClip);
        m_sphererCollider.enabled = true;
        isBig = true;
        SetBearPosWhenProp1();
        isSupperProp = true;
        itemTimeAtt = itemTimeAttMax;
        curScaleTemp = originScale;
        prop1Start.gameObject.SetActive(true);
        prop1Start.Play();
        duarTime = prop1Data.buffTime;
        StartCoroutine(SkillTimeUpdata());
        Debug.Log("熊的道具一持续时间是 " + duarTime);
    }

    public bool isAI_Skill_HuDun()
    {
        if(duarTime > 0)
        {
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// Counts duarTime down once per frame. When it reaches zero, HidePropDuartion ends the prop.
    /// </summary>
    private IEnumerator SkillTimeUpdata()
    {
        while (duarTime > 0)
        {
            duarTime -= Time.deltaTime;
            yield return null;
        }
        HidePropDuartion();
    }

    /// <summary>
    /// The G key releases prop 1 from the keyboard. While isReleseing is set, the hang point under
    /// a vine or ring is worked out again every frame from the current scale.
    /// </summary>
    public void Prop1Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            ReleseProp1();
        }
        if (isReleseing)
        {
            if(isTengman)
            {
                // The height term reduces to height × scaleY + 0.6 below the vine: with height 1.4
                // and scale 1.5 that is 2.1 + 0.6 = 2.7 below curTengmanPos.y.
                tengmanPos = new Vector3(transform.position.x, curTengmanPos.y - m_controller.height * 1.5f * transform.localScale.y / 1.5f - 0.6f, transform.position.z);
                setPlayerState(ActionState.TengmanSetPlayerPos);
            }
            if(isDiaohuan)
            {
                diaoHuanPos = new Vector3(transform.position.x, curDiaohuanPos.y - m_controller.height * 1.5f * transform.localScale.y / 1.5f - 0.6f, transform.position.z);
                setPlayerState(ActionState.DiaoHuanSetPlayerPos);
            }
        }    
    }

    /// <summary>
    /// 熊释放道具一后 设置熊的XY轴坐标
    /// 使熊无论大小都在同一个平面上
    /// </summary>
    private void SetBearPosWhenProp1()
    {
        if (isTengman)
        {
            tengmanPos = new Vector3(transform.position.x, curTengmanPos.y - m_controller.height * 1.5f * transform.localScale.y / 1.5f - 0.6f, transform.position.z);
            setPlayerState(ActionState.TengmanSetPlayerPos);
        }
        if (isDiaohuan)
        {
            diaoHuanPos = new Vector3(transform.position.x, curDiaohuanPos.y - m_controller.height * 1.5f * transform.localScale.y / 1.5f - 0.6f, transform.position.z);
            setPlayerState(ActionState.DiaoHuanSetPlayerPos);
        }
    }

    /// <summary>
    /// Turns on the prop 1 flag and shows the duration from buffTime (declared in MyActor) in the
    /// prompt text.
    /// </summary>
    public void UseProp(float _buffTime)
    {
        isSupperProp = true;
        buffTime = _buffTime;
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("使用无敌道具，持续" + buffTime);
    }

    internal bool isSupperProp2 = false;
    [HideInInspector]
    public bool isSuperPetSkill = false;
    [Space(10)]
    public GameObject pet5Skill;

    public void Prop2Update()
    {
        if (isSupperProp)
        {
        }
    }

    public void ShowPropDuration()
    {

    }

    /// <summary>
    /// Ends prop 1. It stops any ball pushing and returns to Idle, divides the scale back, and
    /// fixes the hang position at the new size. It also clears the flags, stops the particles, and
    /// turns off the sphere collider. The start effect object is hidden 0.3 seconds later by
    /// PropEnd, leaving the stopped systems time to finish.
    /// </summary>
    public void HidePropDuartion()
    {
        Debug.Log("HidePropDuartion");
        if (state == ActionState.PushBall || state == ActionState.PushBallStop)
        {
            isPushStone = false;
            isPushStoneZone = false;
            setPlayerState(ActionState.Idle);
        }
        transform.localScale /= BearMainController.s_bearMainController.bearProp1ScaleOffese;
        SetBearPosWhenProp1();
        isBig = false;
        isSupperProp = false;
        curScaleTemp = targetScale;
        prop1Start.Stop();
        for (int i = 0; i < wudiList.Length; i++)
        {
            wudiList[i].Stop();
        }
        Invoke("PropEnd", 0.3f);
        m_sphererCollider.enabled = false;
        if (PLAYER_TYPE == PlayerType.TYPE_AI) {
            Debug.Log("道具时间到 11111111111111111111111111");
        }
    }

    public void PropEnd()
    {
        prop1Start.gameObject.SetActive(false);
    }

    private OrganBase organBase;

    /// <summary>
    /// The first block runs only while prop 1 is active and handles what the giant bear smashes.
    /// The second chain runs for every contact: bounce beds, level end, pickups, spikes, vines,
    /// rings and boxes, and only the first matching tag is handled.
    /// </summary>
    public virtual void OnTriggerEnterBase(Collider other)
    {
        if (isSupperProp)
        {
            if (other.CompareTag("DropOrgan"))
            {
                Debug.Log("释放道具一 碰到机关： " + other.name);
                organBase = other.GetComponent<OrganBase>();
                if (organBase)
                {
                    organBase.Drop();
                }
            } else if (other.CompareTag("Enemy"))
            {
                Debug.Log("释放道具一 碰到怪物： " + other.name);
                other.GetComponent<MyEnemy>().isDieFly = true;
                addAtcEvent(9999, m_sphererCollider.radius * transform.localScale.x, Vector2.zero, false);
            }
            else if (other.CompareTag("Scene_Boom"))
            {
                Debug.Log("释放道具一 碰到蘑菇");
                other.GetComponent<BoomControl>().PlayerEnter();
            } else if (other.CompareTag("Box1") || other.CompareTag("Box2")) {
                // Boxes take 999 damage with a (10, 10) knock in the bear's direction, and sliding
                // into one also destroys it.
                other.GetComponent<MyThron>().UnderAttack(999, dir, new Vector2(10, 10), true);
                if (state == ActionState.Hua) {
                    other.GetComponent<MyThron>().Die();
                }
            } else if (other.CompareTag("Scene_Grass")) {
                other.GetComponent<Sceneitem>().UnderAttack(999, dir, new Vector2(10, 10), true);
            }
        }

        if (other.CompareTag("Scene_BengChuang"))
        {
            // While carrying a box, the bounce only sets vertical speed so the carry pose stays.
            // Otherwise it enters Jump1_0 with curJumpSpeed at jumpBed, and it clears
            // jumpInterrupt first so the full bounce height is kept.
            if (state == ActionState.RaiseIdle)
            {
                curJumpSpeed = jumpBed;
                m_velocity.y = curJumpSpeed;
            }
            else
            {
                jumpInterrupt = false;
                curJumpSpeed = jumpBed;
                setPlayerState(ActionState.Jump1_0);
            }
        }
        else if (other.CompareTag("Scene_PassLevel"))
        {
            // At the level end, player and pet layers are set, control and the carried box are
            // dropped, the bear faces the camera and the combat UI fades. The win music plays, and
            // endLevel runs 2.5 seconds later.
            MyTools.SetPlayerLayerMask(TagLayerManager.Layer_Player);
            MyTools.SetPetLayerMask(TagLayerManager.Layer_Pet);
            m_isController = false;
            DropBox();
            endLevelPlayAnimation();
            GameingController.Instance.HideCombatUi(true, 0.5f, Ease.OutQuad);
            GameingUIController.Instance.isHitPassLevelPoint = true;
            AudioController.Instance.PlayBackSound(AudioController.Instance.m_ui_gameWinClip, true);
            Invoke("endLevel", 2.5f);
            GameingController.Instance.CameraControllerMemory.isEnd = true;
        }
        else if (other.CompareTag("Scene_AddScore"))
        {
            // The value is the part of the object's name after the first underscore, so a name
            // like "X_20" gives 20. Values above 499 count as a gem; the rest count as gold.
            score = int.Parse(other.collider.gameObject.name.Split('_')[1]);
            HitCollectItemShowUIController.Instance.CollectItemObj = (other.gameObject);
            if (score > 499)
            {
                gameCache.AddGem();
                chijinbiEffect = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("CollectEfct");
                HitCollectItemShowUIController.Instance.GoldFly(score, 1);
            }
            else
            {
                gameCache.AddGold();
                chijinbiEffect = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("chijingbi2");
                AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_get_goldClip);

                // In ZBS mode each gold pickup also adds 20 points to the score.
                if (UIActivity.isPlayZBS)
                {
                    GameingUIController.Instance.addScores(20);
                }
 
                HitCollectItemShowUIController.Instance.GoldFly(score, 0);
            }

            // Pooled gold (with a GoldAI) is reset, taken out of GoldPooList and returned to the
            // pool; other items are destroyed and taken out of the scene's near-item list. If
            // GameingController.Instance is null the method returns here, before the effect is
            // placed.
            if (other.GetComponent<GoldAI>())
            {
                other.GetComponent<GoldAI>().reset();

                if(null == GameingController.Instance)
                {
                    return;
                }

                GameingController.Instance.GoldPooList.Remove(other.gameObject);
                BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(other.gameObject);
                
            }
            else
            {
                Destroy(other.gameObject);
                ItemSceneController.Instance.SceneNearitemList.Remove(other.gameObject);
            }

            // The pickup effect is moved to where the item was and unparented, so it stays in
            // place after the item has gone.
            chijinbiEffect.transform.position = other.transform.position;
            chijinbiEffect.transform.parent = null;
            chijinbiEffect = null;
        }

        else if (other.CompareTag("Scene_AddHP"))
        {
            // A dropped blood vial: its HP is its name; it goes back to the pool.
            gameCache.Aspirine(float.Parse(other.name));
            // Taking the vial out of GoldPooList also keeps magnet prop 33, which walks that list,
            // from pulling it afterwards.
            GameingController.Instance.GoldPooList.Remove(other.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(other.gameObject);
        }

        else if (other.CompareTag("Scene_dici"))
        {
            // Spikes only show a floating 3D text above the hazard, parented under InitObjParent;
            // HP is not changed in this branch.
            GameObject obj = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("ShowText3d");
            obj.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
            obj.transform.position = other.collider.gameObject.transform.position + new Vector3(0, 1, 0);
            ShowText3D st = obj.GetComponent<ShowText3D>();
            st.m_showString = "血量 - 10";
            st.Initlization();
            obj = null;
            st = null;
        }

        else if (other.CompareTag("Scene_Tengman"))
        {
            // Vines are ignored while carrying a box. Otherwise the bear is set to hang 2.2 ×
            // controller height below the vine, 3.08 for height 1.4. A giant bear under prop 1
            // hangs 1.5 further down, at 4.58.
            if (isRaiseBox)
            {
                return;
            }
            AudioController.Instance.m_bearAudioSource.Stop();
            tengmanIsCanMove = true;
            isTengmanJump = true;
            tengmanGameObject = other.gameObject;
            tengmanBoxCollider = tengmanGameObject.GetComponent<BoxCollider>();
            curTengmanPos = other.transform.position;
            if (isSupperProp)
            {
                tengmanPos = new Vector3(transform.position.x, other.transform.position.y - m_controller.height * 2.2f - 1.5f, transform.position.z);
            }
            else
            {
                tengmanPos = new Vector3(transform.position.x, other.transform.position.y - m_controller.height * 2.2f, transform.position.z);
            }
            setPlayerState(ActionState.TengmanSetPlayerPos);
        }
        else if (other.CompareTag("Scene_DiaoHuan"))
        {
            // Rings are ignored while carrying a box. The bear's x is snapped to the ring and z
            // set to 0, and it hangs 2 × controller height below, 2.8 for height 1.4, or 1.5 more
            // under prop 1.
            if (isRaiseBox)
            {
                return;
            }
            isTengman = false;
            AudioController.Instance.m_bearAudioSource.Stop();
            ItemSceneController.Instance.DiaohuanControllerMemory.resetCollider(true);
            diaohuanBoxCollider = other.GetComponent<BoxCollider>();
            curDiaohuanPos = other.transform.position;
            if (isSupperProp)
            {
                diaoHuanPos = new Vector3(other.transform.position.x, other.transform.position.y - m_controller.height * 2f - 1.5f, 0);
            }
            else
            {
                diaoHuanPos = new Vector3(other.transform.position.x, other.transform.position.y - m_controller.height * 2f, 0);
            }
            setPlayerState(ActionState.DiaoHuanSetPlayerPos);

        } else if (other.CompareTag("Box1") || other.CompareTag("Box2"))
        {
            if(state == ActionState.Hua) {
                other.GetComponent<MyThron>().Die();
            }
        }

    }

    public virtual void OnTriggerStayBase(Collider other)
    {

    }

    /// <summary>
    /// Leaving a bounce bed restores the normal jumpSpeed. Leaving a vine turns its BoxCollider
    /// back on after tengmanJump disabled it, and clears the hang flags.
    /// </summary>
    public virtual void OnTriggerExitBase(Collider other)
    {
        if (other.CompareTag("Scene_BengChuang"))
        {
            curJumpSpeed = jumpSpeed;
        }
        else if (other.CompareTag("Scene_PassLevel"))
        {

        }
        else if (other.CompareTag("Scene_AddScore"))
        {

        }
        else if (other.CompareTag("Scene_dici"))
        {

        }
        else if (other.CompareTag("Scene_Tengman"))
        {
            Debug.Log("离开藤蔓");
            tengmanIsCanMove = false;
            if (tengmanBoxCollider != null)
            {
                tengmanBoxCollider.enabled = true;
            }
            isTengman = false;
        }
        else if (other.CompareTag("Scene_DiaoHuan"))
        {
        }
        else if (other.CompareTag("Scene_OperationBox"))
        {
        }
    }

    /// <summary>
    /// Turns the bear toward the camera before the Win state so the celebration faces the viewer.
    /// </summary>
    void endLevelPlayAnimation()
    {
        transform.LookAt(BearCameraController.Instance.transform, Vector3.up);
        setPlayerState(ActionState.Win);
    }

    /// <summary>
    /// Runs 2.5 seconds after the level-end trigger. It turns off the CharacterController so the
    /// bear stops moving, records the pass and opens the success panel.
    /// </summary>
    void endLevel()
    {
        m_controller.enabled = false;
        GameingController.Instance.isShoutDown = false;
        this.gameCache.PassLevel();
        GameingUIController.Instance.UpdateTiaozhanInfo();
        GameingUIController.Instance.OpenSucceedPanel();
    }

    /// <summary>
    /// Works only after a vine contact has set isTengmanJump and tengmanBoxCollider. jumpCount is
    /// reset so a full jump sequence is open again. The vine's collider stays off until
    /// OnTriggerExitBase re-enables it.
    /// </summary>
    internal void tengmanJump()
    {

        if (!isTengmanJump)
        {
            return;
        }

        isSetTengmanPos = true;

        jumpCount = 0;
        tengmanBoxCollider.enabled = false;
        setPlayerState(ActionState.Jump1_0);
    }

    /// <summary>
    /// Needs an earlier Scene_DiaoHuan contact to have set diaohuanBoxCollider. Vertical speed is
    /// zeroed and jumpInterrupt cleared so the jump off the ring starts from rest at full strength.
    /// </summary>
    internal void diaohuanJump()
    {
        jumpInterrupt = false;
        diaohuanBoxCollider.enabled = false;
        jumpCount = 0;
        m_velocity.y = 0;
        isDiaohuan = false;
        setPlayerState(ActionState.Jump1_0);
    }

    /// <summary>
    /// Carrying uses a larger capsule whose top is at 1.4 + 2.5 / 2 = 2.65, against 0.88 + 1.4 / 2
    /// = 1.58 when not carrying.
    /// </summary>
    public void SetCharacterRaise(bool isRaise)
    {
        if (isRaise)
        {
            m_controller.radius = 0.5f;
            m_controller.center = new Vector3(0, 1.4f, 0);
            m_controller.height = 2.5f;
        }
        else
        {
            m_controller.radius = 0.3f;
            m_controller.center = new Vector3(0, 0.88f, 0);
            m_controller.height = 1.4f;
        }
    }

    public delegate void PlayScenePropEffectDelegete(int id);

    /// <summary>
    /// The table row is found at propId - 32, so id 33 reads entry 1. For props 33–36 the first
    /// pickup starts the effect and timer; a pickup while running only resets the remaining time to
    /// buffTime. Prop 37 adds buffValue to the level time at once and has no timer.
    /// </summary>
    public void SetSceneProp(int propId)
    {
        scenePropId = propId;
        propData = GameData.Data_SceneProp[scenePropId - 32];
        switch (scenePropId)
        {
            case 33:
                if (!isRun33)
                {
                    bufftime33 = propData.buffTime;
                    isRun33 = true;
                    sceneProptimer33 = 0;
                    MyEffect.myEffect.Show_ScenePropEff(33);
                }
                else
                {
                    bufftime33 = propData.buffTime;
                }
                break;
            case 34:
                Debug.Log("释放无敌道具 ");
                GameingController.Instance.PlayerControllerMemory.isSupperProp2 = true;
                if (!isRun34)
                {
                    bufftime34 = propData.buffTime;
                    isRun34 = true;
                    sceneProptimer34 = 0;
                    MyEffect.myEffect.Show_ScenePropEff(34);
                }
                else
                {
                    bufftime34 = propData.buffTime;
                }
                break;
            case 35:
                if (!isRun35)
                {
                    // The doubling runs only on first pickup, because a repeat pickup only
                    // refreshes bufftime35; the timer end recomputes the undoubled damage instead
                    // of halving.
                    atcDamage *= 2;
                    bufftime35 = propData.buffTime;
                    isRun35 = true;
                    sceneProptimer35 = 0;
                    MyEffect.myEffect.Show_ScenePropEff(35);
                }
                else
                {
                    bufftime35 = propData.buffTime;
                }
                break;
            case 36:
                if (!isRun36)
                {
                    // Max and current HP are saved before the bonus so Run36 can restore the max
                    // when it ends; current HP is then capped at that max.
                    bearMaxHpTemp = (int)GameingCacheController.Instance.gameDataMemory.bearMaxHP;
                    bearcurHpTemp = (int)GameingCacheController.Instance.gameDataMemory.bearCurHP;
                    // Example: with max 100, current 80 and buffValue 50, the values become 150
                    // and 130, then max returns to 100 and current is capped at 100 when the
                    // timer runs out.
                    GameingCacheController.Instance.gameDataMemory.bearMaxHP += propData.buffValue;
                    GameingCacheController.Instance.gameDataMemory.bearCurHP += propData.buffValue;
                    GameingUIController.Instance.hpUiContr.SetHpUI((int)GameingCacheController.Instance.gameDataMemory.bearCurHP);
                    bufftime36 = propData.buffTime;
                    isRun36 = true;
                    sceneProptimer36 = 0;
                    MyEffect.myEffect.Show_ScenePropEff(36);
                }
                else
                {
                    bufftime36 = propData.buffTime;
                }
                break;
            case 37:
                GameingController.Instance.passlevelTime += propData.buffValue;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Keys 1, 2 and 3 trigger props 33, 34 and 35 from the keyboard. Every prop timer is then
    /// ticked each frame, whatever scenePropId holds.
    /// </summary>
    public void RunSceneProp()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SetSceneProp(33);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SetSceneProp(34);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SetSceneProp(35);
        }
        Run33();
        Run34();
        Run35();
        Run36();
        Run37();
        switch (scenePropId)
        {
            case 33:
                break;
            case 34:
                break;
            case 35:
                break;
            case 36:
                break;
            case 37:
                break;
            default:
                break;
        }
    }

    private pet3CollectGold pet3Collect;
    private pet3CollectGold pet3CollectGold;

    /// <summary>
    /// While the magnet runs, every 0.2 seconds each on-screen gold with a pet3CollectGold starts
    /// flying to the bear. Every pooled gold also has its GoldAI switched off and is sent flying,
    /// which needs a pet3CollectGold on each pooled item. Event 33 is raised when the time runs
    /// out.
    /// </summary>
    private void Run33()
    {
        if (isRun33)
        {
            bufftime33 -= Time.deltaTime;
            sceneProptimer33 += Time.deltaTime;
            if (sceneProptimer33 >= refreshTime)
            {
                sceneProptimer33 = 0;
                goldList.Clear();
                goldList = ItemSceneController.Instance.getGoldInScreen();
                for (int i = 0; i < goldList.Count; i++)
                {
                    pet3Collect = goldList[i].GetComponent<pet3CollectGold>();
                    if (pet3Collect)
                    {
                        pet3Collect.ReadyFly();
                    }
                }
                goldPoolList.Clear();
                // goldPoolList then holds a copy of the controller's pool list, so the Clear on the
                // next tick leaves the controller's pool intact.
                goldPoolList = new List<GameObject>(GameingController.Instance.GoldPooList);
                for (int i = 0; i < GameingController.Instance.GoldPooList.Count; i++)
                {
                    pet3CollectGold = GameingController.Instance.GoldPooList[i].GetComponent<pet3CollectGold>();
                    if (pet3CollectGold.goldAi != null)
                    {
                        pet3CollectGold.goldAi.isEnable = false;
                    }
                    GameingController.Instance.GoldPooList[i].GetComponent<pet3CollectGold>().ReadyFly();
                }
            }
            if (bufftime33 <= 0)
            {
                Debug.Log("磁铁道具持续时间结束");
                SetPropEvent(33);
                isRun33 = false;
            }
        }
    }

    /// <summary>
    /// When prop 34 runs out, the invincibility flag on PlayerControllerMemory is cleared and event
    /// 34 is raised.
    /// </summary>
    private void Run34()
    {
        if (isRun34)
        {
            bufftime34 -= Time.deltaTime;
            if (bufftime34 <= 0)
            {
                GameingController.Instance.PlayerControllerMemory.isSupperProp2 = false;
                Debug.Log("无敌持续时间结束");
                // Run34 also recomputes atcDamage, keeping any doubling from prop 35 that is
                // still running and the pet 3 bonus set in InitBear.
                atcDamage = GetAtcDamage(isRun35);
                SetPropEvent(34);
                isRun34 = false;
            }
        }
    }

    /// <summary>
    /// Damage goes back to the undoubled value: a base of 10 was 20 during the prop and is 10
    /// again.
    /// </summary>
    private void Run35()
    {
        if (isRun35)
        {
            bufftime35 -= Time.deltaTime;
            if (bufftime35 <= 0)
            {
                atcDamage = GetAtcDamage(false);
                SetPropEvent(35);
                isRun35 = false;
            }
        }
    }

    private void Run36()
    {
        if (isRun36)
        {
            bufftime36 -= Time.deltaTime;
            if (bufftime36 <= 0)
            {
                // Same recompute as Run34; damage doubling and the pet 3 bonus still in force are
                // kept.
                atcDamage = GetAtcDamage(isRun35);
                isRun36 = false;
                // The saved pre-bonus max is written back and current HP is capped at it.
                GameingCacheController.Instance.gameDataMemory.bearMaxHP = bearMaxHpTemp;
                bearcurHpTemp = (int)Mathf.Min(GameingCacheController.Instance.gameDataMemory.bearCurHP, bearMaxHpTemp);
                GameingCacheController.Instance.gameDataMemory.bearCurHP = bearcurHpTemp;
                GameingUIController.Instance.hpUiContr.SetHpUI(bearcurHpTemp);
                SetPropEvent(36);
            }
        }
    }

    /// <summary>
    /// Empty, because prop 37 applies its whole effect on pickup.
    /// </summary>
    private void Run37()
    {

    }

    /// <summary>
    /// The base attack is the selected character's att at its current level. Pet 3 sends it through
    /// MyTools.PetPassiveSkillsValus, and withDouble doubles the result, so an att of 10 with no
    /// pet 3 gives 20.
    /// </summary>
    private int GetAtcDamage(bool withDouble)
    {
        int damage = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv[GameBean.player_Lv[GameBean.player_selectPlayerID]].att;
        if (GameBean.player_selectPetID == 3) {
            damage = (int)MyTools.PetPassiveSkillsValus(damage);
        }
        return withDouble ? damage * 2 : damage;
    }

    /// <summary>
    /// The null check covers the case of no subscribers, since raising an empty event would throw.
    /// </summary>
    public void SetPropEvent(int id)
    {
        if (PlayPropEffectEvent != null)
        {
            PlayPropEffectEvent(id);
        }
    }

    /// <summary>
    /// The first ray starts 2 units above the bear and runs forward m_rayLength. A box or barrel
    /// turns on the option button, is destroyed if the bear is sliding, and is returned. Otherwise
    /// the button is turned off, but a miss leaves it on while a box is carried. When a box is
    /// returned the second ray is skipped, so forwardHasMap and HitObj keep their earlier values.
    /// </summary>
    public virtual UnityEngine.GameObject SampleForwardObj()
    {
        ray.origin = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        ray.direction = transform.forward;
        if (Physics.Raycast(ray, out hit, m_rayLength))
        {
            if (hit.collider.CompareTag("Box1") || hit.collider.CompareTag("Box2") || hit.collider.CompareTag("Scene_Barell"))
            {
                GameingUIController.Instance.TouchControllerMemory.SetOptionButtonState(true);
                if (state == ActionState.Hua) {
                    hit.collider.gameObject.GetComponent<MyThron>().Die();
                }
                return (hit.collider.gameObject);
            }
            else
            {
                GameingUIController.Instance.TouchControllerMemory.SetOptionButtonState(false);
            }
        }
        else if (m_boxAI == null)
        {
            GameingUIController.Instance.TouchControllerMemory.SetOptionButtonState(false);
        }

        Debug.DrawRay(ray.origin, transform.forward, Color.black);
        forwardHasMap = false;
        // The second ray uses the same origin but the shorter length2. HitObj keeps whatever it
        // hits, and forwardHasMap is true only when that is a Map collider.
        if (Physics.Raycast(ray, out hit, length2))
        {
            Vector3 hitPos2 = transform.position;
            hitPos2.y = hitPos2.y + 1;
            ray.origin = hitPos2;
            HitObj = hit.collider.gameObject;
            if (hit.collider.CompareTag("Map"))
            {
                forwardHasMap = true;
            }
        }

        return null;
    }
    /// <summary>
    /// 熊释放 扔箱子 技能
    /// </summary>
    public void doPet5Skill()
    {
        isSuperPetSkill = true;
        pet5Skill.SetActive(true);
    }

    /// <summary>
    /// 熊释放 扔箱子 技能 停止
    /// </summary>
    public void endPet5Skill()
    {
        isSuperPetSkill = false;
        pet5Skill.SetActive(false);
    }

    /// <summary>
    /// Only pet 4 heals: it plays the heal effect and sound and returns skillValues[1] percent of
    /// atk, so 20 with atk 50 gives 10. Every other pet returns 0, though its level data is still
    /// looked up.
    /// </summary>
    public float getBlood(float atk)
    {
        DataPet petData = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        if (GameBean.player_selectPetID == 4)
        {
            GameObject healEff = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("Heal");
            AudioController.Instance.PlayGameSound(AudioController.Instance.m_item_bloodClip);
            healEff.transform.parent = transform;
            healEff.transform.position = transform.position;
            Destroy(healEff, 1f);
            return petData.skillValues[1] / 100f * atk;
        }
        return 0;
    }

    /// <summary>
    /// Hands the carried box back in the None state and drops the reference, so later DropBox and
    /// UnderAttack calls see no box.
    /// </summary>
    internal void judgmentAnim()
    {
        m_animation[bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
        if (m_boxAI)
        {
            m_boxAI.SetBoxState(MyThron.BoxState.None);
        }
        m_boxAI = null;
    }

    /// <summary>
    /// Throws only while holding a box in RaiseIdle or PiaoStart. The box goes back under
    /// ItemSceneController in the RunThrow state, and the carry-idle clip is set to play once.
    /// </summary>
    public void DropBox()
    {
        if (state == ActionState.RaiseIdle || state == ActionState.PiaoStart)
        {
            if(null == m_boxAI)
            {
                return;
            }

            m_boxAI.transform.parent = ItemSceneController.Instance.transform;
            m_boxAI.SetBoxState(MyThron.BoxState.RunThrow);
            m_boxAI = null;
            m_animation[bearname + ActionState.RaiseIdle + string.Empty].wrapMode = WrapMode.Once;
        }
    }

    /// <summary>
    /// The enum names are also clip-name suffixes: bearname + ActionState.RaiseIdle builds the clip
    /// name from the enum's text, so renaming a value renames the clip looked up.
    /// </summary>
    public enum ActionState
    {
        Attack1,
        Attack2,
        Attack3,
        Attack4,
        Attack4Start,
        Attack4End,
        Run,
        Die,
        HuaGan,
        HuaGanEnd,
        Idle,
        Idle2,
        Idle3,
        Idle4,
        Idle0,
        Win,
        Jump1_0,
        Jump1_1,
        Jump2_0,
        Jump2_1,
        JumpAttack1,
        JumpAttackDown,
        JumpDown,
        UnderAttack,
        TengmanReady0,
        TengmanMove0,
        TengmanReady1,
        TengmanMove1,
        TengmanSetPlayerPos,
        DiaoHuanSetPlayerPos,
        DiaoHuan,
        Raise,
        PutDown,
        Push,
        IdleThrow,
        RunThrow,
        RaiseIdle,
        RaiseUnderAttack,
        RaiseBengChuang,
        Hua,
        Piao,
        SkillAllScreen,
        ClimbLeft,
        ClimbRight,
        ClimbIdle,
        CG,
        PiaoFu,
        PiaoStart,
        Fly,
        PushBall,
        PushBallStop,
        BangQiu,
        BangQiuJump,
        HaiPa,      /** 害怕 */
        FenNu,      /** 愤怒 */
        GaoXing     /** 高兴 */
    }

    /// <summary>
    /// run and setGravity switch on this. Only PiaoLuo has its own speeds; JumpJump and HuaPo act
    /// like Normal in both.
    /// </summary>
    public enum MapType
    {
        Normal,
        PiaoLuo,
        JumpJump,
        HuaPo
    }

    /// <summary>
    /// Button flags read by subclasses; scriptAct clears the attack and jump presses when
    /// scriptState is -1.
    /// </summary>
    internal bool m_attackButtonDown;
    internal bool m_jumpButtonDown;
    internal bool m_jumpButtonUp;

    /// <summary>
    /// The base setup runs first, then the Map mask for ground probes and the shared cache are
    /// fetched, before InitBear resets the bear against that cache.
    /// </summary>
    public override void Initlization(GameingController gameingController)
    {
        base.Initlization(gameingController);
        groundLaskLayer = LayerMask.GetMask("Map");
        gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
        InitBear();
    }

    public void InitBear()
    {
        // The base damage comes from the selected character at its level, with pet 3's bonus;
        // prop timers work it out the same way when they end.
        atcDamage = GetAtcDamage(false);
        isFightBoss3 = false;
        isHua = false;
        isSuper = false;
        m_mesh.SetActive(true);
        mapType = MapType.Normal;
        velocity2 = Vector3.zero;
        velocity3 = Vector3.zero;
        isClimb = false;
        isJumpBed = false;
        isPushStone = false;
        isPushStoneZone = false;
        isScriptControl = false;
        scriptState = 0;
        // Resetting the scale undoes any prop 1 enlargement left from a previous run.
        transform.localScale = BearMainController.s_bearMainController.bearOriginalScale;

        InitProp1About();

        // Pending timed calls are cancelled by name so a restart does not later shrink the reset
        // bear, hide its effect or end the new level.
        CancelInvoke("PropEnd");
        CancelInvoke("HidePropDuartion");
        CancelInvoke("endLevel");
    }

    /// <summary>
    /// Casts down 10 units on the Map layer from 1 unit above the point and returns the hit
    /// distance. A point on the ground gives about 1, a point 0.5 above gives 1.5, and 999 means no
    /// ground within reach.
    /// </summary>
    public float SampleHeight(Vector3 point)
    {
        Vector3 hitPos = point;
        hitPos.y += 1;
        ray.origin = hitPos;
        ray.direction = Vector3.down;
        RaycastHit groundHit;
        if (Physics.Raycast(ray, out groundHit, 10, groundLaskLayer))
        {
            Debug.DrawLine(hitPos, groundHit.point);
            return groundHit.distance;
        }
        return 999;
    }

    /// <summary>
    /// Casts up from 1 unit above the point and returns the distance to the nearest Map collider
    /// overhead, or 999 when there is none within 10 units.
    /// </summary>
    public float SampleHeightUp(Vector3 point)
    {
        Vector3 hitPos = point;
        hitPos.y += 1;
        ray.origin = hitPos;
        ray.direction = Vector3.up;
        RaycastHit groundHit;
        if (Physics.Raycast(ray, out groundHit, 10, groundLaskLayer))
        {
            Debug.DrawLine(hitPos, groundHit.point);
            return groundHit.distance;
        }
        return 999;
    }

    /// <summary>
    /// Works the same way as SampleHeight; run uses this one to compare ground height under the
    /// bear and one unit ahead.
    /// </summary>
    public float SampleHeight2(Vector3 point)
    {
        Vector3 hitPos = point;
        hitPos.y += 1;
        ray.origin = hitPos;
        ray.direction = Vector3.down;
        RaycastHit groundHit;
        if (Physics.Raycast(ray, out groundHit, 10, groundLaskLayer))
        {
            Debug.DrawLine(hitPos, groundHit.point);
            return (groundHit.distance);
        }
        return 999;
    }

}
