/*
 * Shows hint objects above the player while the player is inside this trigger. Character 1 sees
 * tips1 or tips2, depending on whether it is climbing; other characters see tips3. Each frame the
 * group is moved to the player and the tips are set to identity rotation, so they stay upright
 * whatever their parent does. Leaving the trigger hides all three.
 */
using UnityEngine;

public class ClimbTips : MonoBehaviour
{
    public GameObject grounp;

    public GameObject tips1;

    public GameObject tips2;

    public GameObject tips3;

    private bool isIn;

    private MyBear player;

    /// <summary>
    /// Height of the hints above the player in world units: a player at y 3 with yy 2 puts the
    /// group at y 5.
    /// </summary>
    public float yy = 2f;

    private void Start()
    {
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
        tips1.SetActive(value: false);
        tips2.SetActive(value: false);
        tips3.SetActive(value: false);
    }

    private void Update()
    {
        if (isIn)
        {
            if (GameBean.player_selectPlayerID == 1)
            {
                if (player.state == MyBear.ActionState.ClimbIdle || player.state == MyBear.ActionState.ClimbLeft || player.state == MyBear.ActionState.ClimbRight)
                {
                    tips1.SetActive(value: false);
                    tips2.SetActive(value: true);
                }
                else
                {
                    tips1.SetActive(value: true);
                    tips2.SetActive(value: false);
                }
            }
            else
            {
                // tips3 is never hidden while the player is inside; only OnTriggerExit turns it
                // off.
                tips3.SetActive(value: true);
            }
            grounp.transform.position = player.transform.position + Vector3.up * yy;
            tips1.transform.rotation = Quaternion.Euler(Vector3.zero);
            tips2.transform.rotation = Quaternion.Euler(Vector3.zero);
            tips3.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = false;
            tips1.SetActive(value: false);
            tips2.SetActive(value: false);
            tips3.SetActive(value: false);
        }
    }
}
