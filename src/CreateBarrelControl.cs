/*
 * While the boss fight is on, spawns a copy of barrel every createTimeMax seconds at a random
 * point, until mutongShuliang barrels are alive. Barrels that have been destroyed are removed from
 * list, which lets spawning resume.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateBarrelControl : MonoBehaviour
{
    public GameObject barrel;

    private GameObject tempBarrel;

    public Transform[] point;

    public MyEnemy myBoss;

    private float createTime;

    public float createTimeMax = 1f;

    public int mutongShuliang = 1;

    public List<GameObject> list = new List<GameObject>();

    private void Update()
    {
        if (myBoss != null && list.Count < mutongShuliang && myBoss.isFightBoss)
        {
            createTime += Time.deltaTime;
            if (createTime > createTimeMax)
            {
                createTime = 0f;
                createBarrel();
            }
        }
        // Destroyed objects compare equal to null in Unity, so this loop finds the barrels that
        // have been destroyed.
        for (int num = 0; num < list.Count; num++)
        {
            if (list[num] == null)
            {
                list.Remove(list[num]);
                num = 0;
            }
        }
    }

    private void createBarrel()
    {
        tempBarrel = Object.Instantiate(barrel) as GameObject;
        int max = point.Length;
        // The integer overload of Random.Range excludes max, so any index from 0 to point.Length -
        // 1 can be chosen.
        int num = Random.Range(0, max);
        tempBarrel.transform.position = point[num].position;
        tempBarrel.transform.SetParent(ItemSceneController.Instance.enemyParent);
        list.Add(tempBarrel);
    }
}
