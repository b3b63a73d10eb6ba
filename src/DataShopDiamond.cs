/*
 * Diamond shop row: price, bought and bonus amounts, info text and needRMB.
 */
using UnityEngine;

public class DataShopDiamond   {
	public int id;
	public string name;
	public int price;
	public int buyNum;
	public int giveNum;
	public string infor;
	public int needRMB;
}
