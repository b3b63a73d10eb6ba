/*
 * Record for a scene prop: name, description, buff duration and buff value.
 */
using UnityEngine;

public class DataSceneProp   {
	public int id;
	public string name;
	public string description;
	public float buffTime;
	public float buffValue;
}
