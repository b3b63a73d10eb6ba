/*
 * An OrganBase that appears once it is activated and its act is driven each frame, for example by
 * CreateEnemyControl. When both the start wait and the cooldown have passed, it shows its
 * GameObject with the transfer effect and clears isActivation, so it fires once per activation.
 */
using UnityEngine;

public class CreateEnemy : OrganBase
{
    public float startWaitTimeMax;

    private float startWaitTime;

    private float timeCount;

    public float timeCD = 1f;

    public void Awake()
    {
        // Starting at timeCD means the cooldown is already met, so only startWaitTimeMax delays
        // the first appearance.
        timeCount = timeCD;
    }

    public override void act()
    {
        if (isActivation)
        {
            timeCount += Time.deltaTime;
            startWaitTime += Time.deltaTime;
            if (!(startWaitTime <= startWaitTimeMax) && !(timeCount <= timeCD))
            {
                timeCount = 0f;
                isActivation = false;
                base.gameObject.SetActive(value: true);
                MyEffect.myEffect.show_PetTransfer(base.transform.position);
            }
        }
    }

    public override void setActivation()
    {
        isActivation = true;
    }
}
