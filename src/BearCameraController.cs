/*
 * Follow camera for the bear player: each LateUpdate picks a target point for the current mode and
 * lerps the camera toward it at the rate in smoothing. Modes are checked in priority order: the
 * ZBS activity scrolls down at a rising speed and counts score, LeiTaiSai pins a fixed spot, then
 * Pet4 skill, boss war, stone ball and organ look, and finally the player's map type. The organ
 * and boss-death views are small state machines stepped once per frame, sharing tarPoint, waitTime
 * and smoothing with normal following. Initilization must run first, because IniInfo finds the
 * player, target and effect player that the rest reads.
 */
using UnityEngine;

using DG.Tweening;

/// <summary>
/// 摄像机
/// </summary>
public class BearCameraController : MonoBehaviour
{
    protected GameingController m_gameingController;
    /// <summary>
    /// Assigned in Initilization, so it stays null until that runs.
    /// </summary>
    public static BearCameraController Instance = null;
    public Camera gameCam;
    public Camera effectCam;
    public GameObject effectPlayer;
    public Camera effectCam3d;
    public Transform Pet4Trans;
    internal BearEffectPlay m_bearEffectPlay;
    #region ITEMController

    internal GameingController GameingControllerMemory
    {
        get { return m_gameingController; }
        set { m_gameingController = value; }
    }

    #endregion
    private MyBear player;
    private Transform mTranform;
    public Transform target = null;    				//目标对象
    public Vector3 offset;
    /// <summary>
    /// Fixed camera position for LeiTaiSai; LateUpdate reapplies it every frame.
    /// </summary>
    public Vector3 v3_ltsCamera = new Vector3(-151, 0, -42);
    public Vector3 min;                                //范围最小值
    public Vector3 max;                                //范围最大值

	internal bool isLookOrgan = false;//检查器官和BOSS时
	[HideInInspector]
	public bool isOpenOrgan;			//判断开东西
	private float waitTime;
	[HideInInspector]
	public int lookState = 0;
	private OrganBase organ;
	/// <summary>
	/// Static, so one value is shared by every instance; it is set and cleared together with
	/// isLookOrgan.
	/// </summary>
	public static bool isCamLookOrgan = false;
	[HideInInspector]
	public bool isBossWar = false;//战斗中看boss时
	[HideInInspector]
	public bool isLookStoneBall = false;//石头在地板上
	[HideInInspector]
	public bool isTalk=false;

	/// <summary>
	/// Step of actLookOrgan: 0 waits on the player, 1 flies to the target, 2 waits there, 3 flies
	/// back, and 4 settles before the view is released.
	/// </summary>
	private int lookOrganState=0;
	private LookOrganControl ctrl;

    public bool isPet4Skill = false;
	[HideInInspector]
	public bool isLookBossDead = false;
	/// <summary>
	/// Step of actLookBossDead: 0 slows time and closes in, 1 holds, and 2 restores time and
	/// returns to the player.
	/// </summary>
	private int lookBossDeadState=0;
	private float lookBossDeadWaitTime;
	[HideInInspector]
	public float lookBossDeadTimeScaleMin = 0.1f;
	[HideInInspector]
	public float lookBossDeadTimeSpeed = 1;
	[HideInInspector]
	public float lookBossDeadMoveSpeed = 5;
	[HideInInspector]
	public float lookBossDeadWaitTimeMax=1;

	/// <summary>
	/// Lerp factor per second. At 5 and 60 fps each frame covers about 5/60, or roughly 8%, of the
	/// remaining gap.
	/// </summary>
	private float smoothing = 5;                 //跟随速度
	/// <summary>
	/// Value that resetSmoothing and the end of an organ look restore.
	/// </summary>
	private float smoothingMax = 5;                 //跟随速度
	/// <summary>
	/// Counts up once the boss close-up is reached; after allEnemyDeadTimeMax it calls
	/// setEnemyAllDie once and stops.
	/// </summary>
	private float allEnemyDeadTime = 0f;
	[HideInInspector]
	public float allEnemyDeadTimeMax = 2f;

	private bool isAllEnemyDead = false;

	[HideInInspector]
	public float bossDeadY = 2.5f;
	[HideInInspector]
	public float bossDeadZ = 4;
	[HideInInspector]
	public bool isEnd = false;
	public bool isMove=false;

	/// <summary>
	/// A y of -999 is below any player height, so JumpJump's first frame replaces it with the
	/// player's height plus 2.5.
	/// </summary>
	private Vector3 tarPoint = new Vector3 (0, -999, 0);//目标点
	/// <summary>
	/// Position from the previous Update, used by JudgeMoveDirSpeed.
	/// </summary>
	private Vector3 lastPos;
	private Vector3 lastMoveDir;
	private float waitTimeMax = 1.2f;			//等待最大时间
	private Vector3 dirTemp;
	/// <summary>
	/// Displacement over the last frame; camMoveDir holds the sign of each axis as -1, 0 or 1, and
	/// its z is never set.
	/// </summary>
	public Vector3 camMoveDirSpeed;
	public Vector3 camMoveDir;

    /// <summary>
    /// Extra pull-back added to the usual -25.5 z offset in HuaPo, PiaoLuo and JumpJump.
    /// </summary>
    private float huapoZ = 9;//画坡时
    private float piaoZ = 5;//漂落时
    private float jumpZ = 5;

	//活动相关
	public float huodongCamSpeed = 3f;
	private float huodongCamSpeedMax=6f;
	private float huodongChangeSpeed = 0.5f;
	private float huodongTime=0;
	private float huodongTimeMax=8f;
	/// <summary>
	/// The ZBS score goes up by one every scoresTimeMax (0.1 s) and at most once per frame, so
	/// roughly ten points per second.
	/// </summary>
	private float scoresTime=0f;
	private float scoresTimeMax=0.1f;

	public Vector3 reff = Vector3.zero;
    public float offse = 0f;

    /// <summary>
    /// Sets Instance and the controller before IniInfo, which needs the controller to find the
    /// player. The start point is 2.5 up and 25.5 behind the player, 40 behind in ZBS, or the fixed
    /// arena spot in LeiTaiSai; later checks override earlier ones.
    /// </summary>
    public void Initilization(GameingController gameingController)
    {
        Instance = this;
        m_gameingController = gameingController;
        IniInfo();
        mTranform = transform;
        mTranform.position = player.transform.position + new Vector3(0, 2.5f, -25.5f);
        
        if (UIActivity.isPlayZBS)
        {
            mTranform.position = player.transform.position + new Vector3(0, 2.5f, -40f);
        }
        if (UIActivity.isPlayLeiTaiSai)
        {
            mTranform.position = v3_ltsCamera;
        }
    }

    /// <summary>
    /// 每关卡 摄像机数据初始化
    /// </summary>
    public  void IniInfo()
    {
		// Puts timeScale back to 1, which a boss-death view stopped midway would otherwise leave
		// slowed, and rebinds the target to the player.
		tarPoint = new Vector3 (0, -999, 0);
		Time.timeScale = 1;
		lookBossDeadState = 0;
		isLookBossDead = false;
		isBossWar = false;
		isEnd = false;
		lookState = 0;
		m_bearEffectPlay = gameCam.GetComponent<BearEffectPlay>();
		m_bearEffectPlay.Initlization(this);
		effectCam.gameObject.SetActive (false);
		target = m_gameingController.PlayerControllerMemory.transform;
		player = target.transform.GetComponent<MyBear> ();
		effectCam3d.gameObject.SetActive (false);
	}

    /// <summary>
    /// 复活后
    /// </summary>
    public void initPos(Vector3 pos)
    {
        // No height offset here, so LateUpdate then eases the camera up to its usual +2.5 height.
        transform.position = pos + Vector3.forward * -25.5f;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

	/// <summary>
	/// 画面移动到检查开东西镜头
	/// </summary>
	private void actLookOrgan(){
		if (ItemSceneController.Instance != null)
		{
			ItemSceneController.Instance.refreshItem();
		}
		// Case 0 holds for waitPlayerTimeMax, then tweens position and rotation onto the target.
		// Case 1 waits until the camera is within 0.1 and then opens or closes the organ according
		// to isOpenOrgan. Case 2 waits waitOrganTimeMax, then tweens back to the normal follow
		// point with zero rotation.
		switch (lookOrganState) {
		case 0:
			waitTime+=Time.deltaTime;
			smoothing=0 ;
			if(waitTime>=ctrl.waitPlayerTimeMax){
				waitTime=0;
				smoothing = 5;
				lookOrganState=1;
				// DOTween moves the camera; the distance check in state 1 is what notices that it
				// has arrived.
				transform.DORotate(target.rotation.eulerAngles,ctrl.moveToOrganTimeMax);
				transform.DOMove(target.position,ctrl.moveToOrganTimeMax);
			}
			break;
		case 1:
			if(Vector3.Distance(this.transform.position,target.position)<=0.1f){
				if(isOpenOrgan){
					organ.activation();
				}else{
					organ.deactivation();
				}
				lookOrganState=2;
			}
			break;
		case 2:
			waitTime+=Time.deltaTime;
			if(waitTime>=ctrl.waitOrganTimeMax){
				waitTime=0;
				smoothing = 5;
				lookOrganState=3;
				target=m_gameingController.PlayerControllerMemory.transform;
				tarPoint=new Vector3(target.transform.position.x,target.transform.position.y+2.5f,target.transform.position.z-25.5f);
				transform.DORotate(Vector3.zero,ctrl.moveBackPlayerTimeMax);
				transform.DOMove(tarPoint,ctrl.moveBackPlayerTimeMax);
			}
			break;
		case 3:
			if(Vector3.Distance(this.transform.position,tarPoint)<=0.1f){
				lookOrganState=4;
			}
			return;
		case 4:
			waitTime+=Time.deltaTime;
			if(waitTime>=ctrl.waitPlayerTimeMax){
				waitTime=0;
				smoothing = smoothingMax;
				lookOrganState=0;
				isLookOrgan=false;
				isCamLookOrgan=false;
			}
			return;
		default:
			break;
		}
	}
	/// <summary>
	/// 画面移动到检查BOSS死不死镜头
	/// </summary>
	private void actLookBossDead(){
		// This timer and the state 1 hold use scaled deltaTime, so at timeScale 0.1 the 1 s hold
		// lasts about 10 s of real time.
		if (isAllEnemyDead) {
			allEnemyDeadTime+=Time.deltaTime;
			if(allEnemyDeadTime>allEnemyDeadTimeMax){
				allEnemyDeadTime=0;
				isAllEnemyDead =false;
				ItemSceneController.Instance.setEnemyAllDie ();
			}
		}
		switch (lookBossDeadState) {
		case 0:
			if(Time.timeScale>lookBossDeadTimeScaleMin){
				Time.timeScale-=lookBossDeadTimeSpeed*Time.deltaTime;
			}else{
				Time.timeScale = lookBossDeadTimeScaleMin;
			}
			// Checked against the same offset point that the shared lerp at the end aims at, with
			// a looser 0.3 tolerance.
			Vector3 des=target.position+new Vector3(0,bossDeadY,-bossDeadZ);
			if(Vector3.Distance(this.transform.position,des)<=0.3f){
				lookBossDeadState=1;
				isAllEnemyDead=true;
			}
			break;
		case 1:
			lookBossDeadWaitTime+=Time.deltaTime;
			if(lookBossDeadWaitTime>lookBossDeadWaitTimeMax){
				lookBossDeadWaitTime=0;
				lookBossDeadState=2;
				target=m_gameingController.PlayerControllerMemory.transform;
			}
			break;
		case 2:
			if(Time.timeScale<1){
				Time.timeScale+=lookBossDeadTimeSpeed*Time.deltaTime;
			}else{
				Time.timeScale=1;
				lookBossDeadState=0;
				isLookBossDead=false;
				isBossWar=false;
			}
			// Returns before the shared lerp, so the camera eases back to the normal follow offset
			// at smoothing instead of the close-up offset.
			tarPoint=new Vector3(target.transform.position.x,target.transform.position.y+2.5f,target.transform.position.z-25.5f);
			this.transform.position = Vector3.Lerp(this.transform.position, tarPoint, smoothing * Time.deltaTime);
			return;
		default:
			break;
		}
		tarPoint=new Vector3(target.transform.position.x,target.transform.position.y+bossDeadY,target.transform.position.z-bossDeadZ);
		this.transform.position = Vector3.Lerp(this.transform.position, tarPoint, lookBossDeadMoveSpeed * Time.deltaTime);
		
	}

	/// <summary>
	/// Sampling in Update, before LateUpdate moves the camera, measures the previous frame's
	/// movement.
	/// </summary>
	void Update(){
		JudgeMoveDirSpeed ();
	}
	void LateUpdate()
	{
		
        // ZBS overrides every other mode: the camera scrolls by itself and ignores the target.
        if (UIActivity.isPlayZBS)
        {
            
			if (UIActivity.isPlayStart) {
				scoresTime+=Time.deltaTime;
				huodongTime+=Time.deltaTime;
				if(huodongTime>=huodongTimeMax){
					huodongTime=0;
					huodongCamSpeed+= huodongChangeSpeed;
					if(huodongCamSpeed >= huodongCamSpeedMax){
						huodongCamSpeed = huodongCamSpeedMax;
					}
				}
				if(scoresTime>=scoresTimeMax)
				{
					scoresTime=0;
					GameingUIController.Instance.zbs_scores++;
					GameingUIController.Instance.t_cengNum.text = GameingUIController.Instance.zbs_scores+"";
				}
				// Translate uses the camera's local axes by default, so "down" follows its
				// rotation.
				mTranform.Translate(Vector3.down * huodongCamSpeed * Time.deltaTime);
			}
			
			return;
        }
        if (UIActivity.isPlayLeiTaiSai)
        {
            mTranform.position = v3_ltsCamera;
            return;
        }
        if (target == null)
        {
            return;
        }
        
        if (isPet4Skill)
        {
            return;
        }
		// Outside the death view the camera lerps onto the target itself, with no offset.
		if (isBossWar) {
			if(isLookBossDead){
				actLookBossDead();
			}else{
				tarPoint=target.transform.position;
				this.transform.position = Vector3.Lerp(this.transform.position, tarPoint, smoothing * Time.deltaTime);	
			}
			return;
		}
		// Follows 25.5 behind with no height offset until the target is no longer tagged
		// Scene_SafeStone.
		if (isLookStoneBall) {
			ItemSceneController.Instance.refreshItem();
			tarPoint=new Vector3(target.transform.position.x,target.transform.position.y,target.transform.position.z-25.5f);
			this.transform.position = Vector3.Lerp(this.transform.position, tarPoint, smoothing * Time.deltaTime);
			if(target.tag!="Scene_SafeStone"){
				isLookStoneBall=false;
			}
			return;
		}
		//画面切到检查开东西点
		if (isLookOrgan) {
			actLookOrgan();
			return;
		}
		if (player != null && player.isJumpBed)
		{
			if (ItemSceneController.Instance != null)
			{
				ItemSceneController.Instance.refreshItem();
			}
		}
        switch (player.mapType)
        {
            case MyBear.MapType.Normal:
                // End view: the offset and rotation come from ItemSceneController, with smoothing
                // lowered to 2.
                if (isEnd)
                {
                    setSmoothing(2f);
					tarPoint = new Vector3(target.transform.position.x + ItemSceneController.Instance.endPos.x, target.transform.position.y + ItemSceneController.Instance.endPos.y, target.transform.position.z + ItemSceneController.Instance.endPos.z);
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(ItemSceneController.Instance.endRotation), 2f * Time.deltaTime);
                }
                else
                {
                    tarPoint = new Vector3(target.transform.position.x, target.transform.position.y + 2.5f, target.transform.position.z - 25.5f);
                }
                break;
            case MyBear.MapType.PiaoLuo:
                if (player.isJumpBed)
                {
                    // Bed jumps follow fast at 10; otherwise the default rate is used.
                    setSmoothing(10f);
                }
                else
                {
                    resetSmoothing();
                }
                tarPoint = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z - 25.5f-piaoZ);
                break;
            case MyBear.MapType.JumpJump:
                // x comes from player.xPos and y only ever rises. At player y 10 the target y
                // becomes 12.5 and stays there if the player drops.
                tarPoint = new Vector3(player.xPos, 
                    tarPoint.y < target.transform.position.y + 2.5f ?
                    target.transform.position.y + 2.5f : tarPoint.y, target.transform.position.z - 25.5f-jumpZ);
                break;
            case MyBear.MapType.HuaPo:
                ItemSceneController.Instance.refreshItem();
                // Set directly to 4, and it stays 4 until another mode sets or resets it.
                smoothing = 4;
				tarPoint = new Vector3(target.transform.position.x + 7f, target.transform.position.y + 2.5f, target.transform.position.z - 25.5f - huapoZ);
                break;
            default:
				tarPoint=new Vector3(target.transform.position.x,target.transform.position.y+2.5f,target.transform.position.z-25.5f);
                break;
        }
        this.transform.position = Vector3.Lerp(this.transform.position, tarPoint, smoothing * Time.deltaTime);
        // Rotation is forced level each frame unless the end view is easing it.
        if (!isEnd)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }

    /// <summary>
    /// 摄像机震动
    /// </summary>
    internal void Shake()
    {
        // Shakes all three cameras for 1 s with slightly different strengths and no z movement.
        effectCam.transform.DOShakePosition(1, new Vector3(0.2f, 0.2f, 0.0f), 10);
        effectCam3d.transform.DOShakePosition(1, new Vector3(0.2f, 0.1f, 0.0f), 10);
        gameCam.transform.DOShakePosition(1, new Vector3(0.1f, 0.2f, 0.0f), 10);
    }

	/// <summary>
	/// 切换摄像机，镜头移动到检查器官的地方
	/// </summary>
	internal void lookOrganTargetAction(OrganBase organ)
	{
		// With no target there is nothing to read the look timings from, so the request is
		// ignored. Otherwise the target's LookOrganControl supplies every wait and tween time.
		if (target == null) {
			return;
		}
		ctrl = target.GetComponent<LookOrganControl> ();
		this.organ =organ;
		isCamLookOrgan = true;
		lookOrganState = 0;
		waitTime=0;
		smoothing = 2f;
		isLookOrgan = true;
	}
	/// <summary>
	/// Cancels an organ look and restores the default smoothing.
	/// </summary>
	public void initLookOrgan(){
		waitTime=0;
		smoothing = smoothingMax;
		lookOrganState = 0;
		isLookOrgan=false;
		isCamLookOrgan = false;
	}

	public void lookBossWar(){
		isBossWar = true;
	}

	public bool getMoveFinish(){
		// True once the camera is within 0.1 of the last computed target point; gives the same
		// result as getIsMoveFinish.
		if (Vector3.Distance (this.transform.position, tarPoint) <= 0.1f) {
			return true;
		} else {
			return false;
		}
	}
	public void shakeCam(){
		// Shakes only the game camera: 0.7 in x and y, vibrato 10, randomness 90, no snapping.
		gameCam.transform.DOShakePosition (0.5f, new Vector3 (0.7f, 0.7f, 0f), 10,90,false).OnComplete (shakeFinish);
	}
	public void shakeCam(float time){
		gameCam.transform.DOShakePosition (time, new Vector3 (0.7f, 0.7f, 0f), 10,90,false).OnComplete (shakeFinish);
	}
	public void shakeCam(float time,Vector3 power){
		gameCam.transform.DOShakePosition (time, power, 10,90,false).OnComplete (shakeFinish);
	}
	private void shakeFinish(){

	}
	public void setSmoothing(float smooth){
		smoothing = smooth;
	}
	public void resetSmoothing()
	{
		smoothing = smoothingMax;
	}
	public bool getIsMoveFinish(){
		if (Vector3.Distance (this.transform.position, tarPoint) <= 0.1f) {
			return true;
		} else {
			return false;
		}
	}
	
	public void JudgeMoveDirSpeed(){
		 dirTemp = this.transform.position - lastPos;
         camMoveDirSpeed = this.transform.position - lastPos;
		lastPos = this.transform.position;
		lastMoveDir = camMoveDirSpeed;
		// Comparisons with zero are exact, so any tiny float change counts as movement.
		if (dirTemp.x < 0) {
			 camMoveDir.x = -1;
		}
		if (dirTemp.x >0) {
			 camMoveDir.x = 1;
		}
		
		if (dirTemp.x == 0) {
			 camMoveDir.x = 0;
		}
		if (dirTemp.y < 0) {
			camMoveDir.y = -1;
		}
		if (dirTemp.y >0) {
			camMoveDir.y = 1;
		}
		
		if (dirTemp.y == 0) {
			 camMoveDir.y = 0;
		}
		return ;
	
	}	
	
}
