/*
 * Drops once the player lands on it. Half a second after a player enters its trigger, if it is no
 * more than 50 pixels below the screen bottom, it turns off both colliders and lets its rigidbody
 * fall under gravity.
 */
using UnityEngine;

public class HuodongLift : HuodongFutaiBase
{
    public BoxCollider liftBox;

    public BoxCollider liftBox2;

    private bool isDown = false;

    private float time = 0;

    private bool isTemp = true;

    private float timeMax = 0.5f;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isDown = true;
        }
    }

    public void Update()
    {
        if (isDown && isTemp)
        {
            time += Time.deltaTime;
            if (time >= timeMax)
            {
                // If the lift is lower than that, the check repeats every frame.
                if (BearCameraController.Instance.gameCam.WorldToScreenPoint(mTransform.position).y > -50)
                {
                    liftBox.enabled = false;
                    liftBox2.enabled = false;
                    rigidbody.isKinematic = false;
                    rigidbody.useGravity = true;
                    isTemp = false;
                }
            }
        }
    }
}
