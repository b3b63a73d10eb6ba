/*
 * While the player stays inside this trigger, its transform is put under InitObjParent and its
 * isDiantiOut flag is held true. Leaving the trigger clears the flag but leaves the parent
 * unchanged.
 */
using UnityEngine;

public class DianTiOut : MonoBehaviour
{
    /// <summary>
    /// 玩家的 GameObject
    /// </summary>
    [HideInInspector]
    public GameObject player;

    private MyBear myPlayer;

    public void Awake()
    {
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.gameObject;
        myPlayer = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
            myPlayer.isDiantiOut = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            myPlayer.isDiantiOut = false;
        }
    }
}
