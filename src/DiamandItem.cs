/*
 * Returns this pickup to the spawn pool when the player touches its trigger.
 */
using UnityEngine;

public class DiamandItem : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "Player")
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(base.gameObject);
        }
    }
}
