/*
 * Two-leaf door built from hinge joints. Each layout sets both joints' motors and both leaves'
 * BoxColliders on or off together. initOpen chooses the resting layout: Awake applies it,
 * setActivation switches to the other one, and setDeactivation restores it.
 */
using UnityEngine;

public class Door2Control : OrganBase
{

    public bool initOpen = false;
    public HingeJoint leftItem, rightItem;

    public void Awake()
    {
        // With initOpen, the resting layout has motors and colliders off; without it, both are on.
        // Each leaf's own GameObject must carry a BoxCollider for these lines to work.
        if (initOpen)
        {
            leftItem.useMotor = false;
            rightItem.useMotor = false;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = false;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            leftItem.useMotor = true;
            rightItem.useMotor = true;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// 调用开启
    /// </summary>
    public override void setActivation()
    {
        // This is always the opposite of Awake's layout for the same initOpen, so activating an
        // initially open door turns its motors and colliders on.
        if (initOpen)
        {
            leftItem.useMotor = true;
            rightItem.useMotor = true;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            leftItem.useMotor = false;
            rightItem.useMotor = false;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = false;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// 调用关闭
    /// </summary>
    public override void setDeactivation()
    {
        // Repeats Awake's layout exactly, so repeated calls give the same result.
        if (initOpen)
        {
            leftItem.useMotor = false;
            rightItem.useMotor = false;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = false;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            leftItem.useMotor = true;
            rightItem.useMotor = true;
            leftItem.gameObject.GetComponent<BoxCollider>().enabled = true;
            rightItem.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
