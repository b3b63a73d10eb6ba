/*
 * Runs one enemy as a per-frame state machine. It idles, patrols, chases the player inside
 * moveZone, winds up and attacks inside attZone, reacts to hits, and on death flashes before it is
 * pooled or destroyed. Awake loads stats from game data keyed by name and level indices. Update
 * binds to the player lazily, then calls act (state logic) and move, and keeps the HP bars in
 * place. The damage entry points (UnderAttack, the skill overloads and fireAtt) lower hp, refresh
 * the slider and route to Die or UnderAttack through setState. setState refuses every change once
 * Die is reached.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Enemy15 : MyEnemy
{
	/// <summary>
	/// Prefix shared by the data key and the animation clip names; for example "En15_" +
	/// StateName.Run gives the clip "En15_Run".
	/// </summary>
	public string enemyname = "En15_";
	public Slider sliderHp;
	public Slider sliderHp2;
	/// <summary>
	/// Defaults to Idle, the first enum value, so Awake's setState(this.state) starts the Idle
	/// animation.
	/// </summary>
	private Enemy15.StateName state;
	public Transform centerPosition;
	public float attRadius = 1.6f;
	public Transform handAttPos;
	public float handAttRadius = 2f;
	/// <summary>
	/// Box sizes around centerPosition, tested with MyTools.collisions; attLogic checks attZone
	/// before moveZone, so attZone wins where they overlap.
	/// </summary>
	public Vector3 attZone = Vector3.one;
	public Vector3 moveZone = Vector3.one;
	public float speed = 1f;
	public float idleTimeMin = 4f;
	public float idleTimeMax = 6f;
	private float idleTime;
	public float runTimeMin = 2f;
	public float runTimeMax = 4f;
	private float runTime;
	/// <summary>
	/// readyAttTime counts up while in AttReady, and the attack fires once it reaches this value.
	/// </summary>
	public float readyAttTimeMax = 2f;
	private float readyAttTime;
	public Animation playerAnimation;
	public float aSpeed_Idle = 1f;
	public float aSpeed_Run = 1f;
	public float aSpeed_Die = 1f;
	public float aSpeed_Attack = 1f;
	public float aSpeed_AttReady = 1f;
	public float aSpeed_UnderAttack = 1f;
	private GameingCacheController gameCache;
	private GameObject m_mesh;
	private bool isDead;
	private bool isFlash;
	/// <summary>
	/// Counts frames after isDead is set: the mesh toggles every 5 frames and delete runs once the
	/// count passes 50, on frame 51.
	/// </summary>
	private int flashCount;
	private bool isMoveToPlayer;
	private bool isAtt;
	private Ray ray;
	/// <summary>
	/// Mask of the "Map" layer, used only by SampleHeight; SampleWidth casts against all layers and
	/// filters hits by tag.
	/// </summary>
	private int groundLaskLayer;
	/// <summary>
	/// Player facing at the most recent hit, read by UnderAttack's directional check.
	/// </summary>
	private int bearDir = 1;

	private Vector2 tempHP = Vector2.zero;

	private void Awake()
	{
		base.tag = "Enemy";
		base.gameObject.layer = TagLayerManager.Layer_Enemy;
		this.controller = base.GetComponent<CharacterController>();
		this.saveControllerSize();
		this.resetIdleTime();
		this.resetRunTime();
		this.initAnimationSpeed();
		this.groundLaskLayer = LayerMask.GetMask(new string[]
		{
			"Map"
		});
		// Key example: "En15_" + chapter index + "_" + level index.
		DataEnemy enemyData = GameData.getEnemyData(this.enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
		this.hpMax = (float)enemyData.hp;
		this.hp = enemyData.hp;
		// Enemy damage is the table value scaled by the global hpBase factor.
		this.att = (int)((float)enemyData.att * GameData.DATA_Gamebase.hpBase);
		this.sliderHp.value = this.hp / this.hpMax;
		this.sliderHp2.value = this.hp / this.hpMax;
		this.gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
		// Enemies start facing left.
		this.setDir(-1);
		this.setState(this.state);
		// Second child is the visible model: its material flashes red on hits and its GameObject
		// is hidden while the death flash blinks.
		this.m_material = base.transform.GetChild(1).renderer.material;
		this.m_mesh = base.transform.GetChild(1).gameObject;
	}

	private void initAnimationSpeed()
	{
		this.setAnimationSpeed(Enemy15.StateName.Idle, this.aSpeed_Idle);
		this.setAnimationSpeed(Enemy15.StateName.Run, this.aSpeed_Run);
		this.setAnimationSpeed(Enemy15.StateName.Die, this.aSpeed_Die);
		this.setAnimationSpeed(Enemy15.StateName.Attack, this.aSpeed_Attack);
		this.setAnimationSpeed(Enemy15.StateName.AttReady, this.aSpeed_AttReady);
		this.setAnimationSpeed(Enemy15.StateName.UnderAttack, this.aSpeed_UnderAttack);
	}

	public void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(this.centerPosition.position, this.attRadius);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(this.handAttPos.position, this.handAttRadius);
		Gizmos.DrawWireCube(this.centerPosition.position, this.attZone);
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(this.centerPosition.position, this.moveZone);
		// Called here only for their Debug.DrawLine side effects on the edge and wall probes.
		this.isDownRight();
		this.isDownLeft();
		this.SampleWidth(this.centerPosition.position, Vector3.right * (float)this.dir);
	}

	private void resetIdleTime()
	{
		this.idleTime = UnityEngine.Random.Range(this.idleTimeMin, this.idleTimeMax);
	}

	private void resetRunTime()
	{
		this.runTime = UnityEngine.Random.Range(this.runTimeMin, this.runTimeMax);
	}

	public void randomDir()
	{
		// Integer Range(0, 2) yields 0 or 1, so each direction has an even chance.
		this.setDir((UnityEngine.Random.Range(0, 2) != 0) ? 1 : -1);
	}

	private void OnEnable()
	{
	}

	private void Update()
	{
		// The player may not exist yet, so lookup is retried every frame; the event subscription
		// happens only in the frame the player is first found.
		if (this.m_playerController == null)
		{
			if (BearMainController.s_bearMainController != null)
			{
				if (BearMainController.s_bearMainController.GameingControllerMemory != null)
				{
					this.m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
					MyActor.atcEvent += this.UnderAttack;
				}
			}
		}
		if (this.m_playerController == null)
		{
			return;
		}
		this.act();
		this.move();
		// Places the HP bar above the enemy at a height of its scale, and shrinks the bar by 0.01
		// of that scale.
		this.tempHP.Set(base.transform.localPosition.x, base.transform.localPosition.y + base.transform.localScale.y);
		this.sliderHp.rectTransform().anchoredPosition = this.tempHP;
		this.sliderHp.rectTransform().localScale = base.transform.localScale * 0.01f;
		// sliderHp2 is a lagging bar that drains by hpDownSpeed per frame until it matches
		// sliderHp; the Die state waits for it to empty.
		if (this.sliderHp2.value > this.sliderHp.value)
		{
			this.sliderHp2.value -= this.hpDownSpeed;
		}
		// Death blink: visibility flips every 5 frames until delete.
		if (this.isDead)
		{
			this.flashCount++;
			if (this.flashCount % 5 == 0)
			{
				this.isFlash = !this.isFlash;
			}
			if (this.isFlash)
			{
				this.m_mesh.SetActive(false);
			}
			else
			{
				this.m_mesh.SetActive(true);
			}
			if (this.flashCount > 50)
			{
				this.delete();
			}
		}
	}

	private void act()
	{
		// Body contact is checked before the switch, so it applies in every state.
		this.attLogic2();
		// Hand damage only lands while isAtt is set (handAtt/handAttEnd) and the player's point is
		// within handAttRadius of handAttPos.
		if (this.isAtt && this.hp > 0 && Vector3.Distance(this.m_playerController.oPointPlayer.position, this.handAttPos.position) <= this.handAttRadius)
		{
			this.attPlayerb();
		}
		switch (this.state)
		{
		case Enemy15.StateName.Idle:
			{
				this.velocity.x = 0f;
				this.idleTime -= Time.deltaTime;
				if (this.idleTime <= 0f)
				{
					// When the idle timer expires, the enemy turns away from a drop ahead; for
					// example, facing left with a drop on the left gives setDir(1).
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
					// A pending buff keeps the enemy idle instead of starting a run.
					if (this.buffTime <= 0f)
					{
						this.setState(Enemy15.StateName.Run);
					}
				}
				this.attLogic();
				break;
			}
		case Enemy15.StateName.Run:
			{
				this.velocity.x = this.speed;
				this.velocity.x *= (float)this.dir;
				this.runTime -= Time.deltaTime;
				// While chasing, runDone is skipped, so neither runTime nor the edge checks stop
				// the run; attLogic drives it instead.
				if (!this.isMoveToPlayer)
				{
					this.runDone();
				}
				this.attLogic();
				break;
			}
		case Enemy15.StateName.Die:
			{
				// Repeats every frame while dying; isDead is set only after the lagging bar
				// empties, which starts the blink in Update.
				ItemSceneController.Instance.SceneNearitemList.Remove(base.transform.parent.gameObject);
				if (this.sliderHp2.value <= 0f)
				{
					this.isDead = true;
				}
				this.dieMove();
				break;
			}
		case Enemy15.StateName.Attack:
			{
				if (!this.playerAnimation.isPlaying)
				{
					this.attDone();
				}
				break;
			}
		// attLogic isn't called here, so once winding up, the enemy commits to the attack even if
		// the player leaves.
		case Enemy15.StateName.AttReady:
			{
				this.velocity.x = 0f;
				this.readyAttTime += Time.deltaTime;
				if (this.readyAttTime >= this.readyAttTimeMax)
				{
					this.readyAttTime = 0f;
					this.setState(Enemy15.StateName.Attack);
				}
				break;
			}
		case Enemy15.StateName.UnderAttack:
			{
				// Knockback moves opposite to the facing direction at enmeyUnAttSpeed.
				this.velocity.x = this.enmeyUnAttSpeed;
				this.velocity.x *= (float)(-(float)this.dir);
				if (!this.playerAnimation.isPlaying && this.buffTime <= 0f)
				{
					this.setState(Enemy15.StateName.Idle);
				}
				break;
			}
		case Enemy15.StateName.UnderAttackByPetSkill:
		{
			// buffTime was set by setState when entering this state, for example 4 seconds for pet
			// 0.
			this.buffTime -= Time.deltaTime;
			if (this.buffTime <= 0f)
			{
				this.setState(Enemy15.StateName.Idle);
			}
			break;
		}
		}
	}

	private void attLogic2()
	{
		if (this.hp <= 0)
		{
			return;
		}
		if (Vector3.Distance(this.m_playerController.oPointPlayer.position, this.centerPosition.position) <= this.attRadius)
		{
			// In the Hua state, touching the enemy kills it: distance 999 passes the range check,
			// isDir false skips the facing check, and 999 damage empties hp.
			if (this.m_playerController.state == MyBear.ActionState.Hua)
			{
				AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
				this.isDieFly = true;
				this.UnderAttack(999, 999f, Vector2.zero, false);
			}
			else
			{
				this.attPlayerb();
			}
		}
	}

	private void attLogic()
	{
		// Player inside attZone: face the player and start the wind-up.
		if (MyTools.collisions(this.centerPosition.position, this.attZone, this.m_playerController.transform.position))
		{
			if (this.centerPosition.position.x < this.m_playerController.transform.position.x)
			{
				this.setDir(1);
			}
			else
			{
				this.setDir(-1);
			}
			this.setState(Enemy15.StateName.AttReady);
		}
		else if (MyTools.collisions(this.centerPosition.position, this.moveZone, this.m_playerController.transform.position))
		{
			if (this.centerPosition.position.x < this.m_playerController.transform.position.x)
			{
				this.setDir(1);
			}
			else
			{
				this.setDir(-1);
			}
			this.readyAttTime = 0f;
			this.isMoveToPlayer = true;
			// Chasing stops at a drop or a wall ahead, leaving the enemy idle but still facing the
			// player.
			if (this.isDownLeft() || this.isDownRight() || this.SampleWidth(this.centerPosition.position, Vector3.right * (float)this.dir))
			{
				this.setState(Enemy15.StateName.Idle);
			}
			else
			{
				this.setState(Enemy15.StateName.Run);
			}
		}
		else if (this.isMoveToPlayer)
		{
			this.setState(Enemy15.StateName.Idle);
			this.isMoveToPlayer = false;
		}
	}

	private void setState(Enemy15.StateName statename)
	{
		// Die is terminal: later calls are ignored, so delete assigns state directly before
		// calling this.
		if (this.state == Enemy15.StateName.Die)
		{
			return;
		}
		this.state = statename;
		this.setAnimation(statename);
		switch (statename)
		{
		case Enemy15.StateName.Idle:
			this.velocity.x = 0f;
			this.resetRunTime();
			break;
		case Enemy15.StateName.Die:
			this.Die();
			MyActor.atcEvent -= this.UnderAttack;
			// Unless dying by flight, the CharacterController is turned off; either way it is
			// shrunk to zero and shifted 10 units along z.
			if (!this.isDieFly)
			{
				this.controller.enabled = false;
			}
			this.controller.height = 0f;
			this.controller.radius = 0f;
			this.controller.center = Vector3.forward * 10f;
			this.velocity.x = 0f;
			break;
		case Enemy15.StateName.Attack:
			this.velocity.x = 0f;
			break;
		case Enemy15.StateName.UnderAttack:
			AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
			break;
		case Enemy15.StateName.UnderAttackByPetSkill:
			Debug.Log("enemy1受到 攻击" + GameBean.player_selectPetID);
			int playerSelectPetID = GameBean.player_selectPetID;
			// Pet 0 freezes the enemy for 4 seconds and pet 1 for 5; other pet IDs leave buffTime
			// unchanged.
			if (playerSelectPetID == 0)
			{
				this.velocity.x = 0f;
				this.buffTime = 4f;
			}
			else if (playerSelectPetID == 1)
			{
				this.velocity.x = 0f;
				this.buffTime = 5f;
			}
			break;
		}
	}

	private void setAnimation(Enemy15.StateName statename)
	{
		// setState has already stored the new state, so entering UnderAttackByPetSkill keeps
		// whatever animation was playing.
		if (this.state == Enemy15.StateName.UnderAttackByPetSkill)
		{
			return;
		}
		if (this.playerAnimation)
		{
			// Clip name is the prefix plus the enum name, with a 0.1 second cross-fade.
			this.playerAnimation.CrossFade(this.enemyname + statename + string.Empty, 0.1f);
		}
	}

	private void setAnimationSpeed(Enemy15.StateName statename, float speed)
	{
		this.playerAnimation[this.enemyname + statename + string.Empty].speed = speed;
	}

	public override void setDir(int d)
	{
		this.dir = d;
		// Only 1 and -1 rotate the model (90 and -90 degrees about y); any other value changes dir
		// without rotating.
		if (this.dir == -1)
		{
			base.gameObject.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		}
		else if (this.dir == 1)
		{
			base.gameObject.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		}
	}

	public void runDone()
	{
		if (this.isDownLeft() || this.isDownRight() || this.SampleWidth(this.centerPosition.position, Vector3.right * (float)this.dir))
		{
			this.setState(Enemy15.StateName.Idle);
		}
		if (this.runTime <= 0f)
		{
			this.setState(Enemy15.StateName.Idle);
			this.resetRunTime();
		}
	}

	public void handAtt()
	{
		this.isAtt = true;
	}

	public void handAttEnd()
	{
		this.isAtt = false;
	}

	public void attDone()
	{
		this.setState(Enemy15.StateName.Idle);
	}

	public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir)
	{
		if (this.hp <= 0)
		{
			return;
		}
		// dis is the greatest distance from the player at which the hit counts.
		if (this.m_playerController == null || Vector3.Distance(this.centerPosition.position, this.m_playerController.transform.position) > dis)
		{
			return;
		}
		this.bearDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;
		// num is the player's side: 1 when the player is at or right of the enemy.
		int num = (BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x >= base.gameObject.transform.position.x) ? 1 : -1;
		// Directional hits land only if the player faces the enemy; for example, a player on the
		// left (num -1) must have bearDir 1.
		if (isDir)
		{
			if (num == -1)
			{
				if (this.bearDir != 1)
				{
					return;
				}
			}
			else if (this.bearDir != -1)
			{
				return;
			}
		}
		this.hp -= bearAtk;
		// The player's getBlood result for this damage goes to the cache's Aspirine.
		this.gameCache.Aspirine(this.m_playerController.getBlood(bearAtk));
		MyEffect.myEffect.show_Beiji(base.transform.position + Vector3.up * 0.5f, 2f);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0f)
		{
			this.setState(Enemy15.StateName.Die);
		}
		else if (this.state != Enemy15.StateName.Attack)
		{
			this.setState(Enemy15.StateName.UnderAttack);
			this.unAttChangedColor();
		}
		this.showAttNum(bearAtk);
	}

	public override void UnderAttackBySkill()
	{
		if (this.hp <= 0)
		{
			return;
		}
		base.UnderAttackBySkill();
		Debug.Log(base.name + " is underattack by skill");
		this.velocity.y = 3f;
		int num = 0;
		// Damage depends on tier: Ordinary loses its full hpMax, Elite half and Boss a quarter;
		// with hpMax 300, a Boss loses 75. Other types take 0.
		switch (this.CurEnemyType)
		{
		case MyActor.enemyType.Ordinary:
			num = (int)this.hpMax;
			break;
		case MyActor.enemyType.Elite:
			num = (int)(this.hpMax * 0.5f);
			break;
		case MyActor.enemyType.Boss:
			num = (int)(this.hpMax * 0.25f);
			break;
		}
		this.hp -= num;
		this.showAttNum(num);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0f)
		{
			this.setState(Enemy15.StateName.Die);
		}
	}

	public override void UnderAttackBySkill(int damage)
	{
		if (this.hp <= 0)
		{
			return;
		}
		// Unlike UnderAttack, this enters the hit state even during an attack.
		this.setState(Enemy15.StateName.UnderAttack);
		this.hp -= damage;
		this.showAttNum(damage);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0f)
		{
			this.setState(Enemy15.StateName.Die);
		}
	}

	public override void UnderAtcByPetSkill()
	{
		if (this.hp <= 0)
		{
			return;
		}
		base.UnderAtcByPetSkill();
	}

	private void unAttChangedColor()
	{
		// 0.1 seconds to red, then 0.1 seconds back to white.
		Sequence sequence = DOTween.Sequence();
		sequence.Append(this.m_material.DOColor(Color.red, 0.1f));
		sequence.Append(this.m_material.DOColor(Color.white, 0.1f));
		sequence.Play<Sequence>();
	}

	private void Die()
	{
		// setState also unsubscribes; removing a handler that is already gone does nothing in C#.
		MyActor.atcEvent -= this.UnderAttack;
		this.gameCache.AddKillEnemy1();
		this.gameCache.AddKillEnemyNum();
		if (this.CurEnemyType == MyActor.enemyType.Boss)
		{
			this.gameCache.KillBoss();
		}
		BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
		this.DropItem();
	}

	private void DropItem()
	{
		GameingController.Instance.dropItem(base.tag, base.transform.position, this.CurEnemyType);
	}

	public float SampleHeight(Vector3 point)
	{
		Vector3 origin = point;
		origin.y += 1f;
		this.ray.origin = origin;
		this.ray.direction = Vector3.down;
		RaycastHit raycastHit;
		// Casts down from 1 unit above the point, up to 10 units, against Map; returns the hit
		// distance, or 999 on a miss.
		if (Physics.Raycast(this.ray, out raycastHit, 10f, this.groundLaskLayer))
		{
			Debug.DrawLine(origin, raycastHit.point);
			return raycastHit.distance;
		}
		return 999f;
	}

	public bool SampleWidth(Vector3 point, Vector3 dirs)
	{
		Vector3 from = point;
		this.ray.origin = from;
		this.ray.direction = dirs;
		RaycastHit raycastHit;
		if (Physics.Raycast(this.ray, out raycastHit, 5f))
		{
			Debug.DrawLine(from, raycastHit.point);
			// True only for a barrel or map object within 1 unit of the 5-unit probe.
			if ((raycastHit.transform.tag == "Scene_Barell" || raycastHit.transform.tag == "Map") && raycastHit.distance <= 1f)
			{
				return true;
			}
		}
		return false;
	}

	private bool isDownLeft()
	{
		// The ray starts 1 unit above the probe 2 units ahead, so a distance above 2 means ground
		// more than 1 unit below the feet, or none at all.
		return this.dir == -1 && this.SampleHeight(base.transform.position + Vector3.left * 2f) > 2f;
	}

	private bool isDownRight()
	{
		return this.dir == 1 && this.SampleHeight(base.transform.position + Vector3.right * 2f) > 2f;
	}

	public void OnDestroy()
	{
		if (ItemSceneController.Instance != null)
		{
			ItemSceneController.Instance.SceneNearitemList.Remove(base.gameObject);
		}
		// Unsubscribes so the static event cannot call a destroyed enemy.
		MyActor.atcEvent -= this.UnderAttack;
		this.m_playerController = null;
		this.controller = null;
		this.sliderHp = null;
		this.sliderHp2 = null;
		this.playerAnimation = null;
	}

	internal void SkillAttack()
	{
		this.buffTime = 1f;
	}

	private void delete()
	{
		this.isDead = false;
		this.isFlash = false;
		this.flashCount = 0;
		// Clones are reset, revived and returned to the spawn pool; all other enemies destroy
		// their parent object.
		if (this.isClone)
		{
			this.isAtt = false;
			this.isMoveToPlayer = false;
			this.readyAttTime = 0f;
			this.m_mesh.SetActive(true);
			this.state = Enemy15.StateName.Idle;
			this.setState(Enemy15.StateName.Idle);
			this.reviveClone(this.sliderHp, this.sliderHp2);
			GameingController.Instance.EnemyCloneList.Remove(base.transform.parent.gameObject);
			BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(base.transform.parent.gameObject);
			Debug.Log(GameingController.Instance.GoldPooList.Count);
		}
		else
		{
			UnityEngine.Object.Destroy(base.transform.parent.gameObject, 0f);
		}
	}

	public override void fireAtt(int att)
	{
		if (this.hp <= 0)
		{
			return;
		}
		// Fire damage skips UnderAttack's range, facing and heal steps but follows the same
		// Die/UnderAttack routing.
		this.hp -= att;
		MyEffect.myEffect.show_Beiji(base.transform.position + Vector3.up * 0.5f, 2f);
		this.sliderHp.value = this.hp / this.hpMax;
		if (this.hp <= 0f)
		{
			this.setState(Enemy15.StateName.Die);
		}
		else if (this.state != Enemy15.StateName.Attack)
		{
			this.setState(Enemy15.StateName.UnderAttack);
			this.unAttChangedColor();
		}
		this.showAttNum(att);
	}

	/// <summary>
	/// Idle must stay first, since a new enemy's state defaults to it; the names also form the
	/// animation clip names.
	/// </summary>
	public enum StateName
	{
		Idle,
		Run,
		Die,
		Attack,
		AttReady,
		UnderAttack,
		UnderAttackByPetSkill
	}
}
