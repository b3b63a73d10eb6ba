/*
 * Shop item row: price, holding limit, cooldown, buff time and added value.
 */
using UnityEngine;

public class DataShopItem   {
	public int id;
	public string name;
	public int priceType;
	public int price;
	public int haveMax;
	public float cdTime;
	public float buffTime;
	public string infor;
	public int buyNum;
	public int addValue;
}
