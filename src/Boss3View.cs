/*
 * Runs a boss arena sequence as a per-frame state machine that starts when the player enters the
 * trigger. The player is held under script control while the camera visits door[0] and the doors
 * are deactivated. An optional talk runs, the boss shows its attack, and then control returns for
 * the fight. When the boss object is gone the doors are activated again. waitTime is one shared
 * timer, reset at each timed step; state -1 waits for the player and state 8 ends the sequence.
 */
using UnityEngine;

public class Boss3View : MonoBehaviour {

    public Transform[] door;
    public Transform boss;

    public float waitTimeMax = 1.5f;
    private float waitTime = 0;

    public Transform talkPoint;
    public TalkControl talkZone;

    private BearCameraController cam;
    private MyBear myPlayer;

    private int state = -1;

    private bool isBossDead = false;

    public void Awake(){
        cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
        myPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
    }

    public void Update(){
        switch (state)
        {
            case 0:
                // The script flags are set every frame of the wait. scriptState goes back to -1
                // when the camera leaves, but isScriptControl stays true until state 5.
                myPlayer.isScriptControl = true;
                myPlayer.scriptState = 0;
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    cam.setSmoothing(3f);
                    cam.target = door[0];
                    waitTime = 0;
                    state = 1;
                    myPlayer.scriptState = -1;
                }
                break;
            case 1:
                // Each camera move is gated by getMoveFinish, so a step only advances once the
                // camera has reached its target.
                if(cam.getMoveFinish()){
                    state = 2;
                    for (int i = 0; i < door.Length;i++ )
                    {
                        OrganBase door1 = door[i].GetComponent<OrganBase>();
                        door1.setDeactivation();
                    }
                }
                break;
            case 2:
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    waitTime = 0;
                    // With no talkZone, states 20 and 21 are skipped and the camera goes straight
                    // to the boss.
                    if (talkZone == null)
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
                if (cam.getMoveFinish())
                {
                    state = 4;
                    Boss3 boss3 = boss.GetComponent<Boss3>();
                    boss3.setState(Boss3.StateName.ShowAtt);
                }
                break;
            case 4:
                waitTime += Time.deltaTime;
                // Waits twice waitTimeMax, 3 seconds with the default 1.5, before switching to the
                // arena view at the first child.
                if (waitTime >= waitTimeMax + waitTimeMax)
                {
                    cam.target = this.transform.GetChild(0);
                    cam.lookBossWar();
                    waitTime = 0;
                    state = 5;
                }
                break;
            case 5:
                if (cam.getMoveFinish())
                {
                    state = 6;
                    Boss3 boss3 = boss.GetComponent<Boss3>();
                    boss3.setState(Boss3.StateName.Idle);
                    // The fight begins here: isFightBoss is set and player script control is
                    // released.
                    boss3.isFightBoss = true;
                    BearCameraController.isCamLookOrgan = false;
                    myPlayer.isScriptControl = false;
                }
                break;
            case 6:
                // isBossDead latches the camera's flag, so once it is seen the camera is no longer
                // forced back to the arena view, even if isLookBossDead clears.
                if (cam.isLookBossDead)
                {
                    isBossDead = true;
                }
                // A destroyed boss compares equal to null in Unity, which ends the fight and
                // activates the doors.
                if (boss == null)
                {
                    for (int i = 0; i < door.Length; i++)
                    {
                        OrganBase door1 = door[i].GetComponent<OrganBase>();
                        door1.setActivation();
                    }
                    state = 8;
                    myPlayer.isFightBoss3 = false;
                }
                else if (cam.isLookBossDead == false && isBossDead == false)
                {
                    cam.target = this.transform.GetChild(0);
                }
                break;
            case 7:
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
                    // The BoxCollider is switched off before the talk zone is activated, and the
                    // talk script is started here directly.
                    talkZone.GetComponent<BoxCollider>().enabled = false;
                    talkZone.gameObject.SetActive(true);
                    talkZone.startScript();
                }
                break;
            case 21:
                  // Waits for the talk zone object to be destroyed, after which Unity's null check
                  // is true and the sequence moves on to the boss.
                  if (talkZone == null)
                  {
                      state = 3;
                      cam.target = boss;
                  }
                break;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only fires from state -1, so the sequence starts once per arena.
        if (state == -1 && other.CompareTag("Player"))
        {
            state = 0;
            myPlayer.isFightBoss3 = true;

            GameingController.Instance.HideCombatUi(true,0.3f,DG.Tweening.Ease.InQuad);
            GameingUIController.Instance.setMaskUI(true);


        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // State 7 finishes by going to 8, and state 8 has no case, so the arena does not run
            // again. The fight (state 6) goes on, so the boss's death still reopens the doors.
            if (state != 6)
                state = 7;
            cam.isBossWar = false;
            myPlayer.isFightBoss3 = false;
            cam.target = myPlayer.transform;
        }
    }
}
