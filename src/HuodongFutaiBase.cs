/*
 * Shared base for platforms: it caches the transform and destroys the object once its screen y
 * passes Screen.height plus Screen.width, well above the top edge.
 */
using UnityEngine;

public class HuodongFutaiBase : MonoBehaviour
{
    protected Transform mTransform;

    public void Awake()
    {
        mTransform = transform;
    }

    public void LateUpdate()
    {
        if (BearCameraController.Instance && BearCameraController.Instance.gameCam)
        {
            if (BearCameraController.Instance.gameCam.WorldToScreenPoint(mTransform.position).y > Screen.height + Screen.width)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
