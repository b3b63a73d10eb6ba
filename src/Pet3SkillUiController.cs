/*
 * Builds and removes the arrow overlay for collectible objects. ShowSkillArray records each child
 * of ItemSceneController's m_shouJiParent and spawns one arrow prefab per child under ArrowParent.
 * It hands each arrow the child's transform and CollectItem type before calling Initlization.
 * HideSkillArray despawns arrows through the spawn pool manager, and Awake publishes this
 * component through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Pet3SkillUiController : MonoBehaviour {

    public static Pet3SkillUiController Instance;

    public Canvas canvas;

    public Camera camera3d;

    public Transform shoujiParent;

    public Transform ArrowParent;

    public Pet3SkillArrowItem arrowItem;

    public List<Transform> targetTrans = new List<Transform>();

    private void Awake()
    {
        Instance = this;
    }

    public void ShowSkillArray()
    {
        targetTrans.Clear();

        // Falls back to the game camera only when none was assigned; the arrows project their
        // targets through this camera.
        if(camera3d == null)
        {
            camera3d = GameingController.Instance.CameraControllerMemory.gameCam;
        }

        if(ItemSceneController.Instance.m_shouJiParent == null)
        {
            return;
        }

        Transform transform = ItemSceneController.Instance.m_shouJiParent;
        for (int i = 0; i < transform.childCount; i++)
        {
            targetTrans.Add(transform.GetChild(i).transform);

            GameObject m_item = (GameObject)Instantiate(Resources.Load("Prefabs/Gameing/Pet3SkillArrowItem", typeof(GameObject)));
            m_item.transform.parent = ArrowParent;
            m_item.transform.localScale = Vector3.one;
            m_item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;

            arrowItem = m_item.GetComponent<Pet3SkillArrowItem>();

            // m_targetTrans and collectID must be set before Initlization, because InitFunc reads
            // collectID at once.
            arrowItem.m_targetTrans = targetTrans[i];
            arrowItem.collectID = (int)transform.GetChild(i).GetComponent<CollectItem>().CurCollectType;
            arrowItem.Initlization(this);
        }
    }


    public void HideSkillArray()
    {
        if (ItemSceneController.Instance && ItemSceneController.Instance.m_shouJiParent)
        {
            // Despawns ArrowParent's first child once per collectible child; an iteration is
            // skipped when no arrows are left.
            for (int i = 0; i < ItemSceneController.Instance.m_shouJiParent.childCount; i++)
            {
                if (ArrowParent.childCount == 0)
                {
                    continue;
                }

                if (ArrowParent.GetChild(0) == null)
                {
                    continue;
                }
                BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(ArrowParent.GetChild(0).gameObject);
            }
        }
    }

}
