/*
 * Once the boss's hp percentage is at or below bossHpPercent, or when no boss is set, waits
 * startWaitTimeMax and then spawns items in array order, one every cdTimeMax seconds. After the
 * last item it destroys itself. With three items and cdTimeMax 0.3, the spawns take about 0.9
 * seconds after the wait.
 */
using UnityEngine;

public class CreateItem : MonoBehaviour
{
    public MyEnemy myBoss;

    [Range(0f, 100f)]
    public int bossHpPercent;

    public float startWaitTimeMax;

    private float startWaitTime;

    private float cdTime;

    public float cdTimeMax = 0.3f;

    public GameObject[] items;

    private int index;

    public void Update()
    {
        if (isStart())
        {
            startWaitTime += Time.deltaTime;
            if (startWaitTime > startWaitTimeMax)
            {
                cdTime += Time.deltaTime;
                if (cdTime > cdTimeMax)
                {
                    cdTime = 0f;
                    createItem();
                }
            }
        }
    }

    private bool isStart()
    {
        if (myBoss == null)
        {
            return true;
        }
        // The boss is read every frame, so once the threshold is crossed, a later rise in hp stops
        // the spawning again.
        float num = myBoss.hp / myBoss.hpMax * 100f;
        if (num <= (float)bossHpPercent)
        {
            return true;
        }
        return false;
    }

    private void createItem()
    {
        if (index < items.Length)
        {
            GameObject gameObject = Object.Instantiate(items[index]) as GameObject;
            gameObject.transform.position = base.transform.position;
            // Keeps the part of the name before the first comma; a name without a comma is left
            // unchanged.
            gameObject.name = gameObject.name.Split(',')[0];
            gameObject.transform.SetParent(ItemSceneController.Instance.transform);
            index++;
        }
        // Three items give index 0, 1 and 2, and after the third index is 3, which is past 2, so
        // the object goes. An empty array destroys it on the first call without spawning anything.
        if (index > items.Length - 1)
        {
            Object.Destroy(base.gameObject);
        }
    }
}
