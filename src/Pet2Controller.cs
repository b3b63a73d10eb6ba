/*
 * Pet whose skill pauses every DOTween tween, dims the screen and shows the energy ball and
 * petSkill[1]. Pet1SkillReleseEnd pauses each organ in ItemSceneController.OrganList, spawns a
 * ShoutDown marker at each organ that has a ShoutDownTran, resumes the tweens and reopens the
 * screen. After dataPet.buffTime seconds, SkillDuartionEnd plays the organs again and hides the
 * effect camera. dataPet is the data for the selected pet at its current level, read in
 * Initlization.
 */
using UnityEngine;
using DG.Tweening;

public class Pet2Controller : MyPet {

	DataPet dataPet;

	public float pet1SkillAnimTime=0;
	public float m_timer;

	public Vector3 m_pet1BoxPosOffset;

	public ParticleSystem m_energyBallSystem;
	public float SkillUpSpeed;
	public float SkillDownSpeed;
	public override void Initlization(GameingController gameingController)
	{
		m_gameingController=gameingController;
		target=m_gameingController.PlayerControllerMemory.transform;
		mPlayer_character=m_gameingController.PlayerControllerMemory.m_controller;

		// Looks up the selected pet's id, then that pet's level, to index its level data.
		dataPet=GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
		InitPet();
	}

	public void Awake () {
		AwakeBase ();
	}
	
	public void OnDrawGizmos(){
		Gizmos.DrawWireSphere (point.position, radiusW);
		SampleHeight(transform.position);
	}
	
	
	void Update () {
		base.UpdateBase ();
	}

	private void InitPet(){
		m_energyBallSystem.gameObject.SetActive (false);
	}

	public override void PetSkillRelese ()
	{
		// The base call hides every pet skill effect even when a skill is already running and the
		// guard below returns.
		base .PetSkillRelese ();

		if (m_pet1isReleseSkill) {
			return;		}
		MyTools.SetPetLayerMask (TagLayerManager.Layer_SkillEffect);
		MyTools.SetPlayerLayerMask (TagLayerManager.Layer_SkillEffect);
		base.setPlayerAnimationBase (StateName.SkillAnim);
		m_timer = 0;
		m_pet1isReleseSkill = true;

		// Freezes every tween in the game until DOTween.PlayAll in Pet1SkillReleseEnd.
		DOTween.PauseAll ();
	

		pet1SkillAnimTime = 3.6f;

		m_energyBallSystem.gameObject.SetActive (false);
		GameingUIController.Instance.CloseScreen (1f, 0.5f, 1);
	
		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (true);
		 
		// Turns the energy ball back on right after it was hidden above, together with
		// petSkill[1].
		PlayEnergyBall();
	}

	public void PlayEnergyBall(){
		Debug.Log("PlayEnergyBall   particelTime :"+ m_energyBallSystem.startLifetime);
		m_energyBallSystem.gameObject.SetActive (true);

		GameingController.Instance.CameraControllerMemory.m_bearEffectPlay.petSkill [1].SetActive (true);

	}

	public void SkillUp(){
	}

	public void SkillDown(){
		m_energyBallSystem.gameObject.SetActive (false);
	}

	public void Pet2HidMap(){
		GameingController.Instance.CameraControllerMemory.Shake ();
	}


	public void Pet1SkillReleseEnd(){
		base.ReleseSkillEnd ();
		Debug.Log("技能播放结束");


		// Each organ is paused, and organs that have a ShoutDownTran also get a pooled ShoutDown
		// marker at 0.6 scale.
		for(int i=0;i<ItemSceneController.Instance.OrganList.Count;i++)
		{
			ItemSceneController.Instance.OrganList [i].setPause ();
			if(ItemSceneController.Instance.OrganList [i].ShoutDownTran!=null)
				{
				GameObject sd = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("ShoutDown");
				sd.transform.position = ItemSceneController.Instance.OrganList[i].ShoutDownTran.position ;
				sd.transform.parent = ItemSceneController.Instance.transform;
				sd.GetComponent<ShoutDownControl>().Init();
				sd.transform.localScale = Vector3.one * 0.6f;
				}
		}
		
		m_energyBallSystem.gameObject.SetActive(false);
		setStateBase(StateName.Idle);
		m_pet1isReleseSkill = false;
		DOTween.PlayAll ();
		GameingUIController.Instance.OpenScreen (1f, 0, 1);

		Debug.Log(dataPet.buffTime+" 秒后buffer消失");
		// Schedules SkillDuartionEnd by name, after the buff time from dataPet.
		Invoke ("SkillDuartionEnd", dataPet.buffTime);
	}

	/// <summary>
	/// buffer结束
	/// </summary>
	public void SkillDuartionEnd(){
		//恢复相应的物体
		if( ItemSceneController.Instance.OrganList == null ){
			return ;
		}
		if( ItemSceneController.Instance.OrganList.Count<=0){
			GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);
			return;
		}
		for(int i=0;i<ItemSceneController.Instance.OrganList.Count;i++)
		{
			
			ItemSceneController.Instance.OrganList [i].setPlay ();

		}

		GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive (false);
	}
}
