using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景物品管理器. The root object of a level scene: its birth points, the camera's end framing,
/// the managers of its rings, vines and rails, its organs, and the items near the camera's path.
/// Near and far items are shown only while the camera is close to them (refreshItem).
/// GameingController waits for Instance before it places the bear and destroys this object in
/// GameEnd.
/// </summary>
public class ItemSceneController : MonoBehaviour
{
    public static ItemSceneController Instance;

    /// <summary>
    /// 出生点
    /// </summary>
    public GameObject birthOfPlace;

    /// <summary>
    /// 擂台赛对手的出生点
    /// </summary>
    public GameObject birthOfPlace_lts;

    /// <summary>
    /// Camera offset from the bear and camera rotation at the level's end.
    /// </summary>
    public Vector3 endPos = new Vector3(0, 2.5f, -15f);
    public Vector3 endRotation = Vector3.zero;

    /// <summary>
    /// Parent of enemies and barrels made during the level.
    /// </summary>
    public Transform enemyParent;

    /// <summary>
    /// 收集品的父物体; Pet3SceneShoujiParent registers it at run time.
    /// </summary>
    internal Transform m_shouJiParent;

    /// <summary>
    /// 宠物4技能的镜头路径
    /// </summary>
    public CameraPathBezierAnimator pet4CameraPath;

    /// <summary>
    /// Follow speed of the camera after pet 4's skill: very high while it snaps back, then 50.
    /// </summary>
    public float SmoothSpeed1 = 50f;

    public DiaohuanController m_diaohuanController;
    internal DiaohuanController DiaohuanControllerMemory
    {
        get { return m_diaohuanController; }
    }

    public HuagansController m_huagansController;
    internal HuagansController HuagansControllerMemory
    {
        get { return m_huagansController; }
    }

    public TengwanController m_tengwanController;
    internal TengwanController TengwanControllerMemory
    {
        get { return m_tengwanController; }
    }

    /// <summary>
    /// Traps that pet 2's skill can pause; they add themselves.
    /// </summary>
    internal List<OrganBase> OrganList = new List<OrganBase>();

    /// <summary>
    /// Enemies, gold, grass and barrels along the way; each leaves the list when it dies or is
    /// picked up.
    /// </summary>
    public List<GameObject> SceneNearitemList = new List<GameObject>();

    /// <summary>
    /// Background items (FarItem registers itself).
    /// </summary>
    protected List<GameObject> m_sceneFarItemList = new List<GameObject>();
    internal List<GameObject> SceneFarItemListMemory
    {
        get { return m_sceneFarItemList; }
    }

    /// <summary>
    /// Horizontal distance from the camera within which near and far items are shown.
    /// </summary>
    public float nearShowDistance = 40f;
    public float farShowDistance = 80f;

    /// <summary>
    /// Half size of the part of the scene that the camera sees, around the camera's x and y.
    /// </summary>
    public float screenHalfWidth = 20f;
    public float screenHalfHeight = 12f;

    private void Awake()
    {
        Instance = this;
        if (m_diaohuanController != null)
        {
            m_diaohuanController.Initlization(this);
        }
        if (m_tengwanController != null)
        {
            m_tengwanController.Initlization(this);
        }
        if (pet4CameraPath != null)
        {
            pet4CameraPath.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Shows the items near the camera and hides the others; the camera calls it while it follows a
    /// fast move (a rolling stone, a trampoline, a slope) or looks at an organ.
    /// </summary>
    public void refreshItem()
    {
        if (BearCameraController.Instance == null)
        {
            return;
        }
        float camX = BearCameraController.Instance.transform.position.x;
        RefreshList(SceneNearitemList, camX, nearShowDistance);
        RefreshList(m_sceneFarItemList, camX, farShowDistance);
    }

    private void RefreshList(List<GameObject> list, float camX, float distance)
    {
        // Destroyed items compare equal to null and leave the list here.
        list.RemoveAll(item => item == null);
        for (int i = 0; i < list.Count; i++)
        {
            bool show = Mathf.Abs(list[i].transform.position.x - camX) <= distance;
            if (list[i].activeSelf != show)
            {
                list[i].SetActive(show);
            }
        }
    }

    /// <summary>
    /// The enemies (the objects carrying MyEnemy) of the near items that are alive and on screen.
    /// </summary>
    public List<GameObject> getEnemysInScreen()
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < SceneNearitemList.Count; i++)
        {
            if (SceneNearitemList[i] == null || !SceneNearitemList[i].activeSelf)
            {
                continue;
            }
            MyEnemy enemy = SceneNearitemList[i].GetComponent<MyEnemy>();
            if (enemy == null)
            {
                // Enemies are placed as a root object with the enemy on a child named "Enemy".
                MyEnemy[] enemys = SceneNearitemList[i].GetComponentsInChildren<MyEnemy>();
                enemy = enemys.Length > 0 ? enemys[0] : null;
            }
            if (enemy == null || enemy.hp <= 0 || list.Contains(enemy.gameObject))
            {
                continue;
            }
            if (IsInScreen(enemy.transform.position))
            {
                list.Add(enemy.gameObject);
            }
        }
        return list;
    }

    /// <summary>
    /// The gold of the near items (tag Scene_AddScore) that is on screen.
    /// </summary>
    public List<GameObject> getGoldInScreen()
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < SceneNearitemList.Count; i++)
        {
            if (SceneNearitemList[i] == null || !SceneNearitemList[i].activeSelf)
            {
                continue;
            }
            if (SceneNearitemList[i].CompareTag("Scene_AddScore") && IsInScreen(SceneNearitemList[i].transform.position))
            {
                list.Add(SceneNearitemList[i]);
            }
        }
        return list;
    }

    private bool IsInScreen(Vector3 pos)
    {
        if (BearCameraController.Instance == null)
        {
            return true;
        }
        Vector3 cam = BearCameraController.Instance.transform.position;
        return Mathf.Abs(pos.x - cam.x) <= screenHalfWidth && Mathf.Abs(pos.y - cam.y) <= screenHalfHeight;
    }

    /// <summary>
    /// After the boss is dead every enemy left in the level dies, the dropped ones too.
    /// </summary>
    public void setEnemyAllDie()
    {
        List<GameObject> items = new List<GameObject>(SceneNearitemList);
        if (GameingController.Instance != null && GameingController.Instance.EnemyCloneList != null)
        {
            items.AddRange(GameingController.Instance.EnemyCloneList);
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] == null || !items[i].activeSelf)
            {
                continue;
            }
            MyEnemy[] enemys = items[i].GetComponentsInChildren<MyEnemy>();
            for (int j = 0; j < enemys.Length; j++)
            {
                if (enemys[j].hp > 0)
                {
                    enemys[j].isDieFly = true;
                    enemys[j].UnderAttack(9999, 9999f, Vector2.zero, false);
                }
            }
        }
    }
}
