/*
 * A singleton skill dispatcher. Start registers the instance and caches the bear object and effect
 * camera from BearMainController. ReleaseSkillByID casts an int to SkillType, and only skill0 does
 * real work. Its ready step darkens the screen, enables the effect camera, disables each on-screen
 * enemy's Enemy1 script and moves the bear and those enemies, with all their children, onto
 * m_effectLayer. Skills 1 and 2 and the later skill0 states only log.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillController : MonoBehaviour {


    //技能特效Camera
    Camera effectCam;

    internal GameingProcess m_gameingProcess;

    GameObject m_bear;

    /// <summary>
    /// The int converts implicitly to LayerMask, and back to int where it is assigned as a
    /// GameObject layer index.
    /// </summary>
    LayerMask m_effectLayer = 13;

    List<GameObject> enemyList;

    public enum skill0State
    {
        None,
        ready,
        relese,
        end,
    }
    internal skill0State skill0CurState;

    float m_balckMaskAplh;

    public enum SkillType
    {
        skill0,
        skill1,
        skill2,
    }

    public static SkillController s_skillController = null;

    internal void Initlization(GameingProcess gameingProcess)
    {
        m_gameingProcess = gameingProcess;
    }
    // Use this for initialization
    void Start()
    {
        s_skillController = this;
        // Start reads the bear and camera through BearMainController.s_bearMainController, so that
        // instance must already exist.
        m_bear = BearMainController.s_bearMainController.GameingControllerMemory.m_playerObj;
        enemyList = new List<GameObject>();
        effectCam = BearMainController.s_bearMainController.GameingControllerMemory.CameraControllerMemory.effectCam;
    }
    // Update is called once per frame
    void Update()
    {

    }

    internal void ReleaseSkillByID(int skillID)
    {

        // IDs outside 0 to 2 fall to the default case and do nothing.
        switch ((SkillType)skillID)
        {

            case SkillType.skill0:
                Debug.Log("播放0技能");
                PlayEffect0(skill0State.ready);
                break;

            case SkillType.skill1:
                Debug.Log("播放1技能");
                break;

            case SkillType.skill2:
                Debug.Log("播放2技能");
                break;

            default:
                break;

        }

    }

    void PlayEffect0(skill0State state)
    {
        switch (state)
        {
            case skill0State.None:
                break;

            case skill0State.ready:

                Debug.Log("技能一 ready");

                //屏幕变暗
                BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.CloseScreen(1, 0.5f, 0);

                //启用camera
                effectCam.gameObject.SetActive(true);

                //改变熊层级
                m_bear.layer = m_effectLayer;

                // GetComponentsInChildren includes the bear's own Transform, so the whole
                // hierarchy ends up on the effect layer.
                foreach (var m_transform in m_bear.GetComponentsInChildren<Transform>())
                {
                    m_transform.gameObject.layer = m_effectLayer;
                }

                //获取怪物数组
                enemyList = ItemSceneController.Instance.getEnemysInScreen();
                //改变怪物层级
                //获取怪物脚本

                for (int i = 0; i < enemyList.Count; i++)
                {
                    // Each enemy has its Enemy1 script disabled and its whole hierarchy moved to
                    // the effect layer, so it stops acting and is drawn by the effect camera.
                    Debug.Log(enemyList[i].name);
                    //停止脚本的运行
                    enemyList[i].GetComponent<Enemy1>().enabled = false;
                    foreach (var m_transform in enemyList[i].GetComponentsInChildren<Transform>())
                    {
                        m_transform.gameObject.layer = m_effectLayer;
                    }
                }

                // skill0CurState becomes relese only once m_balckMaskAplh has reached 1. This
                // method is called from here only with the ready state.
                if (m_balckMaskAplh >= 1)
                {
                    skill0CurState = skill0State.relese;
                }

                break;

            case skill0State.relese:

                Debug.Log("播放特效跟动作");
                break;

            case skill0State.end:

                Debug.Log("计算伤害，结束技能特效");
                break;

            default:
                break;
        }
    }

}
