/*
 * Spawns platforms one below another and raises the difficulty as more are spawned. Start places
 * the first platform from itemTemp[1] two units below this object. From then on, LateUpdate adds a
 * platform whenever the lowest one comes within 150 pixels below the screen bottom, and it hits
 * the player hard once they drop out of view. The static gameDState rises every eight platforms,
 * and the platform scripts also read it to choose what they show. The static isCreate is reset
 * here for them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建与水平移动浮台
/// </summary>
public class CreateFutai : MonoBehaviour
{

    /// <summary>
    /// 创建浮台模板  1平台 2火焰 3
    /// </summary>
    public GameObject[] itemTemp;

    /// <summary>
    /// 浮台列表
    /// </summary>
    [HideInInspector]
    public List<Transform> itemList = new List<Transform>();

    public static CreateFutai instance = null;

    /// <summary>
    /// 浮台间距范围
    /// </summary>
    private float range = 5;

    /// <summary>
    /// 摄像机
    /// </summary>
    private Camera mCamera;

    private bool isPlay = false;

    private MyBear player;

    public static bool isCreate = false;

    public static int gameDState = 0;

    public void Awake()
    {
        isCreate = false;
        instance = this;
        mCamera = BearCameraController.Instance.gameCam;
        gameDState = 0;
    }

    void Start()
    {
        itemList.Clear();
        GameObject obj = Instantiate(itemTemp[1]) as GameObject;
        obj.transform.SetParent(ItemSceneController.Instance.transform);
        obj.transform.position = transform.position + Vector3.down * 2;
        itemList.Add(obj.transform);
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
        isPlay = true;
    }

    void LateUpdate()
    {
        if (isPlay)
        {
            createFutai();
            // A screen y below -60 means the player is more than 60 pixels under the bottom edge;
            // the damage is twenty times the base amount.
            if (mCamera.WorldToScreenPoint(player.transform.position).y < -60)
            {
                player.UnderAttack(GameData.DATA_Gamebase.hpBase*20);
            }
        }
    }

    private void createFutai()
    {
        if (itemList.Count > 0)
        {
            // Only the last platform is checked because each new one sits range units lower, so it
            // is always the lowest; at most one platform is added per frame.
            if (mCamera.WorldToScreenPoint(itemList[itemList.Count - 1].position).y > -150)
            {
                GameObject obj = Instantiate(itemTemp[getIndex()]) as GameObject;
                obj.transform.SetParent(ItemSceneController.Instance.transform);
                // The int overload of Random.Range excludes the maximum, so x is a whole number
                // from -12 to 11.
                obj.transform.position = new Vector3(UnityEngine.Random.Range(-12,12), itemList[itemList.Count - 1].position.y - range, 0);
                itemList.Add(obj.transform);
                setDifficulty();
            }
        }
    }

    private void setDifficulty()
    {
        // The first platform counts too, so the seventh spawned one makes the count 8 and raises
        // gameDState to 1, and the fifteenth raises it to 2.
        if (itemList.Count % 8 == 0)
        {
            gameDState++;
        }
    }

    /// <summary>
    /// Picks template index 0, 1 or 2 from a 0–99 roll, with higher levels shifting weight away
    /// from 0. Level 0 gives 50/30/20 percent, level 1 gives 45/25/30, levels 2 and 3 give
    /// 30/30/40, and level 4 and up give 20/40/40.
    /// </summary>
    private int getIndex()
    {
        int a = 0;
        int t = UnityEngine.Random.Range(0, 100);
        switch (gameDState)
        {
            case 0:
                if (t < 50)
                {
                    a = 0;
                }
                else if (t < 80)
                {
                    a = 1;
                }
                else
                {
                    a = 2;
                }
                break;
            case 1:
                if (t < 45)
                {
                    a = 0;
                }
                else if (t < 70)
                {
                    a = 1;
                }
                else
                {
                    a = 2;
                }
                break;
            case 2:
            case 3:
                if (t < 30)
                {
                    a = 0;
                }
                else if (t < 60)
                {
                    a = 1;
                }
                else
                {
                    a = 2;
                }
                break;
            default:
                if (t < 20)
                {
                    a = 0;
                }
                else if (t < 60)
                {
                    a = 1;
                }
                else
                {
                    a = 2;
                }
                break;
        }

        return a;
    }
}
