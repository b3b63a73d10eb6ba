/*
 * Holds an id and a fixed two-slot int array, with no behaviour of its own.
 */
using UnityEngine;
/**
 * 每日任务领取信息
 * */
public class DataDayMissionControl{
	public int id;

	public int[] missionDIST = new int[2];


	public DataDayMissionControl(){

	}
}
