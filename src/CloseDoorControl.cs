/*
 * A one-shot trigger. When the player enters, a timer starts. After closeTimeMax seconds every
 * OrganBase in target is activated if open is true, or deactivated otherwise. The object then
 * destroys itself, so it can fire only once.
 */
using UnityEngine;

public class CloseDoorControl : MonoBehaviour
{
    public OrganBase[] target;

    public bool open;

    private float closeTime;

    public float closeTimeMax = 1f;

    private bool isCloseStart;

    public void Update()
    {
        if (isCloseStart && target != null)
        {
            closeTime += Time.deltaTime;
            // closeTime is never reset; the self-destroy makes that unnecessary.
            if (closeTime > closeTimeMax)
            {
                isCloseStart = false;
                if (open)
                {
                    for (int i = 0; i < target.Length; i++)
                    {
                        target[i].setActivation();
                    }
                }
                else
                {
                    for (int j = 0; j < target.Length; j++)
                    {
                        target[j].setDeactivation();
                    }
                }
                Object.Destroy(base.gameObject);
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isCloseStart = true;
        }
    }
}
