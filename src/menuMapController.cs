/*
 * Runs the 3D lobby scene behind the menus: a cover state where the bear sleeps, the pet loops a
 * jump-and-fall routine and a thief walks, looks, flinches and escapes, and a menu state where the
 * chosen bear and pet play random idles and react to taps and drags. Update branches on menuID: at
 * -1 it only runs coverUpdate's per-frame state machines, otherwise it runs the idle countdowns.
 * Most transitions are chained through DOTween move and jump tweens whose OnComplete callbacks
 * start the next step, such as camMoveStart, then the Sleep2 wake, then moveDoneMenu, then
 * camMoveDone. isPlayerAction and isPetAction pause the bear's and pet's random idles, and
 * anglePlayer and clickPlayer ignore input unless both are false. Clips are looked up by joining a
 * character prefix with a PlayerActions name, so clip names must follow that pattern.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class menuMapController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the live instance, assigned both in Initialization and in Start.
    /// </summary>
    public static menuMapController s_menuMapContrl;
    /// <summary>
    /// Clip-name prefixes indexed by GameBean.player_selectPlayerID; all five entries are equal, so
    /// every bear shares clip names, e.g. "Bear_" + Idle2 gives "Bear_Idle2". An ID above 4 would
    /// throw when indexing.
    /// </summary>
    public string[] playerActName = new string[5] { "Bear_", "Bear_", "Bear_", "Bear_", "Bear_" };
    /// <summary>
    /// Indexed by GameBean.player_selectPetID, e.g. pet 1 with Jump1_0 looks up the clip
    /// "Pet2_Jump1_0".
    /// </summary>
    public string[] petActName = new string[5] { "Penguin_", "Pet2_", "Pet3_", "Pet4_", "Pet5_" };
    /// <summary>
    /// Last action passed to setPetAnimation; coverUpdate switches on it to drive the pet's cover
    /// loop.
    /// </summary>
    private menuMapController.PlayerActions petState;
    /// <summary>
    /// Starts at Idle, the enum's first member and default value, so on the cover the thief begins
    /// with its wait-then-look cycle.
    /// </summary>
    private menuMapController.PlayerActions thiefState;
    /// <summary>
    /// Shared by bear, pet and thief, and each member's name is also the clip-name suffix, so
    /// renaming a member breaks the clip lookup unless the clip is renamed too.
    /// </summary>
    public enum PlayerActions
    {

        Idle,
        Run,
        Jump1_0,
        JumpDown,
        Jump2_0,
        Sleepy,
        Idle2,
        Idle3,
        Idle4,
        Idle0,
        Down,
        Sleep,
        Sleep1,
        Sleep2,
        Look,
        Scared,
        Escape,
        Fall,
        OnBed,

    }
    /// <summary>
    /// Sleep is a resting state that coverUpdate leaves alone until another state is set.
    /// </summary>
    private PlayerActions bearState = PlayerActions.Sleep;
    /// <summary>
    /// -1 means the cover (Update hands control to coverUpdate), 0 the main menu, 1 the chengjiu
    /// screen; camMoveDone treats 2 and any other value as no-ops.
    /// </summary>
    internal int menuID = -1;
    /// <summary>
    /// Bear idle countdown: after each reset it is a random value between playerTimeMin and
    /// playerTimeMax, e.g. 4 to 10 seconds; the first countdown is 5 seconds.
    /// </summary>
    private float playerTimeMin = 4f;
    private float playerTimeMax = 10f;
    private float playerTime = 5f;
    private float petTimeMin = 4f;
    private float petTimeMax = 10f;
    /// <summary>
    /// The pet's first random idle fires after 3 seconds; later ones use petTimeMin to petTimeMax.
    /// </summary>
    private float petTime = 3f;
    /// <summary>
    /// Seconds the pet stands in Idle on the cover before jumping again.
    /// </summary>
    public float jumpWaitTimeMax = 3f;
    /// <summary>
    /// Seconds the thief idles before Look; thiefLookTimeMax is how long it looks before running.
    /// </summary>
    public float thiefWaitTimeMax = 1f;
    public float thiefLookTimeMax = 1f;
    /// <summary>
    /// Static, so it keeps its value between scene loads: 0 means entry from the cover, 1 a return
    /// from gameplay, and Start does nothing for other values. camMoveStart sets it back to 0.
    /// </summary>
    public static int isFirstInGame;
    /// <summary>
    /// Holds the real pet selection while the cover forces pet 0; -1 means nothing saved.
    /// camMoveStart writes it back into GameBean.player_selectPetID.
    /// </summary>
    private int tempSelectPetID = -1;
    /// <summary>
    /// Units per second the thief moves toward thief2Ponit while running.
    /// </summary>
    public float thiefSpeed = 3f;
    /// <summary>
    /// Duration in seconds of the thief's linear escape tween back to thief1Ponit.
    /// </summary>
    public float thiefBackTime = 1f;
    public Camera camera;
    public Transform camLookCover;
    public Transform camLookMenu;
    public Transform camLookChengjiu;

    public GameObject playerList;
    public GameObject petList;

    private LobbyProcess lbc;
    private Animation playerAct;
    private Animation petAct;
    public Animation thiefAct;

    /// <summary>
    /// Action locks: while set, Update skips the random idle for that character, and input handlers
    /// ignore input unless both are clear.
    /// </summary>
    private bool isPlayerAction;
    private bool isPetAction;

    public Transform menuPoint;
    public Transform chengjiuPoint;
 
    /// <summary>
    /// Set true when gameBackToMenu is called with id 1, and false with id 0.
    /// </summary>
    public bool backFromGaming;

    public Transform lookAtPlayer;
    public Transform lookAtPet;

    public Transform p_playerBack;
    public Transform p_playerCame;
    public Transform p_petBack;
    public Transform p_petCame;
    public Transform p_playerJumpOut;
    public Transform p_playerJumpIn;
    public Transform p_petJumpOut;
    public Transform p_petJumpIn;
    public Transform sleepPoint;
    public Transform petJump1Point;
    public Transform petJump1EndPoint;
    public Transform petJump2EndPoint;


    /// <summary>
    /// Accumulates cover time for the pet's jump wait and is reset to 0 after each jump.
    /// </summary>
    private float jumpWaitTime;
   
    private float thiefWaitTime;
    private float thiefLookTime;
    /// <summary>
    /// True from camMoveStart until backToCover; it stops the pet's cover jump loop while the
    /// camera heads to the menu, although menuID is still -1 then.
    /// </summary>
    private bool isOnMenu;
    public Transform thief1Ponit;
    public Transform thief2Ponit;

    /// <summary>
    /// 0 while the thief runs toward thief2Ponit and coverUpdate moves it each frame; 1 while the
    /// escape tween moves it.
    /// </summary>
    private int thiefActID;

    /// <summary>
    /// Wires in the lobby process; Start later overwrites lbc with LobbyProcess.m_lobby whenever
    /// isFirstInGame is 0 or 1.
    /// </summary>
    internal void Initialization(LobbyProcess lobbyProcess)
    {
        lbc = lobbyProcess;
        s_menuMapContrl = this;
    }

    void Start()
    {
        if (isFirstInGame == 0)
        {
            // Only on entry from the cover, the grandparent of the yiyuedu object is switched on
            // before the scene is set up.
            LobbyUIController.s_lobbyUIController.yiyuedu.transform.parent.parent.gameObject.SetActive(true);
            Debug.Log("从封面进来");
            Init();
            lbc = LobbyProcess.m_lobby;
            s_menuMapContrl = this;
        }
        else if (isFirstInGame == 1)
        {
            Debug.Log("从游戏中返回");
            Init();
            lbc = LobbyProcess.m_lobby;
            s_menuMapContrl = this;
        }
    }
    /// <summary>
    /// Puts the scene into its cover layout: sleeping bear, only the selected bear model shown,
    /// only pet child 0 shown and facing its first jump end point.
    /// </summary>
    void Init()
    {
        setBearAnimation(PlayerActions.Sleep);
        // A duration of 0 snaps the pet's facing at once; AxisConstraint.Y turns it only around
        // the vertical axis.
        petList.transform.DOLookAt(petJump1EndPoint.position, 0f, AxisConstraint.Y, null);
        // The selection is saved before it may be overwritten, so camMoveStart can restore it when
        // the menu opens.
        tempSelectPetID = GameBean.player_selectPetID;
        if (BearMainController.isFirstInGame == 0)
        {
            GameBean.player_selectPetID = 0;
        }
        for (int i = 0; i < playerList.transform.childCount; i++)
        {
            playerList.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < petList.transform.childCount; i++)
        {
            petList.transform.GetChild(i).gameObject.SetActive(false);
        }
        // player_selectPlayerID must be a valid child index of playerList, or GetChild throws.
        playerList.transform.GetChild(GameBean.player_selectPlayerID).gameObject.SetActive(true);
        petList.transform.GetChild(0).gameObject.SetActive(true);
        setBearAnimation(PlayerActions.Sleep);
        // Only the first entry advances the loading screen to its next step.
        if (BearMainController.isFirstInGame == 0)
            BearMainController.s_bearMainController.loadingUiController.NextStep();
    }

    void Update()
    {
        // On the cover only coverUpdate runs, so the menu idle countdowns are frozen.
        if (menuID == -1)
        {
            coverUpdate();
            return;
        }

        if (isPlayerAction == false)
        {
            //player 动画播放
            if (playerAct != null)
            {
                // Sleep2 is the wake-up clip; when it ends the bear runs to menuPoint over 1.2 s
                // and moveDoneMenu then enters the menu. coverUpdate handles the same case while
                // menuID is still -1.
                if (bearState == PlayerActions.Sleep2)
                {
                    if (playerAct.isPlaying == false)
                    {
                        //醒来动画结束
                        setBearAnimation(PlayerActions.Run);
                        playerList.transform.DOLookAt(menuPoint.position, 0.1f, AxisConstraint.Y, null);
                        playerList.transform.DOMove(menuPoint.position, 1.2f, false).OnComplete(moveDoneMenu);
                    }
                }
                else
                {
                    // Once the current clip stops playing, the bear goes back to Idle and a fresh
                    // countdown is drawn.
                    if (playerAct.isPlaying == false)
                    {
                        //当前动画播放完毕，返回待机
                        setBearAnimation(PlayerActions.Idle);
                        playerTime = UnityEngine.Random.Range(playerTimeMin, playerTimeMax);
                    }
                    playerTime -= Time.deltaTime;
                    if (playerTime <= 0)
                    {
                        playerTime = UnityEngine.Random.Range(playerTimeMin, playerTimeMax);
                        // The integer Range excludes its upper bound, so ranAct is 0, 1 or 2 and
                        // the default branch is never reached; bear ID 2 gets Idle4 in both case 1
                        // and case 2.
                        int ranAct = UnityEngine.Random.Range(0, 3);
                        switch (ranAct)
                        {
                            case 0:
                                setBearAnimation(PlayerActions.Idle2);
                                break;
                            case 1:
                                if (GameBean.player_selectPlayerID != 2)
                                {
                                    setBearAnimation(PlayerActions.Idle3);
                                }
                                else
                                {
                                    setBearAnimation(PlayerActions.Idle4);
                                }
                                break;
                            case 2:
                                setBearAnimation(PlayerActions.Idle4);
                                break;
                            default:
                                setBearAnimation(PlayerActions.Idle2);
                                break;
                        }
                    }
                }
            }
        }
        else
        {
            if (playerAct != null)
            {
                // During the jump-in the bear plays Down; when Down ends it moves to Idle0 and
                // playerJumpInFinish clears both locks.
                if (bearState == PlayerActions.Down)
                {
                    if (playerAct.isPlaying == false)
                    {
                        setBearAnimation(PlayerActions.Idle0);
                        playerTime = UnityEngine.Random.Range(playerTimeMin, playerTimeMax);
                        playerJumpInFinish();
                    }
                }
            }
        }

        // The pet countdown still ticks when petAct is null, but setPetAnimation then sets petAct,
        // so the next frame has one.
        if (isPetAction == false)
        {
            //pet 动画播放
            if (petAct != null)
            {
                if (petAct.isPlaying == false)
                {
                    //当前动画播放完毕，返回待机
                    setPetAnimation(PlayerActions.Idle);
                    petTime = UnityEngine.Random.Range(petTimeMin, petTimeMax);
                }
            }
            petTime -= Time.deltaTime;
            if (petTime <= 0)
            {
                petTime = UnityEngine.Random.Range(petTimeMin, petTimeMax);

                // The integer Range gives 0 or 1, an even split between Idle2 and Idle3.
                int ranAct = UnityEngine.Random.Range(0, 2);
                switch (ranAct)
                {
                    case 0:
                        setPetAnimation(PlayerActions.Idle2);
                        break;
                    case 1:
                        setPetAnimation(PlayerActions.Idle3);
                        break;
                    default:
                        setPetAnimation(PlayerActions.Idle2);
                        break;
                }
            }
        }

    }


 

    /// <summary>
    /// Clears both locks, then opens the UI that matches menuID; only menuID 0 also sets the UI
    /// state to Lobby.
    /// </summary>
    private void camMoveDone()
    {
        isPlayerAction = false;
        isPetAction = false;
        switch (menuID)
        {
            case 0:
                lbc.m_lobbyUIControllerMemory.showMenuUI();
                Debug.Log("摄像机移动到位 主菜单");
                //主界面
                 ProcessController.curUiState = ProcessController.UiState.Lobby;
                break;
            case 1:
                lbc.m_lobbyUIControllerMemory.showChengjiuUI();
                Debug.Log("摄像机移动到位 成就");
                //成就界面
                break;
            case 2:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Snaps the scene straight into the menu layout with no tweens; id 0 opens the lobby UI
    /// through camMoveDone, id 1 goes to level-map selection, and any other id only repositions the
    /// scene.
    /// </summary>
    public void gameBackToMenu(int id)
    {
        menuID = 0;
        setBearAnimation(PlayerActions.Idle);
        playerList.transform.position = menuPoint.position;

        setPetAnimation(PlayerActions.Idle);
        petList.transform.position = p_petBack.position;

        playerList.transform.DOLookAt(camLookMenu.position, 0f, AxisConstraint.Y, null);
        petList.transform.DOLookAt(camLookMenu.position, 0f, AxisConstraint.Y, null);

        for (int i = 0; i < playerList.transform.childCount; i++)
        {
            playerList.transform.GetChild(i).gameObject.SetActive(false);
            petList.transform.GetChild(i).gameObject.SetActive(false);
        }
        playerList.transform.GetChild(GameBean.player_selectPlayerID).gameObject.SetActive(true);
        petList.transform.GetChild(GameBean.player_selectPetID).gameObject.SetActive(true);

        // The camera is placed directly instead of tweened.
        camera.transform.position = camLookMenu.position;
        camera.transform.rotation = camLookMenu.rotation;

        // With id 1 the locks stay in their current values, because camMoveDone is not called on
        // this branch.
        if (id == 0)
        {
            ProcessController.curUiState = ProcessController.UiState.Lobby;
            backFromGaming = false;
            camMoveDone();
        }
        else if (id == 1)
        {
            ProcessController.curUiState = ProcessController.UiState.LevelMap;
            backFromGaming = true;
            lbc.m_lobbyUIControllerMemory.gameBackSelectMap();
        }
    }
    /// <summary>
    /// Sets the locks and menuID, but goMenuDone calls camMoveDone at once, which clears both locks
    /// again in the same call.
    /// </summary>
    public void backToMenu()
    {

        isPlayerAction = true;
        isPetAction = true;
        menuID = 0;

        goMenuDone();
    }

    /// <summary>
    /// Same pattern as backToMenu, with menuID 1 so camMoveDone opens the chengjiu UI.
    /// </summary>
    public void showChengjiuUI()
    {

        isPlayerAction = true;
        isPetAction = true;
        menuID = 1;

        goChengjiuDone();
    }

    /// <summary>
    /// camMoveDone clears the locks before the bear's Idle is set and it turns toward the menu
    /// camera over 0.2 s.
    /// </summary>
    private void goMenuDone()
    {
        camMoveDone();
        setBearAnimation(PlayerActions.Idle);
        playerList.transform.DOLookAt(camLookMenu.position, 0.2f, AxisConstraint.Y, null);
    }

    private void goChengjiuDone()
    {
        camMoveDone();
    }
    /// <summary>
    /// Bear runs to p_playerCame and pet to p_petBack while the camera moves to lookAtPlayer, all
    /// over 1 s; only the bear's tween completion calls chooseLabelFinish(0), which clears the
    /// locks and turns the choose toggle off again.
    /// </summary>
    public void selectPlayer()
    {
        isPlayerAction = true;
        isPetAction = true;
        setBearAnimation(PlayerActions.Run);
        setPetAnimation(PlayerActions.Run);
        lbc.m_lobbyUIControllerMemory.enableChooseToggle();

        playerList.transform.DOLookAt(p_playerCame.position, 0.1f, AxisConstraint.Y, null);
        playerList.transform.DOMove(p_playerCame.position, 1f, false).OnComplete(delegate () { chooseLabelFinish(0); });


        petList.transform.DOLookAt(p_petBack.position, 0.1f, AxisConstraint.Y, null);
        petList.transform.DOMove(p_petBack.position, 1f, false);
        
        camera.transform.DOMove(lookAtPlayer.position, 1f, false);
    }

    /// <summary>
    /// Mirror of selectPlayer: bear goes back and pet comes forward, camera moves to lookAtPet, and
    /// the bear's tween completion calls chooseLabelFinish(1).
    /// </summary>
    public void selectPet()
    {
        isPlayerAction = true;
        isPetAction = true;
        setBearAnimation(PlayerActions.Run);
        setPetAnimation(PlayerActions.Run);
        lbc.m_lobbyUIControllerMemory.enableChooseToggle();

        playerList.transform.DOLookAt(p_playerBack.position, 0.1f, AxisConstraint.Y, null);
        playerList.transform.DOMove(p_playerBack.position, 1f, false).OnComplete(delegate () { chooseLabelFinish(1); });


        petList.transform.DOLookAt(p_petCame.position, 0.1f, AxisConstraint.Y, null);
        petList.transform.DOMove(p_petCame.position, 1f, false);

        camera.transform.DOMove(lookAtPet.position, 1f, false);
    }

    /// <summary>
    /// m is 0 for the player label and 1 for the pet label; both countdowns are redrawn so a random
    /// idle does not fire right after arrival.
    /// </summary>
    private void chooseLabelFinish(int m)
    {
        isPlayerAction = false;
        isPetAction = false;
        lbc.m_lobbyUIControllerMemory.disableChooseToggle();
        playerTime = UnityEngine.Random.Range(playerTimeMin, playerTimeMax);
        petTime = UnityEngine.Random.Range(petTimeMin, petTimeMax);
        if (m == 0)
        {
            setBearAnimation(PlayerActions.Idle0);
            setPetAnimation(PlayerActions.Idle);
            playerList.transform.DOLookAt(camLookMenu.position, 0.1f, AxisConstraint.Y, null);
            petList.transform.DOLookAt(camLookMenu.position, 0.1f, AxisConstraint.Y, null);
        }
        else if (m == 1)
        {
            setBearAnimation(PlayerActions.Idle);
            setPetAnimation(PlayerActions.Idle0);
            playerList.transform.DOLookAt(lookAtPet.position, 0.1f, AxisConstraint.Y, null);
            petList.transform.DOLookAt(lookAtPet.position, 0.1f, AxisConstraint.Y, null);
        }
    }

    private void lookAtCamera()
    {
        playerList.transform.DOLocalRotate(new Vector3(0, camera.transform.position.y, 0), 1f, RotateMode.Fast);
        petList.transform.DOLocalRotate(new Vector3(0, camera.transform.position.y, 0), 1f, RotateMode.Fast);
    }

    /// <summary>
    /// Fetches the Animation from the currently selected bear on every call, so after the selection
    /// changes the next call targets the new model. Speeds are reapplied each time, and the
    /// selected bear must have Idle0, Idle2, Idle3 and Idle4 clips, or the indexer returns null and
    /// setting speed throws.
    /// </summary>
    public void setBearAnimation(PlayerActions action)
    {
        bearState = action;
        playerAct = playerList.transform.GetChild(GameBean.player_selectPlayerID).GetComponent<Animation>();
        setPlayerAnimationSpeed(PlayerActions.Idle0, 0.8f);
        setPlayerAnimationSpeed(PlayerActions.Idle2, 0.7f);
        setPlayerAnimationSpeed(PlayerActions.Idle3, 0.7f);
        setPlayerAnimationSpeed(PlayerActions.Idle4, 0.7f);
        // Down uses a zero crossfade so it starts at once when the bear is teleported in for the
        // jump-in.
        if (bearState == PlayerActions.Down)
        {
            // e.g. bear 0 with Down plays "Bear_Down".
            playerAct.CrossFade(playerActName[GameBean.player_selectPlayerID] + action, 0f);
        }
        else
        {
            playerAct.CrossFade(playerActName[GameBean.player_selectPlayerID] + action, 0.1f);
        }
            
    }

    private void setPlayerAnimationSpeed(PlayerActions action,float speed)
    {
        playerAct[playerActName[GameBean.player_selectPlayerID] + action].speed = speed;
    }
    private void setPetAnimationSpeed(PlayerActions action, float speed)
    {
        petAct[petActName[GameBean.player_selectPetID] + action].speed = speed;
    }

    /// <summary>
    /// Like setBearAnimation but for the selected pet, with a 0.2 s crossfade; it resets Idle0 to
    /// speed 1, cancelling any slowdown set earlier.
    /// </summary>
    public void setPetAnimation(PlayerActions action)
    {
        petState = action;
        petAct = petList.transform.GetChild(GameBean.player_selectPetID).GetComponent<Animation>();
        setPetAnimationSpeed(PlayerActions.Idle0, 1f);
        setPetAnimationSpeed(PlayerActions.Idle2, 0.7f);
        setPetAnimationSpeed(PlayerActions.Idle3, 0.7f);
        petAct.CrossFade(petActName[GameBean.player_selectPetID] + action, 0.2f);
    }

    /// <summary>
    /// After a 0.2 s sequence delay the bear jumps once, 1 unit high over 0.3 s, to
    /// p_playerJumpOut; on landing playerJumpOutFinish swaps in the newly selected model.
    /// </summary>
    public void playerJumpOut()
    {
        lbc.m_lobbyUIControllerMemory.enableChooseToggle();
        setBearAnimation(PlayerActions.Jump1_0);

        playerList.transform.DOLookAt(p_playerJumpOut.position, 0.1f, AxisConstraint.Y, null);
        Sequence sequence = DOTween.Sequence();
        sequence.SetDelay(0.2f);
        // OnComplete is attached to the inner jump tween, so it fires when the jump lands.
        sequence.Append(playerList.transform.DOJump(p_playerJumpOut.position, 1f, 1, 0.3f, false).OnComplete(playerJumpOutFinish).SetEase(Ease.InQuad));



        sequence.Play();


    }

    /// <summary>
    /// Shows only the model and name label at the current player_selectPlayerID, so that ID must
    /// already hold the new choice when the jump lands.
    /// </summary>
    private void playerJumpOutFinish()
    {
        for (int i = 0; i < playerList.transform.childCount; i++)
        {
            Transform tempTran = playerList.transform;
            if (i == GameBean.player_selectPlayerID)
            {
                tempTran.GetChild(i).gameObject.SetActive(true);
                ((Transform)lbc.m_lobbyUIControllerMemory.playerNameList).GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                tempTran.GetChild(i).gameObject.SetActive(false);
                ((Transform)lbc.m_lobbyUIControllerMemory.playerNameList).GetChild(i).gameObject.SetActive(false);
            }
        }
        playerJumpIn();
    }

    /// <summary>
    /// Teleports the bear to p_playerCame facing the menu camera and plays Down; Update clears the
    /// locks when Down finishes. The choose toggle is turned off here, before Down ends.
    /// </summary>
    private void playerJumpIn()
    {
        isPlayerAction = true;
        isPetAction = true;
        playerList.transform.position = p_playerCame.position;
        playerList.transform.DOLookAt(camLookMenu.position, 0f, AxisConstraint.Y, null);

        setBearAnimation(PlayerActions.Down);

        lbc.m_lobbyUIControllerMemory.disableChooseToggle();
    }

    private void playerJumpInFinish()
    {
        isPlayerAction = false;
        isPetAction = false;
    }

    /// <summary>
    /// Pet version of the jump-out, with a 0.4 s jump; on landing petJumpOutFinish swaps the pet
    /// model.
    /// </summary>
    public void petJumpOut()
    {
        lbc.m_lobbyUIControllerMemory.enableChooseToggle();
        setPetAnimation(PlayerActions.Jump1_0);
        petList.transform.DOLookAt(p_petJumpOut.position, 0.1f, AxisConstraint.Y, null);
        Sequence sequence = DOTween.Sequence();
        sequence.SetDelay(0.2f);
        sequence.Append(petList.transform.DOJump(p_petJumpOut.position, 1f, 1, 0.4f, false).OnComplete(petJumpOutFinish).SetEase(Ease.InQuad));

        sequence.Play();

    }

    /// <summary>
    /// Shows only the pet model and name label at the current player_selectPetID.
    /// </summary>
    private void petJumpOutFinish()
    {
        for (int i = 0; i < petList.transform.childCount; i++)
        {
            Transform tempTran = petList.transform;
            if (i == GameBean.player_selectPetID)
            {
                tempTran.GetChild(i).gameObject.SetActive(true);
                ((Transform)lbc.m_lobbyUIControllerMemory.petNameList).GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                tempTran.GetChild(i).gameObject.SetActive(false);
                ((Transform)lbc.m_lobbyUIControllerMemory.petNameList).GetChild(i).gameObject.SetActive(false);
            }
        }
        petJumpIn();
    }

    /// <summary>
    /// The new pet starts at p_petJumpIn and jumps once over 0.3 s to p_petCame; petJumpInFinish
    /// then settles it.
    /// </summary>
    private void petJumpIn()
    {
        setPetAnimation(PlayerActions.JumpDown);
        petList.transform.position = p_petJumpIn.position;
        petList.transform.DOLookAt(p_petCame.position, 0.1f, AxisConstraint.Y, null);
        petList.transform.DOJump(p_petCame.position, 1f, 1, 0.3f, false).OnComplete(petJumpInFinish);
    }

    private void petJumpInFinish()
    {
        lbc.m_lobbyUIControllerMemory.disableChooseToggle();
        setPetAnimation(PlayerActions.Idle0);
        // Sets the exact end position after the jump, then turns toward lookAtPet.
        petList.transform.position = p_petCame.position;
        petList.transform.DOLookAt(lookAtPet.position, 0.1f, AxisConstraint.Y, null);
    }

    /// <summary>
    /// Drag rotation: adds x degrees of yaw to the bear when label 0 is shown and to the pet when
    /// label 1 is shown, e.g. x = 15 turns it 15 degrees about Y; ignored on the cover or while
    /// either lock is set.
    /// </summary>
    public void anglePlayer(float x)
    {
        if (menuID == -1)
            return;
        if (isPlayerAction == false && isPetAction == false)
        {
            if (lbc.m_lobbyUIControllerMemory.getLabelIndex() == 0)
            {
                playerList.transform.rotation = Quaternion.Euler(playerList.transform.rotation.eulerAngles + Vector3.up * x);
            }
            else if (lbc.m_lobbyUIControllerMemory.getLabelIndex() == 1)
            {
                petList.transform.rotation = Quaternion.Euler(petList.transform.rotation.eulerAngles + Vector3.up * x);
            }
        }
    }

    /// <summary>
    /// Tap reaction: plays Idle0 and the voice clip matching the selected bear or pet; IDs outside
    /// 0 to 4 play no sound. Both countdowns are redrawn so a random idle does not cut the reaction
    /// short.
    /// </summary>
    public void clickPlayer()
    {
        if (menuID == -1)
            return;
        if (isPlayerAction == false && isPetAction == false)
        {
            playerTime = UnityEngine.Random.Range(playerTimeMin, playerTimeMax);
            petTime = UnityEngine.Random.Range(petTimeMin, petTimeMax);
            if (lbc.m_lobbyUIControllerMemory.getLabelIndex() == 0)
            {
                setBearAnimation(PlayerActions.Idle0);
                switch (GameBean.player_selectPlayerID)
                {
                    case 0:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear1Clip, false);
                        break;
                    case 1:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear2Clip, false);
                        break;
                    case 2:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear3Clip, false);
                        break;
                    case 3:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear4Clip, false);
                        break;
                    case 4:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_bear5Clip, false);
                        break;
                    default:
                        break;
                }
            }
            else if (lbc.m_lobbyUIControllerMemory.getLabelIndex() == 1)
            {
                setPetAnimation(PlayerActions.Idle0);
                switch (GameBean.player_selectPetID)
                {
                    case 0:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet1Clip, false);
                        break;
                    case 1:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet2Clip, false);
                        break;
                    case 2:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet3Clip, false);
                        break;
                    case 3:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet4Clip, false);
                        break;
                    case 4:
                        AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet5Clip, false);
                        break;
                    default:
                        break;
                }
            }
        }
    }

/// <summary>
/// Moves and turns the camera to the cover view over moveTime seconds.
/// </summary>
public void openSelectLevel(float moveTime)
{
        camera.transform.DOMove(camLookCover.position, moveTime, false);
        camera.transform.DORotate(camLookCover.rotation.eulerAngles, moveTime, RotateMode.Fast);
    }


    /// <summary>
    /// Deactivating the GameObject stops Update on this scene; closeSelectLevel turns it back on.
    /// </summary>
    public void openSelectDone()
    {
        gameObject.SetActive(false);


    }

    /// <summary>
    /// Reactivates the scene and returns the camera to the menu view over moveTime seconds.
    /// </summary>
    public void closeSelectLevel(float moveTime)
    {
        gameObject.SetActive(true);

        camera.transform.DOMove(camLookMenu.position, moveTime, false);
        camera.transform.DORotate(camLookMenu.rotation.eulerAngles, moveTime, RotateMode.Fast);
    }

    /// <summary>
    /// Leaves the cover: the camera moves to the menu view over 2 s, the bear plays Sleep2 and runs
    /// to the menu when it ends, the saved pet is restored and runs to p_petBack, and the thief
    /// restarts its escape.
    /// </summary>
    public void camMoveStart()
    {
        isFirstInGame = 0;

        isOnMenu = true;
        // DOTween.Clear kills every active tween, including the cover pet jump and any thief
        // tween, before the new tweens are created.
        DOTween.Clear(false);

        camera.transform.DOMove(camLookMenu.position, 2f, false);
        camera.transform.DORotate(camLookMenu.rotation.eulerAngles, 2f, RotateMode.Fast);

        setBearAnimation(PlayerActions.Sleep2);
        if (tempSelectPetID > -1)
        {
            GameBean.player_selectPetID = tempSelectPetID;
            // The saved ID is reset to 0 rather than -1, so a later camMoveStart restores pet 0
            // unless backToCover saves a selection again first.
            tempSelectPetID = 0;
        }
        for (int i = 0; i < petList.transform.childCount; i++)
        {
            petList.transform.GetChild(i).gameObject.SetActive(false);
        }
        petList.transform.GetChild(GameBean.player_selectPetID).gameObject.SetActive(true);
        setPetAnimation(PlayerActions.Run);
        petList.transform.DOLookAt(p_petBack.position, 0.1f, AxisConstraint.Y, null);
        petList.transform.DOMove(p_petBack.position, 1f, false).OnComplete(delegate () { petJumpDone(3); });
        
        thiefBack();
    }

    /// <summary>
    /// Returns to the cover: menuID -1 hands Update to coverUpdate, the bear runs to sleepPoint
    /// over 1.2 s and then moveDoneCover(0) runs, and the pet selection is saved while pet 0 runs
    /// to petJump1Point over 1 s and then petJumpDone(4) runs.
    /// </summary>
    public void backToCover()
    {
        menuID = -1;
        isOnMenu = false;
        lbc.m_lobbyUIControllerMemory.getChooseLabelIndex();
        camera.transform.DOMove(camLookCover.position, 1.5f, false);
        camera.transform.DORotate(camLookCover.rotation.eulerAngles, 1.5f, RotateMode.Fast);
        setBearAnimation(PlayerActions.Run);
        playerList.transform.DOMove(sleepPoint.position, 1.2f).OnComplete(delegate () { moveDoneCover(0); });
        playerList.transform.DOLookAt(sleepPoint.position, 0.1f, AxisConstraint.Y, null);

        tempSelectPetID = GameBean.player_selectPetID;
        GameBean.player_selectPetID = 0;
        for (int i = 0; i < petList.transform.childCount; i++)
        {
            petList.transform.GetChild(i).gameObject.SetActive(false);
        }
        petList.transform.GetChild(0).gameObject.SetActive(true);
        setPetAnimation(PlayerActions.Run);
        petList.transform.DOMove(petJump1Point.position, 1f, false).OnComplete(delegate () { petJumpDone(4); });
        petList.transform.DOLookAt(petJump1Point.position, 0.1f, AxisConstraint.Y, null);
    }

    /// <summary>
    /// Runs three independent per-frame state machines for the bear, pet and thief while menuID is
    /// -1.
    /// </summary>
    private void coverUpdate()
    {
        switch (bearState)
        {
            case PlayerActions.Sleepy:
                break;
            case PlayerActions.Sleep:
                break;
            case PlayerActions.Sleep1:
                // Sleep1 is the flinch set by petFall; like OnBed, it returns the bear to Sleep
                // once the clip ends.
                if (playerAct.isPlaying == false)
                {
                    setBearAnimation(PlayerActions.Sleep);
                }
                break;
            case PlayerActions.Sleep2:
                if (playerAct.isPlaying == false)
                {
                    //醒来动画结束
                    setBearAnimation(PlayerActions.Run);
                    playerList.transform.DOLookAt(menuPoint.position, 0.1f, AxisConstraint.Y, null);
                    playerList.transform.DOMove(menuPoint.position, 1.2f, false).OnComplete(moveDoneMenu);
                }
                break;
            case PlayerActions.OnBed:
                if (playerAct.isPlaying == false)
                {
                    setBearAnimation(PlayerActions.Sleep);
                }
                break;
            default:
                break;
        }
        switch (petState)
        {
            case PlayerActions.Sleepy:
                break;
            // Pet cover loop: after jumpWaitTimeMax seconds in Idle (3 s by default) it jumps to
            // petJump1EndPoint over 1 s. Jump2_0 ending starts JumpDown, JumpDown ending starts
            // petJumpDone(0), which walks it to petJump2EndPoint, then Fall, then petJumpDone(1)
            // and (2) bring it back to Idle.
            case PlayerActions.Idle:
                // isOnMenu stops the loop from starting another jump while the camera heads to the
                // menu.
                if(isOnMenu == true)
                {
                    break;
                }
                jumpWaitTime += Time.deltaTime;
                if (jumpWaitTime >= jumpWaitTimeMax)
                {
                    jumpWaitTime = 0;
                    setPetAnimation(PlayerActions.Jump2_0);
                    petList.transform.DOJump(petJump1EndPoint.position, 1f, 1, 1f, false);
                }
                break;
            case PlayerActions.Run:
                break;
            case PlayerActions.Jump1_0:
                break;
            case PlayerActions.Idle0:
                break;
            case PlayerActions.Fall:
                if (petAct.isPlaying == false)
                {
                    petJumpDone(1);
                }
                break;
            case PlayerActions.JumpDown:
                if (petAct.isPlaying == false)
                {
                    petJumpDone(0);
                }
                break;
            case PlayerActions.Jump2_0:
                if (petAct.isPlaying == false)
                {
                    setPetAnimation(PlayerActions.JumpDown);
                }
                break;
            default:
                break;
        }
        switch (thiefState)
        {
            // Thief cycle: Idle for thiefWaitTimeMax, Look for thiefLookTimeMax, then thiefGo runs
            // it toward thief2Ponit. It stays in Run until petFall sets Scared; when Scared ends,
            // thiefBack escapes to thief1Ponit and thiefDone(0) returns it to Idle.
            case PlayerActions.Idle:
                thiefWaitTime += Time.deltaTime;
                if(thiefWaitTime >= thiefWaitTimeMax)
                {
                    thiefWaitTime = 0;
                    setThiefAnimation(PlayerActions.Look);
                }
                break;
            case PlayerActions.Run:
                if (thiefActID == 0)
                {
                    // MoveTowards stops exactly at the target without overshooting; at the default
                    // 3 units/s and 60 fps it moves 0.05 units per frame.
                    thiefAct.transform.position = Vector3.MoveTowards(thiefAct.transform.position, thief2Ponit.position, thiefSpeed * Time.deltaTime);
                }
                break;
            case PlayerActions.Look:
                thiefLookTime += Time.deltaTime;
                if (thiefLookTime >= thiefLookTimeMax)
                {
                    thiefLookTime = 0;
                    thiefGo();
                }
                break;
            case PlayerActions.Scared:
                if (thiefAct.isPlaying == false)
                    thiefBack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Makes the bear flinch with Sleep1 and the thief play Scared at normal speed; coverUpdate
    /// then handles both clips ending.
    /// </summary>
    public void petFall()
    {
        setBearAnimation(PlayerActions.Sleep1);
        setThiefAnimation(PlayerActions.Scared);
        setThiefAnimationSpeed(PlayerActions.Scared,1f);

    }

    /// <summary>
    /// End of the wake-up run: setting menuID to 0 switches Update from coverUpdate to the menu
    /// idles, and camMoveDone opens the main menu UI.
    /// </summary>
    private void moveDoneMenu()
    {
        menuID = 0;
        camMoveDone();
        setBearAnimation(PlayerActions.Idle);
        playerList.transform.DOLookAt(camLookMenu.position, 0.2f, AxisConstraint.Y, null);
    }
    /// <summary>
    /// Two steps: id 0 on reaching sleepPoint turns the bear to sleepPoint's rotation over 0.1 s
    /// and shows the cover UI, then id 1 plays OnBed, which coverUpdate turns into Sleep once it
    /// ends.
    /// </summary>
    private void moveDoneCover(int id)
    {
        switch (id)
        {
            case 0:
                setBearAnimation(PlayerActions.Idle);
                playerList.transform.DORotate(sleepPoint.rotation.eulerAngles, 0.1f, RotateMode.Fast).OnComplete(delegate () { moveDoneCover(1); });
                lbc.m_lobbyUIControllerMemory.showCover();
                break;
            case 1:
                setBearAnimation(PlayerActions.OnBed);
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Tween and clip end handler for the pet: 0 walks to petJump2EndPoint over 2 s then 5 plays
    /// Fall; 1 runs back to petJump1Point over 1.5 s then 2 idles facing petJump1EndPoint; 3 ends
    /// the run to the menu; 4 ends the run back to the cover.
    /// </summary>
    private void petJumpDone(int id)
    {
        switch (id)
        {
            
            case 0:
                setPetAnimation(PlayerActions.Idle0);
                // Applied after setPetAnimation, which resets Idle0 to speed 1, so the 0.72
                // slowdown lasts only until the next setPetAnimation call.
                setPetAnimationSpeed(PlayerActions.Idle0, 0.72f);
                petList.transform.DOLookAt(petJump2EndPoint.position, 0.1f, AxisConstraint.Y, null);
                petList.transform.DOMove(petJump2EndPoint.position, 2f, false).OnComplete(delegate () { petJumpDone(5); });
                break;
            case 1:
                setPetAnimation(PlayerActions.Run);
                petList.transform.DOLookAt(petJump1Point.position, 0.1f, AxisConstraint.Y, null);
                petList.transform.DOMove(petJump1Point.position, 1.5f, false).OnComplete(delegate () { petJumpDone(2); });
                break;
            case 2:
                petList.transform.DOLookAt(petJump1EndPoint.position, 0.1f, AxisConstraint.Y, null);
                setPetAnimation(PlayerActions.Idle);
                break;
            case 3:
                setPetAnimation(PlayerActions.Idle);
                petList.transform.DOLookAt(camLookMenu.position, 0.2f, AxisConstraint.Y, null);
                break;
            case 4:
                setPetAnimation(PlayerActions.Idle);
                petList.transform.DOLookAt(petJump1EndPoint.position, 0f, AxisConstraint.Y, null);
                break;
            case 5:
                setPetAnimation(PlayerActions.Fall);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Thief clips are named "Thief_" plus the action, e.g. "Thief_Escape"; the stored state is
    /// what coverUpdate switches on.
    /// </summary>
    public void setThiefAnimation(PlayerActions action)
    {
        thiefState = action;
        thiefAct.CrossFade("Thief_" + action, 0.1f);
    }

    private void setThiefAnimationSpeed(PlayerActions action, float speed)
    {
        thiefAct["Thief_" + action].speed = speed;
    }
    /// <summary>
    /// Starts the run; from here coverUpdate moves the thief each frame while thiefActID is 0.
    /// </summary>
    private void thiefGo()
    {
        setThiefAnimation(PlayerActions.Run);
        setThiefAnimationSpeed(PlayerActions.Run, 1.5f);
        thiefActID = 0;
        thiefAct.transform.LookAt(thief2Ponit);
    }
    /// <summary>
    /// Resets the wait timer so the next Idle starts counting from zero; LookAt turns the thief
    /// immediately, while the move is tweened over thiefBackTime.
    /// </summary>
    private void thiefBack()
    {
        thiefWaitTime = 0;
        setThiefAnimation(PlayerActions.Escape);
        setThiefAnimationSpeed(PlayerActions.Escape, 1.3f);
        thiefActID = 1;
        thiefAct.transform.DOMove(thief1Ponit.position, thiefBackTime, false).SetEase(Ease.Linear).OnComplete(delegate () { thiefDone(0); });
        thiefAct.transform.LookAt(thief1Ponit);
    }
    /// <summary>
    /// Only id 0 is handled: the thief idles facing thief2Ponit, ready for the next look-and-run
    /// cycle.
    /// </summary>
    private void thiefDone(int id)
    {
        switch (id)
        {
            case 0:
                setThiefAnimation(PlayerActions.Idle);
                thiefAct.transform.LookAt(thief2Ponit);
                break;
            default:
                break;
        }
    }
    public void PlayEffectWhenIsGround()
    {
    }
}
