/*
 * Record pairing a tiaozhan id with its description text.
 */
using UnityEngine;

public class DataTiaoZhan   {
	public int id;
	public string infor;
}
