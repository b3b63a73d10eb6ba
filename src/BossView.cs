/*
 * Runs the Boss1 intro as a per-frame state machine, started the first time the player enters this
 * trigger. It puts the player under script control, pans the camera to the first door and shuts
 * every door, and can detour through dialogue at talkPoint. It then shows the boss attacking,
 * frames the arena and releases the player for the fight. Once the boss object is destroyed the
 * doors reopen, and leaving the trigger before the fight sends the machine to a timed camera
 * reset.
 */
using UnityEngine;
using DG.Tweening;

public class BossView : MonoBehaviour 
{

	public Transform[] door;

	public Transform boss;
	
	private float waitTime;

	public float waitTimeMax = 1.5f;

	public Transform talkPoint;
	public TalkControl talkZone;

	/// <summary>
	/// -1 idle, 0 to 6 the intro and fight, 20 and 21 dialogue, 7 the exit cleanup; 8 has no case,
	/// so the machine halts there.
	/// </summary>
	private int state = -1;
	
	private MyBear mPlayer;
	private BearCameraController cam;


	public void Awake()
	{
		cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
		mPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
	}
	
	public void Update()
	{
		switch (state)
		{
		case 0:
			mPlayer.isScriptControl = true;
			mPlayer.scriptState = 0;
			// Each timed state adds frame time to the shared waitTime and resets it on leaving,
			// about 1.5 s per wait at the default.
			waitTime += Time.deltaTime;
			if(waitTime >= waitTimeMax)
			{
				cam.setSmoothing(3f);
				cam.target = door[0];
				waitTime= 0f;
				state = 1;
				mPlayer.scriptState = -1;
			}
			break;
		case 1:
			if(cam.getMoveFinish())
			{
				state = 2;
				for (int i = 0; i < door.Length; i++) 
				{
					OrganBase enemy= door[i].GetComponent<OrganBase>();

					enemy.setDeactivation();
				}
			}
			break;
		case 2:
			waitTime += Time.deltaTime;
			if(waitTime >= waitTimeMax)
			{
				waitTime = 0f;
				//没有对话
				if(talkZone == null)
				{
					cam.target = boss;
					state = 3;
				}
				else
				{
					cam.target = talkPoint;
					state = 20;
				}
			}
			break;
		case 3:
			if(cam.getMoveFinish())
			{
				state = 4;

				// boss must carry a Boss1 component, which is looked up again on each use.
				Boss1 bos = boss.GetComponent<Boss1>();
				bos.setState(Boss1.StateName.ShowAttack);
			}
			break;
		case 4:
			waitTime += Time.deltaTime;
			// This pause lasts one waitTimeMax.
			if(waitTime >= waitTimeMax)
			{
				cam.target = transform.GetChild(0);
				cam.lookBossWar();
				waitTime = 0f;
				state = 5;
			}
			break;
		case 5:
			if(cam.getMoveFinish())
			{
				state = 6;
				Boss1 bos = boss.GetComponent<Boss1>();
				bos.setState(Boss1.StateName.Idle);
				bos.isFightBoss = true;
				BearCameraController.isCamLookOrgan = false;
				mPlayer.isScriptControl = false;
			}
			break;
		case 6:
			// Destroyed Unity objects compare equal to null, which ends the fight here.
			if(boss == null)
			{
				for (int i = 0; i < door.Length; i++) 
				{
					OrganBase enemy= door[i].GetComponent<OrganBase>();
					enemy.setActivation();
				}
				state = 8;
			}
			break;
		case 7:
			waitTime += Time.deltaTime;
			if(waitTime >= waitTimeMax)
			{
				cam.lookState = 1;
				cam.isBossWar = false;
				waitTime = 0f;
				state = 8;
			}
			break;
		case 20:
			if(cam.getMoveFinish())
			{
				state = 21;
				talkZone.GetComponent<BoxCollider>().enabled = false;
				talkZone.gameObject.SetActive(true);
				talkZone.startScript();
			}
			break;
		case 21:
			// The dialogue is finished once its object has been destroyed.
			if(talkZone == null)
			{
				state = 3;
				cam.target = boss;
			}
			break;
		default:
			break;
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (state == -1 && other.CompareTag("Player"))
		{
			state = 0;	
			GameingController.Instance.HideCombatUi(true, 0.3f, Ease.OutQuad);
			GameingUIController.Instance.setMaskUI(true);
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			// Leaving at any point other than the fight jumps to state 7, abandoning the current step.
			if(state != 6)
				state = 7;
			cam.isBossWar = false;
			cam.target = mPlayer.transform;
		}
	}
}
