/*
 * Proximity bomb. A Player entering its trigger starts the m4_boom1 animation, and once that
 * animation stops, Update detonates the bomb. Detonation hurts the player only within attRadius of
 * centerPosition, spawns the effect and destroys the bomb.
 */
using UnityEngine;

public class BoomControl : OrganBase
{

    /// <summary>
    /// 爆炸中心点的Transform
    /// </summary>
    public Transform centerPosition;
    /// <summary>
    /// 爆炸的伤害值
    /// </summary>
    public int att = 20;
    /// <summary>
    /// 爆炸半径
    /// </summary>
    public float attRadius = 2;
    /// <summary>
    /// 爆炸动画
    /// </summary>
    public Animation animation;
    /// <summary>
    /// 爆炸的特效
    /// </summary>
    public GameObject effectBoom;
    /// <summary>
    /// 状态，1为爆炸中，2为爆炸结束
    /// </summary>
    private int state;
    private MyBear player;
    private bool isPause;
    public void OnDrawGizmos()
    {
        if (centerPosition == null)
        {
            return;
        }
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
    }
    public void Start()
    {
        player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
        DataOrgan data = GameData.getOrganData("boom_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        // Damage is level data keyed by boom_, GameBean.zhangIndex and guanIndex, times hpBase,
        // with the fraction dropped.
        att = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        ItemSceneController.Instance.OrganList.Add(this);
    }
    public void Update()
    {
        // State 1 is polled every frame, and switching to 2 before boom keeps detonation to a
        // single call.
        if (state == 1)
        {
            if (!animation.isPlaying)
            {
                state = 2;
                boom();
            }
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // Pausing only blocks new triggers; a countdown that has already begun still goes off.
        if (!isPause)
        {
            if (other.CompareTag("Player"))
            {
                PlayerEnter();
            }
        }
    }

    internal void PlayerEnter()
    {
        state = 1;
        animation.CrossFade("m4_boom1", 0.1f);
    }

    private void boom()
    {
        // The test is inclusive: with attRadius 2, a player exactly 2.0 away is hit and one 2.1
        // away is not.
        if (Vector3.Distance(player.oPointPlayer.position, centerPosition.position) <= attRadius)
        {
            attPlayer();
        }
        GameObject tempEffect = Instantiate(effectBoom) as GameObject;
        tempEffect.transform.position = transform.position + Vector3.up * 0.5f;
        Destroy(tempEffect, 1.5f);
        Destroy(gameObject);
    }
    private void attPlayer()
    {

        player.UnderAttack(att);
    }
    public override void setPause()
    {
        isPause = true;
    }
    public override void setPlay()
    {
        isPause = false;
    }
}
