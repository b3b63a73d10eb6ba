/*
 * Guide dialogue record of string arrays: show flags, entry times, highlight mode and talk lines.
 */
using UnityEngine;

public class GuideTalkData   {
	public int id;
	public string[] isShowObject;
	public string[] isShowDuoD;
	public string[] duoDuoEntryTime;
	public string[] heightLightIs3D;
	public string[] talks;
}
