/*
 * Drives a character through a small state machine built on a CharacterController and an
 * Animation. The public commands (moveLeft, moveRight, stop and the three one-shot actions) only
 * change dir and state. Each frame act turns the current state into horizontal velocity, and move
 * adds gravity and moves the controller. Animation clips are picked by prefixing the state name
 * with "Dd_".
 */
using UnityEngine;

public class DuoduoControl : MonoBehaviour
{
    public enum State { 
        Run,
        Idle,
        FenNu,
        Tiao,
        ZhuanQuan,
    }
    public CharacterController m_controller;
    public Animation m_animation;
    private float x = 0;

    private float gravity = 45.0f;
    private Vector2 velocity = Vector2.zero;
    private string strName = "Dd_";
    private State state = State.Idle;
    /***************************************角色基础属性**********************************/
    public float speed = 8.0f;
    /// <summary>
    /// Also multiplies speed in act, so any value other than 1 or -1 scales the run speed without
    /// turning the model.
    /// </summary>
    private int dir = 1; //角色 - 朝向 （1-右  -1-左）
    /***************************************角色基础属性**********************************/
    protected Vector3 tempMove = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        act();
        move();
    }

    private void act()
    {
        switch (state)
        {
            case State.Run:
                velocity.x = speed * dir;
                break;
            case State.Idle:
                velocity.x = 0;
                break;
            case State.FenNu:
            case State.Tiao:
            case State.ZhuanQuan:
                velocity.x = 0;
                // The one-shot states hold still and fall back to Idle once their clip stops
                // playing.
                if (!m_animation.isPlaying)
                {
                    setState(State.Idle);
                }
                break;
            default:
                break;
        }
    }
    public void setState(State state)
    {
        // Re-sending the current state returns here, so holding moveLeft does not restart the
        // crossfade every call.
        if (this.state == state)
        {
            return;
        }
        this.state = state;
        switch (state)
        {
            case State.Run: //Run
                break;
            case State.Idle: //Idle
                break;
            default:
                break;
        }
        setAnimation(state);
    }
    public void setAnimation(State state)
    {
        // The enum name picks the clip, e.g. State.Tiao plays "Dd_Tiao" with a 0.1 s blend.
        m_animation.CrossFade(strName + state.ToString(), 0.1f);
    }
    public void move()
    {
        // Vertical speed keeps growing downward while airborne, 45 units/s each second.
        velocity.y -= gravity * Time.deltaTime;

        tempMove.Set(velocity.x, velocity.y, 0);

        m_controller.Move(tempMove * Time.deltaTime);
        if (m_controller.isGrounded)
        {
            // On the ground the fall speed is reset to one frame of gravity (about -0.75 at 60
            // fps) so it does not keep building, while still pressing the controller down to stay
            // grounded.
            velocity.y = -gravity * Time.deltaTime;
        }

    }
    public void setDir(int d)
    {
        dir = d;
        // Only -1 and 1 rotate the model, to -90 and 90 degrees about Y.
        if (dir == -1)
        {
            transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else if (dir == 1)
        {
            transform.rotation = Quaternion.Euler(0, 90, 0);
        }

    }
    public void moveLeft()
    {
        setDir(-1);
        setState(State.Run);
    }
    public void moveRight()
    {
        setDir(1);
        setState(State.Run);
    }
    public void stop()
    {
        setState(State.Idle);
    }
    public void fennu()
    {
        setState(State.FenNu);
    }
    public void tiao()
    {
        setState(State.Tiao);
    }
    public void zhuanquan()
    {
        setState(State.ZhuanQuan);
    }
}
