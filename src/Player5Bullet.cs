/*
 * Moves a projectile along its forward axis every frame and removes it once desTime runs out or
 * when its trigger touches a tagged object. On hits it passes the stored att value to the target's
 * damage method. Grass and Organ hits do not remove it, so it keeps flying through them.
 */
using UnityEngine;

public class Player5Bullet : MonoBehaviour 
{
	int att;

	public float speed = 15.0f;
	public float desTime = 5.0f;

	/// <summary>
	/// Only att is kept, and it stays 0 until this is called.
	/// </summary>
	public void init(MyActor mc,int att)
	{
		this.att = att;
	}
	
	public void Update()
	{
		// Scaling by deltaTime keeps the speed per second: at speed 15 and a 0.02 s frame it moves
		// 0.3 units.
		gameObject.transform.position += transform.forward * speed * Time.deltaTime;

		desTime -= Time.deltaTime;

		if(desTime <= 0)
		{
			showDestoryEffect();
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.tag);
		if (other.tag == "Map" || other.tag == "Scene_OperationBox")
		{
			showDestoryEffect();
		}
		else if (other.tag == "Enemy")
		{
			try
			{
				// Unity's Destroy waits until the end of the frame, so attPlayer still reaches the
				// target after this call.
				showDestoryEffect();
				attPlayer(other.GetComponent<MyActor>());
			}
			catch(System.Exception)
			{
				Debug.Log("子弹攻击出错!");
				throw;
			}
		}
		else if(other.tag == "Scene_Grass"){                       //草丛
			other.GetComponent<Sceneitem>().UnderAttackByBear(att,9999f,Vector2.zero,false);
		}
		else if(other.tag == "Scene_Barell" || other.tag == "Box2")
		{
			other.GetComponent<Sceneitem>().UnderAttackByBear(att,9999f,Vector2.zero,false);
			showDestoryEffect();
		}
		else if (other.tag == "Organ")
		{
			other.GetComponent<OrganBase>().UnderAttack(att,9999f,Vector2.zero,false);
		}
		else if(other.CompareTag("Box3") || other.CompareTag("Box1"))
		{
			showDestoryEffect();
			other.GetComponent<Sceneitem>().UnderAttackByBear(att,9999f,Vector2.zero,false);
		}
		
	}

	private void showDestoryEffect()
	{
		OnDestroy();
	}

	private void attPlayer(MyActor target)
	{
		target.UnderAttack(att,9999f,Vector2.zero,false);
	}

	public void OnDestroy()
	{
		GameObject.Destroy(this.gameObject);
	}


	
}
