/*
 * Watches the MyEnemy on this object; once its health ratio falls to bossHpPercent or no enemy is
 * found, it sets the enemy's isScript flag and destroys this GameObject, so the check fires once.
 */
using UnityEngine;

public class BossTalkScript : MonoBehaviour {
    private MyEnemy myBoss;
    public GameObject talkZone;
    [Range(0, 100)]
    public int bossHpPercent = 40;

    public void Awake() {
        myBoss = transform.GetComponent<MyEnemy>();
    }
	void Update () {
        // Checked every frame; a missing enemy counts as already started.
        if (isStart()) {
            if (myBoss != null)
                myBoss.isScript = true;
            Destroy(gameObject);
        }
	}
    private bool isStart() {
        if (myBoss == null)
            return true;
        // hp over hpMax scaled to 0–100, so hp 30 of 100 gives 30, which passes the default
        // threshold of 40.
        float hpPercent = (myBoss.hp / myBoss.hpMax) * 100;
        if (hpPercent <= bossHpPercent)
            return true;
        return false;
    }
}
