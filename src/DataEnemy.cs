/*
 * Record holding an enemy's key, hit points and attack value.
 */
using UnityEngine;

public class DataEnemy   {
	public string key;
	public int hp;
	public float att;
}
