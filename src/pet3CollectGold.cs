/*
 * Makes a gold item fly to the player. Start caches the player's transform from GameingController,
 * and once ReadyFly is called, Update moves the item each frame toward that position plus offset.
 */
using UnityEngine;

public class pet3CollectGold : MonoBehaviour
{
    public GoldAI goldAi;//得知状态，取消自动吸附
    [HideInInspector]
    public Transform BearTransform;
    [HideInInspector]
    public bool isFly;
    public float flySpeed = 2;
    public Vector3 offset = new Vector3(0, 2, 0);

    // Use this for initialization
    void Start()
    {
        isFly = false;
        BearTransform = GameingController.Instance.PlayerControllerMemory.transform;

        goldAi = GetComponent<GoldAI>();
    }
    /// <summary>
    /// 准备飞到种熊的位置
    /// </summary>
    public void ReadyFly()
    {
        isFly = true;
        // Speed restarts at 10 and Update adds 4 per second, so it is 14 after one second.
        flySpeed = 10;
    }
    // Update is called once per frame
    void Update()
    {
        if (isFly)
        {
            flySpeed += Time.deltaTime * 4f;
            // The target is recomputed every frame, so the gold follows a moving player.
            transform.position = Vector3.MoveTowards(transform.position, BearTransform.position + offset, flySpeed * Time.deltaTime);
        }
    }
    public void FlyToBearPos()
    {

    }

}
