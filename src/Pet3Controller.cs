/*
 * Pet whose skill shows a spotlight object and petSkill[2]. PlaySound then barks and, if there are
 * collectibles under ItemSceneController's collection parent, shows the skill array UI for
 * dataPet.buffTime seconds before SkillEnd hides it. dataPet is loaded lazily in PetSkillRelese,
 * so PlaySound relies on that call having run. ReleseSkillEnd clears the skill flag, hides the
 * spotlight and restores the screen and layers, and Reset hides the UI and effects.
 */
using UnityEngine;

public class Pet3Controller : MyPet {
	DataPet dataPet;
	public GameObject  m_energyBallSystem;

	public override void Initlization(GameingController gameingController)
	{
		m_gameingController=gameingController;
		target=m_gameingController.PlayerControllerMemory.transform;
		mPlayer_character=m_gameingController.PlayerControllerMemory.m_controller;
	}
	
	public void Awake () {
		AwakeBase ();
		InitPet ();
	}

	public void OnDrawGizmos(){
		Gizmos.DrawWireSphere (point.position, radiusW);
		SampleHeight(transform.position);
	}

	void Update () {
		base.UpdateBase ();
	}

	
	private void InitPet(){
		m_energyBallSystem.SetActive (false);
	}
	public override void PetSkillRelese ()
	{
		base .PetSkillRelese ();

		// Loaded on first skill use from the selected pet's id and level.
		if (dataPet == null) {
			dataPet=GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
		}

		for (int i=0; i<GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill.Length; i++) {
			GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill[i].SetActive(false);
		}

		 // Cancelling the pending SkillEnd lets a repeated cast restart the buff timer. The
		 // spotlight turns on even when the guard below returns.
		 CancelInvoke ("SkillEnd");
		PlayEffect ();


		if (m_pet1isReleseSkill) {
			return;		}
		MyTools.SetPetLayerMask (TagLayerManager.Layer_SkillEffect);
		MyTools.SetPlayerLayerMask (TagLayerManager.Layer_SkillEffect);
		base.setPlayerAnimationBase (StateName.SkillAnim);
		m_pet1isReleseSkill = true;

		GameingUIController.Instance.CloseScreen (1f, 0.5f, 1);
		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (true);
		GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [2].SetActive (true);
	}

	public void PlayEffect(){

		Debug.Log("播放聚光特效");
		m_energyBallSystem.SetActive (true);

	}

	public void PlaySound()
	{
		Debug.Log("狗叫  寻找");
		AudioController.Instance.PlayBearSound(AudioController.Instance.m_skill_pet3Clip, false);
		


		// The collection parent is registered at runtime by Pet3SceneShoujiParent.
		if (ItemSceneController.Instance.m_shouJiParent == null) {
			//发生在 主场景无引用 shoujiControl 的 gameingController 上，可以在主场景新增一个带allScene 脚本
			Debug.LogError("策划没挂 收集物品 父级");
			return;
		}

		// With nothing to collect, the effects are hidden and no array or timer is started.
		if (ItemSceneController.Instance.m_shouJiParent.childCount == 0) {
			GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);
			GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [2].SetActive (false);
			return;
		}
		Pet3SkillUiController.Instance.ShowSkillArray ();
		// Once the array is shown, the effect camera and petSkill[2] are hidden.
		if (GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [2].active) {
						GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);
						GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [2].SetActive (false);
				}

		Debug.Log("Skill buffer time is "+dataPet.buffTime);
		Invoke ("SkillEnd", dataPet.buffTime);
		
	}


	/// <summary>
	/// A public method with the base's name but no override: it hides MyPet.ReleseSkillEnd, then
	/// calls it to restore the layers.
	/// </summary>
	public void ReleseSkillEnd(){
		Debug.Log("ReleseSkillEnd");
		m_pet1isReleseSkill = false;
		m_energyBallSystem.SetActive (false);
		GameingUIController.Instance.OpenScreen (1f, 0, 1);
		base .ReleseSkillEnd ();
	}

	public void SkillEnd(){
		Debug.Log("SkillEnd and hide arrow");
		Pet3SkillUiController.Instance.HideSkillArray ();
		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);
		GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [2].SetActive (false);
	}

	/// <summary>
	/// Clears the array, the effect camera and petSkill[2] when Reset is called.
	/// </summary>
	public override void Reset()
	{
		Pet3SkillUiController.Instance.HideSkillArray ();
		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);
		GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [2].SetActive (false);
	}
}
