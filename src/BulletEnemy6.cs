/*
 * An arcing enemy shot: init stores the target and damage and applies one force along dir and
 * upward. FixedUpdate adds a constant upward force each step, and the shot is destroyed on hitting
 * Map or Player, damaging the player.
 */
using UnityEngine;

public class BulletEnemy6 : MonoBehaviour {

	public int xPower = 1000;
	public int yPower = 200;
	public int upPoewr = 50;
	
	[HideInInspector]
	public int dir = -1;
	private int att;
	
	private MyBear m_playerController;
	private Vector3 tempPos = Vector3.zero;
	
	public void init(MyBear mc,int dirs,int att)
	{
		m_playerController = mc;
		dir = dirs;
		this.att = att;
		
		rigidbody.AddForce(new Vector3(xPower*dir,yPower,0));
	}
	
	public void FixedUpdate()
	{
		rigidbody.AddForce(Vector3.up*upPoewr);
		tempPos = transform.position;
	}

	public void LateUpdate()
	{
		// tempPos is sampled in FixedUpdate before the physics step moves the body, so this turns
		// the forward axis toward the previous position.
		transform.LookAt(tempPos);
	}
	
	
	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Map")
		{
			showDestoryEffect();
		}
		else if(other.tag == "Player")
		{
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
