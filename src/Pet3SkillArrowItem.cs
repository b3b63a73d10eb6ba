/*
 * Drives one on-screen arrow that points toward a tracked world object. Pet3SkillUiController
 * creates it, sets m_targetTrans and collectID, and then calls Initlization, which stores the
 * controller and picks sprites from collectID. Once collectID is set, each frame projects the
 * target into canvas-local coordinates, turns the arrow toward that point, and moves the arrow
 * image to where a forward raycast hits. The arrow destroys itself once the target transform is
 * gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pet3SkillArrowItem : MonoBehaviour {

    private Pet3SkillUiController m_pet3Controller;

    public Image array;

    public Image[] array1;

    public Sprite[] arrayType;

    public Image m_collecoType;

    public Vector3 m_targetPoint;

    public Vector3 m_targetPoint2d;

    public Transform m_targetTrans;

    /// <summary>
    /// Stays -1 until the controller assigns it, and -1 makes Update skip all work. The value also
    /// indexes CollectTypes, so it must lie within that array.
    /// </summary>
    internal int collectID = -1;

    private float disX;
    private float disY;

    private Vector3 fwd;
    public RaycastHit hit;
    public GameObject HitObj;

    public void Initlization(Pet3SkillUiController controller)
    {
        m_pet3Controller = controller;
        InitFunc();
    }

    public void InitFunc()
    {
        Debug.Log(collectID);

        // ID 32 gets no arrow: the object is destroyed before any sprite lookup.
        if (collectID == 32) {
            Destroy(this.gameObject);
            return;
        }

        if (collectID == 31) {
            array.sprite = arrayType[0];
        } else {
            array.sprite = arrayType[1];
        }
        m_collecoType.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[collectID];
    }

    private void Update()
    {
        if (collectID == -1)
        {
            return;
        }

        // Resets the icon's world rotation each frame, so LookAt on the parent does not tilt it.
        m_collecoType.transform.rotation = Quaternion.Euler(0, 0, 0);
        this.transform.LookAt(m_targetPoint2d);
        Setpos();
    }

    public void Setpos()
    {
        if (m_targetTrans)
        {
            Vector2 attachPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_pet3Controller.canvas.transform as RectTransform, m_pet3Controller.camera3d.WorldToScreenPoint(m_targetTrans.position), m_pet3Controller.canvas.worldCamera, out attachPos))
            {
                m_targetPoint2d = new Vector3(attachPos.x, attachPos.y, this.transform.position.z);



                fwd = transform.TransformDirection(Vector3.forward);

                if (Physics.Raycast(transform.position, fwd, out hit, 1000)) {
                }
                array.transform.position = hit.point;
            }
            // Both extra arrow images hide while the player is within 15 units of the target and
            // show otherwise.
            if (Vector3.Distance(GameingController.Instance.PlayerControllerMemory.transform.position, m_targetTrans.position) < 15) {
                array1[0].enabled = false;
                array1[1].enabled = false;
            } else {
                array1[0].enabled = true;
                array1[1].enabled = true;
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private float dis() {
        float dis = 0;
        float angle = Mathf.Atan((m_targetPoint2d.x - 400) / (m_targetPoint2d.y - 240)) * 180 / Mathf.PI;
        dis = 240 / Mathf.Cos(angle);
        return dis;
    }

    private Vector3 WorldPointToScreenPoint(Vector3 worldPoint)
    {
        Vector2 attachPos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_pet3Controller.canvas.transform as RectTransform, m_pet3Controller.camera3d.WorldToScreenPoint(worldPoint), m_pet3Controller.canvas.worldCamera, out attachPos))
        {
            return new Vector3(attachPos.x, attachPos.y, this.transform.position.z);
        }

        return Vector3.zero;
    }
}
