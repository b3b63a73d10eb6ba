/*
 * Holds one task record of the player and writes its id, progress and state as a flat JSON object
 * with string values.
 */
using UnityEngine;
/**
 * 用户任务通用类
 * */
public class BeanDayMission{
	public int id;
	public int progress;
	public int state;
	public BeanDayMission(){

	}
	public string ToJson(){
		string txt = string.Format("\"id\":\"{0}\",\"progress\":\"{1}\",\"state\":\"{2}\"",id,progress,state);
		txt = "{"+txt+"}";
		return txt;
	}
}
