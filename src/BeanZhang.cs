/*
 * Holds one chapter's saved state: box flags, collect progress and one BeanGuan per level. init
 * must run before ToJson, because it builds the level list and the collectProgress array that the
 * serializers read.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * 用户章节类
 * */
public class BeanZhang{
	public int id;

	public int state;

	public int[] boxState = new int[3];

	public int collectAwardState;
	/// <summary>
	/// Stays null until init runs, and collectProgressToJson needs it to be set.
	/// </summary>
	public int[] collectProgress;
	public List<BeanGuan> guan = new List<BeanGuan>();

	public DataZhang dataZhang;

	public BeanZhang(){
		

	}
	private string boxStateToJson(){
		string txt = string.Empty;
		for(int i = 0;i<boxState.Length;++i){
			txt = txt+boxState[i]+"_";
		}
		txt = txt.Substring(0,txt.Length-1);
		return txt;
	}
	private string collectProgressToJson(){
		string txt = string.Empty;
		for(int i = 0;i<collectProgress.Length;++i){
			txt = txt+collectProgress[i]+"_";
		}
		txt = txt.Substring(0,txt.Length-1);
		return txt;
	}

	/// <summary>
	/// Joins the JSON of each level with commas and trims the trailing comma; two levels give
	/// [{...},{...}].
	/// </summary>
	public string guanToJson(){
		string txt=string.Empty;
		txt += "[";
		for(int i = 0;i<guan.Count;++i){
			txt = txt +guan[i].ToJson()+",";
		}
		txt = txt.Substring(0,txt.Length-1);
		txt += "]";
		return txt;
	}
	public string ToJson(){
		// The guan value is embedded without quotes as a JSON array, while every other value is a
		// quoted string.
		string txt = string.Format("\"id\":\"{0}\",\"state\":\"{1}\",\"boxState\":\"{2}\",\"guan\":{3},\"collectAwardState\":\"{4}\",\"collectProgress\":\"{5}\"",
			id,state,boxStateToJson(),guanToJson(),collectAwardState,collectProgressToJson());
		txt = "{"+txt+"}";
		return txt;
	}

	/// <summary>
	/// Rebuilds the level list from GameData.DATA_Zhang indexed by this chapter's id, so the id
	/// must be a valid index. It then resets the collect award state and all three progress slots
	/// to 0.
	/// </summary>
	public void init(DataZhang data){
		dataZhang = data;
		id = dataZhang.id;

		guan.Clear();
		for(int i = 0;i<GameData.DATA_Zhang[id].Count;++i){
			BeanGuan temp = new BeanGuan();
			temp.setData(GameData.DATA_Zhang[id][i]);
			guan.Add(temp);

		}
		// Only chapter 0 opens its first level here, so that chapter must contain at least one
		// level.
		if (id == 0) {
			guan [0].state = 0;
		}

		collectAwardState = 0;
		collectProgress = new int[3];
		for(int i = 0;i<3;++i){
			collectProgress[i]=0;
		}
	}
}
