/*
 * Pet whose skill plays SkillAnim, moves the pet and player to the skill-effect layer, dims the
 * screen and turns on the 3D effect camera. The flag m_pet1isReleseSkill freezes the pet's
 * movement meanwhile. PlayEnergyBall shows the energy ball, Pet1ThrowBox spawns a Pet1_Box from
 * the pool and throws it, and Pet1SkillReleseEnd restores the layers, screen and camera and
 * returns the pet to Idle.
 */
using UnityEngine;

public class Pet1Controller : MyPet {
	public float pet1SkillAnimTime=0;
	public float m_timer;

	public Vector3 m_pet1BoxPosOffset;

	public ParticleSystem m_energyBallSystem;

	/// <summary>
	/// Must run before UpdateBase, which reads target, mPlayer_character and m_gameingController.
	/// </summary>
	public override void Initlization(GameingController gameingController)
	{
		m_gameingController=gameingController;
		target=m_gameingController.PlayerControllerMemory.transform;
		mPlayer_character=m_gameingController.PlayerControllerMemory.m_controller;
		InitPet();
	}


	public void Awake () {
		AwakeBase ();
		InitPet();
	}
	
	public void OnDrawGizmos(){
		Gizmos.DrawWireSphere (point.position, radiusW);
		// Drawing gizmos also runs SampleHeight, whose debug line shows the ground hit.
		SampleHeight(transform.position);
	}


	private void initAnimationSpeed(){
		base.initAnimationSpeedBase ();
	}
	
	/// <summary>
	/// Being private and not an override, this hides the base name. Calls made inside MyPet still
	/// reach MyPet.resetIdleTime.
	/// </summary>
	private void resetIdleTime(){
	}


	
	void Update () {
		base.UpdateBase ();
	}
	public override void PetSkillRelese ()
	{
		base .PetSkillRelese ();
		MyTools.SetPetLayerMask (TagLayerManager.Layer_SkillEffect);
		MyTools.SetPlayerLayerMask (TagLayerManager.Layer_SkillEffect);
		// Played directly, so state keeps its old value.
		base.setPlayerAnimationBase (StateName.SkillAnim);
		m_timer = 0;
		m_pet1isReleseSkill = true;
		pet1SkillAnimTime = 3.6f;

		m_energyBallSystem.gameObject.SetActive (false);

		GameingUIController.Instance.CloseScreen (1f, 0.8f, 1);
		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (true);
	}

	public void PlayEnergyBall()
	{
		m_energyBallSystem.gameObject.SetActive (true);
	}
	public void PlayEnrgyBallEnd()
	{
	}


	public void Pet1ThrowBox()
	{
		Debug.Log ("Pet1ThrowBox");

		GameObject box = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName ("Pet1_Box");
		
		box.transform.parent = ItemSceneController.Instance.transform;
		
		// The box starts at the offset from the pet. Throw's Init then sets its scale to
		// m_startScale before tweening to m_endScale.
		box.transform.position =transform.position + m_pet1BoxPosOffset;
		
		box.transform.localScale = Vector3.one;
		
		box.GetComponent<Pet1BoxControl> ().Throw ();
	}

	public void Pet1SkillReleseEnd(){
		base.ReleseSkillEnd ();
		Debug.Log("技能播放结束");
		// Idle is set while the skill flag is still on. actBase resumes on the next frame.
		setStateBase(StateName.Idle);
		m_pet1isReleseSkill = false;
		GameingUIController.Instance.OpenScreen (1f, 0, 1);
		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);

			
	}

	private void InitPet(){
		m_energyBallSystem.gameObject.SetActive (false);
	}
}
