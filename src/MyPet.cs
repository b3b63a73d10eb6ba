/*
 * Makes a pet follow a target transform with a CharacterController. It switches between idle
 * variants, running and flying, and crossfades an animation clip named petname plus the state name
 * for each. The pet controllers here call AwakeBase from Awake, set target, mPlayer_character and
 * m_gameingController in Initlization, and call UpdateBase every frame. UpdateBase runs actBase to
 * choose the state and horizontal velocity, adds gravity unless the player is in the PiaoFu or
 * Piao state, then moves the controller. Flying sets the shared gravity field to zero, and landing
 * or descending restores gravityMax. A pet farther than outRadius from the target is teleported
 * back beside it.
 */
using UnityEngine;

public class MyPet : MonoBehaviour {

	public string petname="Penguin_";

	
	internal GameingController m_gameingController;
	public CharacterController m_character;			//控制器
	public CharacterController mPlayer_character;			//控制器
	/// <summary>
	/// Units per second. actBase rewrites x every frame, while y carries accumulated gravity from
	/// earlier frames into UpdateBase.
	/// </summary>
	Vector2 velocity = Vector2.zero;		//速度
	/// <summary>
	/// Current gravity. The Fly state sets it to 0, and landing or descending resets it to
	/// gravityMax.
	/// </summary>
	float gravity = 120;//重力
	public float gravityMax = 120;//重力
	public float speed = 5;					//左右移动速度

	public float flyspeed = 5.5f;

	public enum StateName {
	/// <summary>
	/// Clip names are petname plus the member name, for example "Penguin_Run". SkillAnim is played
	/// through setPlayerAnimationBase directly, without changing state.
	/// </summary>
	Idle = 0,			Idle0 = 1,			Idle2 = 2,			Idle3 = 3,			Run = 4,			Fly = 5,			JumpDown = 6,		SkillAnim = 7,	
	}

	public StateName state; 
	public Animation m_animation;


	public float walkSpeed = 1;
	public float runSpeed = 10;
	
	
	public float radiusW = 3;							//移动范围 radiusWidth
	public float radiusH = 2.5f;							//移动范围 radiusHeight
	/// <summary>
	/// Distance to the target beyond which outPlayerBase teleports the pet back.
	/// </summary>
	private float outRadius = 18;			//when out of outRadius, Pet will appear on the player
	
	private float idleTime;
	public float idleTimeMin=4;
	public float idleTimeMax=6;
	public Transform target;				//目标
	public Transform point;					//当前位置
	//the pet dir , 1 is right; -1 is left
	public int dir = 1;
	
	public GameObject flyItem;
		
	//animation speed
	public float aSpeed_Idle = 1;
	public float aSpeed_Idle0 = 1;
	public float aSpeed_Idle2 = 1;
	public float aSpeed_Idle3 = 1;
	public float aSpeed_Run = 1;
	public float aSpeed_Fly = 1;
	public float aSpeed_JumpDown = 1;

	public bool m_pet1isReleseSkill = false;
	
	private Vector3 tempMove = Vector3.zero;
	
	private float x;
	private float y;
	
	Ray ray;

	/// <summary>
	/// Mask of the "Map" layer, used by SampleHeight for its ground raycast.
	/// </summary>
	int groundLaskLayer;

	/// <summary>
	/// When false, UpdateBase zeroes velocity and skips all movement, and outPlayerBase skips the
	/// teleport.
	/// </summary>
	public bool isOutPlayer;
	public virtual void Initlization(GameingController gameingController)
	{
	}
	public virtual void AwakeBase(){
		m_character = GetComponent<CharacterController> ();
		resetIdleTime ();
		initAnimationSpeedBase ();
		// Other colliders do not collide with this controller.
		m_character.detectCollisions = false;
		gameObject.layer = TagLayerManager.Layer_Pet;
		gameObject.tag = "Pet";
		groundLaskLayer = LayerMask.GetMask("Map");
		isOutPlayer = true;
	}

	/// <summary>
	/// Every clip named petname plus one of these states must exist in m_animation, because the
	/// indexer in setAnimationSpeedBase is used without a check.
	/// </summary>
	public virtual void  initAnimationSpeedBase(){
		setAnimationSpeedBase (StateName.Idle, aSpeed_Idle);
		setAnimationSpeedBase (StateName.Idle0, aSpeed_Idle0);
		setAnimationSpeedBase (StateName.Idle2, aSpeed_Idle2);
		setAnimationSpeedBase (StateName.Idle3, aSpeed_Idle3);
		setAnimationSpeedBase (StateName.Run, aSpeed_Run);
		setAnimationSpeedBase (StateName.Fly, aSpeed_Fly);
		setAnimationSpeedBase (StateName.JumpDown, aSpeed_JumpDown);
	}
	
	public virtual void resetIdleTime(){
		// A float between idleTimeMin and idleTimeMax, for example 4 to 6 seconds, that the Idle
		// state counts down before playing a variant.
		idleTime = Random.Range (idleTimeMin,idleTimeMax);			//初始化一个未知的停止站立时间
	}

	public virtual void UpdateBase(){
		if (!isOutPlayer) {
			velocity = Vector2.zero;
			return;
		}


		actBase ();	
		// Gravity pauses while the player floats, so the pet's vertical speed stays as actBase set
		// it.
		if (m_gameingController.PlayerControllerMemory.state != MyBear.ActionState.PiaoFu
		   && m_gameingController.PlayerControllerMemory.state != MyBear.ActionState.Piao
		   ) {
			velocity.y -= gravity * Time.deltaTime;
		}

		tempMove.Set (velocity.x, velocity.y, 0);
		
		m_character.Move (tempMove * Time.deltaTime);
		
		if (m_character.isGrounded) {
			// While grounded, y is reset to one frame's worth of downward speed so the fall speed
			// does not keep growing. At gravity 120 and 60 fps this is -2 units/s, which keeps
			// pressing the controller into the ground.
			velocity.y = -gravity * Time.deltaTime;
		}
	}

	public virtual void actBase(){
		// While a skill runs, the pet stands still and both the state machine and the teleport
		// check are skipped.
		if (m_pet1isReleseSkill) {
			velocity=Vector2.zero;
			return;
		}

		velocity = Vector2.zero;
		// x works as a horizontal input. For example, x = -0.8 faces the pet left and, since its
		// size is above 0.6, sets velocity.x to -runSpeed.
		if (x != 0) {
			setDirBase((int)Mathf.Sign (x));
			velocity.x = Mathf.Abs (x) > 0.6f ? runSpeed : walkSpeed;
			velocity.x *= Mathf.Sign (x);
		}

		// Outside radiusW, a vertical gap larger than radiusH forces Fly, otherwise Run if
		// grounded. With radiusW 3 and radiusH 2.5, a target 4 units away and 3 units higher gives
		// Fly.
		if (Vector3.Distance (point.position, target.position) > radiusW) {
			if(Mathf.Abs(target.position.y-point.position.y)>radiusH){
				setStateBase(StateName.Fly);
			}else if(m_character.isGrounded){
				setStateBase(StateName.Run);
			}
		}

		switch (state) {
		case StateName.Idle:
			idleTime -= Time.deltaTime;
			if (idleTime <= 0) {
				// The integer Random.Range excludes its upper bound, so rand is 0, 1 or 2.
				int rand = Random.Range (0, 3);
				switch (rand) {
				case 0:
					setStateBase (StateName.Idle2);
					break;
				case 1:
					setStateBase (StateName.Idle3);
					break;
				case 2:
					setStateBase (StateName.Idle0);
					break;
				default:
					setStateBase (StateName.Idle3);
					break;
				}
			}
			break;
		// Idle0 and Idle2 fall through to Idle3. Each idle variant plays until its clip stops,
		// then returns to Idle.
		case StateName.Idle0:
		
			
		case StateName.Idle2:
			
			
		case StateName.Idle3:
			
			if(!m_animation.isPlaying){
				setStateBase(StateName.Idle);
			}
			break;
		case StateName.Run:
			if (point.position.x > target.position.x) {
				setDirBase (-1);
			} else if (point.position.x < target.position.x) {
				setDirBase (1);
			}
			// Within 1.5 units horizontally the pet stops and goes Idle. Otherwise it moves toward
			// the target, for example point.x 10 and target.x 12 give a gap of -2 and velocity.x =
			// speed.
			if (Mathf.Abs (point.position.x - target.position.x) < 1.5f) {
				setStateBase(StateName.Idle);
			} else if (point.position.x - target.position.x > 1.5f) {
				velocity.x = -speed;
			} else if (point.position.x - target.position.x < 1.5f) {
				velocity.x = speed;
			} 
			
			// Leaving the ground while running switches to Fly.
			if(!m_character.isGrounded){
				setStateBase(StateName.Fly);
			}
			break;
		case StateName.Fly:
			// With gravity at zero, the vertical speeds set below are not pulled down by
			// UpdateBase.
			gravity=0;
			if (point.position.x > target.position.x) {
				setDirBase (-1);
			} else if (point.position.x < target.position.x) {
				setDirBase (1);
			}
			if (Mathf.Abs (point.position.x - target.position.x) < 0.5f) {
				
			} else if (point.position.x - target.position.x > 0.5f) {
				velocity.x = -speed;
			} else if (point.position.x - target.position.x < 0.5f) {
				velocity.x = speed;
			} 
			
			
			// Level with the target. SampleHeight below 1.2 means the ground is within about 0.2
			// units, so with the player grounded the pet restores gravity and hops up at flyspeed.
			// Otherwise it keeps moving the way it faces.
			if (Mathf.Abs (point.position.y - target.position.y) < 0.5f) {
				if(SampleHeight(transform.position)<1.2f){
					if(mPlayer_character.isGrounded){
						gravity=gravityMax;
						velocity.y=flyspeed;
					}
				}else{
					
					if(mPlayer_character.isGrounded){
						velocity.x=speed*dir;
					}
				}
				
				
			} else if (point.position.y < target.position.y) {
				velocity.y =flyspeed;
				transform.Translate(Vector3.up*Time.deltaTime);
				if(m_gameingController.PlayerControllerMemory.state==MyBear.ActionState.PiaoFu){
					velocity.y = m_gameingController.PlayerControllerMemory.piaoluofuSpeed;
				}
			}else if (point.position.y > target.position.y) {
				velocity.y = -flyspeed;
				gravity=gravityMax;
				if(m_gameingController.PlayerControllerMemory.state==MyBear.ActionState.Piao){
					velocity.y = m_gameingController.PlayerControllerMemory.piaoluoSpeed;
				}
			}
			
			
			if (Mathf.Abs (point.position.x - target.position.x) < 0.5f) {
				if (Mathf.Abs (point.position.y - target.position.y) < 0.5f) {
					if(mPlayer_character.isGrounded){
						if(point.position.y>target.position.y){
							gravity=gravityMax;
							velocity.y =flyspeed;
						}
				}
				}
				
			} 
			
			// Touching ground ends the flight: vertical speed is zeroed, gravity restored and Idle
			// entered.
			if(m_character.isGrounded){
				velocity.y=0;
				gravity=gravityMax;
				setStateBase(StateName.Idle);
			}
			break;
		case StateName.JumpDown:
			
			break;

		}
		
		
		
		outPlayerBase ();
	}

	/// <summary>
	/// Setting the current state again returns early, so its clip is not restarted. flyItem is
	/// hidden on every change and shown only for Fly.
	/// </summary>
	public virtual void setStateBase(StateName state){
		if (this.state == state)
			return;
		
		this.state = state;
		
		if (flyItem) {
			flyItem.SetActive( false);
		}

		switch (state) {
		case StateName.Idle:
			break;
		case StateName.Idle0:

		case StateName.Idle2:


		// Entering any idle variant rerolls idleTime, so the next Idle countdown gets a fresh
		// random length.
		case StateName.Idle3:
			resetIdleTime();
			break;
		case StateName.Run:
			
			break;
		case StateName.Fly:
			if (flyItem) {
				flyItem.SetActive( true);
			}
			break;
		case StateName.JumpDown:
			
			break;

		}
		
		setPlayerAnimationBase (state);
	}
	public virtual void setPlayerAnimationBase(StateName state){
		// For example, petname "Penguin_" and Fly crossfade "Penguin_Fly" over 0.1 seconds.
		m_animation.CrossFade (petname + state, 0.1f);			//播放状态
	}

	
	public virtual void setAnimationSpeedBase(StateName statename, float speed){
		m_animation [petname + statename + string.Empty].speed = speed;	//调节速率 比如idle 播慢点什么的
	}

	/// <summary>
	/// Only 1 and -1 rotate the model to face right or left with a Y rotation of 90 or -90. Any
	/// other value is stored without turning.
	/// </summary>
	public virtual void setDirBase(int d){
		dir = d;
		
		if (dir == -1) {
			gameObject.transform.rotation = Quaternion.Euler (0,-90,0) ;
		}else if (dir == 1) {
			gameObject.transform.rotation = Quaternion.Euler (0,90,0) ;
		}	
	}
	//SampleHeight
	public float SampleHeight(Vector3 point)
	{
		// The ray starts 1 unit above point and is cast down up to 10 units, so a pet standing on
		// Map ground returns about 1. A miss returns 999.
		Vector3 origin = point;
		origin.y +=1;
		ray.origin = origin;
		ray.direction = Vector3.down;
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit, 10,groundLaskLayer))
		{
			Debug.DrawLine(origin,hit.point);
			return hit.distance;
		}else
		{
			return 999;
		}
	}

	private void outPlayerBase(){
		if (!isOutPlayer) {
			return;
		}
		// The pet is placed one unit left of the target and the transfer effect plays there.
		if (Vector3.Distance (transform.position, target.position) > outRadius) {
			transform.position = target.position+Vector3.left;
			MyEffect.myEffect.show_PetTransfer(transform.position);
		}
	}

	/// <summary>
	/// 打开技能 粒子和 黑屏 是爆炸开始的阶段
	/// </summary>
	public virtual void PetSkillRelese(){
		// Hides every pet skill effect. Subclasses call this first and then enable their own.
		for (int i=0; i<GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill.Length; i++) {
			GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 释放技能 光柱 
	/// </summary>
	public virtual void ReleseSkillEnd(){
		// Puts the pet and player back on their normal layers after a skill moved them to
		// Layer_SkillEffect.
		MyTools.SetPetLayerMask (TagLayerManager.Layer_Pet);
		MyTools.SetPlayerLayerMask ( TagLayerManager.Layer_Player);
	}


	/// <summary>
	/// 复活时候的调用
	/// </summary>
	public virtual void Reset(){
	
	}
}
