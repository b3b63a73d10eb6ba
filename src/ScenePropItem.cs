/*
 * A component with empty Start and Update; it adds no behavior.
 */
using UnityEngine;

public class ScenePropItem : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
