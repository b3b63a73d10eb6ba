/*
 * Spawns enemys[enemyID] at this position, as children, while the boss's hp percentage is in its
 * band and the fight is on. childCount caps the live spawns at enemyNumMax, and destroyed children
 * free their slots.
 */
using UnityEngine;

public class CreateEnemyBossControl : MonoBehaviour
{
    public float startWaitTimeMax;

    private float startWaitTime;

    public GameObject[] enemys;

    public int enemyID;

    public MyEnemy myBoss;

    [Range(0f, 100f)]
    public float bossHpMin;

    [Range(0f, 100f)]
    public float bossHpMax;

    public float createTimeMax;

    private float createTime;

    public int enemyNumMax = 2;

    public void Awake()
    {
        // An enemyID past the end of the array falls back to 0.
        if (enemyID > enemys.Length - 1)
        {
            enemyID = 0;
        }
        // Starting at the maximum means the first spawn waits only for startWaitTimeMax.
        createTime = createTimeMax;
    }

    public void Update()
    {
        if (isStart())
        {
            createTime += Time.deltaTime;
            startWaitTime += Time.deltaTime;
            if (startWaitTime > startWaitTimeMax && base.transform.childCount < enemyNumMax && createTime > createTimeMax)
            {
                createTime = 0f;
                create();
            }
        }
    }

    private bool isStart()
    {
        // The band excludes bossHpMin and includes bossHpMax, so two controllers set to 0–50 and
        // 50–100 never run at the same time.
        float num = myBoss.hp / myBoss.hpMax * 100f;
        if (num > bossHpMin && num <= bossHpMax && myBoss.isFightBoss)
        {
            return true;
        }
        return false;
    }

    private void create()
    {
        GameObject gameObject = Object.Instantiate(enemys[enemyID]) as GameObject;
        gameObject.transform.position = base.transform.position;
        MyEffect.myEffect.show_PetTransfer(base.transform.position);
        gameObject.transform.SetParent(base.transform);
    }
}
