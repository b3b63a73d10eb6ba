/*
 * Runs a pet skill that briefly freezes tweens and shows an energy-ball effect. Initlization loads
 * the pet's level data into dataPet. Unless a skill is already running, PetSkillRelese moves the
 * pet and player to the skill-effect layer, pauses every DOTween tween, closes the screen, and
 * turns on the effect camera and particles. Pet5SkillReleseEnd reverses those steps, applies the
 * player's buff, and starts a coroutine that ends the buff after dataPet.buffTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pet5Controller : MyPet {
    private DataPet dataPet;
    public float pet1SkillAnimTime;//技能播放时间
    public float m_timer;
    //技能位置微调量
    public Vector3 m_pet1BoxPosOffset;
    public ParticleSystem m_energyBallSystem;

    public float SkillUpSpeed;
    public float SkillDownSpeed;


    /// <summary>
    /// dataPet is indexed by the selected pet ID and that pet's current level. SkillDuartionEnd
    /// reads buffTime from it, so Initlization must run before the skill ends.
    /// </summary>
    public override void Initlization(GameingController gameingController)
    {
        m_gameingController = gameingController;
        target = m_gameingController.PlayerControllerMemory.transform;
        mPlayer_character = m_gameingController.PlayerControllerMemory.m_controller;
        dataPet = GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]];
        InitPet();
    }

    public void Awake()
    {
        AwakeBase();

    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(point.position, radiusW);
        SampleHeight(this.transform.position);
    }

    private void Update()
    {
        UpdateBase();

    }

    private void InitPet()
    {
        m_energyBallSystem.gameObject.SetActive(false);
    }

    public override void PetSkillRelese()
    {
        base.PetSkillRelese();

        // base.PetSkillRelese still runs on a repeated call; only the rest is skipped while the
        // flag is set.
        if (m_pet1isReleseSkill)
        {
            return;
        }

        MyTools.SetPetLayerMask(TagLayerManager.Layer_SkillEffect);
        MyTools.SetPlayerLayerMask(TagLayerManager.Layer_SkillEffect);
        setPlayerAnimationBase(StateName.SkillAnim);

        m_timer = 0;
        m_pet1isReleseSkill = true;
        DG.Tweening.DOTween.PauseAll();
        pet1SkillAnimTime = 3.6f;


        m_energyBallSystem.gameObject.SetActive(false);
        GameingUIController.Instance.CloseScreen(1, 0.5f, 1);
        GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive(true);

        PlayEnergyBall();
    }

    /// <summary>
    /// 播放能量球动画
    /// </summary>
    public void PlayEnergyBall()
    {
        Debug.Log("PlayEnergyBall   particelTime :" + m_energyBallSystem.startLifetime);
        m_energyBallSystem.gameObject.SetActive(true);
    }

    public void Pet5SkillReleseEnd()
    {
        ReleseSkillEnd();
        Debug.Log("技能播放结束");
        m_energyBallSystem.gameObject.SetActive(false);
        setStateBase(StateName.Fly);//飘
        m_pet1isReleseSkill = false;
        DG.Tweening.DOTween.PlayAll();
        GameingUIController.Instance.OpenScreen(1, 0f, 1);
        Debug.Log(dataPet.buffTime + " 秒后buffer消失");
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.doPet5Skill();
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before buffTime passes.
        StartCoroutine(SkillDuartionEnd());

        GameingController.Instance.CameraControllerMemory.effectCam3d.gameObject.SetActive(false);
    }

    /// <summary>
    /// 熊猫四的技能持续时间
    /// </summary>
    /// <returns></returns>
    public IEnumerator SkillDuartionEnd()
    {
        yield return new WaitForSeconds(dataPet.buffTime);

        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.endPet5Skill();
    }
}
