using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效管理. Holds the effect prefabs shared by the lobby and the levels and places copies of
/// them. It must outlive the levels (GameingController.GameEnd calls Reset, and the lobby's pet
/// uses eff_luodiDust), so it sits on a persistent object.
/// </summary>
public class MyEffect : MonoBehaviour
{
    public static MyEffect myEffect;

    /// <summary>
    /// 落地灰尘 (the lobby pet landing)
    /// </summary>
    public GameObject eff_luodiDust;

    /// <summary>
    /// 被击特效
    /// </summary>
    public GameObject eff_beiji;

    /// <summary>
    /// 宠物传送特效 (enemies and story actors appearing)
    /// </summary>
    public GameObject eff_petTransfer;

    /// <summary>
    /// 场景道具特效 on the bear, one per scene prop id 33 to 37.
    /// </summary>
    public GameObject[] eff_sceneProp;

    public float beijiTime = 0.5f;

    public float petTransferTime = 1.5f;

    /// <summary>
    /// Copies still in the scene, so Reset can remove them at the end of a level.
    /// </summary>
    private List<GameObject> m_effectList = new List<GameObject>();

    private void Awake()
    {
        myEffect = this;
    }

    /// <summary>
    /// 被击: a hit effect at pos, scaled by scale, removed after beijiTime.
    /// </summary>
    public void show_Beiji(Vector3 pos, float scale)
    {
        GameObject eff = CreateEffect(eff_beiji, pos);
        if (eff == null)
        {
            return;
        }
        eff.transform.localScale = Vector3.one * scale;
        Destroy(eff, beijiTime);
    }

    /// <summary>
    /// 传送: the flash where something appears, removed after petTransferTime.
    /// </summary>
    public void show_PetTransfer(Vector3 pos)
    {
        GameObject eff = CreateEffect(eff_petTransfer, pos);
        if (eff == null)
        {
            return;
        }
        Destroy(eff, petTransferTime);
    }

    /// <summary>
    /// Scene prop effect on the player's bear. It stays until the prop ends: MyBear raises
    /// PlayPropEffectEvent with the id, and ScenePropEffect removes the copy.
    /// </summary>
    public void Show_ScenePropEff(int id)
    {
        int index = id - 33;
        if (index < 0 || index >= eff_sceneProp.Length)
        {
            return;
        }
        MyBear bear = GameingController.Instance.PlayerControllerMemory;
        GameObject eff = CreateEffect(eff_sceneProp[index], bear.transform.position);
        if (eff == null)
        {
            return;
        }
        eff.transform.parent = bear.transform;
        ScenePropEffect propEffect = eff.GetComponent<ScenePropEffect>();
        if (propEffect == null)
        {
            propEffect = eff.AddComponent<ScenePropEffect>();
        }
        propEffect.curId = id;
    }

    /// <summary>
    /// 重置: removes every effect copy that is still in the scene.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_effectList.Count; i++)
        {
            if (m_effectList[i] != null)
            {
                Destroy(m_effectList[i]);
            }
        }
        m_effectList.Clear();
    }

    private GameObject CreateEffect(GameObject prefab, Vector3 pos)
    {
        if (prefab == null)
        {
            return null;
        }
        // Copies that are already gone compare equal to null and leave the list here.
        m_effectList.RemoveAll(e => e == null);
        GameObject eff = Instantiate(prefab) as GameObject;
        eff.SetActive(true);
        eff.transform.position = pos;
        m_effectList.Add(eff);
        return eff;
    }
}
