/*
 * Each frame, casts a ray up to 10 units along this point's forward axis. isNull is true when
 * nothing is hit, and BoxAI respawns boxes only onto such points.
 */
using UnityEngine;

public class BoxResurgencePoint : MonoBehaviour
{
    public bool isNull;
    Ray ray;
    public RaycastHit hit;
    float length2 = 10;

    void Start()
    {

    }

    void Update()
    {
        Vector3 tempPos = transform.position;
        ray.origin = tempPos;
        ray.direction = transform.forward;
        if (Physics.Raycast(ray, out hit, length2))
        {
            isNull = false;
        }
        else
        {
            isNull = true;

        }
    }
}
