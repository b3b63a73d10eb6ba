/*
 * Drop row with a description, a probability and a drop count.
 */
using UnityEngine;

public class Pet1BoxDropData   {
	
	public string desc;
	public int probability;
	public int dropNum;

}
