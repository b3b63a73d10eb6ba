/*
 * Record pairing a zhang number with a guan number; it has no behavior.
 */
using UnityEngine;

public class DataGGTuijian   {
	public int zhang;
	public int guan;
}
