/*
 * Empty MonoBehaviour; Start and Update do nothing.
 */
using UnityEngine;

public class DataPower : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
