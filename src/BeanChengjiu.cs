/*
 * Holds one achievement record of the player and writes its id, progress and state as a flat JSON
 * object with string values.
 */
using UnityEngine;
/**
 * 用户成就类
 * */
public class BeanChengjiu{
	public int id;
	public int progress;
	public int state;
	public BeanChengjiu(){

	}
	public string ToJson(){
		string txt = string.Format("\"id\":\"{0}\",\"progress\":\"{1}\",\"state\":\"{2}\"",id,progress,state);
		txt = "{"+txt+"}";
		return txt;
	}
}
