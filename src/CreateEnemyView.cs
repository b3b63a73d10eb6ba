/*
 * A scripted camera sequence for an arena. Entering the trigger masks the UI and holds the player
 * for waitTimeMax (state 0). The camera then pans to door[0] (1); when it arrives, the doors are
 * deactivated (4). After another wait it frames the fight from child 0 (5). Once there, it
 * activates the CreateEnemyControl on this object and unmasks the UI (6). When every spawn is
 * gone, the doors are reactivated and the sequence ends.
 */
using UnityEngine;

public class CreateEnemyView : MonoBehaviour
{
    public Transform[] door;

    private float waitTime;

    public float waitTimeMax = 1.5f;

    private CreateEnemyControl bos;

    private BearCameraController cam;

    /// <summary>
    /// -1 is idle and 8 is terminal, because no case handles it; entry only starts from -1, so the
    /// sequence runs once.
    /// </summary>
    private int state = -1;

    public void Awake()
    {
        cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;
    }

    public void Update()
    {
        switch (state)
        {
            case 0:
                // Set every frame of state 0 so the player is held until the wait ends.
                BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.isScriptControl = true;
                BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.scriptState = 0;
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    cam.target = door[0];
                    // waitTime is reset at each transition because states 4 and 7 reuse it.
                    waitTime = 0f;
                    state = 1;
                    BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.isScriptControl = false;
                }
                break;
            case 1:
                if (cam.getMoveFinish())
                {
                    state = 4;
                    for (int num2 = 0; num2 < door.Length; num2++)
                    {
                        OrganBase component2 = door[num2].GetComponent<OrganBase>();
                        component2.setDeactivation();
                    }
                }
                break;
            case 4:
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    cam.target = base.transform.GetChild(0);
                    cam.lookBossWar();
                    waitTime = 0f;
                    state = 5;
                }
                break;
            case 5:
                if (cam.getMoveFinish())
                {
                    state = 6;
                    // The CreateEnemyControl must be on this same object; bos is assigned only
                    // here, so state 6 depends on passing through 5.
                    bos = base.transform.GetComponent<CreateEnemyControl>();
                    bos.setActivation();
                    BearCameraController.isCamLookOrgan = false;
                    GameingUIController.Instance.setMaskUI(is_mask_bool: false);
                }
                break;
            case 6:
                if (bos.isFinish())
                {
                    for (int num = 0; num < door.Length; num++)
                    {
                        OrganBase component = door[num].GetComponent<OrganBase>();
                        component.setActivation();
                    }
                    // State 6 goes straight to 8.
                    state = 8;
                }
                break;
            case 7:
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    cam.lookState = 1;
                    cam.isBossWar = false;
                    waitTime = 0f;
                    state = 8;
                }
                break;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (state == -1 && other.CompareTag("Player"))
        {
            state = 0;
            GameingUIController.Instance.setMaskUI(is_mask_bool: true);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Leaving outside the fight sends the state to 7, which restores the camera after
            // waitTimeMax and then moves to 8.
            if (state != 6)
                state = 7;
            // The camera goes back to the player on any exit, including during the fight.
            cam.isBossWar = false;
            cam.target = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.transform;
        }
    }
}
