using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 营销 (marketing): the server's on/off switches (isOn[i]), the purchase offers and the
/// unlocks bought with them. Lives for the whole game, next to SDKControl, because the lobby and
/// the levels both read it.
/// Switches used by the game: 3 prop highlight, 5 starter pack leads to the shop, 17 finger
/// hint, 19 grant without billing, 20/23 price label style, 21 lucky-draw cancel button,
/// 24/25 fee text style, 26 in-level award box, 33 notice request, 34 QQ-coin request,
/// 41 monthly-card blur button, 42 tap-for-gold. All stay 0 until the server sends them.
/// </summary>
public class MarketingController : MonoBehaviour
{
    /// <summary>
    /// Offers; the number after the last '_' is the billing id (SDKControl).
    /// </summary>
    public enum MarketId
    {
        bear1_0 = 0,
        bear2_1 = 1,
        allAward_2 = 2,
        diamond2000_6 = 6,
        gold20000_9 = 9,
    }

    public static MarketingController Instance;

    /// <summary>
    /// Buy buttons use the bright sprite when set (Shop.BtnSprites[0]).
    /// </summary>
    public static bool isShowBuyBtn = false;

    public const int SwitchCount = 50;

    public int[] isOn = new int[SwitchCount];

    /// <summary>
    /// Marketing as a whole is on (set by the server).
    /// </summary>
    public bool isUse = false;

    public Sprite[] FinterSprites;

    /// <summary>
    /// In-level starter-pack offer opened by AwardBoxItem.
    /// </summary>
    public GameObject p_awardView;

    public GameObject sbGuangdianPanel;

    /// <summary>
    /// Offer popup of ShowBuy: title and price of the offered item.
    /// </summary>
    public GameObject p_buyView;
    public Text t_buyName;
    public Text t_buyPrice;

    /// <summary>
    /// Pet panel of OpenPetPanel.
    /// </summary>
    public GameObject p_petView;
    public Text t_petName;
    public Text t_petInfor;
    public Text t_petUnlockInfor;
    public Text t_petPrice;

    private int curBillingId = -1;
    private int curPetId = -1;

    private static readonly string[] billingName = new string[] { "蜘蛛熊", "钢铁熊", "全部奖励", "VIP", "钻石", "钻石", "钻石", "金币", "金币", "金币" };

    void Awake()
    {
        Instance = this;
        if (p_buyView) p_buyView.SetActive(false);
        if (p_petView) p_petView.SetActive(false);
        if (p_awardView) p_awardView.SetActive(false);
        if (sbGuangdianPanel) sbGuangdianPanel.SetActive(false);
    }

    /// <summary>
    /// 处理市场服务数据: reads the reply of FHttp.GetOnOffValue. A failed or unreadable reply
    /// leaves every switch off.
    /// </summary>
    public void Init(string result)
    {
        try
        {
            JsonData data = JsonMapper.ToObject(result);
            if (int.Parse(data["code"].ToString()) != 0)
            {
                return;
            }
            JsonData obj = data["object"];
            isUse = obj["isUse"].ToString() == "1";
            isShowBuyBtn = obj["isShowBuyBtn"].ToString() == "1";
            string[] values = obj["onOff"].ToString().Split(',');
            for (int i = 0; i < values.Length && i < isOn.Length; i++)
            {
                int value;
                isOn[i] = int.TryParse(values[i].Trim(), out value) ? value : 0;
            }
        }
        catch (Exception e)
        {
            Debug.Log("营销数据读取失败 " + e.Message);
        }
    }

    /// <summary>
    /// Buys billing id: opens the real-money order; what was bought is granted only by
    /// SDKControl.successCallBack.
    /// </summary>
    public void unlock(int id)
    {
        SDKControl.onBilling(id);
    }

    /// <summary>
    /// A locked pet (level -1) becomes level 0.
    /// </summary>
    public void unlockPet(int i)
    {
        if (GameBean.player_petLv != null && i >= 0 && i < GameBean.player_petLv.Length && GameBean.player_petLv[i] < 0)
        {
            GameBean.player_petLv[i] = 0;
        }
        if (curPetId == i)
        {
            ClosePetPanel();
        }
    }

    /// <summary>
    /// Offers the item of id (e.g. gold when the player lacks gold). Nothing shows while
    /// marketing is off.
    /// </summary>
    public void ShowBuy(MarketId id)
    {
        if (!isUse)
        {
            return;
        }
        curBillingId = (int)id;
        t_buyName.text = billingName[curBillingId];
        t_buyPrice.text = SDKControl.priceDescription(curBillingId);
        p_buyView.SetActive(true);
    }

    /// <summary>
    /// Buy button of the offer popup.
    /// </summary>
    public void BuyShowItem()
    {
        p_buyView.SetActive(false);
        if (curBillingId >= 0)
        {
            unlock(curBillingId);
        }
        curBillingId = -1;
    }

    public void CloseBuy()
    {
        p_buyView.SetActive(false);
        curBillingId = -1;
    }

    /// <summary>
    /// Shows pet i (row of petBase) with how it is unlocked and its price.
    /// </summary>
    public void OpenPetPanel(int i)
    {
        if (i < 0 || i >= GameData.DATA_PetBase.Count)
        {
            return;
        }
        curPetId = i;
        DataPetBase pet = GameData.DATA_PetBase[i];
        t_petName.text = pet.name;
        t_petInfor.text = pet.infor;
        t_petUnlockInfor.text = pet.unlockInfor;
        t_petPrice.text = pet.priceValue + (pet.priceType == 0 ? "金币" : "钻石");
        p_petView.SetActive(true);
    }

    /// <summary>
    /// Buy button of the pet panel: pays petBase's price in gold (priceType 0) or diamonds.
    /// </summary>
    public void BuyPet()
    {
        if (curPetId < 0)
        {
            return;
        }
        DataPetBase pet = GameData.DATA_PetBase[curPetId];
        if (pet.priceType == 0)
        {
            if (GameBean.player_gold < pet.priceValue)
            {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所需金币不足！");
                ShowBuy(MarketId.gold20000_9);
                return;
            }
            GameBean.player_gold -= pet.priceValue;
        }
        else
        {
            if (GameBean.player_diamond < pet.priceValue)
            {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所需钻石不足！");
                ShowBuy(MarketId.diamond2000_6);
                return;
            }
            GameBean.player_diamond -= pet.priceValue;
        }
        unlockPet(curPetId);
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("解锁宠物" + pet.name + "成功");
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
    }

    public void ClosePetPanel()
    {
        p_petView.SetActive(false);
        curPetId = -1;
    }

    /// <summary>
    /// 营销弹窗: at the first lobby entry of a run, offers the starter pack when marketing is on
    /// and it was not bought yet.
    /// </summary>
    public void OpenYingXiaoAtFirstEnterGame()
    {
        if (!isUse || GameBean.payXinshoulibao == 1 || Shop.Instance == null)
        {
            return;
        }
        Shop.Instance.openXinshou(-1);
    }

    public void CloseSbGuangdian()
    {
        sbGuangdianPanel.SetActive(false);
    }

    public void CloseAwardView()
    {
        p_awardView.SetActive(false);
    }
}
