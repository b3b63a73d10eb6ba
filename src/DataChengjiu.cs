/*
 * A plain holder for one achievement definition: its type, target count, single reward and
 * description text.
 */
using UnityEngine;
/**
 * 成就数据类
 * */
public class DataChengjiu{
	public int id;
	public string name;
	public int type;

	public int num;

	public int awardType;

	public int awardNum;

	public string infor;
	public DataChengjiu(){

	}
}
