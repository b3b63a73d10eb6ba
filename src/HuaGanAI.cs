using UnityEngine;

/// <summary>
/// 滑竿AI. Held by MyBear as a field only; the bear does not use it yet.
/// </summary>
public class HuaGanAI : MonoBehaviour
{
}
