/*
 * Runs only while UIActivity.isPlayZBS is set. It keeps itself pinned at x and z zero at its own
 * height, and on touching the player it deals hpBase damage and moves the player one unit down in
 * the player's own space.
 */
using UnityEngine;
using UnityEngine.UI;
public class CiHuodong : MonoBehaviour
{
    public Camera mCamera;
    Transform mTransform;
    int att = 1;

    #region 物体定位器
    Vector3 mPostion = Vector3.zero;   
    #endregion

    public void Start()
    {
        if (!UIActivity.isPlayZBS)
        {
            this.gameObject.SetActive(false);
        }
        mTransform = transform;
        att = GameData.DATA_Gamebase.hpBase;

    }
   
    public void LateUpdate()
    {
        
        mPostion.Set(0, mTransform.position.y, 0);
        mTransform.position = mPostion;
       
        
    }
   
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<MyBear>().UnderAttack(att);
            other.transform.Translate(Vector3.down);
        }

    }
}
