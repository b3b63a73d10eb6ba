/*
 * Gold shop row with separate price type, amount and price for gold and for power, plus a purchase
 * count.
 */
using UnityEngine;

public class DataShopGold   {
	public int id;
	public string name;
	public int buyGoldPriceType;
	public int buyGoldNum;
	public int buyGoldPriceNum;
	public int buyPowerPriceType;
	public int buyPowerNum;
	public int buyPowerPriceNum;
	public int buyCount;
	public string infor;
}
