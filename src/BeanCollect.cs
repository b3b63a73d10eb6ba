/*
 * Tracks a collectible as a list of 0/1 flags, counts and checks them, and writes them as flat
 * JSON. It also finds which rows of the collectible table belong to the chapter and level
 * currently held in GameBean.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * 用户收集物
 * */
public class BeanCollect{
	public int id;
	public List<int> process = new List<int>();
	public BeanCollect(){


	}
	public int getNum(){
		int num = 0;
		for(int i = 0;i<process.Count;++i){
			if(process[i]==1){
				num +=1;
			}
		}
		return num;
	}
	/// <summary>
	/// Returns 1 unless some entry is 0, so an empty list also gives 1. Values other than 0 and 1
	/// are ignored here, and getNum ignores them too.
	/// </summary>
	public int getState(){
		int state = 1;
		for(int i = 0;i<process.Count;++i){
			if(process[i]==0){
				state = 0;
				break;
			}
		}
		return state;
	}
	/// <summary>
	/// Joins entries with "_", e.g. [1,0,1] gives "1_0_1". An empty list gives an empty string.
	/// </summary>
	private string poricessToJson(){
		string txt = string.Empty;
		for(int i = 0;i<process.Count;++i){
			txt = txt+process[i]+"_";
		}
		if(txt.Length>0){
			txt = txt.Substring(0,txt.Length-1);
		}
		return txt;
	}
	public string ToJson(){
		// The state value is computed again by getState on every call, because no state field is
		// stored.
		string txt = string.Format("\"id\":\"{0}\",\"progress\":\"{1}\",\"state\":\"{2}\"",id,poricessToJson(),getState());
		txt = "{"+txt+"}";
		return txt;
	}
	/// <summary>
	/// Returns indexes into GameData.DATA_Collect, not ids. A row qualifies when its chapter
	/// matches and one of its level strings parses to the current level. A row that lists the same
	/// level twice is added twice, and a non-numeric entry makes int.Parse throw.
	/// </summary>
	public List<int> GetCollectIDList(){
		List<int> temp = new List<int>();
		for(int i = 0;i<GameData.DATA_Collect.Count;++i){
			if(GameData.DATA_Collect[i].getZhangID==GameBean.zhangIndex){
				for(int j = 0;j<GameData.DATA_Collect[i].getGuanID.Length;++j){
					if(int.Parse(GameData.DATA_Collect[i].getGuanID[j])==GameBean.guanIndex){
						temp.Add(i);
					}
				}
			}
		}
		return temp;
	}
}
