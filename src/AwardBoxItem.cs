/*
 * A pickup box that removes itself at start if GameBean or MarketingController flags rule it out,
 * and otherwise waits for the player to enter its trigger. Entering starts the opening animation
 * and effects and disables the collider. Update then waits for that clip to finish before
 * switching to the idle-open clip and showing the marketing award view.
 */
using UnityEngine;

public class AwardBoxItem : MonoBehaviour
{
    Animation m_animation;
    public enum State
    {
        closeIdle,
        open,
        openIdle,
    }
    State state = State.closeIdle;

    bool isOpen = false;
    public ParticleSystem openEff;
    public GameObject openIdleEff;

    BoxCollider bc;
    // Use this for initialization
    void Start()
    {
        // The awardBoxState slot is zhangIndex * 12 + guanIndex, so zhangIndex 2 with guanIndex 3
        // reads entry 27. Any nonzero value there removes the box.
        if (GameBean.payXinshoulibao == 1 || GameBean.awardBoxState[GameBean.zhangIndex * 12 + GameBean.guanIndex] > 0 || MarketingController.Instance.isOn[26] == 0)
        {
            Destroy(gameObject);
            return;
        }
        m_animation = animation;
        bc = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.closeIdle:
                break;
            case State.open:
                // The open state advances only once the first clip has stopped, so openView runs a
                // single time.
                if (!m_animation.isPlaying)
                {
                    m_animation.CrossFade("Pet1_BoxOpen2",0.1f);
                    state = State.openIdle;

                    openView();
                }
                break;
            case State.openIdle:
                break;


        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isOpen)
        {
            // isOpen and the disabled collider together stop a second entry from replaying the
            // opening.
            isOpen = true;
            openEff.gameObject.SetActive(true);
            Invoke("showOpenIdleEff", 0.2f);
            //开启箱子 消失代码或者播放其他动画 执行openView方法
            m_animation.CrossFade("Pet1_BoxOpen", 0.1f);
            state = State.open;
            bc.enabled = false;
        }
    }
    public void openView()
    {
        MarketingController.Instance.p_awardView.SetActive(true);
    }
    void showOpenIdleEff()
    {
        openIdleEff.SetActive(true);
    }
}
