/*
 * Drives a boss-fight boulder. Each physics step it clamps its x and y speed, using a looser cap
 * while the player is inside its trigger. The player's contact pushes it away from the player, and
 * the player is flagged as pushing it when facing it from below. Anything else it rolls over,
 * except an object named "Boss", takes 9999 damage, and touching the assigned boss damages the
 * boss, switches it to SkillZhuang and blows the ball up. boss is set by Boss4View.createBall, and
 * player is fetched once in Awake.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Spine;

public class Boss4Ball : MonoBehaviour 
{
	/// <summary>
	/// The active per-axis speed cap, swapped between speedMax and speedMax2 by the player trigger
	/// callbacks.
	/// </summary>
	private Vector3 tempPower;
	private MyBear player;
	
	public GameObject eff_boom;

	[HideInInspector]
	public Boss4 boss;

	[HideInInspector]
	public int m_attack = 10;
	public float force = 10f;
	public Vector3 speedMax = new Vector3(15f,20f,0);
	public Vector3 speedMax2 = new Vector3(5f,25f,0);

	public int bossShanghai = 100;
	public void Awake () 
	{
		tag = "Scene_SafeStone";
		tempPower = speedMax;
		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
	}

	private Vector3 temp = Vector3.zero;
	public void FixedUpdate()
	{
		// temp.z is never written, so the z velocity is reset to zero every step, keeping the ball
		// in the x-y plane.
		temp = Vector3.zero;
		
		// Each axis is clamped to plus or minus the cap, so with speedMax (15,20) a velocity of
		// (-18,12) becomes (-15,12).
		if(rigidbody.velocity.x < -tempPower.x)
		{
			temp.x = -tempPower.x;
		}
		else if (rigidbody.velocity.x > tempPower.x)
		{
			temp.x = tempPower.x;
		}
		else
		{
			temp.x = rigidbody.velocity.x;
		}
		
		if(rigidbody.velocity.y < -tempPower.y)
		{
			temp.y = -tempPower.y;
		}
		else if (rigidbody.velocity.y > tempPower.y)
		{
			temp.y = tempPower.y;
		}
		else
		{
			temp.y = rigidbody.velocity.y;
		}
		
		rigidbody.velocity = temp;
	}
	
	private void Attack()
	{
		player.UnderAttack(m_attack);
	}

	public void OnTriggerStay(Collider other)
	{		
		if(other.CompareTag("Player"))
		{
			tempPower = speedMax2;
			// dir is +1 when the player is left of the ball, so the force pushes the ball away
			// from the player; with force 10 that adds (10,0,0) on each stay callback.
			int dir = other.transform.position.x < transform.position.x ? 1 : -1;
			rigidbody.AddForce(Vector3.right * force*dir);
			logicPlayerState();
		}
		else if(other.CompareTag("Enemy") && other.name != "Boss")
		{
			other.GetComponent<MyEnemy>().isDieFly = true;
			other.GetComponent<MyActor>().UnderAttack(9999,999f,Vector2.zero,false);
		}
		else if(other.CompareTag("Scene_Grass"))
		{
			other.GetComponent<Sceneitem>().UnderAttackByBear(9999,999f,Vector2.zero,false);
		}
		else if (other.CompareTag("Scene_Barell") || other.CompareTag("Box2"))
		{
			other.GetComponent<Sceneitem>().UnderAttackByBear(9999,999f,Vector2.zero,false);
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			setPlayerEnter();
			tempPower = speedMax2;
		}
		else if(other.gameObject == boss.gameObject)
		{
			boss.UnderAttack(bossShanghai,999f,Vector2.zero,false);
			boss.setState(Boss4.StateName.SkillZhuang);
			playDesEff();
		}
	}


	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			tempPower = speedMax;
			setPlayerExit();
		}
	}

	private void setPlayerEnter()
	{
		// Passes the ball's speed to the player: an x beyond ±10 is capped, so -14 becomes -10,
		// and in that case only x is written; within the range the whole velocity, y included, is
		// copied.
		if(rigidbody.velocity.x < -10f)
		{
			player.velocity2.x = -10f;
		}
		else if (rigidbody.velocity.x > 10f)
		{
			player.velocity2.x = 10f;
		}
		else
		{
			player.velocity2 = rigidbody.velocity;
		}
		// PushBall starts only when the player faces the ball, either facing left from its right
		// side or facing right from its left side, and stands more than 1 unit below its centre.
		if(player.dir == -1)
		{
			if(player.transform.position.x > transform.position.x)
			{
				if(player.transform.position.y < transform.position.y - 1f)
				{
					player.setPlayerState(MyBear.ActionState.PushBall);
				}
			}
		}
		else if(player.dir == 1)
		{
			if(player.transform.position.x < transform.position.x)
			{
				if(player.transform.position.y < transform.position.y - 1f)
				{
					player.setPlayerState(MyBear.ActionState.PushBall);
				}
			}
		}
	}

	private void setPlayerExit()
	{
		player.isPushStone = false;
		player.setPlayerState(MyBear.ActionState.Idle);
	}

	/// <summary>
	/// Repeats setPlayerEnter's facing and height test on every stay callback, so isPushStone
	/// follows the player turning or climbing; a dir other than ±1 leaves the flag unchanged.
	/// </summary>
	private void logicPlayerState()
	{
		if(player.dir == -1)
		{
			if(player.transform.position.x > transform.position.x)
			{
				if(player.transform.position.y < transform.position.y - 1f)
				{
					player.isPushStone = true;
				}
				else
				{
					player.isPushStone = false;
				}
			}
			else
			{
				player.isPushStone = false;
			}
		}
		else if(player.dir == 1)
		{
			if(player.transform.position.x < transform.position.x)
			{
				if(player.transform.position.y < transform.position.y - 1f)
				{
					player.isPushStone = true;
				}
				else
				{
					player.isPushStone = false;
				}
			}
			else
			{
				player.isPushStone = false;
			}
		}
	}

	public void playDesEff()
	{
		// Cleared before the ball is destroyed so the player is not left flagged as pushing it.
		player.isPushStone = false;
		GameObject eff = Instantiate(eff_boom) as GameObject;
		eff.transform.position = transform.position;
		// The effect outlives the ball and removes itself after 2 seconds.
		Destroy(eff,2f);
		Destroy(gameObject);
	}
}
