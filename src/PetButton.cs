/*
 * Controls the pet-skill button: its icon, cooldown fill and ready animation. StartShoutDown
 * checks its guards, starts the cooldown from m_petSkill.cdTime, and asks PetSkillController to
 * release the skill. Update counts the timers down each frame. Start hides the button in either of
 * two activity modes.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PetButton : MonoBehaviour {

    public static PetButton Instance;

    public DataPet m_petSkill;
    public Image m_coldTime;
    public Image m_btn;
    public Image m_isReady;

    public Text DuartionText;
    public Text propNumText;

    internal float timer = 0;
    internal float duartion = 0;
    public Image petSkillbtn;
    public Sprite[] petSkillSprite;
    public SkeletonAnimation m_skeleAnim;

    bool m_isPlaySpine;

    public bool isCanReleseSkill = true;

	void Start () {
        Instance = this;
        petSkillbtn.sprite = petSkillSprite[GameBean.player_selectPetID];
        m_skeleAnim.gameObject.SetActive(false);
        m_isReady.gameObject.SetActive(false);
        if (UIActivity.isPlayZBS)
        {
            this.gameObject.SetActive(false);
        }

        if (UIActivity.isPlayLeiTaiSai)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Update()
    {

        // While duartion is positive, the fill stays full and timer is held at the full cooldown,
        // so the countdown begins only after the duration ends.
        if (duartion > 0)
        {
            duartion -= Time.deltaTime;
            m_coldTime.fillAmount = 1;
            timer = m_petSkill.cdTime;
            m_isPlaySpine = true;
        }
        else
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                // The fill falls in proportion to the time left; for example, cdTime 10 with 4 s
                // left gives 0.4.
                m_coldTime.fillAmount = timer / m_petSkill.cdTime;
            }
            else
            {
                // m_isPlaySpine is set only while a duration runs, so the one-shot ready animation
                // plays after a cooldown only if a duration came before it.
                if (m_isPlaySpine)
                {
                    m_skeleAnim.gameObject.SetActive(true);
                    m_skeleAnim.AnimationName = "action_1";
                    m_skeleAnim.loop = false;
                    m_skeleAnim.Reset();
                    m_isPlaySpine = false;
                }
            }

        }
    }

    public void StartShoutDown()
    {
        // Pet ID 3 cannot use the skill on level indexes 5 and 11; a prompt is shown instead.
        if (GameBean.player_selectPetID == 3) {
            if (GameBean.guanIndex == 5 || GameBean.guanIndex == 11) {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("Boss关卡，无需浏览关卡");
                return;
            }
        }
        if (!isCanReleseSkill)
        {

            return;
        }

        if (timer > 0)
        {

            return;
        }
        if (duartion > 0)
        {

            return;
        }

        m_coldTime.sprite = petSkillSprite[GameBean.player_selectPetID];

        timer = m_petSkill.cdTime;
        Debug.Log("宠物的cd时间  " + m_petSkill.cdTime);
        duartion = 0;
        PetSkillController.s_petSkillController.ReleseSkill();
    }
}
