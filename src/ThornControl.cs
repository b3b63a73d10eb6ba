/*
 * Damages the player on trigger contact: once on entry and, when isContinue is set, on every
 * physics update while the player stays. Damage is recomputed on each hit from the current chapter
 * and level's organ data.
 */
using UnityEngine;

public class ThornControl : MonoBehaviour {
	public bool isContinue;

	public int m_attack = 10;
	private void Attack()
	{
		//获取对应关数的 攻击力划分
		DataOrgan data_organ = GameData.getOrganData("ci_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
		// The organ's att scaled by the base HP and truncated, for example att 0.25 and hpBase 150
		// give 37.
		m_attack = (int)(data_organ.att * GameData.DATA_Gamebase.hpBase);
		BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
	}

	public void OnTriggerEnter(Collider other) {
					if (other.tag == "Player") {
							Attack ();
					}
			}

	public void OnTriggerStay(Collider other) {
		if( isContinue)
		{
			if (other.tag == "Player") {
				Attack ();
			}
		}
	}
}
