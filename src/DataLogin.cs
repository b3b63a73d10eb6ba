/*
 * Login reward row: a day ID with the reward type and amount as strings.
 */
using UnityEngine;

public class DataLogin   {
	public int dayID;
	public string type;
	public string num;
}
