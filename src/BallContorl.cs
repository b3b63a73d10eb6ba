/*
 * Snowball projectile. DoorballControl sets its damage and lifetime and then calls setDestroy. On
 * a collision with a Player-tagged collider it passes m_attack to the player's UnderAttack.
 */
using UnityEngine;
using DG.Tweening;

public class BallContorl : MonoBehaviour
{
    /// <summary>
    /// 伤害值
    /// </summary>
	[HideInInspector]
    public int m_attack = 10;
    /// <summary>
    /// 销毁时间
    /// </summary>
	[HideInInspector]
    public float destoryTime = 10;

    public void Awake()
    {
        tag = "SnowBall";
        gameObject.layer = TagLayerManager.Layer_Snow;
    }

    private void Attack()
    {
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            Attack();
        }
    }

    public void setDestroy()
    {
        // Schedules removal destoryTime seconds from this call, so the value must be set first.
        Object.Destroy(gameObject,destoryTime);
    }
}
