using UnityEngine;

public class RunEffectItem : MonoBehaviour {

	private float timer;
	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer resets in DesMe, so a pooled object counts a fresh two seconds each time it is
		// used again.
		timer += Time.deltaTime;
		if (timer >= 2) {
			DesMe ();
		}
	}

	void DesMe () {
		timer = 0;
		BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject (gameObject);
	}
}
