using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 擂台赛桶管理器. Keeps one side's barrels: the barrels placed under it at start, and a new one at
/// a random point every createTimeMax seconds while fewer than tongMax are left.
/// </summary>
public class LTS_TongManager : MonoBehaviour
{
    /// <summary>
    /// 桶的预制
    /// </summary>
    public GameObject tong;

    public Transform[] point;

    public int tongMax = 2;

    public float createTimeMax = 3f;

    private float createTime;

    private int curNum;

    private List<LTS_Tong> tongList = new List<LTS_Tong>();

    private void Awake()
    {
        LTS_Tong[] tongs = GetComponentsInChildren<LTS_Tong>();
        for (int i = 0; i < tongs.Length; i++)
        {
            addTong(tongs[i]);
        }
    }

    private void Update()
    {
        if (curNum >= tongMax || tong == null || point.Length == 0)
        {
            return;
        }
        createTime += Time.deltaTime;
        if (createTime > createTimeMax)
        {
            createTime = 0;
            createTong();
        }
    }

    private void createTong()
    {
        GameObject temp = Instantiate(tong) as GameObject;
        temp.transform.position = point[Random.Range(0, point.Length)].position;
        if (ItemSceneController.Instance != null)
        {
            temp.transform.SetParent(ItemSceneController.Instance.transform);
        }
        LTS_Tong lts = temp.GetComponent<LTS_Tong>();
        if (lts == null)
        {
            lts = temp.AddComponent<LTS_Tong>();
        }
        addTong(lts);
    }

    private void addTong(LTS_Tong lts)
    {
        lts.m_manager = this;
        tongList.Add(lts);
        curNum++;
    }

    internal void subtractNum(int num)
    {
        curNum -= num;
        if (curNum < 0)
        {
            curNum = 0;
        }
    }

    /// <summary>
    /// A random barrel of this side that is still there and that no other bear carries; null when
    /// there is none.
    /// </summary>
    public LTS_Tong getRandomTong(MyBear bear)
    {
        List<LTS_Tong> free = new List<LTS_Tong>();
        for (int i = tongList.Count - 1; i >= 0; i--)
        {
            // Destroyed barrels compare equal to null and are dropped from the list.
            if (tongList[i] == null)
            {
                tongList.RemoveAt(i);
                continue;
            }
            if (!tongList[i].gameObject.activeSelf)
            {
                continue;
            }
            if (tongList[i].getBear() == null || tongList[i].getBear() == bear)
            {
                free.Add(tongList[i]);
            }
        }
        if (free.Count == 0)
        {
            return null;
        }
        return free[Random.Range(0, free.Count)];
    }
}
