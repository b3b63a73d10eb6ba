/*
 * Holds one level's saved state and three challenge state and progress slots. setData links it to
 * its static level data, and ToJson writes it as flat JSON.
 */
using UnityEngine;
/**
 * 用户关卡类
 * */
public class BeanGuan{
	public int id;

	/// <summary>
	/// Stays -1 until something sets it; BeanZhang.init sets it to 0 only for the first level of
	/// chapter 0.
	/// </summary>
	public int state = -1;

	public DataGuanZhang dataGuan;

	public int[] tiaozhanState = new int[3];
	public int[] tiaozhanProgress = new int[3];

	public BeanGuan(){

	}
	public void setData(DataGuanZhang data){
		this.dataGuan = data;
		id = data.id;
	}
	private string tiaozhanStateToJson(){
		string txt = string.Empty;
		for(int i = 0;i<tiaozhanState.Length;++i){
			txt = txt+tiaozhanState[i]+"_";
		}
		// The trimming relies on a non-empty array, because Substring(0, -1) would throw.
		txt = txt.Substring(0,txt.Length-1);
		return txt;
	}
	private string tiaozhanProgressToJson(){
		string txt = string.Empty;
		for(int i = 0;i<tiaozhanProgress.Length;++i){
			txt = txt+tiaozhanProgress[i]+"_";
		}
		txt = txt.Substring(0,txt.Length-1);
		// The closing quote is added here because the ToJson format string leaves the last value
		// open. For example, {1,0,2} yields 1_0_2 followed by a quote, so the two must change
		// together.
		txt+="\"";
		return txt;
	}
	public string ToJson(){
		string txt = string.Format("\"id\":\"{0}\",\"state\":\"{1}\",\"tiaozhanState\":\"{2}\",\"tiaozhanProgress\":\"{3}"
			,this.id,this.state,tiaozhanStateToJson(),tiaozhanProgressToJson());
		txt = "{"+txt+"}";
		return txt;
	}
}
