/*
 * Manages the OrganBase components on the children of tar as one wave. activation activates each
 * organ and then drives its act every frame from Update. The wave is finished once every child
 * GameObject has been destroyed; Update then clears isActivation, and setActivation ignores any
 * later call.
 */
using UnityEngine;

public class CreateEnemyControl : OrganBase
{
    public Transform tar;

    [HideInInspector]
    public GameObject[] target;

    private OrganBase[] organs;

    public void Awake()
    {
        // target and organs are parallel arrays indexed by child order.
        target = new GameObject[tar.childCount];
        organs = new OrganBase[target.Length];
        for (int i = 0; i < organs.Length; i++)
        {
            target[i] = tar.GetChild(i).gameObject;
            OrganBase component = target[i].GetComponent<OrganBase>();
            organs[i] = component;
        }
    }

    public bool isFinish()
    {
        bool result = true;
        // Any target that still exists makes the result false.
        for (int i = 0; i < target.Length; i++)
        {
            if (target[i] != null)
            {
                result = false;
            }
        }
        return result;
    }

    private void Update()
    {
        if (isActivation)
        {
            if (isFinish())
            {
                isActivation = false;
                return;
            }
            for (int i = 0; i < organs.Length; i++)
            {
                organs[i].act();
            }
        }
    }

    public override void activation()
    {
        for (int i = 0; i < organs.Length; i++)
        {
            organs[i].setActivation();
        }
        isActivation = true;
    }

    public override void setActivation()
    {
        if (!isFinish())
        {
            activation();
        }
    }
}
