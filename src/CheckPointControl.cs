/*
 * Saves the world position of this object's first child as the checkpoint when the player enters
 * its trigger.
 */
using UnityEngine;

public class CheckPointControl : MonoBehaviour
{
    private Transform checkpoint;

    public void Awake()
    {
        checkpoint = base.transform.GetChild(0);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameingCacheController.checkpoint = checkpoint.position;
        }
    }
}
