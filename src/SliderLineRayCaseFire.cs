using UnityEngine;

/// <summary>
/// 滑竿. A rail the bear slides along (MyBear.ActionState.HuaGan); the bear holds the rail it is
/// on in sliderLineRaycaseFire and sets it back to Wait when it jumps off.
/// </summary>
public class SliderLineRayCaseFire : MonoBehaviour
{
    public enum actionState
    {
        /// <summary>
        /// 等待熊
        /// </summary>
        Wait,
    }

    public void SetHuaGanState(actionState state)
    {
    }
}
