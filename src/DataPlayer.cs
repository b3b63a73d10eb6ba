/*
 * One level row of a player table: HP, attack and upgrade cost.
 */
using UnityEngine;

public class DataPlayer   {
	public int lv;
	public int hp;
	public int att;
	public int upgradPriceType;
	public int upgradPriceValue;
}
