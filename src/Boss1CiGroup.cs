/*
 * Holds the Boss1Ci spikes and copies att into each; destory removes the group.
 */
using UnityEngine;

public class Boss1CiGroup : MonoBehaviour
{
	public Boss1Ci[] ci;
	
	public void reset(int att)
	{
		for(int i=0; i<ci.Length; i++)
		{
			ci[i].att = att;
		}
	}
	
	//动画结束回调
	public void destory()
	{
		Destroy(gameObject);
	}
}
