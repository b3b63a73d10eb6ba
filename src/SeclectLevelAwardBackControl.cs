/*
 * Has no behaviour; its Start and Update are both empty.
 */
using UnityEngine;

public class SeclectLevelAwardBackControl : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
