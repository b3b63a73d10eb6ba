/*
 * A collectible definition; BeanCollect.GetCollectIDList matches its chapter and level ids against
 * the current position.
 */
using UnityEngine;
/**
 * 收集类
 * */
public class DataCollect {
	public int id;
	public string name;
	public int num;
	public int getZhangID;
	public string[] getGuanID;
	

	public DataCollect(){

	}
}
