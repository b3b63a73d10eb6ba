/*
 * Level record: power cost, award and tz lists as string arrays, pass time and tuijian numbers.
 */
using UnityEngine;

public class DataGuanZhang   {
	public int id;
	public int needPower;
	public string[] awardType;
	public string[] awardNum;
	public string[] tzTargetID;
	public string[] tzTargetNum;
	public string[] tzAwardType;
	public string[] tzAwardNum;
	public int passLevelTime;
	public int[] tuijian;
}
