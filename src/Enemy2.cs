/*
 * An enemy that stays near a platform, turns to face the player, attacks on a cooldown and backs
 * away or walks home depending on where the player is. Update binds the player controller and
 * hooks UnderAttack into MyActor.atcEvent once. Each frame it then runs act (the state machine)
 * and move, places the HP bar, and lets the yellow bar trail the red one. The UnderAttack,
 * UnderAttackBySkill and fireAtt methods and contact in attLogic all lower hp, refresh the bar,
 * and switch to UnderAttack or Die. After death, once the yellow bar is empty, the mesh flashes
 * and delete pools or destroys the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Enemy2 : MyEnemy {
	/// <summary>
	/// 子弹体
	/// </summary>
	public GameObject bullet;

	/// <summary>
	/// 角色动画
	/// </summary>
	public Animation playerAnimation;

	/// <summary>
	/// 被攻击的时候出现的特效
	/// </summary>
	public GameObject UnderAttackEffectGameObject;

	public GameObject Skill_hunluan;
    
	/// <summary>
	/// 血条
	/// </summary>
	public Slider sliderHp;

	/// <summary>
	/// 黄色血条
	/// </summary>
	public Slider sliderHp2;

	/// <summary>
	/// 当前状态
	/// </summary>
	public StateName state;

	/// <summary>
	/// 台子中心点
	/// </summary>
	public Transform centerPosition;

	/// <summary>
	/// 攻击范围
	/// </summary>
	public float attRadius = 1.6f;

	/// <summary>
	/// 攻击CD
	/// </summary>
	private float attTime;

	/// <summary>
	/// 攻击CD总时间
	/// </summary>
	public float attTimeMax = 1.5f;

	/// <summary>
	/// 移动速度
	/// </summary>
	public float runSpeed = 1f;

	/// <summary>
	/// 移动计时器
	/// </summary>
	private float runTime;

	/// <summary>
	/// 移动CD
	/// </summary>
	public float runTimeMax = 1f;

	/// <summary>
	/// 回到台子边缘走动
	/// </summary>
	public float runBackSpeed = 2f;

	/// <summary>
	/// 回到台子范围走动时间
	/// </summary>
	private float runBackTime;

	/// <summary>
	/// 回到台子范围走动时间总值
	/// </summary>
	public float runBackTimeMax = 5f;

	/// <summary>
	/// 检测区域
	/// </summary>
	public Vector3 runZone = Vector3.one;

	/// <summary>
	/// 待机动作速度
	/// </summary>
	public float aSpeed_Idle = 1f;

	/// <summary>
	/// 死亡动画速度
	/// </summary>
	public float aSpeed_Die = 1f;

	/// <summary>
	/// 跑动动作速度
	/// </summary>
	public float aSpeed_Run = 1f;

	/// <summary>
	/// 跑动动作速度
	/// </summary>
	public float aSpeed_RunBack = 2f;

	/// <summary>
	/// 攻击动作速度
	/// </summary>
	public float aSpeed_Attack = 1f;

	/// <summary>
	/// 受伤动作速度
	/// </summary>
	public float aSpeed_UnderAttack = 1f;
	/// <summary>
	/// Prefix for both the data key and the clip names: "En2_" plus StateName.Attack gives the clip
	/// "En2_Attack".
	/// </summary>
	public string enemyname = "En2_";
	/// <summary>
	/// 子弹发射口
	/// </summary>
    public Transform firePos;

	/// <summary>
	/// While true, act counts runBackTime up to runBackTimeMax and then picks RunBack or Run.
	/// </summary>
	private bool isRunBack = false;

	/// <summary>
	/// While true, act stops turning toward the player, so Run keeps the heading setState gave it;
	/// setState(Idle) clears it.
	/// </summary>
	private bool isRun = false;

	private GameingCacheController gameCache;

	private GameObject m_mesh;

	/// <summary>
	/// Reused buffer for the HP bar's anchored position, written every frame.
	/// </summary>
	private Vector2 tempHP = Vector2.zero;


	private int playerDir = 1; //角色朝向

    /// <summary>
    /// Draws the attack sphere before the colour switch, then the red run-zone cube, and casts the
    /// same rays attDone and RunBack use so their DrawLine traces show in the editor.
    /// </summary>
    public void OnDrawGizmos() {
        if (centerPosition == null) return;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(centerPosition.position, runZone);
        SampleWidth(centerPosition.position, Vector3.right * -dir);
        SampleHeight(transform.position + Vector3.right * -dir *2, Vector3.down);
    }   
    
    /// <summary>
    /// Order matters: hp must be set before setDir(-1), because setDir ignores calls while hp &lt;=
    /// 0. Chapter 1, stage 3 looks up "En2_1_3".
    /// </summary>
    private void Awake() {
		base.tag = "Enemy";
		gameObject.layer = TagLayerManager.Layer_Enemy;
		controller = GetComponent<CharacterController>();
		saveControllerSize();
		initAnimationSpeed();
		DataEnemy de = GameData.getEnemyData(enemyname + GameBean.zhangIndex + "_" + GameBean.guanIndex);
		hpMax = de.hp;
		hp = de.hp;
		att = (int)(de.att * GameData.DATA_Gamebase.hpBase);
		sliderHp.value = hp / hpMax;
		sliderHp2.value = hp / hpMax;
		// The first attack comes after attTimeMax seconds of Idle.
		resetAttTime();
		setDir(-1);
        groundLaskLayer = LayerMask.GetMask("Map");
		gameObject.tag = "Enemy";
		gameCache = BearMainController.s_bearMainController.BearGameCacheControllerMemory;
		setState(StateName.Idle);
        // Child 1 must carry the renderer; its material is tinted red on hits and the child is
        // toggled while flashing.
        m_material = transform.GetChild(1).renderer.material;
        m_mesh = transform.GetChild(1).gameObject;
    }

	private void initAnimationSpeed() {
		setAnimationSpeed(StateName.Idle, aSpeed_Idle);
		setAnimationSpeed(StateName.Die, aSpeed_Die);
		setAnimationSpeed(StateName.Run, aSpeed_Run);
		setAnimationSpeed(StateName.RunBack, aSpeed_RunBack);
		setAnimationSpeed(StateName.Attack, aSpeed_Attack);
		setAnimationSpeed(StateName.UnderAttack, aSpeed_UnderAttack);
	}


	private void resetAttTime() {
		attTime = attTimeMax;
	}

	void Update() {
		// Subscribes only on the frame the player controller is first found; Die, setState(Die)
		// and OnDestroy unsubscribe.
		if (m_playerController == null && BearMainController.s_bearMainController != null && BearMainController.s_bearMainController.GameingControllerMemory != null) {
			m_playerController = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
            MyActor.atcEvent += new atcDelegate(UnderAttack);
		}

		if (m_playerController == null) {
			Debug.LogError("m_playerController is null");
			return;
		}

		act();
		move();

		// Puts the bar above the enemy: localPosition (3, 1) with scale y 0.5 gives (3, 2).
		tempHP.Set(transform.localPosition.x, transform.localPosition.y + transform.localScale.y * 2);
		sliderHp.rectTransform().anchoredPosition = tempHP;
		// The yellow bar drops by hpDownSpeed per frame until it is no longer above the red one,
		// which leaves a visible trail after each hit.
		if (sliderHp2.value > sliderHp.value) {
			sliderHp2.value -= hpDownSpeed;
		}

        // flashCount counts frames. The mesh hides at 5, shows at 10, hides at 15 and so on, and
        // delete runs at 51.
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

	/// <summary>
	/// 行动
	/// </summary>
	private void act() {
		// During Run the heading stays fixed; otherwise the enemy faces the player's side each
		// frame.
		if (!isRun) {
			if (m_playerController.transform.position.x < gameObject.transform.position.x) {
				setDir(-1);
			} else {
				setDir(1);
			}
		}
		// Contact with the player is checked every frame before the state logic, whatever the
		// state.
		attLogic();
		switch (state) {
		case StateName.Idle:
			// At 60 fps the default 1.5 s takes about 90 Idle frames before an attack.
			attTime -= Time.deltaTime;
			if (attTime <= 0) {
				resetAttTime();
				setState(StateName.Attack);
			}
			break;
		case StateName.Die:
                // Runs every frame while dying. The flash starts only once the yellow bar has
                // drained to zero.
                ItemSceneController.Instance.SceneNearitemList.Remove(transform.parent.gameObject);
			if (sliderHp2.value <= 0) {
			    isDead = true;
			}
			dieMove();
			break;
		case StateName.Attack:
			// Attack lasts exactly as long as its clip; attDone then decides where to go.
			if (!playerAnimation.isPlaying) {
				attDone();
			}
			break;
		case StateName.UnderAttack:
			// Knockback moves opposite the facing and ends when the hurt clip stops.
			velocity.x = enmeyUnAttSpeed;
			velocity.x *= -dir;
			if (!playerAnimation.isPlaying) {
				setState(StateName.Idle);
			}
			break;
		case StateName.UnderAttackByPetSkill:
			// buffTime starts at 4 in setState, so the stun lasts about four seconds.
			buffTime -= Time.deltaTime;
			if (buffTime <= 0) {
				setState(StateName.Idle);
			}
			break;
		case StateName.Run:
			// Walks toward the parent's x using runBackSpeed and stops once it passes that x, or
			// as soon as the player enters the run zone.
			velocity.x = runBackSpeed * dir;
			if (dir == -1) {
				if (transform.parent.position.x > transform.position.x) {
					setState(StateName.Idle);
				}
			} else if (dir == 1) {
				if (transform.parent.position.x < transform.position.x) {
					setState(StateName.Idle);
				}
			}
			if (MyTools.collisions(centerPosition.position, runZone, m_playerController.transform.position)) {
				setState(StateName.Idle);
			}
			break;
		case StateName.RunBack:
			// Moves opposite the facing; since facing tracks the player here, that means away from
			// the player.
			velocity.x = runBackSpeed * -dir;
			runTime += Time.deltaTime;
			if (runTime >= runTimeMax) {
				runTime = 0;
				setState(StateName.Idle);
				isRunBack = true;
			}
			// The ground two units behind is sampled; a drop over 0.5, or no hit at all (9999),
			// counts as an edge and stops the retreat.
			if (SampleHeight(transform.position + Vector3.right * -dir *2, Vector3.down) > 0.5f) 
            {
				setState(StateName.Idle);
			}
			break;

		}
		// After runBackTimeMax seconds, a player still in the zone triggers another retreat;
		// otherwise isRun is set and the enemy walks home.
		if (isRunBack) {
			runBackTime += Time.deltaTime;
			if (runBackTime >= runBackTimeMax) {
				isRunBack = false;
				runBackTime = 0;
				if (MyTools.collisions(centerPosition.position, runZone, m_playerController.transform.position)) {
					setState(StateName.RunBack);
				} else {
					isRun = true;
					setState(StateName.Run);
				}
			}
		}
	}

	/// <summary>
	/// 设置动画速度
	/// </summary>
	/// <param name="statename"></param>
	/// <param name="speed"></param>
	private void setAnimationSpeed(StateName statename, float speed) {
		// All six clips must exist under this prefix-plus-state name for Awake to set their
		// speeds.
		string name = enemyname + statename + string.Empty;
		playerAnimation[name].speed = speed;
	}

	/// <summary>
	/// 设置状态
	/// </summary>
	/// <param name="statename"></param>
	private void setState(StateName statename) {
		// Die is final, which is why delete writes state directly before calling this.
		if (state == StateName.Die) return;
        state = statename;

        // state is already updated, so entering UnderAttackByPetSkill skips the crossfade and the
        // current clip keeps playing.
        setAnimation(statename);
		switch (statename) {
		case StateName.Idle:
			velocity.x = 0;
			isRun = false;
			break;
		case StateName.Die:
            Die();
            // Die() has already unsubscribed; this second removal finds no handler.
            MyActor.atcEvent -= new atcDelegate(UnderAttack);
            if (!isDieFly)
            {
                // A flung enemy (isDieFly) keeps its controller enabled. Otherwise the controller
                // is disabled, and in both cases it is shrunk and shifted ten units forward.
                controller.enabled = false;
            }
			controller.height = 0;
			controller.radius = 0;
			controller.center = Vector3.forward * 10;
			velocity.x = 0;
			break;
		case StateName.Attack:
			velocity.x = 0;
			break;
		case StateName.UnderAttack:
            AudioController.Instance.PlayGameSound(AudioController.Instance.m_enemyHurt);
			break;
		case StateName.UnderAttackByPetSkill:
			velocity.x = 0;
			buffTime = 4;
			break;
		case StateName.Run:
			// Turns toward the parent so the Run case walks back to it.
			if(transform.parent.position.x < gameObject.transform.position.x) {
				setDir(-1);
			} else {
				setDir(1);
			}
			break;
		case StateName.RunBack:
			break;

		}
	}

	/// <summary>
	/// 设置动画
	/// </summary>
	/// <param name="statename"></param>
	private void setAnimation(StateName statename) {
		if (state == StateName.UnderAttackByPetSkill) return;
		if (playerAnimation) playerAnimation.CrossFade(enemyname + statename + string.Empty, 0.1f);
	}

	/// <summary>
	/// 设置方向
	/// </summary>
	/// <param name="d"></param>
	private void setDir(int d) {
        // A dead enemy keeps its last facing.
        if (hp <= 0) return;
		dir = d;
		if (dir == -1) {
			gameObject.transform.rotation = Quaternion.Euler(0, -90, 0);
		} else if (dir == 1) {
			gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
		}
	}


	/// <summary>
	/// 攻击动画播放完成
	/// </summary>
	public void attDone() {
		// With the player in the zone, a wall or barrel within one unit behind keeps the enemy
		// Idle. Otherwise it starts a retreat with a fresh back timer. With the player outside the
		// zone it just idles.
		if (MyTools.collisions(centerPosition.position, runZone, m_playerController.transform.position)) {
			if (SampleWidth(centerPosition.position, Vector3.right * -dir)) {
				isRunBack = false;
				runBackTime = 0;
				setState(StateName.Idle);
			} else {
				isRunBack = true;
				runBackTime = 0;

				setState(StateName.RunBack);
			}
		} else {
			setState(StateName.Idle);
		}
	}



	/// <summary>
	/// 发射子弹
	/// </summary>
	public void shoot() {//发射
		GameObject go = Instantiate(bullet) as GameObject;
		Bullet b = go.GetComponent<Bullet>();
		b.init(m_playerController, dir, att);

		// z is forced to 0 so the bullet stays on the play plane.
		go.transform.position = new Vector3(firePos.position.x, firePos.position.y, 0);
	}

	public override void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir) {
		if (hp <= 0) return;
		// Hits from farther than dis are ignored.
		if (m_playerController == null || Vector3.Distance(transform.position, m_playerController.transform.position) > dis) return;
        playerDir = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.dir;

        int dirPos = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < transform.position.x ? -1 : 1;
        // A directional hit counts only if the player faces the enemy. With the player on the left
        // (dirPos -1), playerDir must be 1; with the player on the right, it must be -1.
        if (isDir)
        {
            if (dirPos == -1)
            {
                if (playerDir == 1)
                {
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (playerDir == -1)
                {
                }
                else
                {
                    return;
                }
            }
        }
		hp -= bearAtk;
        gameCache.Aspirine(m_playerController.getBlood(bearAtk));
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
		showAttNum(bearAtk);
		sliderHp.value = hp / hpMax;
		if (hp <= 0) {
			setState(StateName.Die);
		} else if (state != StateName.Attack) {
			setState(StateName.UnderAttack);
			unAttChangedColor();
		}
	}

	private void unAttChangedColor() {
		Sequence s = DOTween.Sequence();
        s.Append(m_material.DOColor(Color.red, 0.1f));
        s.Append(m_material.DOColor(Color.white, 0.1f));
		s.Play();
	}

	public override void UnderAttackBySkill(int damage) {
		if (hp <= 0) return;
		// The state changes before damage, so a killing blow passes through UnderAttack and then
		// Die. No tint is applied.
		setState(StateName.UnderAttack);
		hp -= damage;
		showAttNum(damage);
		sliderHp.value = hp / hpMax;
		if (hp <= 0) {
			setState(StateName.Die);
		}
	}

	public override void UnderAtcByPetSkill() {
		if (hp <= 0) return;
		base.UnderAtcByPetSkill();
	}



	/// <summary>
	/// 攻击逻辑
	/// </summary>
	private void attLogic() {
		// Contact means the player's oPointPlayer is within attRadius of the platform centre.
		if (hp > 0 && Vector3.Distance(m_playerController.oPointPlayer.position, centerPosition.position) <= attRadius) {
            if (m_playerController.state == MyBear.ActionState.Hua)//侧翻
            {
                AudioController.Instance.PlayUiClickSound(AudioController.Instance.Enemy_flyClip);
                isDieFly = true;
                // 999 damage over 999 range kills outright, and false skips the facing check.
                UnderAttack(999, 999, Vector2.zero, false);
            }
            else
            {
                attPlayerb();
            }
		}
	}

	/// <summary>
	/// Reached only through setState(Die): counts the kill, the boss kill if any, refreshes the UI
	/// icons and drops loot.
	/// </summary>
	private void Die() {
        MyActor.atcEvent -= new atcDelegate(UnderAttack);
		gameCache.AddKillEnemy2();
        gameCache.AddKillEnemyNum();
        if (CurEnemyType == enemyType.Boss)
        {
            gameCache.KillBoss();
        }
        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
        DropItem();
	}


    private void DropItem() {
        GameingController.Instance.dropItem(tag, transform.position, CurEnemyType);
    }

	public void OnDestroy() {
	    if (ItemSceneController.Instance != null)
	    {
            // Removes this object, while the Die case in act removes the parent.
            ItemSceneController.Instance.SceneNearitemList.Remove(gameObject); 
	    }
		MyActor.atcEvent -= new atcDelegate(UnderAttack);
        m_playerController = null;
        controller = null;
		sliderHp = null;
		sliderHp2 = null;
		playerAnimation = null;
	}

	protected void runDone() {
		// Same edge test as the RunBack case.
		if (SampleHeight(transform.position + Vector3.right * -dir *2, Vector3.down) > 0.5f) {
			setState(StateName.Idle);
		}
	}

    /// <summary>
    /// Returns the hit distance within 5 units, or 9999 when nothing is hit.
    /// </summary>
    public float SampleHeight(Vector3 point, Vector3 dirs)
    {
        Vector3 pos = point;
        ray.origin = pos;
        ray.direction = dirs;
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 5))
        {
            Debug.DrawLine(pos, hitInfo.point);
            return hitInfo.distance;
        }
        return 9999;
    }


    /// <summary>
    /// True only for a "Scene_Barell" or "Map" tagged hit within one unit.
    /// </summary>
    public bool SampleWidth(Vector3 point, Vector3 dirs)
    {
        Vector3 pos = point;
        ray.origin = pos;
        ray.direction = dirs;
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 5))
        {
            Debug.DrawLine(pos, hitInfo.point);
            if (hitInfo.transform.tag == "Scene_Barell" || hitInfo.transform.tag == "Map")
            {
                if (hitInfo.distance <= 1) return true;
            }
        }
        return false;
    }

    public enum StateName {
        Idle,
        Die,
        Attack,
        Run,
        RunBack,
        UnderAttack,
        UnderAttackByPetSkill,
    }

    private bool isDead;
    private bool isFlash;
    private int flashCount;

    private void delete()
    {
        isDead = false;
        isFlash = false;
        flashCount = 0;
        // Pooled clones are revived, taken off the clone list and handed back to the spawn pool;
        // other enemies destroy their parent at once.
        if (isClone)
        {
            // A reused clone starts alive again; state is set first to pass setState's Die guard.
            state = StateName.Idle;
            setState(StateName.Idle);
            reviveClone(sliderHp, sliderHp2);
            GameingController.Instance.EnemyCloneList.Remove(transform.parent.gameObject);
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(transform.parent.gameObject);
            Debug.Log(GameingController.Instance.GoldPooList.Count);
        }
        else
        {
            Destroy(transform.parent.gameObject, 0);
        }
    }
    /// <summary>
    /// Same flow as UnderAttack, without the range and facing checks or the Aspirine call; the
    /// damage number appears after the state change.
    /// </summary>
    public override void fireAtt(int att)
    {
        if (hp <= 0) return;
        hp -= att;
        MyEffect.myEffect.show_Beiji(transform.position + Vector3.up * 0.5f, 2);
        sliderHp.value = hp / hpMax;
        if (hp <= 0)
        {
            setState(StateName.Die);
        }
        else if (state != StateName.Attack)
        {
            setState(StateName.UnderAttack);
            unAttChangedColor();
        }
        showAttNum(att);
    }

    /// <summary>
    /// Shared by SampleHeight and SampleWidth, which overwrite its origin and direction on each
    /// call.
    /// </summary>
    private Ray ray;
    private int groundLaskLayer;
}
