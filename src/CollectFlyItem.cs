/*
 * A pooled flying pickup that travels to a target and then applies its effect. Init sets the
 * target and a type of 0, 1 or 2, and Update moves the item toward targetPos at a speed that keeps
 * growing. MoveToMiddl instead sets type 3, reparents the item under the UI and runs the two-stage
 * Moving path in local coordinates. On arrival each type despawns and applies its effect once,
 * guarded by isDes. After 5 seconds without isDes being set, the item is despawned whatever its
 * type.
 */
using UnityEngine;

public class CollectFlyItem : MonoBehaviour {

    public TrailRenderer trail;
    /// <summary>
    /// 目标位置
    /// </summary>
    public Vector3 targetPos;
    public float moveSpeed;

    private float curSpeed;
    private float timer;
    private bool isDes;

    public bool isBlood;

    private int addGoldScore;

    /// <summary>
    /// -1 means Init has not run, and Update returns before the arrival and timer checks.
    /// </summary>
    private int flyType = -1;

    /// <summary>
    /// 中奖 飞  蓝，血，书
    /// </summary>
    public GameObject hpEffect;

    Vector3 posTemp;

    float xTemp;
    float yTemp;
    Vector3 center;

    /// <summary>
    /// Resets isDes and timer so a reused pooled instance starts fresh. This overload hides the
    /// trail and sets the scale to 0.3.
    /// </summary>
    public void Init(Vector3 tarPos,int type)
    {
        flyType = type;
        targetPos = tarPos;
        isDes = false;
        timer = 0;
        curSpeed = moveSpeed;
        trail.gameObject.SetActive(false);
        transform.localScale = new Vector3(0.3f,0.3f, 1);
    }
    /// <summary>
    /// Unlike the other overload, this one stores a score and shows the trail, and it leaves the
    /// scale unchanged.
    /// </summary>
    public void Init(Vector3 tarPos, int type,int score)
    {
        addGoldScore = score;
        flyType = type;
        targetPos = tarPos;
        isDes = false;
        timer = 0;
        curSpeed = moveSpeed;
        trail.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // isBlood is cleared on both enable and disable, so a reused item never starts with the
        // blood effect showing.
        isBlood = false;       
    }
    void OnDisable()
    {
        isBlood = false;
    }
    void Update()
    {
        switch (flyType)
        {
            case 0://血量

                // Speed rises by 5 per second, so an item starting at moveSpeed 4 moves at 14
                // after 2 seconds.
                curSpeed += Time.deltaTime * 5f;
                transform.position =Vector3.MoveTowards(transform.position, targetPos, curSpeed * Time.deltaTime);
                if(isBlood)
                {
                    transform.localScale = new Vector3(0.12f, 0.12f, 1);
                    hpEffect.gameObject.SetActive(true);
                }
                else
                {
                    hpEffect.gameObject.SetActive(false);
                }
                break;
            case 1://蓝
                curSpeed += Time.deltaTime * 5f;
                transform.position = Vector3.MoveTowards(transform.position, targetPos, curSpeed * Time.deltaTime);
                hpEffect.gameObject.SetActive(false);
                break;
            case 2://金币
                curSpeed += Time.deltaTime * 5f;
                transform.position = Vector3.MoveTowards(transform.position, targetPos, curSpeed * Time.deltaTime);
                transform.localScale = new Vector3(0.09f, 0.09f, 0.09f);

                // After MoveTowards, the item is pushed left by 2 units per second on x while y
                // and z are kept.
                xTemp = transform.position.x - Time.deltaTime * 2;
                yTemp = transform.position.y + Time.deltaTime * 2;

                posTemp.Set(xTemp, transform.position.y, transform.position.z);
                hpEffect.gameObject.SetActive(false);
                transform.position = posTemp;
                break;
               
            case 3:
                hpEffect.gameObject.SetActive(false);
                Moving();
                break;
        }
        if (flyType<0)
        {
            return;
        }
        // Arrival means within 0.1 world units of targetPos. isDes keeps the effects from
        // repeating on later frames spent inside that range.
        if (Vector3.Distance(transform.position, targetPos)< 0.1f)
        {
            if (!isDes)
            {
                switch (flyType)
                {
                    case 0:
                        BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
                        // The bear gains hpBase and is clamped to its maximum, so cur 90 plus
                        // hpBase 20 with max 100 gives 100.
                        BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearCurHP += GameData.DATA_Gamebase.hpBase;
                        if (BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearCurHP> BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearMaxHP)
                        {
                            BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearCurHP = BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.bearMaxHP;
                        }
                        BearMainController.s_bearMainController.BearGameCacheControllerMemory.UpdateHp();
                        BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
                        GameingUIController.Instance.hpUiContr.PlaySkel();
                        hpEffect.gameObject.SetActive(true);//播放血动画
                        break;
                    case 1:
                        BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
                        hpEffect.gameObject.SetActive(false);
                        break;
                    case 2:
                        hpEffect.gameObject.SetActive(false);
                        BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
                        // A gold arrival always adds 1 to the score through UpdateScore.
                        GameingCacheController.Instance.UpdateScore(1);
                        break;
                    case 3: break;
                }
                // The icon refresh runs on the first arrival of any type, including type 3.
                GameingUIController.Instance.UpdateIconInfo();
            }
            isDes = true;
        }
        

        // timer counts from Init. At 5 seconds an item that has not yet arrived is despawned.
        timer += Time.deltaTime;
        if (timer>=5 && (!isDes))
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
            isDes = true;
        }
      
    }
    /// 移动到中间//////////////////////////////////////
    public void MoveToMiddl(Vector3 scrPoint)
    {
        // Switches to the UI path: the item is parented under the UI's first child, placed at
        // scrPoint in local space and scaled to 0.4, then stage 1 heads for local (0,170,0).
        flyType = 3;
        this.transform.SetParent(GameingUIController.Instance.transform.GetChild(0));
        curScaleValue = 0.4f;
        transform.localPosition = scrPoint;
        trail.gameObject.SetActive(false);
        transform.localScale = Vector3.one * 0.4f;
        MoveState = 1;
        targetPoint = new Vector3(0, 170, 0);
    }

    void MoveToIcon()
    {
        MoveState = 2;
        targetPoint = new Vector3(-374,206,0);
    }

    void MoveEnd()
    {
        BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(gameObject);
    }

    /// <summary>
    /// 1 moves to the middle, 999 waits for the delayed MoveToIcon call, and 2 moves to the icon.
    /// </summary>
    int MoveState = 0;
    Vector3 targetPoint;
    float curScaleValue=0;
    Vector3 curScale;
    private void Moving()
    {
        switch (MoveState)
        {
            case 1:
                // Stage 1 moves at 300 units per second while the scale grows by 2 per second.
                // Starting from 0.4, it passes 0.65 after about 0.125 seconds and then stops
                // growing.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPoint,300*Time.deltaTime);
                transform.localScale += Vector3.zero * .2f;
                if (curScaleValue<0.65f)
                {
                    curScaleValue += Time.deltaTime*2;
                }
                if (Vector3.Distance(transform.localPosition, targetPoint)< 0.1f)
                {
                    // 999 matches no case, so the item holds still for the 1 second before
                    // MoveToIcon starts stage 2.
                    MoveState = 999;
                    Invoke("MoveToIcon", 1);
                }
                break;
            case 2:
                // Stage 2 shrinks the scale by 1 per second down to about 0.1 while moving at 500
                // units per second, and arrival despawns the item through MoveEnd.
                if (curScaleValue>0.1f)
                {
                    curScaleValue -= Time.deltaTime;
                }
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPoint, 500 * Time.deltaTime);
                if (Vector3.Distance(transform.localPosition, targetPoint)<0.1f)
                {
                    MoveEnd();
                }
                break;
        }
        // This scale is applied every frame on the UI path and overrides the scale set in
        // MoveToMiddl.
        curScale.Set(curScaleValue, curScaleValue, curScaleValue);
        transform.localScale = curScale;
    }

    void OnDestroy()
    {
        
    }
}
