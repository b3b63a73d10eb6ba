/*
 * Record for a draw count with its price type and price.
 */
using UnityEngine;

public class LuckDrawTimes   {
	public int times;
	public int type;
	public int price;	
}
