/*
 * Runs one level of play. Initilization stores the process and registers itself as the static
 * Instance. IniFunc then spawns the player bear, the optional arena rival, the pet and the 3D
 * camera before raising the scene-setup event. Update waits frame by frame until
 * ItemSceneController.Instance exists, plays the background track and places the bears and camera
 * once, then ticks the level countdown on later frames. dropItem and perform turn broken props and
 * defeated enemies into pooled pickups or cloned enemies, kept in two lists that GameEnd despawns
 * before destroying the scene object and this controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class GameingController : MonoBehaviour
{
    public enum gameState
    {
        gameStart,
        gameing,
        gameEnd,
    }
    /// <summary>
    /// Static handle set in Initilization so other objects can reach the running level's
    /// controller.
    /// </summary>
    public static GameingController Instance;
    protected GameingProcess m_gameingProcess;
    protected gameState m_currentGameState;
    protected LevelStruct m_currentLevelInfo;

    //章节四添加竞技场，读取对手熊人物
    internal GameObject m_playerObj_lts;
    /// <summary>
    /// The rival bear object and controller are created in GameStart only when
    /// UIActivity.isPlayLeiTaiSai is set; otherwise they stay null.
    /// </summary>
    protected MyBear m_playerController_lts;



    internal GameObject m_playerObj;
    protected MyBear m_playerController;
    private GameObject petGameObject;
    protected MyPet m_petController;
    private GameObject camera3d;
    protected BearCameraController m_cameraController;
    /// <summary>
    /// Recreated empty in IniFunc just before the scene-setup event fires, so handlers start from a
    /// fresh dictionary.
    /// </summary>
    protected Dictionary<string, object> m_sceneObjectDic;
    #region 初始化场景接口
    public delegate void delegateIniSceneObject(GameingController gameingController);
    /// <summary>
    /// Static, so its handlers are shared by every GameingController instance; IniFunc raises it
    /// with this controller.
    /// </summary>
    public static event delegateIniSceneObject delegateIniSceneObjectEvent;
    #endregion
    internal GameingProcess GameingProcessMemory
    {
        get { return m_gameingProcess; }
        set { m_gameingProcess = value; }
    }
    internal gameState CurrentGameStateMemory
    {
        get { return m_currentGameState; }
        set { m_currentGameState = value; }
    }
    internal LevelStruct CurrentLevelInfoMemory
    {
        get { return m_currentLevelInfo; }
        set { m_currentLevelInfo = value; }
    }

    /// <summary>
    /// Outside arena mode the human controller is returned whatever type is asked for; in arena
    /// mode TYPE_HUMAN gives the player and any other type gives the rival.
    /// </summary>
    public MyBear getMyBear(MyBear.PlayerType type = MyBear.PlayerType.TYPE_HUMAN)
    {
        if (!UIActivity.isPlayLeiTaiSai)
        {
            return m_playerController;
        }

        if (type == MyBear.PlayerType.TYPE_HUMAN)
        {
            return m_playerController;
        }
        return m_playerController_lts;
    }

    /// <summary>
    /// 章节四竞技场电脑熊的控制脚本
    /// </summary>
    internal MyBear PlayerControllerMemory_lts
    {
        get { return m_playerController_lts; }
    }
    

    /// <summary>
    /// 主角控制脚本
    /// </summary>
    internal MyBear PlayerControllerMemory
    {
        get { return m_playerController; }
    }

    /// <summary>
    /// //宠物控制脚本
    /// </summary>
    internal MyPet PenguinControllerMemory
    {
        get { return m_petController; }
        set { m_petController = value; }
    }

    internal GameObject camera3dObjectMemory
    {
        get { return camera3d; }
        set { camera3d = value; }
    }

    internal BearCameraController CameraControllerMemory
    {
        get { return m_cameraController; }
        set { m_cameraController = value; }
    }
    internal Dictionary<string, object> SceneObjectDicMemory
    {
        get { return m_sceneObjectDic; }
        set { m_sceneObjectDic = value; }
    }
    //关卡脚本入口函数
    public void Initilization(GameingProcess gameingProcess)
    {
        // Instance is set before IniFunc, so code reached from GameStart and from the scene-setup
        // event can already read it.
        Instance = this;
        Debug.Log("GameingController init");
        m_gameingProcess = gameingProcess;
        // The label is the 1-based pair of GameBean.zhangIndex and guanIndex, e.g. indices 0 and 2
        // give "1_3".
        TalkingDataControl.onBegin(((GameBean.zhangIndex + 1) + "_" + (GameBean.guanIndex + 1)) as string);
        IniFunc();
    }

    public void IniFunc()
    {
        // Created fresh for each level; perform and ZBS_Drop append to them, and GameEnd despawns
        // every entry.
        GoldPooList = new List<GameObject>();
        EnemyCloneList = new List<GameObject>();
        BearMainController.s_bearMainController.GameingControllerMemory = this;
        CurrentGameStateMemory = gameState.gameStart;
        // With the state at gameStart, ChangeLevelState runs GameStart, which creates the bears,
        // pet and camera.
        ChangeLevelState();
        SceneObjectDicMemory = new Dictionary<string, object>();
        Debug.Log("delegateIniSceneObjectEvent  " + delegateIniSceneObjectEvent);
        // Handlers run after GameStart, so the player, pet and camera already exist when they
        // receive this controller.
        if (delegateIniSceneObjectEvent != null)
        {
            Debug.Log("gameing初始化");
            delegateIniSceneObjectEvent(this);
        }
        // Loads the countdown length but leaves it off; JudgeIsShoutDown decides later whether it
        // runs.
        InitShowDown();
        // Makes Update redo the one-time placement once the scene controller appears.
        setPlayerPos = false;
        if(BearMainController.isFirstInGame == 2)
        {
            BearMainController.s_bearMainController.loadingUiController.NextStep();
        }
    }

    /// <summary>
    /// Stays false until the first frame that finds both the scene controller and its birth point;
    /// until then Update keeps retrying placement and the countdown does not tick.
    /// </summary>
    bool setPlayerPos = false;
    void Update()
    {
        if (!setPlayerPos)
        {
            if (ItemSceneController.Instance != null)
            {
                Debug.Log("场景加载成功");
                // The background track is chosen by GameBean.zhangIndex; values outside 0 to 3
                // play no track here.
                switch (GameBean.zhangIndex)
                {
                    case 0:
                        AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_caoyuanClip, true);
                        break;
                    case 1:
                        AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_shamoClip, true);
                        break;
                    case 2:
                        AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_bingshanClip, true);
                        break;
                    case 3:
                        AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_yulinClip, true);
                        break;
                    default:
                        break;
                }
                Debug.Log("设置熊的位置");
                // Returning without setting setPlayerPos makes the next frame retry, and it also
                // skips the debug key checks below for this frame.
                if (ItemSceneController.Instance.birthOfPlace == null)
                {
                    Debug.LogError("关卡复活点没有挂上");
                    return;
                }
                m_playerObj.transform.position = ItemSceneController.Instance.birthOfPlace.transform.position;
                
                //斜四的
                if (UIActivity.isPlayLeiTaiSai && ItemSceneController.Instance.birthOfPlace_lts != null)
                {
                    // The arena's rival is placed only when the scene has a second birth point;
                    // without one it keeps its spawn position.
                    m_playerObj_lts.transform.position = ItemSceneController.Instance.birthOfPlace_lts.transform.position;
                }
                

                // In ZBS mode the pet and camera placement below is skipped.
                if (!UIActivity.isPlayZBS)
                {
                    // Both branches push the pet 999999 units along negative x and put the camera
                    // 35 units along z. The branches differ only in camera height: 12 units above
                    // the player normally, and level with it when player_selectPlayerID is 2.
                    if (GameBean.player_selectPlayerID != 2)
                    {
                        petGameObject.transform.position = m_playerObj.transform.position + new Vector3(-999999, 0, 0);
                        CameraControllerMemory.initPos(m_playerObj.transform.position + new Vector3(0, 12, 35));
                    }
                    else
                    {
                        petGameObject.transform.position = m_playerObj.transform.position + new Vector3(-999999, 0, 0);
                        CameraControllerMemory.initPos(m_playerObj.transform.position + new Vector3(0, 0, 35));
                    }
                } 
                // Smoothing starts at 1.5. resetSmoothing is invoked by name on the camera after
                // 2.8 s, so renaming that method breaks this without a compile error.
                CameraControllerMemory.setSmoothing(1.5f);
                CameraControllerMemory.Invoke("resetSmoothing", 2.8f);
                setPlayerPos = true;
            }
            else
            {
                Debug.Log("场景还未加载成功");
            }
        }
        else
        {
            // After placement, each frame advances the level countdown.
            ShoutDownControll();
        }
        // Debug keys: K hides and L shows the combat UI through hideCombatUiEvent, and T toggles
        // the countdown.
        if (Input.GetKeyDown(KeyCode.K))
        {
            HideCombatUi(true, 1, Ease.InBack);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            HideCombatUi(false, 1, Ease.InBack);
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            isShoutDown = !isShoutDown;
        }
    }

    /// <summary>
    /// While ItemSceneController.Instance is still null, this raises the scene-setup event and
    /// calls itself again; it returns at once when the instance exists.
    /// </summary>
    public void InitScene()
    {
        if (ItemSceneController.Instance == null)
        {
            if (delegateIniSceneObjectEvent != null)
            {
                Debug.Log("gameing初始化");
                delegateIniSceneObjectEvent(this);
            }
            InitScene();
        }
    }



    /// <summary>
    /// Dispatches on CurrentGameStateMemory; gameing does nothing, so only gameStart and gameEnd
    /// have effects.
    /// </summary>
    public void ChangeLevelState()
    {
        switch (CurrentGameStateMemory)
        {
            case gameState.gameStart:
                GameStart();
                break;
            case gameState.gameing:

                break;
            case gameState.gameEnd:
                GameEnd();
                break;

        }
    }

    /// <summary>
    /// Builds the level's actors in this order: player bear, arena rival if
    /// UIActivity.isPlayLeiTaiSai is set, pet, then the camera. The camera comes last because it
    /// starts at the player's position, so the player must exist first.
    /// </summary>
    private void GameStart()
    {
        //加载熊
        m_playerObj = creatNewBear(GameBean.player_selectPlayerID);
        m_playerController = m_playerObj.GetComponent<MyBear>();
        m_playerController.enabled = true;
        m_playerController.Initlization(this);

        if (UIActivity.isPlayLeiTaiSai)
        {
            m_playerObj_lts = creatNewBear(GameData.LTS_AI_ID);
            m_playerController_lts = m_playerObj_lts.GetComponent<MyBear>();
            m_playerController_lts.enabled = true;
            m_playerController_lts.Initlization(this);
            // The rival is marked TYPE_AI only after Initlization, so Initlization runs before its
            // type is set.
            m_playerController_lts.setPlayerType(MyBear.PlayerType.TYPE_AI);
        }

        string petName = string.Empty;
        // The pet prefab name is 1-based, e.g. player_selectPetID 0 loads Prefabs/Gameing/Pet1.
        petName = "Pet" + ((int)(GameBean.player_selectPetID + 1));
        petGameObject = Instantiate(Resources.Load("Prefabs/Gameing/" + petName, typeof(GameObject))) as GameObject;
        PenguinControllerMemory = petGameObject.GetComponent<MyPet>();
        PenguinControllerMemory.enabled = true;
        PenguinControllerMemory.Initlization(this);
        PenguinControllerMemory.transform.parent = (BearMainController.s_bearMainController.InitObjParent.transform);

        // In ZBS and arena modes the pet is still created and initialised but deactivated, so
        // GameEnd can still reset and destroy it.
        if(UIActivity.isPlayZBS)
        {
            petGameObject.SetActive(false);
        }

        if (UIActivity.isPlayLeiTaiSai)
        {
            petGameObject.SetActive(false);

            PenguinControllerMemory.gameObject.SetActive(false);
        }

        camera3dObjectMemory = Instantiate(Resources.Load("Prefabs/Gameing/3DCamera", typeof(GameObject))) as GameObject;
        camera3dObjectMemory.name = "Bear3dcamera";
        camera3dObjectMemory.transform.parent = (BearMainController.s_bearMainController.InitObjParent.transform);
        camera3dObjectMemory.transform.position = m_playerController.transform.position;
        CameraControllerMemory = camera3dObjectMemory.GetComponent<BearCameraController>();
        CameraControllerMemory.Initilization(this);
    }

    /// <summary>
    /// Scratch reference reused by creatNewBear; after GameStart it holds the last created bear's
    /// CharacterController.
    /// </summary>
    CharacterController m_controllerTemp;
    /// <summary>
    /// Instantiates Prefabs/Gameing/Bear(bearID+1), e.g. ID 0 loads Bear1. It then applies the
    /// CharacterController settings held by BearMainController, parents the bear under
    /// InitObjParent and scales it to 1.5.
    /// </summary>
    private GameObject creatNewBear(int bearID)
    {
        string bearName = "Bear" + (int)(bearID + 1);
        // The new bear is kept in a local; the caller stores it in the matching field.
        GameObject bearObj = Instantiate(Resources.Load("Prefabs/Gameing/" + bearName, typeof(GameObject))) as GameObject;
        //角色控制器 初始化
        m_controllerTemp = bearObj.GetComponent<CharacterController>();
        m_controllerTemp.slopeLimit = BearMainController.s_bearMainController.SlopeLimit;
        m_controllerTemp.stepOffset = BearMainController.s_bearMainController.SetpOffset;
        m_controllerTemp.center = BearMainController.s_bearMainController.Center;
        m_controllerTemp.height = BearMainController.s_bearMainController.Height;
        m_controllerTemp.radius = BearMainController.s_bearMainController.Radius;
        bearObj.transform.parent = (BearMainController.s_bearMainController.InitObjParent.transform);
        // Set after parenting, so the 1.5 scale is relative to InitObjParent.
        bearObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        return bearObj;
    }
    /// <summary>
    /// Teardown mirrors GameStart: each actor is reset with Rest or Reset before it is destroyed
    /// and its reference cleared. The rival branch relies on UIActivity.isPlayLeiTaiSai still
    /// having the value it had at GameStart.
    /// </summary>
    public void GameEnd()
    {

        m_playerController.Rest();
        MyEffect.myEffect.Reset();
        // 销毁主角
        Destroy(m_playerObj);
        m_playerController = null;

        //销毁对手熊
        if (UIActivity.isPlayLeiTaiSai)
        {
            m_playerController_lts.Rest();
            Destroy(m_playerObj_lts);
            m_playerController_lts = null;
        }

        // 销毁宠物
        PenguinControllerMemory.Reset();
        Destroy(petGameObject);
        PenguinControllerMemory = null;
        Destroy(camera3dObjectMemory);
        camera3dObjectMemory = null;

        // Pickups and cloned enemies came from the spawn pool, so they are returned with
        // DespawnObject rather than destroyed.
        for (int i = 0; i < GoldPooList.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(GoldPooList[i]);
        }
        for (int i = 0; i < EnemyCloneList.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(EnemyCloneList[i]);
        }

        // Clearing the static makes the next level's Update wait for a new scene controller.
        Destroy(ItemSceneController.Instance.gameObject);
        ItemSceneController.Instance = null;
        // 销毁管理器
        Destroy(gameObject);
    }

    private void BackLobby()
    {
        GameingProcessMemory.m_mainController.ProcessControllerMemory.SetProcess(3);
    }

    #region 掉落物品
    /// <summary>
    /// Holds every pooled pickup spawned here, gold and blood vials alike; EnemyCloneList holds the
    /// dropped enemies.
    /// </summary>
    internal List<GameObject> GoldPooList;
    internal List<GameObject> EnemyCloneList;
    Vector3 vec = Vector3.zero;
    GameObject obj;
    /// <summary>
    /// obj, thisType and pos are shared scratch state: each dropItem overload fills pos and
    /// thisType, then perform reads them.
    /// </summary>
    int thisType;
    /// <summary>
    /// Rotation and scale applied to every gold pickup in perform and ZBS_Drop.
    /// </summary>
    Quaternion itemQua = Quaternion.Euler(90, 0, 0);
    Vector3 itemScale = new Vector3(40, 5, 40);
    Vector3 itemPos = Vector3.zero;
    Vector3 pos;
    /// <summary>
    /// Maps prop tags to drop-table types, Scene_Grass to 0 and Scene_Barell to 1; any other tag
    /// keeps the thisType of the previous call.
    /// </summary>
    internal void dropItem(string tag, Vector3 vector3)
    {
        pos = vector3;
        switch (tag)
        {
            case "Scene_Grass":
                thisType = 0;
                break;
            case "Scene_Barell":
                thisType = 1;
                break;
            default:
                break;
        }
        perform();
    }

    /// <summary>
    /// 处理掉落钻石或者敌人
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="_pos"></param>
    /// <param name="_type"></param>
    internal void dropItem(string tag, Vector3 _pos, MyActor.enemyType _type)
    {
        pos = _pos;
        switch (tag)
        {
            // Only the Enemy tag changes thisType: Ordinary maps to 2 and Boss to 3, Elite keeps
            // the previous value, and an undefined enemyType throws.
            case "Enemy":
                switch (_type)
                {
                    case MyActor.enemyType.Ordinary:
                        thisType = 2;
                        break;
                    case MyActor.enemyType.Elite:
                        break;
                    case MyActor.enemyType.Boss:
                        thisType = 3;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException("_type", _type, null);
                }
                
                break;
            default:
                break;
        }
        perform();
        
    }

    /// <summary>
    /// Picks the drop-table row for thisType in the current zhangIndex, then rolls at most one
    /// outcome. A blood vial is tried if HP is low; otherwise gold is tried, and enemies are tried
    /// only when the gold roll fails. In ZBS mode ZBS_Drop replaces all of this.
    /// </summary>
    internal void perform()
    {
        if (UIActivity.isPlayZBS)
        {
            ZBS_Drop();
            return;
        }
        DataDropItem dataSingle = new DataDropItem();
        // If several rows share thisType, the last one wins; with no match, dataSingle keeps its
        // freshly constructed values.
        for (int i = 0; i < GameData.Data_DropItemZhang[GameBean.zhangIndex].Count; i++)
        {
            if (GameData.Data_DropItemZhang[GameBean.zhangIndex][i].Type == thisType)
            {
                dataSingle = GameData.Data_DropItemZhang[GameBean.zhangIndex][i];
            }
        }
        // Low-HP test: with bearMaxHP 100 and DropValue 30 the threshold is 30. At 25 HP only the
        // vial roll happens, and gold and enemies are skipped even if that roll fails.
        if (BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearCurHP < BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearMaxHP * (GameData.Data_BloodVial.DropValue / 100.0f))
        {
            if (dataSingle.HpNum > 0 && MyTools.isBingo((int)GameData.Data_BloodVial.DropProbility))
            {
                obj = (BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("BloodVail"));
                // The vial stores its heal amount in the object's name as text.
                obj.name = GameData.Data_BloodVial.AddHP.ToString();
                obj.tag = "Scene_AddHP";
                obj.transform.position = pos + new Vector3(0, 3, 0);
                GoldPooList.Add(obj);
                obj = null;
            }
        }
        else if (MyTools.isBingo(dataSingle.GoldProbability))
        {
            itemPos = pos + Vector3.up;
            // Random.Range with ints excludes the upper bound, so the +1 makes GoldNum inclusive:
            // {"2","4"} yields 2, 3 or 4 pickups. int.Parse throws on non-numeric entries.
            int count = Random.Range(int.Parse(dataSingle.GoldNum[0]), int.Parse(dataSingle.GoldNum[1]) + 1);
            for (int i = 0; i < count; i++)
            {
                obj = (BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("goldBPool"));
                obj.name = "zuanshi_20"; //元宝不再作为掉落物品
                obj.transform.rotation = itemQua;
                obj.transform.localScale = itemScale;
                // Every pickup is placed at the same point, one unit above the drop position.
                obj.transform.position = itemPos;
                obj.transform.parent = (BearMainController.s_bearMainController.InitObjParent.transform);
                GoldPooList.Add(obj);
                obj = null;
            }
            vec = Vector3.zero;
        }
        else if (MyTools.isBingo(dataSingle.EnemyProbability))
        {
            int count = dataSingle.EnemyNum;
            for (int i = 0; i < count; i++)
            {
                // The enemy prefab name is 1-based: EnmeyTypeID 0 spawns Enemy1, placed two units
                // above the drop.
                string name = "Enemy" + (int)(dataSingle.EnmeyTypeID + 1);
                GameObject newEnemy = (BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName(name));
                newEnemy.transform.position = pos + Vector3.up * 2;
                newEnemy.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
                EnemyCloneList.Add(newEnemy);
                // The MyActor sits on a child named Enemy; it is activated, marked as a clone and
                // initialised through InitFunc.
                MyActor newScript = newEnemy.transform.FindChild("Enemy").GetComponent<MyActor>();
                newScript.gameObject.SetActive(true);
                newScript.isClone = true;
                newScript.InitFunc();
                newEnemy = null;
            }
        }
    }
    /// <summary>
    /// Ignores the drop table. It makes a 15% vial roll (Random.Range(0,100) below 15) and,
    /// independently, always drops 1 to 5 gold pickups, since the int upper bound 6 is excluded.
    /// </summary>
    private void ZBS_Drop()
    {
        if(Random.Range(0,100) < 15)
        {
            obj = (BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("BloodVail"));
            obj.name = GameData.Data_BloodVial.AddHP.ToString();
            obj.tag = "Scene_AddHP";
            obj.transform.position = pos + new Vector3(0, 3, 0);
            GoldPooList.Add(obj);
            obj = null;
        }

        itemPos = pos + Vector3.up;
        int count = Random.Range(1, 6);
        for (int i = 0; i < count; i++)
        {
            obj = (BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("goldBPool"));
            obj.name = "zuanshi_20"; //元宝不再作为掉落物品
            obj.transform.rotation = itemQua;
            obj.transform.localScale = itemScale;
            obj.transform.position = itemPos;
            obj.transform.parent = (BearMainController.s_bearMainController.InitObjParent.transform);
            GoldPooList.Add(obj);
            obj = null;
        }
        vec = Vector3.zero;
    }
    #endregion
    #region 通关倒计时
    //倒计时通关
    internal float passlevelTime;
    /// <summary>
    /// Turned on only by JudgeIsShoutDown or the T debug key; ShoutDownControll returns at once
    /// while it is false.
    /// </summary>
    public bool isShoutDown;

    private void InitShowDown()
    {
        passlevelTime = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].passLevelTime;
        isShoutDown = false;
    }
    /// <summary>
    /// The countdown runs only when the level gives a positive passlevelTime and neither ZBS nor
    /// arena mode is on; the countdown panel is shown or hidden to match.
    /// </summary>
    public void JudgeIsShoutDown()
    {
        if (passlevelTime > 0)
        {
            isShoutDown = true;
        }
        else
        {
            isShoutDown = false;
        }
        if(UIActivity.isPlayZBS)
        {
            isShoutDown = false;
        }
        if (UIActivity.isPlayLeiTaiSai)
        {
            isShoutDown = false;
        }

        GameingUIController.Instance.m_shoutDownBack.gameObject.SetActive(isShoutDown);
    }
    /// <summary>
    /// Called each frame from Update after placement. The text shows whole seconds, truncated by
    /// the int cast (59.9 s shows as 59), and switches to the warning colour below
    /// m_shoutDownWarningtime.
    /// </summary>
    public void ShoutDownControll()
    {
        if (!isShoutDown)
        {
            return;
        }
        passlevelTime -= Time.deltaTime;
        m_gameingProcess.m_gameingUIControllerMemory.m_shoutDown.text = MyTools.ConvertSecondToTime((int)passlevelTime);
        if (passlevelTime < m_gameingProcess.m_gameingUIControllerMemory.m_shoutDownWarningtime)
        {
            m_gameingProcess.m_gameingUIControllerMemory.m_shoutDown.color = m_gameingProcess.m_gameingUIControllerMemory.m_shoutDownWarningColor;
        }
        else
        {
            m_gameingProcess.m_gameingUIControllerMemory.m_shoutDown.color = m_gameingProcess.m_gameingUIControllerMemory.m_shoutDownOriginColor;
        }
        // Clearing isShoutDown first keeps the time-up animation from starting again on the next
        // frame.
        if (passlevelTime <= 0)
        {
            isShoutDown = false;
            GameingUIController.Instance.passTimeIsover.gameObject.SetActive(true);
            ShoutDownAnim();
        }
    }

    private void HideShowDownIsOver()
    {
        GameingUIController.Instance.passTimeIsover.gameObject.SetActive(false);
    }

    //通过时间到了 执行看广告界面,进行动画演示
    public void ShoutDownAnim()
    {
        // Shrinks the time-up banner from 1000 times its size to 1.5 over shoutDownAnimTime, then
        // continues with OpenGameOverUIDelay.
        GameingUIController.Instance.passTimeIsover.gameObject.transform.localScale = Vector3.one * 1000;
        GameingUIController.Instance.passTimeIsover.gameObject.transform.DOScale(Vector3.one * 1.5f, GameingUIController.Instance.shoutDownAnimTime).OnComplete(() =>
        {
            OpenGameOverUIDelay();
        });
    }

    /// <summary>
    /// 动画完成后 等2秒在出提示界面
    /// </summary>
    private void OpenGameOverUIDelay()
    {
        // Invoke calls methods by name, so renaming ShoutDownShakeCamera or HideShowDownIsOver
        // breaks these calls without a compile error. The banner hides and the game-over UI opens
        // at the same 2 s mark, while the shake waits ShoutDownAnimCamShakeTime.
        Invoke("ShoutDownShakeCamera", GameingUIController.Instance.ShoutDownAnimCamShakeTime);
        Invoke("HideShowDownIsOver", 2);
        StartCoroutine(IeOpenGameOverUI());
      
    }

    IEnumerator IeOpenGameOverUI()
    {
        yield return new WaitForSeconds(2);
        GameingUIController.Instance.OpenGameOverUI(1);
    }

    private void ShoutDownShakeCamera()
    {
        BearCameraController.Instance.shakeCam(0.5f);
    }

    public delegate void DelegateHideCombat(bool isHide, float time, DG.Tweening.Ease type);
    /// <summary>
    /// Static, so subscribers are shared across controller instances; HideCombatUi does nothing
    /// when none are attached.
    /// </summary>
    public static event DelegateHideCombat hideCombatUiEvent;
    public void HideCombatUi(bool isHide, float time, DG.Tweening.Ease type)
    {
        if (hideCombatUiEvent != null)
        {
            hideCombatUiEvent(isHide, time, type);
        }
    }

    #endregion
}
