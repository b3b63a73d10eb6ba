using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池管理器. Objects are built from Resources "Prefabs/Pool/<name>"; a despawned object is
/// deactivated, kept under the pool object and handed out again by the next spawn of its name.
/// </summary>
public class SpawnPoolManagerController
{
    protected const string PoolPath = "Prefabs/Pool/";

    protected MainController m_mainController;

    /// <summary>
    /// Parent of the despawned objects.
    /// </summary>
    protected GameObject m_poolObject;

    /// <summary>
    /// Pool name -> despawned objects waiting to be reused.
    /// </summary>
    protected Dictionary<string, List<GameObject>> m_despawnedDic = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Spawned object -> its pool name.
    /// </summary>
    protected Dictionary<GameObject, string> m_spawnedNameDic = new Dictionary<GameObject, string>();

    protected Dictionary<string, GameObject> m_prefabDic = new Dictionary<string, GameObject>();

    internal void Initialization(MainController mainController)
    {
        m_mainController = mainController;
        m_poolObject = new GameObject("SpawnPool");
        m_poolObject.transform.parent = m_mainController.transform;
    }

    /// <summary>
    /// Hands out an active object of the pool "name": a despawned one if there is one, else a new
    /// instance of its prefab.
    /// </summary>
    public GameObject SpawnGameObjectByName(string name)
    {
        List<GameObject> despawnedList;
        if (m_despawnedDic.TryGetValue(name, out despawnedList))
        {
            while (despawnedList.Count > 0)
            {
                GameObject reused = despawnedList[despawnedList.Count - 1];
                despawnedList.RemoveAt(despawnedList.Count - 1);
                // A despawned object may have been destroyed with a parent it was moved under.
                if (reused == null)
                {
                    continue;
                }
                m_spawnedNameDic[reused] = name;
                reused.SetActive(true);
                return reused;
            }
        }

        GameObject prefab;
        if (!m_prefabDic.TryGetValue(name, out prefab))
        {
            prefab = Resources.Load(PoolPath + name, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("SpawnPoolManagerController: no pool prefab " + name);
                return null;
            }
            m_prefabDic.Add(name, prefab);
        }
        GameObject spawned = (GameObject)Object.Instantiate(prefab);
        spawned.name = name;
        spawned.transform.parent = m_poolObject.transform;
        spawned.SetActive(true);
        m_spawnedNameDic[spawned] = name;
        return spawned;
    }

    /// <summary>
    /// Returns an object to its pool: deactivated, moved under the pool object, reused later.
    /// An object the pool did not hand out is pooled under its own name.
    /// </summary>
    public void DespawnObject(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        string name;
        if (!m_spawnedNameDic.TryGetValue(obj, out name))
        {
            name = obj.name;
        }
        m_spawnedNameDic.Remove(obj);

        List<GameObject> despawnedList;
        if (!m_despawnedDic.TryGetValue(name, out despawnedList))
        {
            despawnedList = new List<GameObject>();
            m_despawnedDic.Add(name, despawnedList);
        }
        if (despawnedList.Contains(obj))
        {
            return;
        }
        obj.SetActive(false);
        obj.transform.SetParent(m_poolObject.transform);
        despawnedList.Add(obj);
    }
}
