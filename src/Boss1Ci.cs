/*
 * Hurts the player by att whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class Boss1Ci : MonoBehaviour
{
	[HideInInspector]
	public int att;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(att);
		}
	}
}
