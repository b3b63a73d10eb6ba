/*
 * Axe trap organ. Awake reads its damage from level data and freezes its Animator, and a DOTween
 * sequence restores the Animator after waitTime through setPlay. Any Player-tagged collider
 * entering its trigger receives that damage through the player's UnderAttack. setActivation and
 * setDeactivation drive the "open" bool. Drop swaps the static mesh for a skinned drop model.
 */
using UnityEngine;
using DG.Tweening;

public class AxeControl : OrganBase
{

    /// <summary>
    /// 动画组建
    /// </summary>
    public Animator m_animator;
    public float waitTime = 0;
    private float tempSpeed;
    /// <summary>
    /// 伤害值
    /// </summary>
    public int m_attack = 10;

	public float  dropAnimSpeed;

	public MeshRenderer m_originMesh;

	public SkinnedMeshRenderer m_dropModelMesh;

	public Animator m_dropAnimator;

	public Animation m_anim;
    public void Start()
    {
        InitBase();

        ItemSceneController.Instance.OrganList.Add(this);
    }

    public void Awake()
    {
        tag = "DropOrgan";
        DataOrgan data = GameData.getOrganData("axe_" + GameBean.zhangIndex + "_" + GameBean.guanIndex);
        // The (int) cast drops the fraction: att 0.25 with hpBase 50 gives 12.5, stored as 12.
        m_attack = (int)(data.att * GameData.DATA_Gamebase.hpBase);
        // The speed must be saved before it is zeroed, or setPlay would later restore 0 and the
        // axe would stay frozen.
        tempSpeed = m_animator.speed;
        m_animator.speed = 0;
        Sequence s = DOTween.Sequence();
        s.SetDelay(waitTime).OnComplete(setPlay);
        s.Play();
		m_anim["m2_AxeDie"].speed = 0.4f;

		m_anim.gameObject.SetActive (false);
    }

    private void Attack()
    {
        BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory.UnderAttack(m_attack);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Attack();
        }
    }

    /// <summary>
    /// 激活开关。动画播放
    /// </summary>
    public override void setActivation()
    {
        isActivation = true;
        m_animator.SetBool("open", true);
    }

    /// <summary>
    /// 未激活开关。动画停止
    /// </summary>
    public override void setDeactivation()
    {
        isActivation = false;
        m_animator.SetBool("open", false);
    }

    public override void setPlay()
    {
        m_animator.speed = tempSpeed;
    }

    public override void setPause()
    {
        m_animator.speed = 0;
    }

	public override void Drop ()
	{
		base.Drop ();
		// Only the Axe case changes anything: it hides the static mesh, shows the skinned drop
		// model and activates the animation object that Awake hid.
		switch (m_curType) {
		case OrganType.Dici:
			
			break;
		case OrganType.Axe:
			m_originMesh.enabled = false;
			m_dropModelMesh.enabled = true;
			m_anim.gameObject.SetActive (true);
			break;
		case OrganType.Fir:
			
			break;
		default:
			
			break;
		}
	}
}
