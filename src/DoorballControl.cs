/*
 * Ball launcher. Once waitTime has passed, it spawns a copy of the ball prefab at createPonit
 * every createTimeMax seconds unless paused. Each ball gets this launcher's damage and lifetime.
 */
using UnityEngine;
using DG.Tweening;

public class DoorballControl : OrganBase
{
    /// <summary>
    /// 球的预制
    /// </summary>
    public GameObject ball;
    /// <summary>
    /// 生成位置
    /// </summary>
    public Transform createPonit;
    /// <summary>
    /// 生成时间
    /// </summary>
    public float createTimeMax = 3;
    /// <summary>
    /// Frame time accumulated between spawns; pausing leaves it untouched, so a resumed launcher
    /// finishes the same interval.
    /// </summary>
    private float createTime;
    /// <summary>
    /// 伤害值
    /// </summary>
    public int att = 10;
    /// <summary>
    /// 销毁时间
    /// </summary>
    public float destoryTime = 10;
    /// <summary>
    /// 等待时间
    /// </summary>
    public float waitTime = 0;
    private bool isPause;
    /// <summary>
    /// Stays true until the DOTween delay ends and startAct clears it; Update does nothing until
    /// then.
    /// </summary>
    private bool isStart = true;
    public void Start()
    {
        ItemSceneController.Instance.OrganList.Add(this);
    }
    public void Awake()
    {
        tag = "SnowBall";
        gameObject.layer = TagLayerManager.Layer_Snow;
        DataOrgan data = GameData.getOrganData("ball_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        // Damage is level data keyed by ball_, zhangIndex and guanIndex, times hpBase, with the
        // fraction dropped.
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        Sequence s = DOTween.Sequence();
        s.SetDelay(waitTime).OnComplete(startAct);
        s.Play();

    }

    void startAct()
    {
        isStart = false;
    }

    private void Update()
    {
        if (isStart)
        { return; }
        if (isPause)
        {
            return;
        }
        createTime += Time.deltaTime;
        // The test is strictly greater and the timer resets to 0, so overshoot is dropped: with
        // createTimeMax 3, a spawn comes on the first frame past 3 seconds, and the next interval
        // starts from zero.
        if (createTime > createTimeMax)
        {
            createTime = 0;
            GameObject tempBall = Instantiate(ball) as GameObject;
            tempBall.transform.position = createPonit.position;
            BallContorl ballCon = tempBall.GetComponent<BallContorl>();
            tempBall.transform.SetParent(ItemSceneController.Instance.transform);
            ballCon.m_attack = att;
            // destoryTime must be copied before setDestroy, because the removal delay is fixed at
            // that call.
            ballCon.destoryTime = destoryTime;
            ballCon.setDestroy();
        }
    }

    public override void setPlay()
    {
        isPause = false;
    }
    public override void setPause()
    {
        isPause = true;
    }
}
