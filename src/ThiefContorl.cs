/*
 * Moves and animates the thief through a CharacterController: act turns the state into horizontal
 * velocity and move adds gravity and applies it. Commands set facing and state, and emote states
 * hold still until their clip ends.
 */
using UnityEngine;

public class ThiefContorl : MonoBehaviour
{

    public CharacterController m_controller;
    public Animation m_animation;
    private float x;
    private float gravity = 45;
    private Vector2 velocity = Vector2.zero;
    private string strName = "Thief_";
    private State state = State.Idle;
    public float speed = 8;
    private int dir = 1;
    //隐藏变量
    protected Vector3 tempMove = Vector3.zero;

    public enum State
    {
        Run,//跑步
        Idle,//待机
        Look,//观察
        Scared,//受惊
        Escape,//逃跑
        HaiPa,//人类害怕
        ChaoXiao,//人类嘲笑
        GaoXing,//人类高兴
        BaiBai,//人类摆摆
    }

    // Update is called once per frame
    void Update()
    {
        // act runs first so the velocity chosen for the state is applied in the same frame.
        act();
        move();
    }
    void act()
    {

        switch (state)
        {
            case State.Run:
                velocity.x = speed * dir;
                break;
            case State.Idle:
                velocity = Vector2.zero;
                break;
            case State.Look:

                break;
            case State.Scared:

                break;
            case State.Escape:

                break;
            // Emotes stop movement and return to Idle once the clip stops; Look, Scared and Escape
            // leave velocity unchanged.
            case State.HaiPa:
            case State.ChaoXiao:
            case State.GaoXing:
            case State.BaiBai:
                velocity = Vector2.zero;
                if (!m_animation.isPlaying)
                {
                    setState(State.Idle);
                }
                break;
        }

    }
    public void setState(State state)
    {
        // Repeating the current state is ignored, so the clip is not restarted.
        if (this.state == state)
            return;
        this.state = state;

        //判断状态
        switch (state)
        {
            case State.Run:
                break;
            case State.Idle:
                break;
            case State.Look:
                break;
            case State.Scared:
                break;
            case State.Escape:
                break;
        }
        setAnimation(state);
    }
    //更换动画
    public void setAnimation(State state)
    {
        // Clip name is prefix plus state, e.g. Thief_Run, faded in over 0.1 s.
        m_animation.CrossFade(strName + state.ToString(), 0.1f);
    }
    public void move()
    {
        velocity.y -= gravity * Time.deltaTime;
        tempMove.Set(velocity.x, velocity.y, 0);
        m_controller.Move(tempMove * Time.deltaTime);
        //地面上
        if (m_controller.isGrounded)
        {
            // Grounded vertical speed resets to one frame of gravity, 0.75 at 60 fps, instead of
            // accumulating.
            velocity.y = -gravity * Time.deltaTime;
        }
    }

    public void setDir(int d)
    {
        dir = d;
        // Only -1 and 1 rotate the model, to yaw -90 and 90.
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

    public void haipa()
    {
        setState(State.HaiPa);
    }

    public void chaoxiao()
    {
        setState(State.ChaoXiao);
    }

    public void gaoxing()
    {
        setState(State.GaoXing);
    }

    public void baibai()
    {
        setState(State.BaiBai);
    }
}
