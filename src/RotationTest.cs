/*
 * Holds the object's world rotation at zero every frame, overriding any parent rotation.
 */
using UnityEngine;

public class RotationTest : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}
