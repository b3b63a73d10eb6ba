/*
 * Runs the special skill of the pet the player has chosen, moving it from a Ready setup through
 * Play to End and then into a per-pet follow-up. IniFunc registers the instance in
 * s_petSkillController, caches the effect camera and reads the selected pet ID once. Outside calls
 * then step curState through SetPetSkillState, and the hooks ReadyEnd or StartAnimEnd,
 * SkillAnimAttackTime and SkillAnimEnd move it to Play, apply the hit and move it to End. Ready
 * hides the penguin and player and shows the effect camera and the pet's effect object, and End
 * restores them in a way that differs for each pet. Some pets continue after End: SetSkillType
 * starts a follow-up that Update polls every frame through runType, while pet ID 1 uses a timed
 * Invoke instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetSkillController : MonoBehaviour
{
    /// <summary>
    /// Set by Initlization. Every state change reaches the UI, player, penguin and camera
    /// controllers through this field, so Initlization must run before any skill call.
    /// </summary>
    internal GameingProcess m_gameingProcess;
    /// <summary>
    /// Assigned in IniFunc, so it refers to the most recently initialised instance.
    /// </summary>
    public static PetSkillController s_petSkillController;

    public enum skillState
    {
        None,Ready,Play,End
    }

    public enum skillType
    {
        None, pet1, pet2, pet3, pet4, pet5
    }

    /// <summary>
    /// Names the follow-up that runType advances each frame. Only SetSkillType and the pet4 ending
    /// inside runType change it.
    /// </summary>
    [HideInInspector]
    public skillType curType;
    /// <summary>
    /// Written only by SetPetSkillState, and read every frame by RunEffect.
    /// </summary>
    [HideInInspector]
    public skillState curState;
    GameObject m_pet;



    Camera m_effectCam;
    List<GameObject> enemyList;

    /// <summary>
    /// Counts seconds for the pet1 branch of runType. Ready and the End branches reset it to zero.
    /// </summary>
    private float timer;

    private float flySpeed;
    private float flyCount;
    private int flyCurCount;
    private Vector3 flyCurTarget = Vector3.zero;
    private List<Vector3> flyRandomPoint = new List<Vector3>();
    public Vector2 flyRandomXRect;
    public Vector2 flyRandomYRect;
    private Vector3 petOrignPos = new Vector3(0, 0 ,10);

    public int flyMinCount = 10;
    /// <summary>
    /// Read once in IniFunc and used to index petSkill and to choose the SkillAnimAttackTime
    /// branch. SetPetSkillState instead reads GameBean.player_selectPetID afresh on each call, so
    /// the two agree only while the selection stays the same after initialisation.
    /// </summary>
    int petid;
    /// <summary>
    /// Seconds used by the pet1 timer and by PlayPet2's delay. Every SetPetSkillState call
    /// overwrites it with 5, so an Inspector value lasts only until the first state change.
    /// </summary>
    public float duartion;

    public int endTime = 5;

    CameraPathBezierAnimator cameraPath;

    #region member method

    internal void Initlization( GameingProcess gameingProcess)
    {
        m_gameingProcess = gameingProcess;
        IniFunc();
    }

    public void IniFunc()
    {
        s_petSkillController = this;
        // Follows the global main controller chain, so that chain must already be built when
        // IniFunc runs.
        m_effectCam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.effectCam;

        flySpeed = 50f;
        petid =  GameBean.player_selectPetID;
    }

    /// <summary>
    /// RunEffect keeps the player hidden during Ready, and then runType advances whatever follow-up
    /// curType names.
    /// </summary>
    void Update()
    {
        RunEffect();
        runType();
    }

    /// <summary>
    /// ReleseSkill, SetPetSkill1 and SetPetSkill2 all forward to the penguin controller's
    /// PetSkillRelese and leave this class's state unchanged.
    /// </summary>
    internal void ReleseSkill()
    {
        GameingController.Instance.PenguinControllerMemory.PetSkillRelese();
    }

    public void SetPetSkill1()
    {
        Debug.Log("SetPetSkill1");
        GameingController.Instance.PenguinControllerMemory.PetSkillRelese();
    }

    public void SetPetSkill2()
    {
        GameingController.Instance.PenguinControllerMemory.PetSkillRelese();
    }

    /// <summary>
    /// Stores the state and runs its entry work. Play has no case, so moving to Play changes only
    /// curState and duartion. The End branches call this method again with None, which re-enables
    /// the penguin controller component.
    /// </summary>
    public void SetPetSkillState(skillState state)
    {
        duartion = 5;
        curState = state;
        switch (state)
        {
            case skillState.None:
                m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.enabled = true;
                break;
            case skillState.Ready:
                // Pet IDs 0 to 4 map to clips pet1 to pet5. Any other ID plays no sound.
                switch (GameBean.player_selectPetID)
                {
                    case 0:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_skill_pet1Clip, false);
                        break;
                    case 1:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_skill_pet2Clip, false);
                        break;
                    case 2:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_skill_pet3Clip, false);
                        break;
                    case 3:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_skill_pet4Clip, false);
                        break;
                    case 4:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_skill_pet5Clip, false);
                        break;
                }

                timer = 0f;
                flyCurCount = 0;
                m_gameingProcess.m_gameingUIControllerMemory.CloseScreen(1f, 0.5f, 0);
                m_effectCam.gameObject.SetActive(true);
                m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.gameObject.SetActive(false);

                // For pet ID 0, the on-screen enemies are frozen by disabling MyActor and moved
                // onto the skill effect layer. GetComponentsInChildren<Transform> includes the
                // object's own transform, so the root moves too. The list stays in enemyList for
                // SkillAnimAttackTime and End.
                if (GameBean.player_selectPetID == 0)
                {
                    enemyList = ItemSceneController.Instance.getEnemysInScreen();
                    for (int i = 0; i < enemyList.Count; i++)
                    {
                        Debug.Log(enemyList[i].name);
                        enemyList[i].GetComponent<MyActor>().enabled = false;
                        foreach (Transform t in enemyList[i].GetComponentsInChildren<Transform>())
                        {
                            t.gameObject.layer = TagLayerManager.Layer_SkillEffect;
                        }
                    }
                }
                // petid must be a valid index into petSkill, or this line throws.
                m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(true);

                break;
            case skillState.End:
                // Each pet restores a different set of objects; pet 3 does not set the state
                // back to None here, and leaves that to runType when the camera path ends.
                switch (GameBean.player_selectPetID)
                {
                    case 0:
                        Debug.Log("宠物一技能结束");
                        m_gameingProcess.m_gameingUIControllerMemory.OpenScreen(1f, 0f, 0);
                        m_effectCam.gameObject.SetActive(false);
                        timer = 0f;
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.skillEnd();
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.gameObject.SetActive(true);
                        m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.gameObject.SetActive(true);
                        // The nested None call runs before the layers are restored, so curState is
                        // already None while enemies are still on the effect layer.
                        SetPetSkillState(skillState.None);
                        if (GameBean.player_selectPetID == 0)
                        {
                            // The list kept from Ready is reused, so enemies that moved off screen
                            // during the skill are restored as well.
                            if (enemyList == null) enemyList = ItemSceneController.Instance.getEnemysInScreen();
                            for (int i = 0; i < enemyList.Count; i++)
                            {
                                if (enemyList[i] == null) continue;
                                foreach (Transform t in enemyList[i].GetComponentsInChildren<Transform>())
                                {
                                    t.gameObject.layer = TagLayerManager.Layer_Enemy;
                                }
                            }
                        }
                        m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(false);
                        break;
                    // Pet ID 1 ends like pet 0 and then calls PlayPet2. The nested None call has
                    // just set duartion to 5, so the screen effect lasts 5 seconds before the
                    // organs resume.
                    case 1:
                        Debug.Log("宠物二技能结束");
                        m_gameingProcess.m_gameingUIControllerMemory.OpenScreen(1f, 0f, 0);
                        m_effectCam.gameObject.SetActive(false);
                        timer = 0f;
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.skillEnd();
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.gameObject.SetActive(true);
                        m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.gameObject.SetActive(true);
                        SetPetSkillState(skillState.None);
                        m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(false);
                        PlayPet2();
                        break;
                    // Pet ID 2 maps to skillType.pet3, which tells each on-screen gold's
                    // pet3CollectGold to ReadyFly. This branch leaves curState at End.
                    case 2:
                        Debug.Log("宠物三技能结束");
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.gameObject.SetActive(true);
                        m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.gameObject.SetActive(true);
                        m_gameingProcess.m_gameingUIControllerMemory.OpenScreen(1f, 0f, 0);
                        m_effectCam.gameObject.SetActive(false);
                        timer = 0f;
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.skillEnd();
                        SetSkillType(skillType.pet3);
                        m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(false);
                        break;
                    // Pet ID 3 maps to skillType.pet4. Only the UI, effect camera and effect
                    // object are reset here. The player and penguin stay hidden, and skillEnd
                    // waits until runType sees the camera path stop.
                    case 3:
                        m_gameingProcess.m_gameingUIControllerMemory.OpenScreen(1f, 0f, 0);
                        m_effectCam.gameObject.SetActive(false);
                        timer = 0f;

                        SetSkillType(skillType.pet4);
                        m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(false);
                        break;
                    case 4:
                        m_gameingProcess.m_gameingUIControllerMemory.OpenScreen(1f, 0f, 0);
                        m_effectCam.gameObject.SetActive(false);
                        timer = 0f;
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.skillEnd();
                        m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.gameObject.SetActive(true);
                        m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.gameObject.SetActive(true);
                        SetPetSkillState(skillState.None);
                        m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(false);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Only Ready does any work: it deactivates the player object on every frame, so anything that
    /// re-enables the player during Ready is undone on the next frame.
    /// </summary>
    public void RunEffect()
    {
        switch (curState)
        {
            case skillState.None:
                break;
            case skillState.Ready:
                m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.gameObject.SetActive(false);
                break;
            case skillState.Play:
                break;
            case skillState.End:
                break;
        }
    }

    /// <summary>
    /// StartAnimEnd and ReadyEnd both move to Play, so either hook can end the Ready phase.
    /// </summary>
    internal void StartAnimEnd()
    {     
        SetPetSkillState(skillState.Play);
    }

    internal void ReadyEnd()
    {
        SetPetSkillState(skillState.Play);
    }

    /// <summary>
    /// Applies the hit according to petid. Pet 0 needs the enemyList filled by Ready for ID 0,
    /// otherwise the list is null and the loop throws. IDs 2 and 3 do nothing here, and ID 4 has no
    /// case.
    /// </summary>
    internal void SkillAnimAttackTime()
    {
        switch (petid)
        {
            case 0:
                for(int i = 0; i < enemyList.Count; i++)
                {
                    MyActor enemy = enemyList[i].GetComponent<MyActor>();
                    enemy.enabled = true;
                    enemy.buffTime = 10;
                    enemy.UnderAtcByPetSkill();
                }
                break;
            case 1:
                // Pet 1 pauses every organ with setPause. Each organ that has a ShoutDownTran also
                // gets a pooled "ShoutDown" object placed at that transform, parented to the scene
                // controller and scaled to 0.6. PlayPet2End resumes the organs later.
                Debug.Log("关闭场景中的所有机关");
                for (int i = 0; i < ItemSceneController.Instance.OrganList.Count; i++)
                {
                    ItemSceneController.Instance.OrganList[i].setPause();

                    if (ItemSceneController.Instance.OrganList[i].ShoutDownTran != null)
                    {
                        GameObject go = (GameObject)BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("ShoutDown");
                        go.transform.position = ItemSceneController.Instance.OrganList[i].ShoutDownTran.position;
                        go.transform.parent = ItemSceneController.Instance.transform;
                        go.GetComponent<ShoutDownControl>().Init();
                        go.transform.localScale = Vector3.one * 0.6f;
                    }
                    
                }
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Moving to End runs the per-pet restore in SetPetSkillState.
    /// </summary>
    internal void SkillAnimEnd()
    {
        Debug.Log("skillanimEnd");
        SetPetSkillState(skillState.End);
    }

    /// <summary>
    /// Records the follow-up and starts it. pet3 sets the on-screen gold flying, and pet4 caches,
    /// activates and plays the scene's pet4 camera path for runType. None, pet1 and pet2 are only
    /// recorded, and any value without a case throws.
    /// </summary>
    void SetSkillType(skillType _type)
    {
        curType = _type;
        switch (curType)
        {
            case skillType.None:
                break;
            case skillType.pet1:
                break;
            case skillType.pet2:
                break;
            case skillType.pet3:
                var list = ItemSceneController.Instance.getGoldInScreen();
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].GetComponent<pet3CollectGold>().ReadyFly();
                }
                break;
            case skillType.pet4:
                cameraPath = ItemSceneController.Instance.pet4CameraPath;
                cameraPath.gameObject.SetActive(true);
                cameraPath.Play();

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Example for pet1: timer starts at 0 with duartion 5, so at 60 frames per second about 300
    /// frames pass before the organs resume. This branch does not reset timer, so setPlay repeats
    /// on every later frame while curType stays pet1.
    /// </summary>
    void runType()
    {
        switch (curType)
        {
            case skillType.None:
                break;
            case skillType.pet1:
                timer += Time.deltaTime;
                if (timer >= duartion)
                {
                    Debug.Log ( "宠物二播放技能结束！" );
                    for (int i = 0; i < ItemSceneController.Instance.OrganList.Count; i++)
                    {
                        ItemSceneController.Instance.OrganList[i].setPlay();

                    }
                }
                break;
            case skillType.pet2:

                break;
            case skillType.pet3:
                break;        
            case skillType.pet4:
                // Polls the cached path each frame. cameraPath is assigned only by
                // SetSkillType(pet4), so this branch depends on that call having run first.
                if (!cameraPath.isPlaying)
                {
                    Debug.Log("海鸥浏览关卡结束");
                    GameingController.Instance.CameraControllerMemory.isPet4Skill = true;
                    ItemSceneController.Instance.pet4CameraPath.Stop();
                    ItemSceneController.Instance.pet4CameraPath.gameObject.SetActive(false);
                    m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.gameObject.SetActive(true);
                    m_gameingProcess.m_gameingControllerMemory.PenguinControllerMemory.gameObject.SetActive(true);
                    m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.IniInfo();
                    m_gameingProcess.m_gameingControllerMemory.PlayerControllerMemory.skillEnd();
                    // curType is cleared before the None state call, so this block runs only once
                    // per path. The None call also re-enables the penguin controller component.
                    curType = skillType.None;
                    SetPetSkillState(skillState.None);

                    m_gameingProcess.m_gameingControllerMemory.CameraControllerMemory.m_bearEffectPlay.petSkill[petid].gameObject.SetActive(false);

                }

                break;
            case skillType.pet5:

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }


    /// <summary>
    /// Shows the pet2 screen effect and schedules PlayPet2End by name after duartion seconds
    /// through MonoBehaviour.Invoke. Renaming PlayPet2End would stop it from being called.
    /// </summary>
    public void PlayPet2()
    {
        GameingUIController.Instance.pet2ScreenEffect.gameObject.SetActive(true);
        Invoke("PlayPet2End", duartion);
    }

    /// <summary>
    /// Hides the screen effect and resumes every organ that SkillAnimAttackTime's pet 1 branch
    /// paused.
    /// </summary>
    public void PlayPet2End()
    {
        GameingUIController.Instance.pet2ScreenEffect.gameObject.SetActive(false);
        for (int i = 0; i < ItemSceneController.Instance.OrganList.Count; i++)
        {
            ItemSceneController.Instance.OrganList[i].setPlay();
        }
    }
    #endregion
}
