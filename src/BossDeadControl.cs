/*
 * Hands inspector-tuned slow-motion and framing values for a boss-death shot to the shared camera
 * controller. setLook copies them all, raises isLookBossDead and targets this object.
 */
using UnityEngine;

public class BossDeadControl : MonoBehaviour 
{
	public float timeScaleMin = 0.1f;
	public float timeSpeed = 2f;
	public float moveSpeed = 5f;
	public float waitTimeMax = 0.3f;
	public float allEnemyDeadTimeMax = 2f;
	
	public float bossDeadY = 2.5f;
	public float bossDeadZ = 15f;
	

	private BearCameraController cam;
	
	public void Awake()
	{
		cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
	}
	
	public void setLook()
	{
		cam.isLookBossDead = true;
		cam.lookBossDeadTimeScaleMin = timeScaleMin;
		cam.lookBossDeadTimeSpeed = timeSpeed;
		cam.lookBossDeadMoveSpeed = moveSpeed;
		cam.lookBossDeadWaitTimeMax = waitTimeMax;
		cam.allEnemyDeadTimeMax = allEnemyDeadTimeMax;
		
		cam.bossDeadY = bossDeadY;
		cam.bossDeadZ = bossDeadZ;
		
		cam.target =  transform;
	}
}
