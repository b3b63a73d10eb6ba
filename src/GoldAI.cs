using UnityEngine;

/// <summary>
/// 掉落的金币. A pooled coin ("goldBPool") dropped by grass, barrels and enemies: it jumps out of
/// the drop point to a random side and falls back to the height it was dropped at. The magnet
/// (scene prop 33) turns isEnable off so that pet3CollectGold alone moves it to the bear.
/// </summary>
public class GoldAI : MonoBehaviour
{
    /// <summary>
    /// False while something else moves the coin.
    /// </summary>
    public bool isEnable = true;

    /// <summary>
    /// Largest sideways speed of the jump; the actual one is random between -x and x.
    /// </summary>
    public float jumpSpeedX = 4f;

    public float jumpSpeedY = 12f;

    public float gravity = 40f;

    private Vector3 velocity;

    private float groundY;

    /// <summary>
    /// The spawner places the coin after taking it from the pool, so the jump starts on the first
    /// Update, from wherever the coin was put.
    /// </summary>
    private bool isStart = false;

    private bool isGround = false;

    private void Awake()
    {
        // Picked up by the bear like any gold (MyBear.OnTriggerEnterBase).
        tag = "Scene_AddScore";
    }

    private void OnEnable()
    {
        isStart = false;
        isGround = false;
    }

    private void Update()
    {
        if (!isEnable || isGround)
        {
            return;
        }
        if (!isStart)
        {
            isStart = true;
            groundY = transform.position.y;
            velocity = new Vector3(Random.Range(-jumpSpeedX, jumpSpeedX), jumpSpeedY, 0);
        }
        velocity.y -= gravity * Time.deltaTime;
        Vector3 pos = transform.position + velocity * Time.deltaTime;
        // Lands once it comes back down to the drop height.
        if (velocity.y < 0 && pos.y <= groundY)
        {
            pos.y = groundY;
            isGround = true;
        }
        transform.position = pos;
    }

    /// <summary>
    /// Called when the coin is picked up, before it goes back to the pool, so the next spawn jumps
    /// again and no longer flies to the bear.
    /// </summary>
    public void reset()
    {
        isEnable = true;
        isStart = false;
        isGround = false;
        velocity = Vector3.zero;
        pet3CollectGold collect = GetComponent<pet3CollectGold>();
        if (collect != null)
        {
            collect.isFly = false;
        }
    }
}
