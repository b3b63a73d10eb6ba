/*
 * Plain record for a health drop: ID, drop chance, HP restored and drop value.
 */
using UnityEngine;

public class BloodVial   {
	public int ID;
	public float DropProbility;
	public float AddHP;
	public float DropValue;
}
