/*
 * A straight-flying projectile that moves along x at speed times dir units per second and spins
 * its bullet child 10 degrees per frame. It destroys itself after desTime seconds, or on touching
 * Map or Player, in which case it damages the player given to init.
 */
using UnityEngine;
using DG.Tweening;

public class Bullet : MonoBehaviour 
{
	public Transform bullet;
	public float speed = 10f;
	public int dir = -1;
	public float desTime = 5f;
	private int att;
	
	private MyBear m_playerController;
	
	public void init(MyBear mc,int dirs,int att)
	{
		m_playerController = mc;
		dir = dirs;
		this.att = att;
	}

	private float rotation;
	
	public void Update()
	{
		transform.position += Vector3.right * speed * Time.deltaTime * dir;
		rotation += 10f;
		bullet.rotation = Quaternion.Euler(0,0,rotation);

		desTime -= Time.deltaTime;
		if(desTime <= 0f)
		{
			showDestoryEffect();
		}
	}
	
	
	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Map")
		{
			showDestoryEffect();
		}
		else if(other.tag == "Player")
		{
			// Destroy is deferred to the end of the frame, so attPlayer still runs after this
			// call.
			showDestoryEffect();
			attPlayer();
		}
	}

	private void showDestoryEffect()
	{
		OnDestroy();
	}

	private void attPlayer()
	{
		m_playerController.UnderAttack(att);
	}
	
	
	public void OnDestroy()
	{
		Destroy(gameObject);
	}
}
