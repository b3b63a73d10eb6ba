/*
 * Fires Boss1's skill3 ball. It stays idle until skill3Shoot sets att and calls toTarget, then
 * moves each frame at a fixed velocity while spinning. On its first trigger contact with a Player
 * or Map collider, it damages the player if within boomRange, shakes the camera, spawns dust and
 * destroys itself.
 */
using UnityEngine;
using DG.Tweening;


public class Boss1Ball : MonoBehaviour
{
	[HideInInspector]
	public int att;
	//移动的速度
	public float speedTime = 1;
	//销毁时间
	public float destroyTime = 5;
	
	//爆炸的范围
	public float boomRange = 3;
	public Transform centerPosition;
	
	public GameObject dustEffect;
	
	public float speed = 10f;
	private Vector3 vec2;
	
	[HideInInspector]
	public bool isStart = false;
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(centerPosition.position, boomRange);
	}
	
	/// <summary>
	/// 飞行方向,到目标地点坐标
	/// </summary>
	/// <param name="vec">Vec.</param>
	public void toTarget(Vector3 vec)
	{		
		// A 20-second linear Z rotation tween gives the spin.
		transform.DORotate( new Vector3(0,0,-9999), 20, RotateMode.Fast).SetEase(Ease.Linear);
		
		float angle = FUNC.getAngle(transform.position.x, transform.position.y, vec.x, vec.y+1);
		// The velocity per second is worked out once and scaled by each frame's deltaTime in Update.
		// The target is aimed 1 unit above the saved position.
		vec2.x = FUNC.getX_(angle, speed);
		vec2.y = FUNC.getY_(angle, speed);

		// The lifetime countdown starts when the ball is aimed, not when it is spawned.
		Destroy(gameObject, destroyTime);
	}
	

	public void Update()
	{
		transform.position = new Vector3(transform.position.x+vec2.x*Time.deltaTime, transform.position.y+vec2.y*Time.deltaTime, 0);
	}
	
	//结束效果.要移除子弹
	void finish()
	{
		// Damage depends on distance, not on what was hit, so a Map hit close to the player still
		// hurts.
		if( Vector3.Distance(BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.oPointPlayer.position, centerPosition.position )<=boomRange)
		{
			BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(att);
		}

		showEffect();

		Destroy(gameObject);
	}
	
	void showEffect()
	{
        BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.shakeCam();
		GameObject temp = Instantiate(dustEffect) as GameObject;
		temp.transform.position = transform.position;
		Destroy(temp, 1.5f);
	}
	
	//碰撞检测
	void OnTriggerEnter(Collider other)
	{
		// Contacts before launch are ignored, so a ball still held in the hand does not explode.
		if(!isStart)return;
		if(other.CompareTag("Player"))
		{
			finish();
		}
		else if(other.CompareTag("Map"))
		{
			finish();
		}
	}
}
