using UnityEngine;

/// <summary>
/// Forces a fixed rotation every frame, either world or local, whatever rotation the parent has.
/// </summary>
public class LockRotation : MonoBehaviour
{
    public bool isLocal;
    public Vector3 lockRotation;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (isLocal)
        {
            transform.localRotation = Quaternion.Euler(lockRotation.x, lockRotation.y, lockRotation.z);
        }
        else
        {
            transform.rotation = Quaternion.Euler(lockRotation.x, lockRotation.y, lockRotation.z);
        }
    }
}
