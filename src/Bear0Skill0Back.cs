/*
 * Animation event receiver that, when a clip ends, logs its name and sets bear skill 0 to its end
 * state through the shared main controller.
 */
using UnityEngine;

public class Bear0Skill0Back : MonoBehaviour {

	public Bear0Skill0Back() {
	
	}
	public void animaEnd() {
		Debug.Log (name + " animEnd");
		BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.BearSkillControllerMemory.SetBearSkill0State(BearSkillController.skill0State.end);
	}
}
