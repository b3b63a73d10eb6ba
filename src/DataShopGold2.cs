/*
 * Shop row with the same fields as DataShopDiamond.
 */
using UnityEngine;

public class DataShopGold2   {
	public int id;
	public string name;
	public int price;
	public int buyNum;
	public int giveNum;
	public string infor;
	public int needRMB;
}
