/*
 * Dialogue script record made of parallel per-step arrays: act, target and talk IDs, camera-move
 * flags, lines, waits, animations and speeds.
 */
using UnityEngine;

public class DataTalkScript   {
	public int id;
	public int[] actID;
	public int[] tagertID;
	public int[] talkID;
	public int[] isMoveCam;
	public string[] talkScripts;
	public float[] waitTime;
	public string[] animation;
	public float[] animationTime;
	public float[] moveSpeed;
}
