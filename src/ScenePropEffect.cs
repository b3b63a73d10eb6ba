/*
 * Destroys this effect object when MyBear raises PlayPropEffectEvent with this object's curId or
 * with 0. The handler subscribes in Awake, and OnDestroy also unsubscribes it.
 */
using UnityEngine;

public class ScenePropEffect : MonoBehaviour {

    public int curId;
    void Awake()
    {
        MyBear.PlayPropEffectEvent += DestroySpaw;
    }

    public void DestroySpaw(int scenePropId)
    {
        if(curId == scenePropId)
        {
            MyBear.PlayPropEffectEvent -= DestroySpaw;
            Destroy(this.gameObject);
        }
        if(scenePropId == 0)
        {

            MyBear.PlayPropEffectEvent -= DestroySpaw;
            Destroy(this.gameObject);
        }
    }

    private void OnDestroy()
    {
        MyBear.PlayPropEffectEvent -= DestroySpaw;
    }
}
