/*
 * Runs one enemy through a per-frame state machine. Update looks up the player controller,
 * subscribes UnderAttack to MyActor.atcEvent, then calls act and the inherited move. act runs the
 * contact check in attLogic2 and the current state's timers, and attLogic chooses chase or attack
 * by the player's zone. setState changes state, cross-fades the clip named enemyname plus the
 * state name, and applies entry effects. The damage entry points lower hp and enter Die at zero or
 * below; the trailing bar sliderHp2 then drains, the mesh blinks, and delete either resets and
 * despawns a pooled clone or destroys the parent object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Enemy6 : MyEnemy
{
	public GameObject UnderAttackEffectGameObject;
	public GameObject Skill_huluan;
	public Slider sliderHp;
	public Slider sliderHp2;

	/// <summary>
	/// Prefix for both the data key and the clip names: with zhangIndex 2 and guanIndex 3 Awake
	/// reads "En6_2_3", and the Run clip is "En6_Run".
	/// </summary>
	public string enemyname = "En6_";
	/// <summary>
	/// setState returns early once state is Die, so Die is terminal until a pooled clone is reset in
	/// delete: later hits, skill effects and attack timers cannot pull the enemy back into another state.
	/// </summary>
	StateName state = StateName.Idle;
	public float attRadius = 1.6f;
	public Transform centerPosition;
	public Transform handAttPos;
	public float handAttRadius = 2f;
	public Transform firePos;
	public GameObject bullet;
	/// <summary>
	/// The three zones are box sizes centred on centerPosition; attLogic tests near, then far, then
	/// move, so the first box containing the player decides.
	/// </summary>
	public Vector3 farAttZone = Vector3.one;
	public Vector3 nearAttZone = Vector3.one;
	public Vector3 moveZone = Vector3.one;
	public float speed = 1.0f;
	public float idleTimeMin = 4f;
	public float idleTimeMax = 6f;
	public float runTimeMin = 2f;
	public float runTimeMax = 4f;
	float idleTime;
	float runTime;
	public float readyAttTimeMax = 2f;
	public float readyNearAttTimeMax = 1f;
	/// <summary>
	/// readyAttTime is shared by the near and far zones, so seconds spent in the far zone also
	/// count toward a near attack.
	/// </summary>
	float readyAttTime;
	float readyNearAttTime;
	public Animation playerAnimation;
	public float aSpeed_Idle = 1f;
	public float aSpeed_Run = 1f;
	public float aSpeed_Die = 1f;
	public float aSpeed_Attack = 1f;
	public float aSpeed_NearAtt = 1f;
	public float aSpeed_NearAttReady = 1f;
	public float aSpeed_UnderAttack = 1f;
	private GameingCacheController gameCache;
	private GameObject m_mesh;
	private bool isDead;
	private bool isFlash;
	private int flashCount;
	private bool isMoveToPlayer;

	private void Awake()
	{
		this.tag = "Enemy";
		this.gameObject.layer = TagLayerManager.Layer_Enemy;
		this.controller = this.GetComponent<CharacterController>();
		// Saved before Die zeroes height and radius; delete restores it for pooled reuse.
		this.saveControllerSize();
		this.resetIdleTime();
		this.resetRunTime();
		this.initAnimationSpeed();
		groundLaskLayer = LayerMask.GetMask("Map");
		DataEnemy data = GameData.getEnemyData(this.enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
		this.hpMax = data.hp;
		this.hp = data.hp;
		// Attack is the data value scaled by hpBase.
		this.att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
		this.sliderHp.value = this.hp / this.hpMax;
		this.sliderHp2.value = this.hp / this.hpMax;
		this.gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
		// Faces left, then enters Idle so its clip starts; initAnimationSpeed must run first,
		// since setAnimationSpeed looks clips up by name.
		this.setDir(-1);
		this.setState(this.state);
		// Child index 1 is the renderer whose material unAttChangedColor tints and whose object
		// blinks after death.
		this.m_material = this.transform.GetChild(1).GetComponent<Renderer>().material;
		m_mesh = transform.GetChild(1).gameObject;
	}

	void initAnimationSpeed()
	{
		this.setAnimationSpeed(StateName.Idle, this.aSpeed_Idle);
		this.setAnimationSpeed(StateName.Run, this.aSpeed_Run);
		this.setAnimationSpeed(StateName.Die, this.aSpeed_Die);
		this.setAnimationSpeed(StateName.Attack, this.aSpeed_Attack);
		this.setAnimationSpeed(StateName.NearAtt, this.aSpeed_NearAtt);
		this.setAnimationSpeed(StateName.NearAttReady, this.aSpeed_NearAttReady);
		this.setAnimationSpeed(StateName.UnderAttack, this.aSpeed_UnderAttack);
	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(centerPosition.position, attRadius);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(handAttPos.position, handAttRadius);
		Gizmos.DrawWireCube(centerPosition.position, farAttZone);
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(centerPosition.position, nearAttZone);
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(centerPosition.position, moveZone);


		// Gizmo drawing also runs the ledge and wall raycasts so their Debug.DrawLine traces
		// appear in the scene view.
		isDownRight();
		isDownLeft();
		SampleWidth(centerPosition.position, Vector3.right * dir);
	}

	void resetIdleTime()
	{
		this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
	}

	void resetRunTime()
	{
		this.runTime = UnityEngine.Random.Range(this.runTimeMin, this.runTimeMax);
	}

	public void randomDir()
	{
		// The integer Range excludes 2, so it yields 0 or 1 with equal odds.
		this.setDir(UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);
	}

	void OnEnable()
	{
	}

	int bearDir = 1;
	void Update()
	{
		// Retried every frame until the main controller exposes the player; subscribing in the
		// same branch adds UnderAttack once per lookup, and delete clears m_playerController so a
		// respawned clone subscribes again.
		if (this.m_playerController == null && BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null)
		{
			m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
			MyActor.atcEvent += UnderAttack;
		}
		if (m_playerController == null)
		{
			return;
		}
		act();
		move();
		// The HP bar follows the enemy's local position, raised by its scale height, at a
		// hundredth of its scale.
		tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y);
		sliderHp.rectTransform().anchoredPosition = tempHP;
		sliderHp.rectTransform().localScale = this.transform.localScale * 0.01f;
		// sliderHp2 trails sliderHp by hpDownSpeed per frame; the Die state waits for it to reach
		// zero before blinking starts.
		if (sliderHp2.value > sliderHp.value)
		{
			sliderHp2.value -= hpDownSpeed;
		}

		// Frame-counted, not timed: visibility toggles each time the count hits a multiple of 5,
		// and delete runs at count 51.
		if (isDead)
		{
			flashCount++;
			if (flashCount % 5 == 0)
			{
				isFlash = !isFlash;
			}
			if (isFlash)
			{
				m_mesh.SetActive(false);
			}
			else
			{
				m_mesh.SetActive(true);
			}
			if (flashCount > 50)
			{
				delete();
			}
		}
	}

	void act()
	{
		// Runs in every state, but its hp > 0 check stops it once dead.
		attLogic2();
		switch (this.state)
		{
			case StateName.Idle:
				this.velocity.x = 0f;
				this.idleTime -= Time.deltaTime;
				if (idleTime <= 0)
				{
					// When idle ends, the enemy turns away from a drop ahead; each ledge test is
					// true only while facing that side.
					if (this.isDownLeft())
					{
						this.setDir(1);
					}
					else if (this.isDownRight())
					{
						this.setDir(-1);
					}
					else
					{
						this.randomDir();
					}
					this.resetIdleTime();
					// A positive buffTime keeps the enemy idle instead of running.
					if (buffTime <= 0)
					{
						this.setState(StateName.Run);
					}
				}
				attLogic();
				break;
			case StateName.Run:
				this.velocity.x = this.speed;
				this.velocity.x = this.velocity.x * this.dir;
				this.runTime -= Time.deltaTime;
				// While chasing, attLogic alone switches Run and Idle, so runDone's timeout and
				// wall checks are skipped.
				if (!isMoveToPlayer)
				{
					this.runDone();
				}
				attLogic();
				break;
			case StateName.Die:
				// Repeated every frame while dying; the parent leaves the near-item list.
				ItemSceneController.Instance.SceneNearitemList.Remove(this.transform.parent.gameObject);
				if (this.sliderHp2.value <= 0)
				{
					isDead = true;
				}
				this.dieMove();
				break;
			case StateName.Attack:
				if (!this.playerAnimation.isPlaying)
				{
					this.attDone();
				}
				break;
			case StateName.NearAttReady:
				this.velocity.x = 0f;
				// Stands still for readyNearAttTimeMax seconds (1 by default) before the near
				// attack starts.
				this.readyNearAttTime += Time.deltaTime;
				if (this.readyNearAttTime >= this.readyNearAttTimeMax)
				{
					this.readyNearAttTime = 0f;
					this.setState(StateName.NearAtt);
				}
				break;
			case StateName.NearAtt:
				this.velocity.x = 0f;
				if (!this.playerAnimation.isPlaying)
				{
					this.attDone();
				}
				break;
			case StateName.UnderAttack:
				// Knockback pushes opposite to the facing at enmeyUnAttSpeed until the hurt clip
				// ends and no buff is left.
				this.velocity.x = enmeyUnAttSpeed;
				this.velocity.x = this.velocity.x * -dir;
				if (!this.playerAnimation.isPlaying && buffTime <= 0)
				{
					this.setState(StateName.Idle);
				}
				break;
			case StateName.UnderAttackByPetSkill:
				// When the pet buff expires, pet 1's Skill_huluan effect, shown on entry, is
				// hidden again.
				buffTime -= Time.deltaTime;
				if (buffTime <= 0)
				{
					this.setState(StateName.Idle);
					switch (GameBean.player_selectPetID)
					{
						case 0:
							break;
						case 1:
							Skill_huluan.SetActive(false);
							break;
						case 2:
							break;
						case 3:
							break;
					}
				}
				break;
		}
	}

	void attLogic2()
	{
		// Body contact; in the Hua player state it is an instant kill: 999 damage with range 999
		// passes UnderAttack's distance check, isDir false skips the facing check, and isDieFly
		// keeps the controller enabled in Die.
		if (hp > 0 && Vector3.Distance(this.m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius)
		{
			if (m_playerController.state == MyBear.ActionState.Hua)
			{
				AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
				isDieFly = true;
				UnderAttack(999, 999f, Vector2.zero, false);
			}
			else
			{
				attPlayerb();
			}
		}
	}

	void attLogic()
	{
		if (MyTools.collisions(centerPosition.position, nearAttZone, m_playerController.transform.position))
		{
			if (centerPosition.position.x < m_playerController.transform.position.x)
			{
				this.setDir(1);
			}
			else
			{
				this.setDir(-1);
			}
			// With readyAttTimeMax 2, two seconds of accumulated frames in either attack zone
			// trigger the attack and reset the counter.
			this.readyAttTime += Time.deltaTime;
			if (this.readyAttTime >= this.readyAttTimeMax)
			{
				this.readyAttTime = 0f;
				this.setState(StateName.NearAttReady);
			}
		}
		else if (MyTools.collisions(centerPosition.position, farAttZone, m_playerController.transform.position))
		{
			if (centerPosition.position.x < m_playerController.transform.position.x)
			{
				this.setDir(1);
			}
			else
			{
				this.setDir(-1);
			}
			this.readyAttTime += Time.deltaTime;
			if (this.readyAttTime >= this.readyAttTimeMax)
			{
				this.readyAttTime = 0f;
				this.setState(StateName.Attack);
			}
		}
		else if (MyTools.collisions(centerPosition.position, moveZone, m_playerController.transform.position))
		{
			if (centerPosition.position.x < m_playerController.transform.position.x)
			{
				this.setDir(1);
			}
			else
			{
				this.setDir(-1);
			}
			// Inside only the move zone, attack readiness starts over.
			this.readyAttTime = 0f;
			isMoveToPlayer = true;
			// Stops at a drop or at a barrel or map wall within 1 unit instead of running into it.
			if (isDownLeft() || isDownRight() || SampleWidth(centerPosition.position, Vector3.right * dir))
			{
				setState(StateName.Idle);
			}
			else
			{
				this.setState(StateName.Run);
			}
		}
		else if (isMoveToPlayer)
		{
			this.setState(StateName.Idle);
			isMoveToPlayer = false;
		}
	}

	void setState(StateName statename)
	{
		if (this.state == StateName.Die)
		{
			return;
		}
		this.state = statename;
		// setAnimation reads the field just assigned, so entering UnderAttackByPetSkill plays no
		// clip.
		this.setAnimation(statename);
		switch (statename)
		{
			case StateName.Idle:
				this.velocity.x = 0f;
				this.resetRunTime();
				break;
			case StateName.Run:
				break;
			case StateName.Die:
				this.Die();
				// Die() already removed this handler; removing a delegate that is not subscribed
				// does nothing.
				MyActor.atcEvent -= this.UnderAttack;
				// A flying death keeps the controller enabled so the body can still move; either
				// way it is shrunk and its centre pushed 10 units forward so it stops blocking.
				if (!isDieFly)
				{
					this.controller.enabled = false;
				}
				this.controller.height = 0f;
				this.controller.radius = 0f;
				this.controller.center = Vector3.forward * 10f;
				this.velocity.x = 0f;
				break;
			case StateName.Attack:
				this.velocity.x = 0f;
				break;
			case StateName.UnderAttack:
				AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
				break;
			case StateName.UnderAttackByPetSkill:
				Debug.Log("enemy1受到 攻击" + GameBean.player_selectPetID);
				switch (GameBean.player_selectPetID)
				{
					case 0:
						this.velocity.x = 0f;
						// Pet 0 freezes the enemy for 4 s, and pet 1 for 5 s with its effect
						// shown; other pet ids set no buffTime.
						buffTime = 4;
						break;
					case 1:
						Skill_huluan.SetActive(true);
						this.velocity.x = 0f;
						buffTime = 5;
						break;
					case 2:
						break;
					case 3:
						break;
				}
				break;
		}
	}

	void setAnimation(StateName statename)
	{
		if (state != StateName.UnderAttackByPetSkill)
		{
			if (this.playerAnimation)
			{
				this.playerAnimation.CrossFade(this.enemyname + statename + string.Empty, 0.1f);
			}
		}
	}

	void setAnimationSpeed(StateName statename, float speed)
	{
		this.playerAnimation[this.enemyname + statename + string.Empty].speed = speed;
	}

	public override void setDir(int d)
	{
		this.dir = d;
		// Only -1 and 1 rotate the model; any other value is stored without turning.
		if (this.dir == -1)
		{
			this.gameObject.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		}
		else if (this.dir == 1)
		{
			this.gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		}
	}

	public void runDone()
	{
		// Both checks can fire in one frame; each sets Idle, which also resets runTime.
		if (isDownLeft() || isDownRight() || SampleWidth(centerPosition.position, Vector3.right * dir))
		{
			setState(StateName.Idle);
		}
		if (this.runTime <= 0)
		{
			this.setState(StateName.Idle);
			this.resetRunTime();
		}
	}

	public void handAtt()
	{
		// Hits only if the player is within handAttRadius of handAttPos at the moment this is
		// called.
		if (hp > 0 && Vector3.Distance(this.m_playerController.oPointPlayer.position, handAttPos.position) <= handAttRadius)
		{
			attPlayerb();
		}
	}

	public void shoot()
	{
		// A new bullet each shot, given this enemy's facing and attack, placed at firePos with z
		// flattened to 0.
		GameObject t = MonoBehaviour.Instantiate(this.bullet) as GameObject;
		BulletEnemy6 t2 = t.GetComponent<BulletEnemy6>();
		t2.init(this.m_playerController, this.dir, this.att);
		t.transform.position = new Vector3(this.firePos.position.x, this.firePos.position.y, 0f);
	}

	public void attDone()
	{
		this.setState(StateName.Idle);
	}

	public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
	{
		if (hp <= 0)
		{
			return;
		}
		if (m_playerController == null || Vector3.Distance(centerPosition.position, m_playerController.transform.position) > dis)
		{
			return;
		}
		bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
		// dir here is -1 when the player stands left of the enemy.
		int dir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < gameObject.transform.position.x ? -1 : 1;
		// Directional hits land only if the player faces the enemy: a player on the right (dir 1)
		// must face left (bearDir -1), and a player on the left must face right.
		if (isDir)
		{
			if (dir == 1)
			{
				if (bearDir != -1)
				{
					return;
				}
			}
			else
			{
				if (bearDir != 1)
				{
					return;
				}
			}
		}
		hp -= bearAtk;
		this.gameCache.Aspirine(this.m_playerController.getBlood(bearAtk));
		MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
		this.sliderHp.value = this.hp / this.hpMax;
		if (hp <= 0)
		{
			this.setState(StateName.Die);
		}
		else if (this.state != StateName.Attack)
		{
			this.setState(StateName.UnderAttack);
			unAttChangedColor();
		}
		showAttNum(bearAtk);
	}

	public override void UnderAttackBySkill()
	{
		if (hp <= 0)
		{
			return;
		}
		base.UnderAttackBySkill();
		Debug.Log(this.name + " is underattack by skill");
		this.velocity.y = 3f;
		int reduceHP = 0;
		// Ordinary enemies take their full hpMax and die; Elite take half and Boss a quarter, so a
		// boss with hpMax 100 loses 25. Other types take 0.
		switch (CurEnemyType)
		{
			case global::MyActor.enemyType.Ordinary:
				reduceHP = (int)hpMax;
				break;
			case global::MyActor.enemyType.Elite:
				reduceHP = (int)(hpMax * 0.5f);
				break;
			case global::MyActor.enemyType.Boss:
				reduceHP = (int)(hpMax * 0.25f);
				break;
			default:
				break;
		}
		this.hp -= reduceHP;
		showAttNum(reduceHP);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0)
		{
			this.setState(StateName.Die);
		}
	}

	public override void UnderAttackBySkill(int damage)
	{
		if (hp <= 0)
		{
			return;
		}
		// Enters UnderAttack before subtracting; if the damage is lethal, Die follows in the same
		// call.
		this.setState(StateName.UnderAttack);
		this.hp -= damage;
		showAttNum(damage);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0)
		{
			this.setState(StateName.Die);
		}
	}

	public override void UnderAtcByPetSkill()
	{
		if (hp <= 0)
		{
			return;
		}
		base.UnderAtcByPetSkill();
	}

	void unAttChangedColor()
	{
		// Tints the material red for 0.1 s, then back to white over 0.1 s.
		Sequence sequ = DOTween.Sequence();
		sequ.Append(m_material.DOColor(Color.red, 0.1f));
		sequ.Append(m_material.DOColor(Color.white, 0.1f));
		sequ.Play();
	}

	void Die()
	{
		MyActor.atcEvent -= UnderAttack;
		this.gameCache.AddKillEnemy1();
		// Die runs once, from setState, because setState ignores every call after Die.
		this.gameCache.AddKillEnemyNum();
		if (CurEnemyType == MyActor.enemyType.Boss)
		{
			this.gameCache.KillBoss();
		}
		BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
		DropItem();
	}

	void DropItem()
	{
		GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
	}

	int groundLaskLayer;
	public float SampleHeight(Vector3 point)
	{
		// Casts down from 1 unit above the point, up to 10 units, on the Map layer only; 999 means
		// no ground. A distance over 2 in the ledge checks means ground more than 1 unit below the
		// enemy's position, 2 units ahead.
		Vector3 origin = point;
		origin.y++;
		ray.origin = origin;
		ray.direction = Vector3.down;
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10, groundLaskLayer))
		{
			Debug.DrawLine(origin, hit.point);
			return hit.distance;
		}
		return 999;
	}
	Ray ray;
	public bool SampleWidth(Vector3 point, Vector3 dirs)
	{
		Vector3 origin = point;
		ray.origin = origin;
		ray.direction = dirs;
		RaycastHit hit;
		// Casts up to 5 units on every layer, but only a Scene_Barell or Map tag within 1 unit
		// counts; any other collider hit first hides a wall behind it.
		if (Physics.Raycast(ray, out hit, 5))
		{
			Debug.DrawLine(origin, hit.point);
			if (hit.transform.tag == "Scene_Barell" || hit.transform.tag == "Map")
			{
				if (hit.distance <= 1)
				{
					return true;
				}
			}
		}
		return false;
	}

	bool isDownLeft()
	{
		if (dir == -1)
		{
			bool isHigh = SampleHeight(transform.position + Vector3.left * 2) > 2;
			return isHigh;
		}
		return false;
	}

	bool isDownRight()
	{
		if (dir == 1)
		{
			bool isHigh = SampleHeight(transform.position + Vector3.right * 2) > 2;
			return isHigh;
		}
		return false;
	}

	Vector2 tempHP = Vector2.zero;
	public void OnDestroy()
	{
		if (ItemSceneController.Instance != null)
		{
			// Removes this object, while the Die state removes the parent.
			ItemSceneController.Instance.SceneNearitemList.Remove(gameObject);
		}
		MyActor.atcEvent -= UnderAttack;
		m_playerController = null;
		controller = null;
		sliderHp = null;
		sliderHp2 = null;
		playerAnimation = null;
	}

	internal void SkillAttack()
	{
		buffTime = 1;
	}

	void delete()
	{
		// Reset in both branches so a reused clone does not start blinking.
		isDead = false;
		isFlash = false;
		flashCount = 0;
		if (isClone)
		{
			GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
			m_mesh.SetActive(true);
			isDieFly = false;
			isMoveToPlayer = false;
			this.restoreControllerSize();
			this.controller.enabled = true;
			// hp is reloaded from data while hpMax keeps its Awake value.
			this.hp = GameData.getEnemyData(this.enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex).hp;
			this.sliderHp.value = this.hp / this.hpMax;
			this.sliderHp2.value = this.hp / this.hpMax;
			// Assigned directly first because setState ignores every call while the state is Die.
			this.state = StateName.Idle;
			this.setState(this.state);
			m_playerController = null;
			BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
			Debug.Log(GameingController.Instance.GoldPooList.Count);
		}
		else
		{
			// Non-pooled enemies destroy their parent, taking this object with it.
			Object.Destroy(transform.parent.gameObject, 0);
		}
	}

	public override void fireAtt(int att)
	{
		if (hp <= 0)
		{
			return;
		}
		// Same damage path as UnderAttack but with no distance, facing or gameCache step.
		this.hp -= att;
		MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0)
		{
			this.setState(StateName.Die);
		}
		else if (this.state != StateName.Attack)
		{
			this.setState(StateName.UnderAttack);
			unAttChangedColor();
		}
		showAttNum(att);
	}

	/// <summary>
	/// Member names double as clip-name suffixes after enemyname.
	/// </summary>
	public enum StateName
	{
		Idle,
		Run,
		Die,
		Attack,
		NearAtt,
		NearAttReady,
		UnderAttack,
		UnderAttackByPetSkill
	}
}
