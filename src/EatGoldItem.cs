/*
 * Returns its own GameObject to the shared spawn pool one second after Start.
 */
using UnityEngine;

public class EatGoldItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("DestroyMe",1);
	}

	void DestroyMe () {
		BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject (gameObject);
	}
}
