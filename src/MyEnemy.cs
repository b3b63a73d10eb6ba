using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shared movement, knockback, death fall and marker display for enemies; the controller and player
/// reference are expected to be set by subclasses.
/// </summary>
public class MyEnemy :MyActor  {
	[Space(10)]
	public MyActor.enemyType CurEnemyType;	
	[Space(10)]
	public GameObject bear5Hongdian;	
	protected  MyBear m_playerController;
	[HideInInspector]
	public bool isFightBoss = false;
	[HideInInspector]
	public bool isScript = false;
	public float m_timer;
	public Vector3 m_attackBackWithBox;
	public float m_attackBackWithExitTime;
	protected CharacterController controller;
	[HideInInspector]
	public bool isDieFly;
	[HideInInspector]
	public int att = 1;
	//只移动，备份移动。
	[HideInInspector]
	public Vector2 velocity = Vector2.zero;
	//备份移动
	[HideInInspector]
	public Vector2 velocity2 = Vector2.zero;

	public Vector3 dieSpeed = new Vector3(5,20,-10);

	public float gravity = 65;

	public float enmeyUnAttSpeed = 2;

	protected Vector3 tempMove = Vector3.zero;

	private float m_controllerHeight;
	private float m_controllerRadius;
	private Vector3 m_controllerCenter;

	/// <summary>
	/// Keeps the CharacterController's size, which Die shrinks, so that restoreControllerSize can give
	/// a pooled clone its body back when it is used again.
	/// </summary>
	protected void saveControllerSize(){
		CharacterController body = GetComponent<CharacterController>();
		m_controllerHeight = body.height;
		m_controllerRadius = body.radius;
		m_controllerCenter = body.center;
	}

	protected void restoreControllerSize(){
		controller.height = m_controllerHeight;
		controller.radius = m_controllerRadius;
		controller.center = m_controllerCenter;
	}

	/// <summary>
	/// Gives a dead pooled clone its life, bars and body back before it goes to the pool; clearing
	/// the player makes its next Update fetch the player and subscribe to hits again.
	/// </summary>
	protected void reviveClone(Slider hpBar, Slider hpBar2){
		hp = (int)hpMax;
		hpBar.value = hp / hpMax;
		hpBar2.value = hp / hpMax;
		isDieFly = false;
		controller.enabled = true;
		restoreControllerSize();
		m_playerController = null;
	}
	/// <summary>
	/// 被攻击，和速度
	/// </summary>
	/// <param name="playerDir">Player dir.</param>
	/// <param name="attPower">Att power.</param>
	public void   setAttDir(int playerDir,Vector2 attPower){
		// A playerDir other than 1 or -1 leaves velocity unchanged; for -1 the horizontal
		// knockback is flipped.
		if(playerDir == 1){
			velocity.y = attPower.y;
			velocity2 = attPower;
		}else if(playerDir == -1){
			velocity.y = attPower.y;
			velocity2 = attPower;
			velocity2.x = -velocity2.x;
		}
	}
	public void move(){
		// Gravity builds every frame; the knockback in velocity2 is added on top of the walking
		// velocity.
		velocity.y-= gravity*Time.deltaTime;
		if(buffTime >0){
			buffTime-=Time.deltaTime;
			// While buffTime is positive only own walking stops; knockback still moves the enemy.
			velocity.x = 0;
		}
		tempMove.Set(velocity.x + velocity2.x, velocity.y,0);
		
		// An enemy with hp 0 or less is not moved here; dieMove handles it.
		if(hp>0){
			controller.Move(tempMove*Time.deltaTime);
		}
		if(controller.isGrounded){
			// Grounded keeps a small downward speed so isGrounded stays true the next frame, and
			// clears the knockback.
			velocity.y = -gravity*Time.deltaTime;
			
			velocity2 = Vector2.zero;
		}
	}
	protected void attPlayerb(){
		// A player in either super state or releasing takes no hit.
		if(m_playerController.isSupperProp || m_playerController.isSupperProp2 || m_playerController.isReleseing){
			return;
		}
		// Faces the player toward the enemy before dealing damage.
		if(m_playerController.transform.position.x<gameObject.transform.position.x){
			m_playerController.setDir(1);
		}else{
			m_playerController.setDir(-1);
		}
		m_playerController.UnderAttack(att);
	
	}

	public void dieMove(){
		if(isDieFly){
			dieSpeed.y-= gravity*Time.deltaTime;
			// dieSpeed.x is scaled by dir; once grounded it drops 10 per second, e.g. 5 reaches 0
			// after about half a second.
			tempMove.Set(dieSpeed.x*dir, dieSpeed.y,dieSpeed.z);
			controller.Move(tempMove*Time.deltaTime);
			if(controller.isGrounded){
				if(dieSpeed.x>0){
					dieSpeed.x-=10*Time.deltaTime;
				}else{
					dieSpeed.x = 0;
				}
			}
		}
	}
	public virtual void fireAtt(int att){
		
	}


	/// <summary>
	/// 显示怪物 头上的 红点 方法  （ 用于 新手引导 小尖兵。。）
	/// </summary>
	public void showHongdian() {
		if(bear5Hongdian)
		{
			bear5Hongdian.SetActive(true);

			//判断怪的等级显示头上 危险度指示物的高度。。
			switch (CurEnemyType) {
			// Ordinary, Elite and unknown types place the marker 0.5 above the enemy, a Boss 2
			// above; its z is kept.
			case MyActor.enemyType.Ordinary:
			case MyActor.enemyType.Elite:
				bear5Hongdian.transform.position = new Vector3 (transform.position.x, transform.position.y+0.5f, bear5Hongdian.transform.position.z);
				break;
			case MyActor.enemyType.Boss:
				bear5Hongdian.transform.position = new Vector3 (transform.position.x, transform.position.y+2f, bear5Hongdian.transform.position.z);
				break;
			default:

				bear5Hongdian.transform.position = new Vector3 (transform.position.x, transform.position.y+0.5f, bear5Hongdian.transform.position.z);
				break;
			}
		}
	}

	/// <summary>
	/// 关闭怪物头上的红点 方法  （ 用于 新手引导 小尖兵。。）
	/// </summary>
	public void closeHongdian() {
		if(bear5Hongdian)
		{
			bear5Hongdian.SetActive(false) ;
		}
	}

}
