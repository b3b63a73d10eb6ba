using UnityEngine;

/// <summary>
/// 道具攻击行为控制器.
/// </summary>
public class CollectController : MonoBehaviour {
}
