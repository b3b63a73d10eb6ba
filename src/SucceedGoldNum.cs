using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// timer grows by 0.5 each frame, not per second; speed is not read.
/// </summary>
public class SucceedGoldNum : MonoBehaviour
{
    private float timer;
    public float speed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        {
            timer += 0.5f;
        }
        {
            Debug.Log((int)timer);
        }
    }
}
