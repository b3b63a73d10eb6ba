/*
 * Start and Update are empty, so this component has no effect.
 */
using UnityEngine;

public class HuodongFutaiContorl : MonoBehaviour
{
    
	void Start ()
    {
	}

	void Update ()
    {
	}
}
