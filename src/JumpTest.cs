/*
 * Moves the object vertically at x and z 0 while H is held. Each held frame calls jump, which
 * rises with shrinking speed, then falls with growing speed until it reaches 20 and stops.
 */
using UnityEngine;

public class JumpTest : MonoBehaviour
{
    int jumpState = 0;
    float y = 0;
    float speed = 2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.H))
        {
            jump();
        }
    }

    public void jump()
    {
        if (jumpState == 0)
        {
            y += speed;
            speed -= Time.deltaTime;
            if (speed <= 0)
            {
                speed = 0;
                jumpState = 1;
            }
        }
        else if (jumpState == 1)
        {
            y -= speed;
            // Falling speed grows by 1 per frame, not per second.
            speed += 1;
            if (speed >= 20)
            {
                jumpState = 2;
                speed = 20;
            }
        }
        transform.position = new Vector3(0, y, 0);
    }
}
