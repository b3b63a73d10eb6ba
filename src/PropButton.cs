/*
 * Controls one consumable-prop button, which is told apart by its GameObject name. InitUI
 * subscribes UpdatePropNum to the combat shop event and resets the display, and OnDestroy
 * unsubscribes. StartShoutDown spends one prop, starts the cooldown and buff duration, and asks
 * BearSkillController to use the skill. Update counts both down, shows the remaining duration, and
 * plays a ready animation when they finish. OpenHightLight and SetHightLightState turn a looping
 * highlight on or off when the marketing settings allow it.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


public class PropButton : MonoBehaviour {

    /// <summary>
    /// Must be assigned before the shop event or Update runs, since both index player_propNum by
    /// shopItem.id.
    /// </summary>
    internal DataShopItem shopItem;
    public Image m_coldTime;
    public Image m_btn;
    public Image m_isReady;

    public Text DuartionText;
    public Text propNumText;

    internal float timer = 0;
    internal float duartion = 0;
    private bool breating;
    public SkeletonAnimation m_skelIsReady;
    public SkeletonAnimation m_hightLight;
    //是否播放过准备动画
    private bool isPlaySpine;
    //血量是否已满
    private bool isFull;
    //按钮名
    private string namePr;

    private bool isClickHightLight;

    public bool isCanReleseSkill = true;

	public void InitUI () {
        CombatShop.combatShopUpdateEvent += UpdatePropNum;
        DuartionText.gameObject.SetActive(false);
        m_coldTime.fillAmount = 0;
        m_isReady.gameObject.SetActive(true);
        m_skelIsReady.gameObject.SetActive(false);
        //得到按钮名称
        namePr = gameObject.name;
    }

    private void OnDestroy()
    {
        CombatShop.combatShopUpdateEvent -= UpdatePropNum;
    }

    public void UpdatePropNum()
    {
        propNumText.text = GameBean.player_propNum[shopItem.id].ToString();

        // Only the i_prop2 button tracks health: at full HP it is grayed out and isFull blocks
        // StartShoutDown.
        if (namePr == "i_prop2") {
            if (GameingCacheController.Instance.gameDataMemory.bearCurHP == GameingCacheController.Instance.gameDataMemory.bearMaxHP) {
                //血量已满，不能点击生命试剂
                isFull = true;
                m_btn.color = Color.gray;
            }
            else {
                isFull = false;
                m_btn.color = Color.white;
            }
        }
    }

    private void Update()
    {
        // Both are hidden every frame, and the duration text is shown again only while a duration
        // runs.
        m_isReady.gameObject.SetActive(false);
        DuartionText.gameObject.SetActive(false);
        if (duartion > 0)
        {
            duartion -= Time.deltaTime;
            // The cast truncates, so 2.7 s left shows 2.
            DuartionText.text = ((int)duartion).ToString(); 
            DuartionText.gameObject.SetActive(true);
            m_coldTime.fillAmount = 1;
            isPlaySpine = true;
        }
        else
        {
            DuartionText.gameObject.SetActive(false);
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                m_coldTime.fillAmount = timer / shopItem.cdTime;
            }
            else
            {
                if (isPlaySpine)
                {
                    m_skelIsReady.gameObject.SetActive(true);
                    m_skelIsReady.AnimationName = "action_0";
                    m_skelIsReady.loop = false;
                    m_skelIsReady.Reset();
                    isPlaySpine = false;
                }
            }
        }

        // Refreshes the count each frame when it differs, which catches changes made without the
        // shop event.
        if(propNumText.text != GameBean.player_propNum[shopItem.id].ToString())
        {
            propNumText.text = GameBean.player_propNum[shopItem.id].ToString();
        }
    }

    public void StartShoutDown () {
        // name on a component is its GameObject's name, the same value namePr holds.
        if(name == "i_prop2")
        {
            if (isFull)
            {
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
        int propNum = GameBean.player_propNum[shopItem.id];
        if (propNum <= 0)
        {
            return;
        }

        // Pet 0 adjusts the cooldown and pet 2 adjusts the buff duration through
        // MyTools.PetPassiveSkillsValus; other pets use the shop values unchanged.
        if(GameBean.player_selectPetID == 0) {
            timer = MyTools.PetPassiveSkillsValus(shopItem.cdTime);
        } else {
            timer = shopItem.cdTime;
        }

        if (GameBean.player_selectPetID == 2) {
            duartion = MyTools.PetPassiveSkillsValus(shopItem.buffTime);
        } else {
            duartion = shopItem.buffTime;
        }

        // The count is lowered before the skill runs; the stored value and the label both use the
        // count read above.
        GameBean.player_propNum[shopItem.id] = propNum - 1;
        propNumText.text = (propNum - 1).ToString();

        if (UIActivity.isPlayZBS)
        {
            if (this.name.Equals("i_prop0"))
            {
                UIActivity.Instance.item1Num++;
            }
            else if (this.name.Equals("i_prop2"))
            {
                UIActivity.Instance.item2Num++;
            }
        }

        BearSkillController.s_skillController.ReleaseSkillByID(shopItem.id);
        BearMainController.s_bearMainController.BearGameCacheControllerMemory.gameDataMemory.usePorpNum += 1;
        GameDataController.s_gameDataController.AddDayMission(8, 1);
        GameDataController.s_gameDataController.AddChengjiu(5, 1);

        // The first successful use of i_prop0 hides its highlight; OpenHightLight clears
        // isClickHightLight when it shows the highlight again.
        if (!isClickHightLight && name == "i_prop0")
        {
            isClickHightLight = true;
            m_hightLight.gameObject.SetActive(false);
        }

    }

    public void OpenHightLight()
    {
        // Highlights need marketing in use with isOn[3] nonzero, and are never shown while
        // UIActivity.isPlayZBS is set.
        if (!MarketingController.Instance.isUse || UIActivity.isPlayZBS)
        {
            return;
        }
        if (MarketingController.Instance.isOn[3] == 0)
        {
            return;
        }

        if(name == "i_prop0")
        {
            if (GameBean.guanIndex == 5 || GameBean.guanIndex == 11)
            {
                isClickHightLight = false;
                m_hightLight.gameObject.SetActive(true);
                m_hightLight.AnimationName = "animation";
                m_hightLight.loop = true;
                m_hightLight.Reset();
            }
        }
    }

    public void SetHightLightState()
    {
        if (!MarketingController.Instance.isUse || UIActivity.isPlayZBS)
        {
            return;
        }
        if (MarketingController.Instance.isOn[3] == 0)
        {
            return;
        }

        // Turns the highlight on at or below half health, for example 50 of 100 HP, and off above
        // that. This works on whichever button's m_hightLight it is called on, not only i_prop0.
        if (GameingCacheController.Instance.gameDataMemory.bearCurHP <= GameingCacheController.Instance.gameDataMemory.bearMaxHP / 2f)
        {
            m_hightLight.gameObject.SetActive(true);
            m_hightLight.AnimationName = "animation";
            m_hightLight.loop = true;
            m_hightLight.Reset();
        }
        else
        {
            m_hightLight.gameObject.SetActive(false);
        }
    }
}
