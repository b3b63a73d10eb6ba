/*
 * Runs the boss-4 intro as a state machine that Update advances each frame, started the first time
 * the player enters this trigger. It puts the player under script control, pans the camera to the
 * first door and shuts every door, and can detour to a talk point to run dialogue. It then shows
 * the boss, frames the arena and hands control back for the fight. Once the boss object is gone
 * the doors reopen, and createBall spawns a stone ball linked to the boss.
 */
using UnityEngine;
using DG.Tweening;

public class Boss4View : MonoBehaviour 
{
	
	public Transform[] door;

	public Transform boss;

	public GameObject boss4Ball;

	private float waitTime;

	public float waitTimeMax = 1.5f;

	public Transform talkPoint;
	public TalkControl talkZone;

	/// <summary>
	/// -1 waits for the trigger, 0 to 6 are the intro and fight, 20 and 21 the dialogue detour, and
	/// 7 the cleanup after the player leaves; 8 has no case, so the machine stops there.
	/// </summary>
	private int state = -1;
	
	private MyBear mPlayer;
	private BearCameraController cam;

	public Transform stoneBallCreatePonit;

	private Boss4 bos;
	public void Awake()
	{
		cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
		mPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
		bos = boss.GetComponent<Boss4>();
	}

	public void createBall()
	{
		GameObject obj = Instantiate(boss4Ball) as GameObject;
		obj.transform.position = stoneBallCreatePonit.position;
		// The ball is parented under the scene item root instead of this view.
		obj.transform.SetParent(ItemSceneController.Instance.transform);
		Boss4Ball ball = obj.GetComponent<Boss4Ball>();
		// Links both ways: the boss can reach its ball, and the ball can recognise the boss in its
		// OnTriggerEnter.
		bos.stoneBall = ball;
		ball.boss = bos;
	}
	
	public void Update()
	{
		switch (state)
		{
		case 0:
			mPlayer.isScriptControl = true;
			mPlayer.scriptState = 0;
			// waitTime is shared by every timed state and reset on each transition, so with
			// waitTimeMax 1.5 this step lasts 1.5 s.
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
				
				bos.setState(Boss4.StateName.ShowAtt);
			}
			break;
		case 4:
			waitTime += Time.deltaTime;
			// This pause is twice waitTimeMax, which is 3 s at the default.
			if(waitTime >= waitTimeMax+waitTimeMax)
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
				bos.setState(Boss4.StateName.Idle);
				bos.isFightBoss = true;
				BearCameraController.isCamLookOrgan = false;
				mPlayer.isScriptControl = false;
			}
			break;
		case 6:
			// Unity compares a destroyed object equal to null, so this waits for the boss object
			// to be destroyed.
			if(boss == null)
			{
				for (int i = 0; i < door.Length; i++) 
				{
					OrganBase enemy = door[i].GetComponent<OrganBase>();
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
				// The zone's own BoxCollider is switched off before the zone is activated and
				// started directly from here.
				talkZone.GetComponent<BoxCollider>().enabled = false;
				talkZone.gameObject.SetActive(true);
				talkZone.startScript();
			}
			break;
		case 21:
			// Waits for the dialogue object to be destroyed before panning to the boss.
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
			GameingController.Instance.HideCombatUi(true, 0.3f, Ease.InQuad);
			GameingUIController.Instance.setMaskUI(true);
			
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			// Leaving at any point other than the fight jumps to state 7, abandoning whatever step was running.
			if(state != 6)
				state = 7;
			// The camera is handed back to the player on any exit, even during the fight.
			cam.isBossWar = false;
			cam.target = mPlayer.transform;
		}
	}
}
