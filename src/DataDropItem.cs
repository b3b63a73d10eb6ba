/*
 * Per-level drop table row for health, gold and enemies, each with a count and a probability.
 */
using UnityEngine;

public class DataDropItem   {
	public int LevelID;
	public int Type;
	public int Hp;
	public int HpNum;
	public int HpProbability;
	public string[] GoldNum;
	public int GoldProbability;
	public int EnmeyTypeID;
	public int EnemyNum;
	public int EnemyProbability;
}
