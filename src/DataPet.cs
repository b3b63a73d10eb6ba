/*
 * One level row of a pet table, filled by DataPetBase; each passive array holds two entries.
 */
using UnityEngine;

public class DataPet   {
	public int lv;
	public string[] upgradPriceType;
	public string[] upgradPriceValue;
	public int skillType;
	public float cdTime;
	public float buffTime;
	public string[] passiveSkillType;
	public float[] skillValues;
}
