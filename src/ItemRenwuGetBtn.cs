/*
 * Forwards a claim click for the grandparent row to the lobby controller.
 */
using UnityEngine;

public class ItemRenwuGetBtn : MonoBehaviour
{

    public void clickAndGetRenwuReward()
    {
        Debug.Log("获得成就奖励");
        LobbyUIController.s_lobbyUIController.awardRenwu(transform.parent.parent.gameObject);

    }

    
}
