/*
 * Damage volume spawned by Boss2.skill1Fire: it hits the player with att on every physics step
 * they stay inside, and destory removes the group after 3.2 s.
 */
using UnityEngine;

public class Boss2Ci : MonoBehaviour
{
    public GameObject group;
    [HideInInspector]
    public int att;

    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(att);
        }
    }

    public void destory()
    {
        Destroy(group, 3.2f);
    }
}
