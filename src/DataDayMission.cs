/*
 * A plain holder for one task definition, whose reward types and amounts are parallel string
 * arrays.
 */
using UnityEngine;
/**
 * 用户任务
 * */
public class DataDayMission {

	public int id;
	public int type;

	public string infor;

	public string[] rwardType;
	public string[] rwardNum;

	public int targetNum;

	public int gotoUiId;

	public string name;

	public DataDayMission(){

	}
}
