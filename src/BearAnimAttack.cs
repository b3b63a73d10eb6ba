/*
 * Animation event handlers for the bear attack clip: the hit frame shakes the cameras and calls
 * the skill's attack time point, the last frame ends skill 0, and two frames show and hide the
 * chuizi object.
 */
using UnityEngine;

public class BearAnimAttack : MonoBehaviour {

	public GameObject chuizi;

	// 攻击动画关键帧敌方掉血
	 public void animAttack() {
		Debug.Log ("attack anim time point");
		// The shake runs first so the camera reacts on the same frame as the skill's attack point.
		BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.Shake ();
		BearSkillController.s_skillController.SkillAttackTimePoint();
	}
	//  动画播放完成回调
	public void animEnd() {
		Debug.Log (name + " animEnd");
		BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.BearSkillControllerMemory.SetBearSkill0State(BearSkillController.skill0State.end);
	}

	public void chuiziAppear ()
    {
		chuizi.gameObject.SetActive (true);
	}

	public void chuiziDisAppear ()
    {
		chuizi.gameObject.SetActive (false);
	}
}
