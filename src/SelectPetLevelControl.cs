/*
 * Shows a not-yet-owned pet on the pet select screen with a floating unlock label. Start removes
 * the pet when it is already owned or has no zhang slot; otherwise it moves the pet under the
 * levelPos child for that slot and fills the label. Update plays Idle, after a random wait plays
 * one of three extra idles with the label hidden, then returns to Idle and shows it again. Each
 * frame it also pins the label to the pet's screen position and removes both once the pet is
 * owned. Clicking the pet opens its panel chosen by petname.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPetLevelControl : MonoBehaviour
{
    /// <summary>
    /// Index into GameBean.player_petLv and GameData.DATA_PetBase.
    /// </summary>
    public int petID;
    /// <summary>
    /// Clip name prefix and click key, e.g. "Pet1_" with Idle2 plays "Pet1_Idle2".
    /// </summary>
    public string petname = string.Empty;
    public enum StateName
    {
        Idle,
        Idle0,
        Idle2,
        Idle3
    }

    /***** 三维相机位置  *****/
    public Camera camera3d;
    /****** 文本框组件 *****/
    public Text text;
    
    /***** 状态变量 *****/
    private StateName state;
    /***** 动画组件 *****/
    private Animation m_animation;
    /***** 动画切换时间 *****/
    private float idleTime = 0;
    /// <summary>
    /// Wait in seconds before each extra idle, drawn between these two bounds.
    /// </summary>
    public float idleTimeMin = 4.0f;
    public float idleTimeMax = 6.0f;
    /*** 设置动画的播放速度 ***/
    public float aSpeed_Idle = 1; //IDLE
    public float aSpeed_Idle0 = 1; //IDLE0
    public float aSpeed_Idle2 = 1; //IDLE2
    public float aSpeed_Idle3 = 1; //IDLE3
    /** 父遍历 **/
    public Transform levelPos;//选角场景所有等级信息
    /** Canvas 组件 **/
    private Canvas canvas;
    /***************************************************/
    public Vector2 chestsBoxPosOffse = new Vector2(0f, 90f);

    void Start()
    {
        // Already-owned pets (level above -1) and pets with no zhang slot remove themselves and
        // their label. Destroy waits for the end of the frame, so the script is also disabled:
        // this frame's Update would run without the setup below.
        if (GameBean.player_petLv[petID] > -1 || GameData.DATA_PetBase[petID].zhang <= -1)
        {
            enabled = false;
            Destroy(this.gameObject);
            Destroy(text.transform.parent.gameObject);
            return;
        }
        // Saved first because SetParent keeps the world transform and so changes the local scale,
        // which is restored below.
        Vector3 tranPos = this.transform.localScale;
        int i = GameData.DATA_PetBase[petID].zhang;
        bool b = false;
        // An out-of-range slot index or a missing levelPos throws here, so b stays false and the
        // else branch removes the pet.
        try { this.transform.SetParent(levelPos.GetChild(i)); b = true; } catch (System.Exception) { }
        if (b)
        {
            this.transform.localPosition = Vector3.zero;
            this.transform.localRotation = Quaternion.Euler(Vector3.zero);
            this.transform.localScale = tranPos;
        }
        else
        {
            Debug.LogError("设置宠物位置错误!!!");
            enabled = false;
            Destroy(this.gameObject);
            Destroy(text.transform.parent.gameObject);
            return;
        }
        canvas = LobbyUIController.s_lobbyUIController.menuUI.transform.parent.GetComponent<Canvas>();
        text.text = GameData.DATA_PetBase[petID].unlockInfor;
        m_animation = GetComponent<Animation>();
        // state starts at Idle, the enum's first value, so Update begins counting down this wait.
        resetIdleTime();
    }

    void Update()
    {
        switch (state)
        {
            case StateName.Idle:
                idleTime -= Time.deltaTime;
                if (idleTime <= 0)
                {
                    // The integer Random.Range excludes its upper bound, so rd is 0, 1 or 2, one
                    // per extra idle.
                    int rd = Random.Range(0, 3);
                    switch (rd)
                    {
                        case 0:
                            setStateBase(StateName.Idle2);
                            break;
                        case 1:
                            setStateBase(StateName.Idle3);
                            break;
                        case 2:
                            setStateBase(StateName.Idle0);
                            break;
                        default:
                            setStateBase(StateName.Idle3);
                            break;
                    }
                    text.transform.parent.gameObject.SetActive(false);
                }
                break;
            case StateName.Idle0:
            case StateName.Idle2:
            case StateName.Idle3:
                // The next wait was already drawn when this clip began and only counts down back
                // in Idle.
                if (!m_animation.isPlaying)
                {
                    text.transform.parent.gameObject.SetActive(true);
                    setStateBase(StateName.Idle);
                }
                break;
            default:
                break;
        }
        /************************** RectTransform3D 移动 **************************/
        Vector2 temp;
        // World position goes to the screen through camera3d, then into canvas-local units through
        // the canvas camera; if that fails, the label keeps its last position.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            canvas.transform as RectTransform, 
            camera3d.WorldToScreenPoint(transform.position), 
            canvas.worldCamera, 
            out temp
            ))
        {
            text.transform.parent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(
                temp.x + chestsBoxPosOffse.x,
                temp.y + chestsBoxPosOffse.y,
                0);
        }

        // Checked every frame so the pet and its label go away as soon as it becomes owned.
        if (GameBean.player_petLv[petID] > -1 || GameData.DATA_PetBase[petID].zhang <= -1)
        {
            Destroy(this.gameObject);
            Destroy(text.transform.parent.gameObject);
            return;
        }
    }

    /*********************************** 公有方法 ***********************************/
    public virtual void initAnimationSpeedBase()
    {
        setAnimationSpeedBase(StateName.Idle, aSpeed_Idle);
        setAnimationSpeedBase(StateName.Idle0, aSpeed_Idle0);
        setAnimationSpeedBase(StateName.Idle2, aSpeed_Idle2);
        setAnimationSpeedBase(StateName.Idle3, aSpeed_Idle3);
    }
    public virtual void setStateBase(StateName state) //设置宠物的状态
    {
        // Same state returns here, so a playing clip is not restarted.
        if (this.state == state)
        {
            return;
        }
        this.state = state;
        switch (state)
        {
            case StateName.Idle:
                break;
            case StateName.Idle0:
            case StateName.Idle2:
            case StateName.Idle3:
                resetIdleTime();
                break;
            default:
                break;
        }
        setPlayerAnimationBase(state);
    }
    public virtual void setPlayerAnimationBase(StateName state)
    {
        m_animation.CrossFade(petname + state.ToString(), 0.1f);
    }
    /// <summary>
    /// Called on each switch into an extra idle.
    /// </summary>
    public virtual void resetIdleTime() //重置动画切换的时间
    {
        idleTime = Random.Range(idleTimeMin, idleTimeMax);
    }

    public void setAnimationSpeedBase(StateName statename, float speed)
    {
        // The enum joins the string as its name, e.g. "Pet1_Idle0", which picks the clip whose
        // speed is set.
        m_animation[petname + statename + (string.Empty)].speed = speed;
    }
    /// <summary>
    /// Runs when a press and release both land on this object's collider; Pet1_ to Pet5_ open
    /// panels 0 to 4, other names do nothing.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        print(petname);
        switch (petname)
        {
            case "Pet1_":
                MarketingController.Instance.OpenPetPanel(0);
                break;
            case "Pet2_":
                MarketingController.Instance.OpenPetPanel(1);
                break;
            case "Pet3_":
                MarketingController.Instance.OpenPetPanel(2);
                break;
            case "Pet4_":
                MarketingController.Instance.OpenPetPanel(3);
                break;
            case "Pet5_":
                MarketingController.Instance.OpenPetPanel(4);
                break;
            default: 
                break;
        }
    }
}
