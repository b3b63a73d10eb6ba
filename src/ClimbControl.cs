/*
 * A climb zone for the character with player_selectPlayerID 1. The static num counts how many
 * zones that character is inside, across every instance, so with overlapping zones isClimb stays
 * true until the last one is left.
 */
using UnityEngine;

public class ClimbControl : MonoBehaviour
{
    [HideInInspector]
    public MyBear player;

    private static int num;

    private void Awake()
    {
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
        // Every instance sets the shared counter back to zero on Awake.
        num = 0;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && GameBean.player_selectPlayerID == 1)
        {
            num++;
            player.isClimb = true;
            GameingUIController.Instance.TouchControllerMemory.SetOptionButtonState(value: true);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && GameBean.player_selectPlayerID == 1)
        {
            num--;
            player.isClimb = num > 0;
            // Leaving the last zone while in any climb state drops the player into JumpDown. The
            // option button is hidden only when no zone is left.
            if (num == 0 && (player.state == MyBear.ActionState.ClimbIdle || player.state == MyBear.ActionState.ClimbLeft || player.state == MyBear.ActionState.ClimbRight))
            {
                player.setPlayerState(MyBear.ActionState.JumpDown);
            }
            if (num == 0)
            {
                GameingUIController.Instance.TouchControllerMemory.SetOptionButtonState(value: false);
            }
        }
    }
}
