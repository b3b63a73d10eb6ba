/*
 * The first time this object's screen y passes 200, it clones tempObj once at endPoint under the
 * same parent. Once it is far above the top edge, it destroys itself.
 */
using UnityEngine;

public class QiangContorl : MonoBehaviour
{
    /// <summary>
    /// 摄像机
    /// </summary>
    Camera mCamera;
    Transform mTransform;
    /// <summary>
    /// 终点坐标
    /// </summary>
    public Transform endPoint;
    /// <summary>
    /// 克隆模板
    /// </summary>
    public GameObject tempObj;

    private bool isCreate = true;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        mTransform = transform;
        mCamera = BearCameraController.Instance.gameCam;
    }

    /// <summary>
    /// 稳定刷新
    /// </summary>
    public void LateUpdate()
    {
        if (isCreate && mCamera.WorldToScreenPoint(mTransform.position).y > 200)
        {
            isCreate = false;
            create();
        }
        else
        {
            // Skipped in the frame that makes the clone; the limit is Screen.height plus
            // Screen.width, for example 3000 on a 1080 by 1920 screen.
            if (mCamera.WorldToScreenPoint(mTransform.position).y > Screen.height + Screen.width)
            {
                Destroy(this.gameObject);
            }
        }
       
    }

    private void create()
    {
        GameObject obj = Instantiate(tempObj) as GameObject;
        obj.transform.position = endPoint.position;
        obj.transform.SetParent(mTransform.parent);
        obj.name = "Qiang";
    }
}
