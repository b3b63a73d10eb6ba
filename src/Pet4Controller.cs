/*
 * Runs a pet skill in stages. PetSkillRelese hides the combat UI and sets flyToBearTop, so act
 * moves the pet toward a point 3 units above the player. On arrival it shows the stars and plays
 * the skill animation. AroundAnimEnd then starts the camera path, parents the pet to the camera
 * and sets isPet4Skill. While that flag holds, act pins the pet to Pet4Trans until the path stops,
 * then schedules CameraBackBearPoint and CloseScreen with Invoke; CloseScreen chains OpenScreen,
 * which chains RestSpeed.
 */
using UnityEngine;

public class Pet4Controller : MyPet {
    private DataPet dataPet;

    //飞到熊头顶的位置
    private bool flyToBearTop;

    //能量球发射器
    public GameObject m_energyBallSystem;

    //眩晕星星
    public GameObject m_starSystem;

    //摄像机旋转
    private CameraPathBezierAnimator cameraPath;

    //飞到熊头顶的位置
    private Vector3 flyTargetPoint;

    public float endDelayTime;

    private float lastX;

    public float closeScreenTime;

    /// <summary>
    /// Only stores the controller, the follow target and the player's character controller; the
    /// pet's starting state is set in Awake through InitPet.
    /// </summary>
    public override void Initlization(GameingController gameingController)
    {
        m_gameingController = gameingController;
        target = m_gameingController.PlayerControllerMemory.transform;
        mPlayer_character = m_gameingController.PlayerControllerMemory.m_controller;
    }

    public void Awake()
    {
        AwakeBase();
        InitPet();
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(point.position, radiusW);
        SampleHeight(this.transform.position);
    }

    private void Update()
    {
        UpdateBase();
        act();

    }

    private void InitPet()
    {
        m_energyBallSystem.SetActive(false);
        m_starSystem.SetActive(false);
        flyToBearTop = false;
        m_pet1isReleseSkill = false;
    }

    private void act()
    {

        if (m_pet1isReleseSkill)
        {
            if (flyToBearTop)
            {
                // Lerp with 5 * deltaTime closes a fixed fraction of the remaining gap each frame,
                // so the pet slows as it nears the point. For that reason the arrival test uses a
                // distance under 1 rather than exact equality.
                this.transform.position = Vector3.Lerp(this.transform.position, flyTargetPoint, 5 * Time.deltaTime);

                if (Vector3.Distance(this.transform.position, flyTargetPoint) < 1 && flyToBearTop)
                {
                    Debug.Log("飞到了熊的头顶");
                    m_starSystem.SetActive(true);

                    setPlayerAnimationBase(StateName.SkillAnim);

                    flyToBearTop = false;
                }
                // While the pet is flying up, the rest of act is skipped, so facing and camera
                // following start only after arrival.
                return;
            }


            // Faces right when x grew or stayed the same since the last frame, and left when it
            // shrank.
            if (this.transform.position.x >= lastX)
            {
                setDirBase(1);
            }
            else
            {
                setDirBase(-1);
            }
            lastX = this.transform.position.x;
            if (GameingController.Instance.CameraControllerMemory.isPet4Skill)
            {
                this.transform.position = GameingController.Instance.CameraControllerMemory.Pet4Trans.position;
                if (!cameraPath.isPlaying)
                {

                    // Clearing the flag first makes this block run once; otherwise each later
                    // frame would schedule the Invoke calls again.
                    m_pet1isReleseSkill = false;
                    Invoke("CameraBackBearPoint", endDelayTime);
                    // CloseScreen fires one second before CameraBackBearPoint, so the screen
                    // starts closing before the camera is reset. For example, an endDelayTime of 3
                    // gives 2 s and 3 s.
                    Invoke("CloseScreen", endDelayTime - 1);
                    this.transform.parent = ItemSceneController.Instance.transform.parent;
                }
            }
        }
    }

    public override void PetSkillRelese()
    {
        base.PetSkillRelese();

        GameingController.Instance.HideCombatUi(true, 0.5f, DG.Tweening.Ease.InBack);

        isOutPlayer = false;
        cameraPath = ItemSceneController.Instance.pet4CameraPath;
        Debug.Log("PetSkillRelese 4 ");
        setPlayerAnimationBase(StateName.Fly);
        flyTargetPoint = GameingController.Instance.PlayerControllerMemory.transform.position + Vector3.up * 3;
        Debug.Log(flyTargetPoint);
        flyToBearTop = true;
        m_pet1isReleseSkill = true;
        m_energyBallSystem.SetActive(true);
    }

    /// <summary>
    /// 头顶眩晕动画播完后回调
    /// </summary>
    public void AroundAnimEnd()
    {
        Debug.Log("AroundAnimEnd");
        cameraPath.gameObject.SetActive(true);

        cameraPath.Play();
        GameingController.Instance.CameraControllerMemory.isPet4Skill = true;
        this.transform.parent = GameingController.Instance.CameraControllerMemory.transform;
        this.transform.position = GameingController.Instance.CameraControllerMemory.Pet4Trans.position;
        setDirBase(1);
        setPlayerAnimationBase(StateName.Fly);
        m_starSystem.gameObject.SetActive(false);
    }

    public void CameraBackBearPoint()
    {
        isOutPlayer = true;
        //摄像机位置还原
        m_energyBallSystem.gameObject.SetActive(false);
        this.transform.position = GameingController.Instance.PlayerControllerMemory.transform.position;
        GameingController.Instance.PlayerControllerMemory.gameObject.SetActive(true);
        GameingController.Instance.PenguinControllerMemory.gameObject.SetActive(true);
        GameingController.Instance.CameraControllerMemory.IniInfo();
        GameingController.Instance.CameraControllerMemory.initPos(GameingController.Instance.PlayerControllerMemory.transform.position);
        GameingController.Instance.CameraControllerMemory.isPet4Skill = false;
        GameingController.Instance.HideCombatUi(false, 0.5f, DG.Tweening.Ease.InBack);
        ItemSceneController.Instance.pet4CameraPath.Stop();
        ItemSceneController.Instance.pet4CameraPath.gameObject.SetActive(false);
        // SmoothSpeed1 stays at 9999 until RestSpeed sets it to 50, which OpenScreen schedules 0.8
        // s after it runs.
        ItemSceneController.Instance.SmoothSpeed1 = 9999;
    }

    private void CloseScreen()
    {
        GameingUIController.Instance.CloseScreen(closeScreenTime, 0.9f, 0);
        // closeScreenTime sets both the close duration and the wait before reopening.
        Invoke("OpenScreen", closeScreenTime);
    }

    private void OpenScreen()
    {
        GameingUIController.Instance.OpenScreen(0.8f, 0.1f, 0);
        Invoke("RestSpeed", 0.8f);
    }

    private void RestSpeed()
    {
        ItemSceneController.Instance.SmoothSpeed1 = 50f;
    }
}
