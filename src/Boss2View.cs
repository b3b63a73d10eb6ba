/*
 * Runs a one-shot boss room intro and then watches the fight, stepping the integer state forward
 * once per Update. The player's first entry into the trigger hides the combat UI and locks the
 * player. It then pans the camera to the first door, closes every door, optionally plays a talk
 * zone, pans to the boss, wakes it and hands control back. During the fight it reopens the doors
 * once myboss becomes null, and while attBoss is set it calls the boss's fire methods at most once
 * per attTimeMax. waitTime is shared by every timed state and is zeroed on each timed transition.
 */
using UnityEngine;
using DG.Tweening;

public class Boss2View : MonoBehaviour
{
    public Transform[] door;

    /// <summary>
    /// -1 means not yet triggered. State 8 has no case in Update, so reaching it ends all scripted
    /// work.
    /// </summary>
    int state = -1;
    float waitTime;

    public float waitTimeMax = 1.5f;

    public Transform talkPoint;
    public TalkControl talkZone;
    MyBear mPlayer;
    BearCameraController cam;
    float attTime;
	[HideInInspector]
	public bool attBoss;
	public float attTimeMax=0.3f;
	public Boss2 myboss;
	public int att = 10;
	// Use this for initialization
	public void Awake ()
	{
        // Reads the camera and player from the global controller, so that controller must already
        // exist when this Awake runs.
        cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
		attBoss = false;
		this.mPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
	}
	
	void AttackBoss()
	{
		if(myboss!=null)
		{
			myboss.updateFire();
			myboss.updateFireAtt(att);
		}
	}
	// Update is called once per frame
	public void Update ()
    {
        switch (state)
        {
            case 0:
                // Both flags are set again on every frame of the opening wait, not just once.
                mPlayer.isScriptControl = true;
                mPlayer.scriptState = 0;
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    cam.setSmoothing(3f);
                    cam.target = door[0];
                    waitTime = 0;
                    state = 1;
                    mPlayer.scriptState = -1;
                }
                break;
            case 1:
                if (cam.getMoveFinish())
                {
                    state = 2;
                    // Every door entry must carry an OrganBase component. setDeactivation is
                    // applied to all of them once the camera has reached the first door.
                    for (int i = 0; i < door.Length; i++)
                    {
                        OrganBase d = door[i].GetComponent<OrganBase>();
                        d.setDeactivation();
                        
                    }

                }
                break;
            case 2:
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    waitTime = 0;
                    // Without a talk zone the sequence goes straight to the boss in state 3.
                    // Otherwise states 20 and 21 run the dialogue first.
                    if (talkZone == null)
                    {
                        cam.target = myboss.transform;
                        state = 3;
                    }
                    else
                    {
                        this.cam.target = talkPoint;
                        state = 20;
                    }
                    
                }
                break;
            case 3:
                if (cam.getMoveFinish())
                {
                    state = 4;
                    myboss.setState(Boss2.StateName.WakeUp);
                }
                break;
            case 4:
                waitTime += Time.deltaTime;
                // With the default waitTimeMax of 1.5, this waits 1.5 + 1.5 + 2 = 5 seconds after
                // WakeUp before switching to the battle camera.
                if(waitTime>=this.waitTimeMax+this.waitTimeMax+2){
                    cam.target = transform.GetChild(0);
                    cam.lookBossWar();
                    waitTime = 0;
                    state = 5;
                }
                break;
            case 5:
                if (cam.getMoveFinish())
                {
                    state = 6;
                    myboss.setState(Boss2.StateName.Idle);
                    myboss.isFightBoss = true;
                    BearCameraController.isCamLookOrgan = false;
                    mPlayer.isScriptControl = false;
                }
                break;
            case 6:
                //检测boss是否死亡
                if(myboss==null)
                {
                    for (int i = 0; i < door.Length; i++)
                    {
                        OrganBase d = door[i].GetComponent<OrganBase>();
                        d.setActivation();
                    }
                    state = 8;
                }
                else
                {
                    // attTime keeps growing while attBoss is false. So if the interval has already
                    // passed, the first attack lands on the first frame attBoss turns true.
                    attTime+=Time.deltaTime;
					if(attBoss && attTime>attTimeMax)
					{
						attTime = 0f;
						AttackBoss();
					}
                }
                break;
            case 7:
                // State 7 is only entered when the player leaves the trigger, which can also
                // happen in the middle of the cutscene.
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    cam.lookState = 1;
                    cam.isBossWar = false;
                    waitTime = 0;
                    state = 8;
                }
                break;
            case 20:
                if (cam.getMoveFinish())
                {
                    state = 21;
                    // Disabling the collider keeps the talk zone's own trigger from starting the
                    // script a second time.
                    talkZone.GetComponent<BoxCollider>().enabled = false;
                    talkZone.gameObject.SetActive(true);
                    talkZone.startScript();
                }
                break;
            case 21:
                // Waits until the talk zone object has been destroyed before panning to the boss.
                if (talkZone==null)
                {
                    state = 3;
                    cam.target = myboss.transform;
                }
                break;
        }
    }
	public void OnTriggerEnter(Collider other) {
        // Only the first player entry counts, because state leaves -1 here and nothing sets it
        // back.
        if (state == -1 && other.CompareTag("Player"))
        {
            state = 0;
            GameingController.Instance.HideCombatUi(true, 0.3f, Ease.InQuad);
            GameingUIController.Instance.setMaskUI(true);
        }
	}

	public void OnTriggerExit(Collider other) {
		// State 6 is excluded, so leaving the trigger during the fight does not end it or move the
		// camera.
		if(other.CompareTag("Player") && state != 6){
            this.state = 7;
            this.cam.isBossWar = false;
			this.cam.target = mPlayer.transform;
		}
	}
}
