/*
 * Lottery table held as parallel arrays of ids with their min and max values.
 */
using UnityEngine;

public class LuckDraw   {

	public int[] id;
	public int[] min;
	public int[] max;

}
