/*
 * A plain holder for one activity reward row, whose award types and amounts are parallel arrays.
 */
using UnityEngine;
/**
 * 活跃度奖励数据
 * */
public class DataActiveValue{
	public int id;
	public int activeValue;
	public int[] awardType;
	public int[] awardNum;
	public DataActiveValue(){

	}
}
