using UnityEngine;

/// <summary>
/// 擂台赛总控. Scene object of the arena level (Level_LeiTaiSai): holds each side's barrel
/// manager and the point the AI bear jumps from to reach the upper floor. The AI bear
/// (MyBear_LTS_AI) runs its coroutines on this object.
/// </summary>
public class LTS_AllControl : MonoBehaviour
{
    public static LTS_AllControl instance;

    /// <summary>
    /// 玩家一侧的桶
    /// </summary>
    public LTS_TongManager playerTongManager;

    /// <summary>
    /// 电脑一侧的桶
    /// </summary>
    public LTS_TongManager aiTongManager;

    /// <summary>
    /// 跳上2层的位置
    /// </summary>
    public GameObject lts_isJump;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// The barrel manager of one side: the player's side when isPlayerSide, else the AI's.
    /// </summary>
    public LTS_TongManager getTongM(bool isPlayerSide)
    {
        if (isPlayerSide)
        {
            return playerTongManager;
        }
        return aiTongManager;
    }
}
