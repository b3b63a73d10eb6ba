using UnityEngine;

/// <summary>
/// Only holds a level id and has no behaviour.
/// </summary>
public class LevelTiaoZhan : MonoBehaviour
{
    public int id;
 
    public void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
