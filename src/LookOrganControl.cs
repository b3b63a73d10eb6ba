using UnityEngine;

/// <summary>
/// 看机关镜头的时间. Sits on the bear; BearCameraController reads these timings from its target
/// when it swings over to an organ that is being opened or closed and back again.
/// </summary>
public class LookOrganControl : MonoBehaviour
{
    /// <summary>
    /// Wait at the bear before the camera leaves, and again after it is back.
    /// </summary>
    public float waitPlayerTimeMax = 0.5f;

    /// <summary>
    /// 镜头移到机关的时间
    /// </summary>
    public float moveToOrganTimeMax = 1f;

    /// <summary>
    /// Wait at the organ after it has been switched.
    /// </summary>
    public float waitOrganTimeMax = 1f;

    /// <summary>
    /// 镜头移回熊的时间
    /// </summary>
    public float moveBackPlayerTimeMax = 1f;
}
