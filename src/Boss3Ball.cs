/*
 * Boss projectile that damages the player on contact or, after a player attack reflects it,
 * damages enemies instead. init launches it with a random force and subscribes UnderAttack to
 * MyActor.atcEvent. isBack decides which tag a hit damages, and each damaging hit or Map hit
 * destroys the ball.
 */
using UnityEngine;

public class Boss3Ball : MonoBehaviour {

    public int xPowerMin = 600, yPowerMin = 120, upPoewrMin = 45;
    public int xPowerMax = 700, yPowerMax = 150, upPoewrMax = 50;

    [HideInInspector]
    public int dir = -1;
    public Vector3 scale = new Vector3(0.6f, 0.6f, 0.6f);
    public GameObject effect;
    private MyBear m_playerController;
    private int xPower, yPower, upPower,att;

    public int playerAttBeishu = 4;
    private bool isBack = false;
    
    private Vector3 tempPos = Vector3.zero;

    public void init(MyBear mc,int dirs,int att){
        this.m_playerController = mc;
        this.dir = dirs;
        this.att = att;
        this.transform.localScale = scale;
        setForce();

        MyActor.atcEvent += UnderAttack;
    }

    /// <summary>
    /// Random.Range on ints excludes the max, so by default xPower is 600 to 699. For example,
    /// xPower 650 with dir -1 pushes (-650, yPower, 0).
    /// </summary>
    void setForce(){
        xPower = Random.Range(xPowerMin, xPowerMax);
        yPower = Random.Range(yPowerMin, yPowerMax);
        upPower = Random.Range(upPoewrMin, upPoewrMax);

        rigidbody.AddForce(new Vector3(xPower * dir, yPower, 0));
    }

    public void FixedUpdate(){
        // The upPower drawn in setForce is applied every physics step, so the arc stays the same
        // until the next reflection draws a new value.
        rigidbody.AddForce(Vector3.up * upPower);
        tempPos = this.transform.position;
    }

    public void OnTriggerEnter(Collider other){
        if (other.CompareTag("Map"))
        {
            showDestoryEffect();
        }
        else if (other.CompareTag("Player") && isBack == false)
        {
            showDestoryEffect();
            attPlayer();
        }
        else if (other.CompareTag("Enemy") && isBack == true)
        {
            showDestoryEffect();
            // Reflected damage comes from the player's damage scaled by playerAttBeishu, so player
            // damage 10 gives 40 with the default 4.
            other.GetComponent<MyActor>().UnderAttack(m_playerController.getDamage() * playerAttBeishu, 999, Vector2.zero, false);
        }
    }

    void showDestoryEffect(){
        GameObject ef = Instantiate(effect) as GameObject;
        ef.transform.position = this.transform.position;
        Destroy(ef,1.2f);
        // Unsubscribes from atcEvent before destroying, so later attack events do not reach this
        // ball.
        OnDestroy();
    }
    void attPlayer(){
        m_playerController.UnderAttack(att); 
    }

    public void OnDestroy(){
        MyActor.atcEvent -= UnderAttack;
        Destroy(this.gameObject);
    }

    void UnderAttack(int bearAtk, float dis, Vector2 attPower,bool isDir)
    {
        if (Vector3.Distance(m_playerController.transform.position, this.transform.position) > dis)
        {
            return;
        }
        int dir = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj.transform.position.x < this.gameObject.transform.position.x ? -1 : 1;
        // Directional attacks need the player to face the ball. Here dir -1 means the player is
        // left of the ball, so a player facing left is facing away and the attack is ignored.
        if (isDir == true)
        {
            if (dir == -1)
            {
                if (m_playerController.dir == -1)
                {
                    return;
                }
            }
            else
            {
                if (m_playerController.dir == 1)
                {
                    return;
                }
            }
        }
        // Velocity is cleared so that the new random force, now in the player's facing direction,
        // replaces the old flight instead of adding to it.
        isBack = true;
        this.dir = m_playerController.dir;
        rigidbody.velocity = Vector3.zero;
        setForce();
    }
}
