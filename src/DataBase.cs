/*
 * A plain holder for base configuration values such as power limits, purchase prices and base HP.
 */
using UnityEngine;
/**
 * 基础数据类
 * */
public class DataBase{
	public int powerMax;
	public int powerCDTIme;


	public string[] buyPowerPrice;

	public int hpBase;

	public DataBase(){

	}

}
