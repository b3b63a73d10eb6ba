/*
 * One leaderboard row as filled by MySeverData; uid stays null when the server leaves it out.
 */
using UnityEngine;

public class RankData {

	public string rank;
	public string name;
	public int iconId;
	public string score;
	public string uid;

}
