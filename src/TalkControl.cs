/*
 * Runs one scripted talk, started when the player enters the trigger or through startScript. The
 * script is a table of steps: text steps open a bubble over a target and type the message out,
 * optionally firing a one-off action partway, while action steps send move or emote commands to
 * the player, pet, thief, a boss or an enemy for a set time. Update drives the current step each
 * frame, and setData or setActionData prepare the next one, sometimes waiting for the camera
 * first. end hands control back to the player and enemies and destroys this object.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkControl : MonoBehaviour
{
    /// <summary>
    /// Index into GameData.Data_TalkScript; an out-of-range ID makes the trigger do nothing.
    /// </summary>
    public int ID; //脚本ID

    /// <summary>
    /// Counts up to startTimeMax seconds after the script starts before isDo turns on; the first
    /// bubble can already be opening during this delay.
    /// </summary>
    private float startTime; //开始判断的时间
    public float startTimeMax = 0.7f; //开始判断的时间间隔
    private bool isStart; //是否开始检测
    private int index; //当前对白索引

    private float showCanvasTime = 0.4f; //话框出现时间
    private float waitTime; //等待时间累积
    public float waitTimeMax = 1; //每句对白停留时间
    public Transform talkCanvas; //对白框
    /// <summary>
    /// Counts frames; a character is revealed on every showStrCDTimeMax-th frame, so a 12-character
    /// line takes about 36 frames to type out.
    /// </summary>
    private int showStrCDCount; //字符出现累积
    private int showStrCDTimeMax = 3; //字符出现间隔累积达到值，
    public Text talkmsgs; //对话文本组件
    [HideInInspector]
    public Transform tagert; //当前对白目标
    public Transform tag_mue; //目标--Mue
    public Transform tag_theif; //目标--窃贼
    public Transform tag_boss; //目标--boss
    private ThiefContorl thief;
    private DuoduoControl duoduo;
    public float mueSpeed = 2;

    public Enemy3 en_toushangcao;
    public Enemy10 en_baoshiyu;
    public Boss1 myBoss1;
    public Boss2 myBoss2;
    public Boss3 myBoss3;
    public Boss4 myBoss4;

    /// <summary>
    /// Steps only run while this is set; TalkSkipControl clears it to freeze the script.
    /// </summary>
    private bool isDo; //是否执行脚本

    private DataTalkScript data; //剧情脚本
    private string msg; //读取的文字
    private int msgIndex; //出现文字的数量

    private MyBear player; //玩家
    private BearCameraController cam; //相机

    /// <summary>
    /// Set while the bubble's open or close tween runs; it prevents a second close and makes
    /// setTalkNext ignore input.
    /// </summary>
    private bool isWait;
    private float controlTime;
    /// <summary>
    /// Set when a step retargets the camera; Update then waits for the move to finish before
    /// showing the step.
    /// </summary>
    private bool isMoveCam; //相机镜头转换
    /// <summary>
    /// Set by the close tween's callback and consumed on the next Update, which advances to the
    /// following step.
    /// </summary>
    private bool isNext;

    private bool isBossTalk;//是否Boss战头目对话

    /// <summary>
    /// One-off action flag and timer per step, sized to data.animation when the script starts.
    /// </summary>
    private bool[] isTalkAction; //动作执行
    private float[] talkActionTime; //动作执行时间

    public TalkSkipControl skip;

    /// <summary>
    /// Caches player and camera, collapses the bubble to zero scale, and puts both optional enemies
    /// under script control; when the current level's state is above zero, the enemies are released
    /// and this object is destroyed, so no talk starts from it.
    /// </summary>
    public void Awake()
    {
        player = GameingController.Instance.PlayerControllerMemory;
        cam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory;

        talkCanvas.GetChild(0).localScale = Vector3.zero;

        thief = tag_theif.GetComponent<ThiefContorl>();
        duoduo = tag_mue.GetComponent<DuoduoControl>();

        if (en_toushangcao != null)
        {
            en_toushangcao.isScriptControl = true;
        }
        if (en_baoshiyu != null)
        {
            en_baoshiyu.isScriptControl = true;
        }
        if (GameBean.beanZhang[GameBean.zhangIndex].guan[GameBean.guanIndex].state > 0)
        {
            if (en_toushangcao != null)
            {
                en_toushangcao.isScriptControl = false;
            }
            if (en_baoshiyu != null)
            {
                en_baoshiyu.isScriptControl = false;
            }
            Destroy(gameObject);
        }
    }

    void logic()
    {
        switch (data.actID[index])
        {
            case 0: //文本框
                // A text step whose animation is not "0" fires actTalkAction once after
                // animationTime seconds into the step; isTalkAction keeps it from firing again.
                if (data.animation[index] != "0")
                {
                    talkActionTime[index] += Time.deltaTime;
                    if (talkActionTime[index] >= data.animationTime[index] && !isTalkAction[index])
                    {
                        isTalkAction[index] = true;
                        actTalkAction();
                    }
                }
                // The bubble follows its target each frame at -2 on z, slightly lower for the
                // thief and 3 higher for any boss; other IDs leave it in place.
                switch (data.tagertID[index])
                {
                    case 0:
                        talkCanvas.position = player.transform.position + new Vector3(0, 0, -2);
                        break;
                    case 1:
                        talkCanvas.position = tag_mue.position + new Vector3(0f, 0, -2);
                        break;
                    case 2:
                        talkCanvas.position = tag_theif.position + new Vector3(0, -0.5f, -2);
                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        talkCanvas.position = tag_boss.position + new Vector3(0, 3, -2);
                        break;
                    default:
                        break;
                }

                showStrCDCount++;
                if (showStrCDCount % showStrCDTimeMax == 0 && msgIndex < msg.Length)
                {
                    msgIndex++;
                }
                else if (msgIndex >= msg.Length)
                {
                    // Once the whole line is shown, waitTime counts up and after more than
                    // waitTimeMax the bubble shrinks; its callback sets isNext, so the step only
                    // changes after that tween ends.
                    waitTime += Time.deltaTime;
                    if (waitTime > waitTimeMax && !isWait)
                    {
                        waitTime = 0;
                        isWait = true;
                        talkCanvas.GetChild(0).DOScale(Vector3.zero, showCanvasTime).OnComplete(closeTalkCanvasFinish).SetEase(Ease.InBack);
                    }
                }
                // msgIndex only grows while below msg.Length, so Substring stays in range.
                talkmsgs.text = msg.Substring(0, msgIndex);
                break;
            case 1: //角色动作
                action();
                break;
            case 2: //镜头转换

                break;
            default:
                break;
        }
    }

    void action()
    {
        // Target IDs: 0 player, 1 pet, 2 thief, 3 to 6 the four bosses, 7 and 8 the two enemies.
        // This runs every frame of the step, repeating the command until controlTime exceeds
        // data.waitTime[index], then setNext2 moves on.
        switch (data.tagertID[index])
        {
            case 0:
                // "right", "left" and "stop" put the player under script control with scriptState
                // 0, 1 and -1; emotes go through setPlayerState.
                switch (data.talkScripts[index])
                {
                    case "right"://走右
                        player.isScriptControl = true;
                        player.scriptState = 0;
                        break;

                    case "left"://走左
                        player.isScriptControl = true;
                        player.scriptState = 1;
                        break;

                    case "stop"://停止走
                        player.isScriptControl = true;
                        player.scriptState = -1;
                        break;

                    case "haipa"://害怕
                        player.setPlayerState(MyBear.ActionState.HaiPa);
                        break;
                    case "fennu"://愤怒
                        player.setPlayerState(MyBear.ActionState.FenNu);
                        break;
                    case "gaoxing"://高兴
                        player.setPlayerState(MyBear.ActionState.GaoXing);
                        break;
                }
                break;
            case 1:
                switch (data.talkScripts[index])
                {
                    case "right":
                        duoduo.moveRight();
                        break;
                    case "left":
                        duoduo.moveLeft();
                        break;
                    case "create":
                        tag_mue.gameObject.SetActive(true);
                        MyEffect.myEffect.show_PetTransfer(tag_mue.position);
                        break;
                    case "delete":
                        tag_mue.gameObject.SetActive(false);
                        MyEffect.myEffect.show_PetTransfer(tag_mue.position);
                        break;
                    case "stop":
                        duoduo.stop();
                        break;
                    case "fennu":
                        duoduo.fennu();

                        break;
                    case "tiao":
                        duoduo.tiao();
                        break;
                    case "zhuanquan":
                        duoduo.zhuanquan();
                        break;
                }
                break;
            case 2:
                switch (data.talkScripts[index])
                {

                    case "right":
                        thief.moveRight();
                        break;

                    case "left":
                        thief.moveLeft();

                        break;

                    case "create":

                        break;

                    case "delete":

                        break;

                    case "stop":
                        thief.stop();
                        break;

                    case "haipa":
                        thief.haipa();
                        break;

                    case "chaoxiao":
                        thief.chaoxiao();
                        break;

                    case "gaoxing":
                        thief.gaoxing();
                        break;

                    case "baibai":
                        thief.baibai();
                        break;
                }
                break;
            case 3:
                switch (data.talkScripts[index])
                {
                    case "right":
                        myBoss1.setDir(1);
                        myBoss1.setState(Boss1.StateName.Run);
                        break;

                    case "left":
                        myBoss1.setDir(-1);
                        myBoss1.setState(Boss1.StateName.Run);


                        break;

                    case "create":
                        break;

                    case "delete":
                        Destroy(myBoss1.gameObject);
                        break;

                    case "stop":
                        myBoss1.setState(Boss1.StateName.Idle);
                        break;


                }
                break;
            case 4:
                switch (data.talkScripts[index])
                {
                    case "right":
                        myBoss2.setDir(1);
                        myBoss2.setState(Boss2.StateName.Run);

                        break;

                    case "left":
                        myBoss2.setDir(-1);
                        myBoss2.setState(Boss2.StateName.Run);
                        break;

                    case "create":
                        break;

                    case "delete":
                        break;

                    case "stop":

                        myBoss2.setState(Boss2.StateName.Idle);
                        break;

                }
                break;
            case 5:
                switch (data.talkScripts[index])
                {
                    case "right":
                        myBoss3.setDir(1);
                        myBoss3.setState(Boss3.StateName.Run);

                        break;

                    case "left":
                        myBoss3.setDir(-1);
                        myBoss3.setState(Boss3.StateName.Run);


                        break;

                    case "create":
                        break;

                    case "delete":
                        break;

                    case "stop":
                        myBoss3.setState(Boss3.StateName.Idle);
                        break;
                }
                break;
            case 6:
                switch (data.talkScripts[index])
                {
                    case "right":
                        myBoss4.setDir(1);
                        myBoss4.setState(Boss4.StateName.Run);

                        break;

                    case "left":
                        myBoss4.setDir(-1);
                        myBoss4.setState(Boss4.StateName.Run);

                        break;

                    case "create":
                        break;

                    case "delete":
                        break;

                    case "stop":
                        myBoss4.setState(Boss4.StateName.Idle);
                        break;

                }
                break;
            case 7:
                // A step for an unassigned enemy is skipped at once through setNext2.
                if (en_toushangcao == null)
                {
                    setNext2();
                }
                else
                {
                    switch (data.talkScripts[index])
                    {
                        case "attack":
                            en_toushangcao.up();
                            break;
                        case "down":
                            en_toushangcao.down();
                            break;
                    }
                }
                break;
            case 8:
                if (en_baoshiyu == null)
                {
                    setNext2();
                }
                else
                {
                    switch (data.talkScripts[index])
                    {
                        case "attack":
                            en_baoshiyu.up();
                            break;
                        case "down":
                            en_baoshiyu.down();
                            break;
                    }
                }
                break;
            default:
                break;
        }
        controlTime += Time.deltaTime;
        if (controlTime > data.waitTime[index])
        {
            controlTime = 0;
            setNext2();
        }
    }

    void actTalkAction()
    {
        // Same mapping as action for player, pet and thief, but read from data.animation and fired
        // once inside a text step; other targets are ignored here.
        switch (data.tagertID[index])
        {
            case 0:
                switch (data.animation[index])
                {
                    case "right"://走右
                        player.isScriptControl = true;
                        player.scriptState = 0;
                        break;

                    case "left"://走左
                        player.isScriptControl = true;
                        player.scriptState = 1;
                        break;

                    case "stop"://停止走
                        player.isScriptControl = true;
                        player.scriptState = -1;
                        break;

                    case "haipa"://害怕
                        player.setPlayerState(MyBear.ActionState.HaiPa);
                        break;
                    case "fennu"://愤怒
                        player.setPlayerState(MyBear.ActionState.FenNu);
                        break;
                    case "gaoxing"://高兴
                        player.setPlayerState(MyBear.ActionState.GaoXing);
                        break;
                }
                break;
            case 1:
                switch (data.animation[index])
                {
                    case "right":
                        duoduo.moveRight();
                        break;
                    case "left":
                        duoduo.moveLeft();
                        break;
                    case "create":
                        tag_mue.gameObject.SetActive(true);
                        MyEffect.myEffect.show_PetTransfer(tag_mue.position);
                        break;
                    case "delete":
                        tag_mue.gameObject.SetActive(false);
                        MyEffect.myEffect.show_PetTransfer(tag_mue.position);
                        break;
                    case "stop":
                        duoduo.stop();
                        break;
                    case "fennu":
                        duoduo.fennu();
                        break;
                    case "tiao":
                        duoduo.tiao();
                        break;
                    case "zhuanquan":
                        duoduo.zhuanquan();
                        break;
                }
                break;
            case 2:
                switch (data.animation[index])
                {

                    case "right":
                        thief.moveRight();
                        break;

                    case "left":
                        thief.moveLeft();

                        break;

                    case "create":

                        break;

                    case "delete":

                        break;

                    case "stop":
                        thief.stop();
                        break;

                    case "haipa":
                        thief.haipa();
                        break;

                    case "chaoxiao":
                        thief.chaoxiao();
                        break;

                    case "gaoxing":
                        thief.gaoxing();
                        break;

                    case "baibai":
                        thief.baibai();
                        break;
                }
                break;
            default:
                break;
        }
    }

    public void setData()
    {
        // A talkID of -1 keeps msg from the previous step. With isMoveCam set, the camera is sent
        // to the target and setData2 waits until Update sees the move finish; otherwise the step
        // is shown at once.
        if (data.talkID[index] != -1)
        {
            msg = GameData.Data_Talk[data.talkID[index]];
        }
        // Boss IDs 3 to 6 share tag_boss; IDs 7 and 8 keep the previous target.
        switch (data.tagertID[index])
        {
            case 0:
                tagert = player.transform;
                break;
            case 1:
                tagert = tag_mue;
                break;
            case 2:
                tagert = tag_theif;
                break;
            case 3:
            case 4:
            case 5:
            case 6:
                tagert = tag_boss;
                break;
            default:
                break;
        }

        if (data.isMoveCam[index] == 1)
        {
            cam.target = tagert;
            isMoveCam = true;
            return;
        }
        else
        {
            setData2();
        }
    }

    void setData2()
    {
        // Only text steps open a bubble: it is placed on the target, typing restarts, and isWait
        // stays set until the open tween reaches scale 0.02.
        talkmsgs.text = string.Empty;
        if (data.actID[index] == 0)
        {
            talkCanvas.position = tagert.position;
            isWait = true;
            msgIndex = 0;
            talkCanvas.GetChild(0).DOScale(Vector3.one * 0.02f, showCanvasTime).OnComplete(showTalkCanvasFinish).SetEase(Ease.OutBack);
        }
        else
        {

        }
    }

    /// <summary>
    /// Used after action steps: the camera is retargeted without waiting and the step is shown
    /// immediately.
    /// </summary>
    public void setActionData()
    {
        if (data.talkID[index] != -1)
        {
            msg = GameData.Data_Talk[data.talkID[index]];
        }
        switch (data.tagertID[index])
        {
            case 0:
                tagert = player.transform;
                break;
            case 1:
                tagert = tag_mue;
                break;
            case 2:
                tagert = tag_theif;
                break;
            case 3:
            case 4:
            case 5:
            case 6:
                tagert = tag_boss;
                break;
            default:
                break;
        }

        if (data.isMoveCam[index] == 1)
        {
            cam.target = tagert;
        }

        setData2();
    }
    void showTalkCanvasFinish()
    {
        isWait = false;
    }

    void closeTalkCanvasFinish()
    {
        isWait = false;
        isNext = true;
    }

    /// <summary>
    /// Advances after a bubble closes; past the last step the talk ends and the skip control is
    /// removed as well.
    /// </summary>
    void setNext()
    {
        if (index < data.talkID.Length - 1)
        {
            index++;
            msgIndex = 0;
            setData();
        }
        else
        {
            end(true);
        }
    }

    /// <summary>
    /// Advances after an action step, ending the same way on the last step.
    /// </summary>
    void setNext2()
    {
        if (index < data.talkID.Length - 1)
        {
            index++;
            msgIndex = 0;
            setActionData();
        }
        else
        {
            end(true);
        }
    }

    /// <summary>
    /// Puts the camera back on the player with default smoothing, releases player and enemies, and
    /// shows the combat UI unless this was a boss talk. iss is false when TalkSkipControl calls it,
    /// since that control destroys itself after its fade.
    /// </summary>
    public void end(bool iss)
    {
        cam.target = player.transform;
        index = 0;
        msgIndex = 0;
        tagert = null;
        talkmsgs.text = string.Empty;
        player.isScriptControl = false;
        player.scriptState = 0;
        cam.resetSmoothing();
        if (!isBossTalk)
        {
            GameingController.Instance.HideCombatUi(false, 0.3f, Ease.InQuad);
        }
        if (en_toushangcao != null)
        {
            en_toushangcao.isScriptControl = false;
        }
        if (en_baoshiyu != null)
        {
            en_baoshiyu.isScriptControl = false;
        }
        // On guan 5 and 11 the first combat shop prop button is highlighted when the talk ends.
        if (GameBean.guanIndex == 11 || GameBean.guanIndex == 5)
        {
            CombatShop.Instance.propBtn[0].GetComponent<PropButton>().OpenHightLight();
        }
        Destroy(gameObject);
        if (iss)
        {
            Destroy(skip.gameObject);
        }
    }
    /// <summary>
    /// The start delay is checked first, then either the camera wait or the step logic, then a
    /// pending isNext; the early return during a camera move skips the rest of the frame.
    /// </summary>
    public void Update()
    {
        if (isStart)
        {
            startTime += Time.deltaTime;
            if (startTime > startTimeMax)
            {
                startTime = 0;
                isStart = false;
                isDo = true;
            }
        }

        if (isDo)
        {
            if (isMoveCam)
            {
                if (cam.getIsMoveFinish())
                {
                    isMoveCam = false;
                    setData2();
                }
                return;
            }
            logic();
        }
        if (isNext)
        {
            isNext = false;
            setNext();
        }
    }

    /// <summary>
    /// A valid ID locks the player in place, hides the combat UI, loads the script, sizes the
    /// action arrays, softens the camera and prepares step 0; the skip control appears two seconds
    /// later.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (ID < 0 || ID > GameData.Data_TalkScript.Count - 1)
            {
                isStart = false;
            }
            else
            {
                player.isScriptControl = true;
                player.scriptState = -1;
                GameingController.Instance.HideCombatUi(true, 0.3f, Ease.OutQuad);
                isStart = true;
                data = GameData.Data_TalkScript[ID];
                isTalkAction = new bool[data.animation.Length];
                talkActionTime = new float[data.animation.Length];
                cam.setSmoothing(2);
                setData();
                showSkip();
            }

        }
    }

    /// <summary>
    /// Boss-talk entry with the same setup minus the ID check, UI hiding, camera smoothing and skip
    /// control; isBossTalk keeps end from showing the combat UI.
    /// </summary>
    public void startScript()
    {
        player.isScriptControl = true;
        player.scriptState = -1;
        isBossTalk = true;
        isStart = true;
        data = GameData.Data_TalkScript[ID];
        isTalkAction = new bool[data.animation.Length];
        talkActionTime = new float[data.animation.Length];
        setData();
    }

    /// <summary>
    /// Hurries the talk on input; ignored before the script runs or while a bubble tween plays.
    /// </summary>
    public void setTalkNext()
    {
        if (!isDo || isWait)
        {
            return;
        }
        // While typing, msgIndex jumps to one short of the end so the last character appears on
        // the next reveal frame; when complete, waitTime is set to waitTimeMax and, as the close
        // check needs more, the next frame's deltaTime starts the close.
        if (data.actID[index] == 0)
        {
            //文本出现完毕
            if (msgIndex < msg.Length)
            {
                msgIndex = msg.Length - 1;
            }
            else
            {
                //直接出下一个文本
                waitTime = waitTimeMax;
            }
        }

        // Outside boss talks, input also shows the skip control at once.
        if (!isBossTalk)
        {
            skipTalk();
        }
    }

    public void setIsDo(bool iss)
    {
        isDo = iss;
    }

    public void skipTalk()
    {
        skip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the skip control after two seconds through the coroutine overload below.
    /// </summary>
    public void showSkip()
    {
        StartCoroutine(showSkip(2));
    }

    IEnumerator showSkip(float time)
    {
        yield return new WaitForSeconds(time);
        skip.gameObject.SetActive(true);
    }
}
