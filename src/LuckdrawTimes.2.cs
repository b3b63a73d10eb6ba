/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class LuckdrawTimes : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
