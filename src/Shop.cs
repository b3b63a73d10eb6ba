/*
 * Drives the shop screens: it shows and hides the gold, diamond, power, bear3, prop and gift-pack
 * panels, fills their price and amount texts from GameData tables and SDKControl prices, and turns
 * button clicks into in-game currency trades on GameBean or purchase requests through
 * MarketingController.unlock and SDKControl. Each opening method first hides every variant price
 * label, then enables one according to MarketingController.Instance.isOn flags and
 * isShowRmbInShop. Most closing methods share one pattern: a DOTween scale to zero whose
 * OnComplete deactivates the panel, skipped while the process state is LoadingScene. Paid
 * purchases store the chosen row in selectID, and the matching succeed method later reads that
 * same selectID to credit the player. The currency trades and reward claims end with SaveLocalBean
 * so GameBean changes persist.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{

    /// <summary>
    /// Set only in Start, so any caller that uses Shop.Instance before this component's Start has
    /// run sees null.
    /// </summary>
    public static Shop Instance;
    public GameObject m_shopDiamondPanel;                   //钻石商店界面
    public GameObject m_shopPowerPanel;                     //体力商店界面
    public GameObject m_shopGoldPanel;                      //金币商店界面
    public GameObject m_shopBear3;                          //熊三商店界面
    public GameObject propPanel;                            //道具商店界面
    public Sprite[] BtnSprites;
    public GameObject[] closeButton, cancelButton;
    public GameObject blackImage;
    public GameObject goldShopPanel2;
    public Transform goldShopTrans,diamondTrans;

    /// <summary>
    /// Row index shared between a buy call and its later succeed callback: BuyGold2 and buyDiamond
    /// write it, and buyGoldSucceed and buyDiamondSucceed read it. Any other buy call in between
    /// changes which row gets credited.
    /// </summary>
    internal int selectID;

    public Button m_buyPowerbtn;                           //购买体力按钮
	public Text m_buyPowerCount;

    public Text m_buyPowerNum;

    public Image alreadyHas;                 //已经拥有熊三
	public GameObject buyBear3Btn;
	public GameObject btn_closeBear3;

    int goldBuyCount = 99;//金币购买次数上限
    /// <summary>
    /// Cap on power purchases. With 99, the buy button is disabled once player_buyPowerCount
    /// reaches 99, because the check is count &gt; 98.
    /// </summary>
    int m_powerMaxCount = 99;//体力购买次数上限

    public Text t_priceVip, t_priceVip_mm, t_priceVip_mohu, t_priceVip_qingxi;

    public GameObject p_showSucc;
    public Text t_buySuccInfor;
    public Text t_zifeishuomingMohu, t_zifeishuomingQingxi;
	public GameObject p_daojulibao;
    public Text propRmb_mohu, propRmb_qingxi;
	
	public GameObject p_xinshoulibao;
	public Text xinRmb_, xinRmb_mm, xinRmb_mohu, xinRmb_qingxi;
	public Image b_buy_xinshou;
    public GameObject xin_shuaguang;
    public GameObject xin_finger;
	public GameObject b_close_xin;
    public GameObject b_cancel_xin;
	/// <summary>
	/// Remembered by openXinshou and read in closeXinshou1 to choose which shop to open next: 0 for
	/// gold, 1 for diamond. The default -1 opens nothing.
	/// </summary>
	int xinshouOpenType = -1;

	//超值月卡
	[Space(10)]
	public GameObject p_yueka;
    public Text t_RMB_mohu_yueka, t_RMB_qingxi_yueka, t_RMB_mm_yueka, t_RMB_yueka;
	public GameObject b_buy_yueka, b_buy_yuekaMohu, yueka_shuaguang, yueka_finger, b_lingqu_yueka, b_close_yueka;

	//我币礼包
	[Space(10)]
	public GameObject p_wobilibao;
	public Text t_RMB_mohu_wobilibao, t_RMB_qingxi_wobilibao, t_RMB_mm_wobilibao, t_RMB_wobilibao;
	public Image b_buy_wobilibao;
    public GameObject wobilibao_shuaguang, wobilibao_finger;
    /// <summary>
    /// Set to true while the wobilibao panel is open and cleared only in closeWobiLibaoPlane2,
    /// after the close tween has finished.
    /// </summary>
    [HideInInspector]
    public bool isWoPay = false;
	
	//包月奖励
    public GameObject baoyuejiangliPanel;

    // Use this for initialization
    void Start()
    {
        // Registers the singleton first, then hides the panels so the scene starts with no shop
        // visible.
        Instance = this;

        m_shopDiamondPanel.SetActive(false);

        m_shopPowerPanel.SetActive(false);

        m_shopGoldPanel.SetActive(false);

        m_shopBear3.SetActive(false);

        goldShopPanel2.SetActive(false);
        blackImage.SetActive(false);
		p_showSucc.SetActive(false);
        t_zifeishuomingMohu.gameObject.SetActive(false);
        t_zifeishuomingQingxi.gameObject.SetActive(false);

		p_daojulibao.SetActive(false);
		p_xinshoulibao.SetActive(false);
		p_yueka.SetActive(false);
        p_wobilibao.SetActive(false);
    }
    void Init()
    {
    }

    void Update()
    {
        // Pressing N writes a log line and shows a fixed prompt text; this runs every frame in any
        // shop state.
        if(Input.GetKeyDown(KeyCode.N))
        {
            Debug.Log("NNNNN");
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("lllll");
        }
    }

    /// <summary>
    /// 打开金币商店界面
    /// </summary>
    public void OpenGoldShop()
    {
        DataShopGold dataGold = new DataShopGold();
        DataShopGold2 dataGold2 = new DataShopGold2();
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        Debug.Log("OpenGoldShop");
        m_shopGoldPanel.SetActive(true);

        // Fills slots 0 to 2 of goldShopTrans from Data_ShopGold2 rows 0 to 2. It needs at least
        // three children and three rows, or GetChild or the indexer throws.
        for (int i = 0; i < 3; i++)
        {
            dataGold2 = GameData.Data_ShopGold2[i];
            goldShopTrans.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().text = dataGold2.buyNum.ToString();
            goldShopTrans.GetChild(i).GetChild(0).GetChild(4).gameObject.SetActive(true); 
            goldShopTrans.GetChild(i).GetChild(0).GetChild(4).GetComponent<Text>().text = dataGold2.needRMB.ToString();
        }
        
        // The panel's last child must carry a Text component. It receives the general price
        // description that priceDescription returns for -1.
        m_shopGoldPanel.transform.GetChild(m_shopGoldPanel.transform.childCount - 1).GetComponent<Text>().text = SDKControl.priceDescription(-1);
    }

    /// <summary>
    /// 关闭金币商店界面
    /// </summary>
    public void CloseGoldShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // When the process state is LoadingScene there is no time for the tween, so the panel is
        // deactivated at once. Otherwise the scale tween runs for 0.3 seconds with an InBack ease,
        // and its OnComplete deactivates the panel.
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            m_shopGoldPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseGoldShop1);
        }
        else
        {
            CloseGoldShop1();
        }
    }

    void CloseGoldShop1()
    {
        m_shopGoldPanel.SetActive(false);

    }

    /// <summary>
    /// 购买金币
    /// </summary>
    public void buyGold(GameObject btn)
    {
        DataShopGold dataGold = GameData.DATA_ShopGold[0];
        // buyGoldPriceType from row 0 picks the branch. A short balance opens the matching ShowBuy
        // offer, shows a prompt and returns before the purchase count and the save. Any other type
        // skips both branches but still counts and saves.
        switch (dataGold.buyGoldPriceType)
        {
            case 0:
                //金币兑换
                if (GameBean.player_gold - dataGold.buyGoldPriceNum < 0)
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.gold20000_9);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所需金币不足！");
                    return;
                }
                else
                {
                    GameBean.player_gold += dataGold.buyGoldNum;
                    GameBean.player_diamond -= dataGold.buyGoldPriceNum;
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("购买成功" + dataGold.buyGoldNum + "个金币");
                }
                
                break;

            case 1:
                //钻石兑换
                if (GameBean.player_diamond - dataGold.buyGoldPriceNum < 0)
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所需钻石不足！");
                    return;
                }
                else
                {
                    GameBean.player_gold += dataGold.buyGoldNum;
                    GameBean.player_diamond -= dataGold.buyGoldPriceNum;
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("购买成功" + dataGold.buyGoldNum + "个金币");
                }
                break;
            default:
                break;
        }
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        Debug.Log("购买金币");
        // Reached only after a successful branch or an unknown price type. The count is saved
        // together with the balances in one SaveLocalBean call.
        GameBean.player_buyGoldCount++;
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
    }



    public void OpenGoldShop2()
    {
        goldShopPanel2.SetActive(true);

        // Each slot resets its four price labels (children 4 to 7) before choosing one. Without
        // that, a label enabled on an earlier open would stay visible when the flags change.
        for (int i = 0; i < 3; i++)
        {
            goldShopTrans.GetChild(i).GetChild(4).gameObject.SetActive(false);
            goldShopTrans.GetChild(i).GetChild(5).gameObject.SetActive(false);
            goldShopTrans.GetChild(i).GetChild(6).gameObject.SetActive(false);
            goldShopTrans.GetChild(i).GetChild(7).gameObject.SetActive(false);
            // BtnSprites[0] is used when isShowBuyBtn is true, otherwise BtnSprites[1].
            goldShopTrans.GetChild(i).GetChild(3).GetComponent<Image>().sprite = BtnSprites[MarketingController.isShowBuyBtn ? 0 : 1];
            // Picks between the two "元" labels. Child 4 is used only when both isOn[20] and
            // isOn[23] are 0, otherwise child 5; either one shows only if isShowRmbInShop is true.
            if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
            {
                goldShopTrans.GetChild(i).GetChild(4).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
                goldShopTrans.GetChild(i).GetChild(5).gameObject.SetActive(false);
            }
            else
            {
                goldShopTrans.GetChild(i).GetChild(4).gameObject.SetActive(false);
                goldShopTrans.GetChild(i).GetChild(5).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);

            }

            // The "￥" labels are chosen separately: isOn[24] wins over isOn[25]. If neither flag
            // is 1, neither label shows.
            if (MarketingController.Instance.isOn[24] == 1)
            {
                goldShopTrans.GetChild(i).GetChild(6).gameObject.SetActive(true);
            }
            else if (MarketingController.Instance.isOn[25] == 1)
            {
                goldShopTrans.GetChild(i).GetChild(7).gameObject.SetActive(true);
            }
            goldShopTrans.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
            // Slot i reads SDKControl.curprice[7 + i], so slots 0, 1 and 2 show prices 7, 8 and 9.
            // These match the unlock ids that BuyGold2 sends.
            goldShopTrans.GetChild(i).GetChild(4).GetComponent<Text>().text = SDKControl.curprice[7 + i] + "元";
            goldShopTrans.GetChild(i).GetChild(5).GetComponent<Text>().text = SDKControl.curprice[7 + i] + "元";
            goldShopTrans.GetChild(i).GetChild(6).GetComponent<Text>().text = "￥" + SDKControl.curprice[7 + i];
            goldShopTrans.GetChild(i).GetChild(7).GetComponent<Text>().text = "￥" + SDKControl.curprice[7 + i];
            goldShopTrans.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().text = "X" + GameData.Data_ShopGold2[i].buyNum;
            // The bonus line (child 0/1) is re-enabled before this check. It therefore shows again
            // whenever giveNum is positive, and its text uses rich-text colour tags.
            if (GameData.Data_ShopGold2[i].giveNum > 0)
            {
                goldShopTrans.GetChild(i).GetChild(0).GetChild(1).GetComponent<Text>().text = "<color=#e7ac67>买了就送</color> <color=#fffb00>" + GameData.Data_ShopGold2[i].giveNum + "</color> <color=#e7ac67>金币</color>";
            }
            else
            {
                goldShopTrans.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(false);
            }
        }
        goldShopPanel2.transform.GetChild(goldShopPanel2.transform.childCount - 1).GetComponent<Text>().text = SDKControl.priceDescription(-1);

        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
    }

    public void CloseGoldShop2()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            goldShopPanel2.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseGoldShop2a);
        }
        else
        {
            CloseGoldShop2a();
        }
    }

    private void CloseGoldShop2a()
    {
        goldShopPanel2.SetActive(false);
    }

    public void BuyGold2(int index)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Stores the slot before unlock(7 + index). Slot 2, for example, requests id 9, and
        // buyGoldSucceed later credits row 2 of Data_ShopGold2.
        selectID = index;
        MarketingController.Instance.unlock(7 + index);
    }

    public void buyGoldSucceed()
    {
        // Credits bought plus bonus gold from the row saved in selectID. For example, buyNum 5000
        // with giveNum 500 adds 5500. No save happens here.
        int goldNum = GameData.Data_ShopGold2[selectID].buyNum + GameData.Data_ShopGold2[selectID].giveNum;
        GameBean.player_gold += goldNum;
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("购买成功" + goldNum + "个金币");
    }

    /// <summary>
    /// 打开钻石商店界面
    /// </summary>
    public void OpenDiamondShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        m_shopDiamondPanel.SetActive(true);
        // Same layout as OpenGoldShop2 shifted down one child: child 2 is the button, 3 and 4 are
        // the "元" labels, 5 and 6 are the "￥" labels, and prices come from curprice[4 + i].
        for (int i = 0; i < 3; i++)
        {
            diamondTrans.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
            diamondTrans.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
            diamondTrans.transform.GetChild(i).GetChild(5).gameObject.SetActive(false);
            diamondTrans.transform.GetChild(i).GetChild(6).gameObject.SetActive(false);
            diamondTrans.transform.GetChild(i).GetChild(2).GetComponent<Image>().sprite = BtnSprites[MarketingController.isShowBuyBtn ? 0 : 1];
            diamondTrans.transform.GetChild(i).GetChild(3).GetComponent<Text>().text = SDKControl.curprice[4 + i] + "元";
            diamondTrans.transform.GetChild(i).GetChild(4).GetComponent<Text>().text = SDKControl.curprice[4 + i] + "元";
            diamondTrans.transform.GetChild(i).GetChild(5).GetComponent<Text>().text = "￥" + SDKControl.curprice[4 + i];
            diamondTrans.transform.GetChild(i).GetChild(6).GetComponent<Text>().text = "￥" + SDKControl.curprice[4 + i];
            diamondTrans.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Text>().text = "X" + GameData.DATA_ShopDiamond[i].buyNum;
            diamondTrans.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(true);
            // Label choice follows the same isOn[20]/[23] and isOn[24]/[25] rules as the gold
            // shop.
            if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
            {
                diamondTrans.transform.GetChild(i).GetChild(3).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
                diamondTrans.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
            }
            else
            {
                diamondTrans.transform.GetChild(i).GetChild(3).gameObject.SetActive(false);
                diamondTrans.transform.GetChild(i).GetChild(4).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);

            }

            if (MarketingController.Instance.isOn[24] == 1)
            {
                diamondTrans.transform.GetChild(i).GetChild(5).gameObject.SetActive(true);
            }
            else if (MarketingController.Instance.isOn[25] == 1)
            {
                diamondTrans.transform.GetChild(i).GetChild(6).gameObject.SetActive(true);
            }

            if (GameData.DATA_ShopDiamond[i].giveNum > 0)
            {
                diamondTrans.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<Text>().text = "<color=#e7ac67>买了就送</color> <color=#15dfeb>" + GameData.DATA_ShopDiamond[i].giveNum + "</color> <color=#e7ac67>钻石</color>";
            }
            else
            {
                diamondTrans.transform.GetChild(i).GetChild(0).GetChild(1).gameObject.SetActive(false);
            }
        }
        m_shopDiamondPanel.transform.GetChild(m_shopDiamondPanel.transform.childCount - 1).GetComponent<Text>().text = SDKControl.priceDescription(-1);
    }


    /// <summary>
    /// 关闭钻石商店界面
    /// </summary>
    public void CloseDiamondShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            m_shopDiamondPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseDiamondShop1);
        }
        else
        {
            CloseDiamondShop1();
        }
    }

    void CloseDiamondShop1()
    {
        m_shopDiamondPanel.SetActive(false);

    }

    /// <summary>
    /// 购买钻石
    /// </summary>
    public void buyDiamond(GameObject btn)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // The index is the third '_'-separated part of the button's name. A name like "a_b_2"
        // gives 2 and unlock(6). A name with fewer parts throws IndexOutOfRangeException, and a
        // non-numeric part throws FormatException.
        selectID = int.Parse(btn.name.Split('_')[2]);
        MarketingController.Instance.unlock(selectID + 4);
        
    }

    public void buyDiamondSucceed()
    {
        Debug.Log("接收到sdk 购买成功 回调");
        // Adds buyNum plus giveNum from DATA_ShopDiamond[selectID]. selectID must still hold the
        // row that buyDiamond set.
        int num = GameData.DATA_ShopDiamond[selectID].buyNum + GameData.DATA_ShopDiamond[selectID].giveNum;
        GameBean.player_diamond += num;
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("购买成功" + num + "个钻石");
    }

    /// <summary>
    /// 打开体力商店界面
    /// </summary>
    public void OpenPowerShop()
    {
        DataShopGold dataGold = GameData.DATA_ShopGold[0];
        // Disables the buy button when the count is already at the cap; for example, count 99 is
        // greater than 98. Nothing here enables it again.
        if (GameBean.player_buyPowerCount > m_powerMaxCount - 1)
        {
            m_buyPowerbtn.interactable = false;
        }
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        m_shopPowerPanel.SetActive(true);
        // Shows progress as a full-width-bracketed "count/cap", for example "（3/99）".
        m_buyPowerCount.text = "（" + GameBean.player_buyPowerCount + "/" + m_powerMaxCount + "）";
        m_buyPowerbtn.transform.GetChild(0).GetComponent<Text>().text = dataGold.buyPowerPriceNum + string.Empty;
        m_buyPowerNum.text = "" + dataGold.buyPowerNum + string.Empty;
    }

    /// <summary>
    /// 关闭体力商店界面
    /// </summary>
    public void ClosePowerShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            m_shopPowerPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(ClosePowerShop1);
        }
        else
        {
            ClosePowerShop1();
        }
    }

    void ClosePowerShop1()
    {
        m_shopPowerPanel.SetActive(false);

    }

    /// <summary>
    /// 购买体力
    /// </summary>
    public void buyPower(GameObject btn)
    {
        DataShopGold dataGold = GameData.DATA_ShopGold[0];
        // Same branch shape as buyGold: type 0 checks and charges gold, type 1 checks and charges
        // diamonds. A short balance returns before the count is raised.
        switch (dataGold.buyPowerPriceType)
        {
            case 0:
                //金币兑换
                if (GameBean.player_gold - dataGold.buyPowerPriceNum < 0)
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.gold20000_9);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所需金币不足！");
                    return;
                }
                else
                {
                    TalkingDataControl.onBuyPower("买体力花费金币：" + dataGold.buyPowerPriceNum + " 增加体力：" + dataGold.buyPowerNum);
                    GameBean.player_power += dataGold.buyPowerNum;
                    GameBean.player_gold -= dataGold.buyPowerPriceNum;
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("成功购买 <color=#FF0000>" + dataGold.buyPowerNum + "</color> 个体力");
                }
                break;

            case 1:
                //钻石兑换
                if (GameBean.player_diamond - dataGold.buyPowerPriceNum < 0)
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所需钻石不足！");
                    return;
                }
                else
                {
                    TalkingDataControl.onBuyPower("买体力花费钻石：" + dataGold.buyPowerPriceNum + " 增加体力：" + dataGold.buyPowerNum);
                    GameBean.player_power += dataGold.buyPowerNum;
                    GameBean.player_diamond -= dataGold.buyPowerPriceNum;
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("成功购买 <color=#FF0000>" + dataGold.buyPowerNum + "</color> 个体力");
                }
                break;
            default:
                break;
        }
        // The count, its label and the cap check are refreshed after each successful trade, so the
        // button greys out right after the 99th purchase.
        GameBean.player_buyPowerCount++;
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        m_buyPowerCount.text = "（" + GameBean.player_buyPowerCount + "/" + m_powerMaxCount + "）";
        if (GameBean.player_buyPowerCount > m_powerMaxCount - 1)
        {
            m_buyPowerbtn.interactable = false;
        }
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
    }

    /// <summary>
    /// 打开熊三商店界面
    /// </summary>
    public void OpenBear3Panel(bool isLogin)
    {
        t_priceVip_mohu.gameObject.SetActive(false);
        t_priceVip_qingxi.gameObject.SetActive(false);

        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        m_shopBear3.SetActive(true);
        // The close button is hidden when opening with isLogin, so the panel has to be left
        // through the buy button.
        btn_closeBear3.SetActive(!isLogin);
        // All four price texts are cleared first, so only the not-owned branch below shows a
        // price.
        t_priceVip.text = string.Empty;
        t_priceVip_mm.text = string.Empty;
        t_priceVip_mohu.text = string.Empty;
        t_priceVip_qingxi.text = string.Empty;
        // isLogin takes priority over the ownership check. It uses BtnSprites[2], so BtnSprites
        // needs at least three entries.
        if (isLogin)
        {
            alreadyHas.gameObject.SetActive(true);
            m_shopBear3.transform.GetChild(3).GetComponent<Image>().sprite = Instance.BtnSprites[2];
            buyBear3Btn.SetActive(true);
			m_shopBear3.transform.GetChild(1).gameObject.SetActive(false);
			m_shopBear3.transform.GetChild(5).gameObject.SetActive(false);
        }
        else if (GameBean.player_Lv[2] > -1)
        {
            // player_Lv[2] above -1 counts as already owned. The buy button and the price children
            // 4 and 5 are hidden, and alreadyHas is shown.
            buyBear3Btn.SetActive(false);
            alreadyHas.gameObject.SetActive(true);
			m_shopBear3.transform.GetChild(4).gameObject.SetActive(false);
			m_shopBear3.transform.GetChild(5).gameObject.SetActive(false);
        }
        else
        {
            // Not owned: prices come from priceDescription(3) and curprice[3], and the labels
            // follow the same isOn rules as the other shops.
            buyBear3Btn.SetActive(true);
            t_priceVip.text = SDKControl.priceDescription(3);
            t_priceVip_mm.text = SDKControl.priceDescription(3);
            t_priceVip_mohu.text = "￥" + SDKControl.curprice[3];
            t_priceVip_qingxi.text = "￥" + SDKControl.curprice[3];
            if (MarketingController.Instance.isOn[24] == 1)
            {
                t_priceVip_mohu.gameObject.SetActive(true);
            }
            else if (MarketingController.Instance.isOn[25] == 1)
            {
                t_priceVip_qingxi.gameObject.SetActive(true);
            }
            if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
            {
                t_priceVip.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
                t_priceVip_mm.gameObject.SetActive(false);
            }
            else
            {
                t_priceVip.gameObject.SetActive(false);
                t_priceVip_mm.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            }
            m_shopBear3.transform.GetChild(3).GetComponent<Image>().sprite = Instance.BtnSprites[MarketingController.isShowBuyBtn ? 0 : 1];
            Instance.m_shopBear3.transform.GetChild(4).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            // Child 5 is shown only when isOn[17] is 1.
            if (MarketingController.Instance.isOn[17] == 1)
            {
                m_shopBear3.transform.GetChild(5).gameObject.SetActive(true);
            }
            else
            {
				m_shopBear3.transform.GetChild(5).gameObject.SetActive(false);
            }
            alreadyHas.gameObject.SetActive(false);
            showZifeiInfor(3);
        }
    }

    /// <summary>
    /// 关闭Vip商店界面
    /// </summary>
    public void CloseBear3Panel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            m_shopBear3.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseBear3Panel1);
        }
        else
        {
            CloseBear3Panel1();
        }
    }

    void CloseBear3Panel1()
    {
        m_shopBear3.SetActive(false);
    }


    /// <summary>
    /// 购买Vip熊三
    /// </summary>
    public void BuyBear3()
    {

        // When bear3 is already owned, clicking gives the reward and closes the panel. Otherwise
        // unlock(3) starts the purchase request.
        if (GameBean.player_Lv[2] > -1)
        {
            GetVipRward();
            CloseBear3Panel();
        }
        else
        {
            MarketingController.Instance.unlock(3);
        }
    }

    public void GetVipRward()
    {
        // The two lists are read pair by pair: id 0 gets 800, id 1 gets 80, id 3 gets 2 and id 5
        // gets 2.
        List<int> taskIdA = new List<int>();
        taskIdA.Add(0);
        taskIdA.Add(1);
        taskIdA.Add(3);
        taskIdA.Add(5);
        List<int> taskIdA2 = new List<int>();
        taskIdA2.Add(800);
        taskIdA2.Add(80);
        taskIdA2.Add(2);
        taskIdA2.Add(2);
        // When isFristLogin is false, the success popup is shown. When it is true, the popup is
        // skipped and one server request may run, chosen by isOn[33] first, then isOn[34].
        if (!LoginControl.isFristLogin)
        {
            Instance.openShowSucc("成功购买VIP！");
        }
        else
        {
            if(MarketingController.Instance.isOn[33]==1)
            {
                MySeverData.Instance().http_Notice();
            }else if(MarketingController.Instance.isOn[34]==1)
            {
                MySeverData.Instance().http_getQB();
            }

        }
        // Cleared on every call, so only the first reward after a login takes the server-request
        // path.
        LoginControl.isFristLogin = false;
        
        // The coroutine runs on this component, so it stops if the Shop GameObject is deactivated
        // before the reward display finishes.
        StartCoroutine(GameDataController.s_gameDataController.RewardShow(taskIdA, taskIdA2, true, 0));
    }

    /// <summary>
    /// 关闭道具商店界面
    /// </summary>
    public void ClosePropPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // While the UI state is Gaming, the in-combat prop shop is reopened before this panel
        // closes.
        if (ProcessController.curUiState == ProcessController.UiState.Gaming)
        {
            CombatShop.Instance.OpenPropShop();
        }
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            propPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(ClosePropPanel1);
        }
        else
        {
            ClosePropPanel1();
        }
    }

    void ClosePropPanel1()
    {
        propPanel.SetActive(false);
        // Re-enables clicks on 3D objects once the prop panel is gone.
        GuideController.Instance.isCanClick3DObj = true;
    }

    internal void SetMMCloseBtn(bool p)
    {
        if (p)
        {
            // Swaps close and cancel buttons pair by pair. cancelButton must be at least as long
            // as closeButton, or the shared index throws.
            for (int i = 0; i < closeButton.Length; i++)
            {
                closeButton[i].SetActive(false);
                cancelButton[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < closeButton.Length; i++)
            {
                closeButton[i].SetActive(true);
                cancelButton[i].SetActive(false);
            }
        }
    }

    public void openShowSucc(string infor)
    {
        // The popup and blackImage are switched together here and in closeShowSucc, so each open
        // needs a matching close to hide the overlay.
        t_buySuccInfor.text = infor;
        blackImage.SetActive(true);
        p_showSucc.SetActive(true);
    }

    public void closeShowSucc()
    {
        t_buySuccInfor.text = string.Empty;
        blackImage.SetActive(false);
        p_showSucc.SetActive(false);
    }

    public void showZifeiInfor(int id)
    {
        // Hides both texts and never shows either.
        t_zifeishuomingMohu.gameObject.SetActive(false);
        t_zifeishuomingQingxi.gameObject.SetActive(false);
    }

    public void closeZifeiInfor()
    {
        t_zifeishuomingMohu.gameObject.SetActive(false);
        t_zifeishuomingQingxi.gameObject.SetActive(false);
    }


	public void openDaojulibao()
	{
        propRmb_mohu.gameObject.SetActive(false);
        propRmb_qingxi.gameObject.SetActive(false);
       

		// Both "￥" labels read curprice[10]. Only one is shown: isOn[24] first, then isOn[25].
		propRmb_mohu.text = "￥" + SDKControl.curprice[10];
        propRmb_qingxi.text = "￥" + SDKControl.curprice[10];

        if (MarketingController.Instance.isOn[24] == 1)
        {
            propRmb_mohu.gameObject.SetActive(true);
        }
        else if (MarketingController.Instance.isOn[25] == 1)
        {
            propRmb_qingxi.gameObject.SetActive(true);
        }
        p_daojulibao.SetActive(true);
        showZifeiInfor(10);
	}

	public void closeDaojulibao()
	{
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
		{
			p_daojulibao.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(closeDaojulibao1);
		}
		else
		{
			closeDaojulibao1();
		}
	}

    public void closeDaojulibao1()
    {
        p_daojulibao.SetActive(false);
    }

    //新手大礼包
    public void openXinshou(int type=-1)
    {
        // Stored for closeXinshou1, which uses it once the panel closes.
        xinshouOpenType = type;
        b_close_xin.SetActive(true);
        b_cancel_xin.SetActive(false);
        xinRmb_.gameObject.SetActive(false);
        xinRmb_mm.gameObject.SetActive(false);
        xinRmb_mohu.gameObject.SetActive(false);
        xinRmb_qingxi.gameObject.SetActive(false);
        // These prices are fixed strings here, not read from SDKControl.curprice.
        xinRmb_.text = "0.1元";
        xinRmb_mm.text ="0.1元";
        xinRmb_mohu.text = "￥0.1";
        xinRmb_qingxi.text = "￥0.1";
        xin_shuaguang.SetActive(false);
        // The finger hint follows isOn[17], and the shine effect always starts hidden.
        xin_finger.SetActive(MarketingController.Instance.isOn[17] == 1);
        if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
        {
            xinRmb_.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            xinRmb_mm.gameObject.SetActive(false);
        }
        else
        {
            xinRmb_.gameObject.SetActive(false);
            xinRmb_mm.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            
        }

        if (MarketingController.Instance.isOn[24] == 1)
        {
            xinRmb_mohu.gameObject.SetActive(true);
        }
        else if (MarketingController.Instance.isOn[25] == 1)
        {
            xinRmb_qingxi.gameObject.SetActive(true);
        }
        p_xinshoulibao.SetActive(true);
    }

    public void buyXinshou()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        MarketingController.Instance.unlock(11);
    }

    public void closeXinshou()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (BearMainController.s_bearMainController.ProcessControllerMemory.ProcessStateMemory != ProcessState.LoadingScene)
        {
            p_xinshoulibao.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(closeXinshou1);
        }
        else
        {
            closeXinshou1();
        }
    }

    public void closeXinshou1()
    {
        p_xinshoulibao.SetActive(false);
        // Chains to another shop only when isOn[5] is 1. The choice uses the type passed to the
        // last openXinshou call.
        if(MarketingController.Instance.isOn[5]==1)
        {
            if(xinshouOpenType==0)
            {
                OpenGoldShop2();
            }else if(xinshouOpenType == 1)
            {
                OpenDiamondShop();
            }
        }
    }

    //超值月卡
    public void openYuekaPlane()
    {
        p_yueka.SetActive(true);
        t_RMB_yueka.gameObject.SetActive(false);
        t_RMB_mm_yueka.gameObject.SetActive(false);
        t_RMB_mohu_yueka.gameObject.SetActive(false);
        t_RMB_qingxi_yueka.gameObject.SetActive(false);
        b_buy_yueka.gameObject.SetActive(false);
        b_buy_yuekaMohu.gameObject.SetActive(false);
        b_lingqu_yueka.SetActive(false);
        // When payYuekalibao is 1, only the claim button is offered. The close button and finger
        // are hidden, so claiming is the only way out.
        if(GameBean.payYuekalibao==1)
        {
            b_close_yueka.SetActive(false);
            b_lingqu_yueka.SetActive(true);
            yueka_finger.SetActive(false);
        }
        else
        {
            b_close_yueka.SetActive(true);
            yueka_shuaguang.SetActive(BearMainController.s_bearMainController.isShowRmbInShop && MarketingController.Instance.isOn[41] == 1);
            yueka_finger.SetActive(MarketingController.Instance.isOn[17] == 1);

            t_RMB_mm_yueka.text = "10元/月";
            t_RMB_yueka.text = "10元/月";
            t_RMB_mohu_yueka.text = "￥10/月";
            t_RMB_qingxi_yueka.text = "￥10/月";
            if (MarketingController.Instance.isOn[24] == 1)
            {
                t_RMB_mohu_yueka.gameObject.SetActive(true);
            }
            else if (MarketingController.Instance.isOn[25] == 1)
            {
                t_RMB_qingxi_yueka.gameObject.SetActive(true);
            }
            if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
            {
                
                t_RMB_mm_yueka.gameObject.SetActive(false);
                t_RMB_yueka.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            }
            else
            {
                t_RMB_mm_yueka.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);

            }
        }
        // Runs after both branches, so it has the final say. When isOn[41] is not 1, the plain buy
        // button shows and all four price labels are hidden again.
        if (MarketingController.Instance.isOn[41] == 1)
        {
            b_buy_yuekaMohu.gameObject.SetActive(true);
        }
        else
        {
            b_buy_yueka.gameObject.SetActive(true);
            t_RMB_yueka.gameObject.SetActive(false);
            t_RMB_mm_yueka.gameObject.SetActive(false);
            t_RMB_mohu_yueka.gameObject.SetActive(false);
            t_RMB_qingxi_yueka.gameObject.SetActive(false);

        }
    }

    public void buyYueka()
    {
        int buyType=12;
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // buyType 12 is sent either way. On Android, isOn[19] being 1 or isSucceedSdk being true
        // calls successCallBack directly; otherwise onBilling is called. On other platforms
        // successCallBack is always called directly.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (MarketingController.Instance.isOn[19] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
            {
                SDKControl._Instance.successCallBack(buyType);
            }
            else
            {
                SDKControl.onBilling(buyType);
            }
        }
        else
        {
            SDKControl._Instance.successCallBack(buyType);
        }
    }

    public void closeYuekaPlane()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // SetUpdate(true) lets the tween ignore Time.timeScale, so the panel still shrinks and
        // closes while the game is paused.
        p_yueka.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(closeYuekaPlane1).SetUpdate(true);
    }

    public void closeYuekaPlane1()
    {
        p_yueka.SetActive(false);
        // Restores normal time once the panel has finished closing.
        Time.timeScale = 1;
    }

    public void lingquYueka()
    {
        closeYuekaPlane();
        // Stored in the current culture's format. getYueDays later parses it with
        // Convert.ToDateTime to decide whether a new month has started.
        GameBean.getYueka_Time = DateTime.Now.ToString();

        // The arrays are read pair by pair: ids 0, 1, 3 and 5 get 30000, 3000, 160 and 260.
        int[] taskId = new int[] { 0, 1, 3, 5 };
        int[] taskid2 = new int[] { 30000, 3000, 160, 260 };
        SelectLevelController.instince.b_yueka.SetActive(false);
        GameDataController.s_gameDataController.showReward(taskId, taskid2, true);
        // Progress goes to categories 1 and 2 in both AddChengjiu and AddDayMission. Category 6
        // gets two AddChengjiu calls, 160 and then 260.
        GameDataController.s_gameDataController.AddChengjiu(1, taskid2[0]);
        GameDataController.s_gameDataController.AddDayMission(1, taskid2[0]);
        GameDataController.s_gameDataController.AddChengjiu(2, taskid2[1]);
        GameDataController.s_gameDataController.AddDayMission(2, taskid2[1]);
        GameDataController.s_gameDataController.AddChengjiu(6, taskid2[2]);
        GameDataController.s_gameDataController.AddChengjiu(6, taskid2[3]);
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();

        // After the claim, a bear3 owner sees the bear3 panel in isLogin mode. Otherwise, when
        // curGuideId is not 0, one server request may run, chosen by isOn[33] first, then
        // isOn[34].
        if (GameBean.player_Lv[2] > -1)
        {
            Instance.OpenBear3Panel(true);
        }
        else if (GameBean.curGuideId != 0)
        {
            if (MarketingController.Instance.isOn[33] == 1)
            {
                MySeverData.Instance().http_Notice();
            }
            else if (MarketingController.Instance.isOn[34] == 1)
            {
                MySeverData.Instance().http_getQB();
            }
        }
    }

    public static bool getYueDays()
    {
        // A null or empty stored time means nothing has been claimed, so the method returns true.
        string tempTime = GameBean.getYueka_Time;
        if (string.IsNullOrEmpty(tempTime))
        {
            return true;
        }
        // A string that does not parse under the current culture throws FormatException.
        DateTime getTime = Convert.ToDateTime(tempTime);
        DateTime nowTime = Convert.ToDateTime(DateTime.Now);
        // Only the calendar month counts, not elapsed days. A claim in month 5 is available again
        // in month 6 of the same year, and December to January passes through the year test. The
        // same month returns false.
        if (getTime.Year < nowTime.Year || (getTime.Year == nowTime.Year && getTime.Month < nowTime.Month))
        {
            return true;
        }
        return false;
    }

	//我币礼包
	public void openWobiPlane()
	{
        // Marks the wobilibao flow active until closeWobiLibaoPlane2 clears the flag.
        isWoPay = true;
        t_RMB_wobilibao.gameObject.SetActive(false);
        t_RMB_mm_wobilibao.gameObject.SetActive(false);
		t_RMB_mohu_wobilibao.gameObject.SetActive(false);
		t_RMB_qingxi_wobilibao.gameObject.SetActive(false);
		b_buy_wobilibao.sprite = BtnSprites[MarketingController.isShowBuyBtn ? 0 : 1];
		wobilibao_shuaguang.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
		wobilibao_finger.SetActive(MarketingController.Instance.isOn[17] == 1);
		t_RMB_wobilibao.text = "1元";
		t_RMB_mm_wobilibao.text = "1元";
		t_RMB_mohu_wobilibao.text = "￥1";
		t_RMB_qingxi_wobilibao.text = "￥1";
		if (MarketingController.Instance.isOn[24] == 1)
        {
            t_RMB_mohu_wobilibao.gameObject.SetActive(true);
        }
        else if (MarketingController.Instance.isOn[25] == 1)
        {
            t_RMB_qingxi_wobilibao.gameObject.SetActive(true);
        }
        // Only one "元" label can show: the plain one when isOn[20] and isOn[23] are both 0,
        // otherwise the mm one, and only if isShowRmbInShop is true.
        if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
        {

            t_RMB_wobilibao.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
           
        }
        else
        {
            t_RMB_mm_wobilibao.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);

        }

		p_wobilibao.SetActive(true);
	}

	public void buyWobiLibao()
	{
        // Routes buyType 14 the same way as buyYueka.
        int buyType = 14;
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (Application.platform == RuntimePlatform.Android)
        {
            if (MarketingController.Instance.isOn[19] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
            {
                SDKControl._Instance.successCallBack(buyType);
            }
            else
            {
                SDKControl.onBilling(buyType);
            }
        }
        else
        {
            SDKControl._Instance.successCallBack(buyType);
        }
	}

    public void closeWobiLibaoPlane()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // SetUpdate(true) lets the tween ignore Time.timeScale, so the close still completes while
        // time is paused.
        p_wobilibao.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(closeWobiLibaoPlane2).SetUpdate(true);
    }
    void closeWobiLibaoPlane2()
    {
        isWoPay = false;
        p_wobilibao.SetActive(false);
        Time.timeScale = 1;
        // Leaves clicks on 3D objects turned off after this panel, which is the opposite of
        // ClosePropPanel1.
        GuideController.Instance.isCanClick3DObj = false;
    }

    //包月奖励
    public void openBaoyuejiangliPanel()
    {
        baoyuejiangliPanel.SetActive(true);
    }

    public void mianfeilingquBaoyuejiangli()
    {
        // The arrays are read pair by pair: ids 0, 1, 3 and 5 get 1000, 100, 5 and 10. The same
        // categories are updated as in lingquYueka.
        int[] taskId = new int[] { 0, 1, 3, 5 };
        int[] taskid2 = new int[] { 1000, 100, 5, 10 };

        GameDataController.s_gameDataController.showReward(taskId, taskid2, true);
        GameDataController.s_gameDataController.AddChengjiu(1, taskid2[0]);
        GameDataController.s_gameDataController.AddDayMission(1, taskid2[0]);
        GameDataController.s_gameDataController.AddChengjiu(2, taskid2[1]);
        GameDataController.s_gameDataController.AddDayMission(2, taskid2[1]);
        GameDataController.s_gameDataController.AddChengjiu(6, taskid2[2]);
        GameDataController.s_gameDataController.AddChengjiu(6, taskid2[3]);
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        // The flag is set after SaveLocalBean, so it reaches storage only with a later save.
        GameBean.baoyueLingqu = 1;
        closeBaoyuejiangliPanel();
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("领取成功！");
    }

    public void closeBaoyuejiangliPanel()
    {
        // This close always animates and has no LoadingScene shortcut.
        baoyuejiangliPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(closeBaoyuejiangliPanel1);
    }

    private void closeBaoyuejiangliPanel1()
    {
        baoyuejiangliPanel.SetActive(false);
        // Once the panel is gone, the ranking view opens and two leaderboard requests are sent.
        UIActivity.Instance.openPaihang();
        MySeverData.Instance().http_getMyTop_NewZBS();
        MySeverData.Instance().http_getWorldTop_NewZBS();
    }
}
