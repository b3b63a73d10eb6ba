/*
 * Record holding an organ's key and its attack value.
 */
using UnityEngine;

public class DataOrgan   {
	public string key;
	public float att;
}
