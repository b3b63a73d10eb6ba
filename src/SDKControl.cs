using UnityEngine;

/// <summary>
/// Payment SDK bridge. onBilling starts a real-money order through the Android activity
/// (ZmAndroid.doBilling); the SDK answers by calling successCallBack(id) on this object, named
/// by gameObject.name. Nothing is granted before successCallBack runs.
/// Billing ids and prices are TalkingDataControl's payName/payPrice list (0 to 14).
/// </summary>
public class SDKControl : MonoBehaviour
{
    public static SDKControl _Instance;

    /// <summary>
    /// Price per billing id, in yuan, as shown in the shops ("￥" + price, price + "元").
    /// </summary>
    public static string[] curprice = new string[] { "10", "20", "20", "20", "4", "10", "20", "4", "10", "20", "10", "0.1", "10", "25", "1" };

    /// <summary>
    /// Player id on the server (rank rows are matched with it), channel id and game version.
    /// </summary>
    public static string uid = string.Empty;
    public static string cid = string.Empty;
    public static string ver = string.Empty;

    /// <summary>
    /// Id of the running contest, set from the notice (MySeverData.getNotice).
    /// </summary>
    public static string groupId = string.Empty;

    /// <summary>
    /// Opens MarketingController.sbGuangdianPanel once at the first login calendar.
    /// </summary>
    public static bool isOpenSbGuangdian = false;

    void Awake()
    {
        _Instance = this;
        uid = SystemInfo.deviceUniqueIdentifier;
    }

    void Start()
    {
        if (BearMainController.s_bearMainController != null)
        {
            cid = BearMainController.s_bearMainController.channelUid;
            ver = BearMainController.s_bearMainController.gameVer;
        }
        TalkingDataControl.initTD(cid);
    }

    /// <summary>
    /// Fee text for a billing id; -1 gives the general note shown under the shop lists.
    /// </summary>
    public static string priceDescription(int id)
    {
        if (id < 0 || id >= curprice.Length)
        {
            return "资费说明：以上价格单位为人民币元。";
        }
        return "资费：" + curprice[id] + "元";
    }

    /// <summary>
    /// Starts the order for billing id. The result comes back later through successCallBack;
    /// a failed or cancelled order calls nothing.
    /// </summary>
    public static void onBilling(int id)
    {
        TalkingDataControl.onPay(id);
        string receiver = _Instance != null ? _Instance.gameObject.name : string.Empty;
        ZmAndroid.Instance.doBilling(id, receiver);
    }

    /// <summary>
    /// A paid order (or a reward that hands out a billing item): grants what billing id stands
    /// for and saves.
    /// </summary>
    public void successCallBack(int id)
    {
        TalkingDataControl.onPaySuccess();
        switch (id)
        {
            case 0:
                //购买熊2 (蜘蛛熊)
                unlockBear(1);
                break;
            case 1:
                //购买熊4 (钢铁熊)
                unlockBear(3);
                break;
            case 2:
                //领取全部奖励
                if (LuckyDrawUiController.Instance != null)
                {
                    LuckyDrawUiController.Instance.getAllAward();
                }
                break;
            case 3:
                //购买VIP (熊3)
                unlockBear(2);
                GameBean.player_isBuyBear3 = 1;
                if (Shop.Instance != null)
                {
                    Shop.Instance.GetVipRward();
                    Shop.Instance.CloseBear3Panel();
                }
                break;
            case 4:
            case 5:
            case 6:
                //购买钻石: the pack paid for (also the offer popup's, which sets no row)
                if (Shop.Instance != null)
                {
                    Shop.Instance.selectID = id - 4;
                    Shop.Instance.buyDiamondSucceed();
                }
                break;
            case 7:
            case 8:
            case 9:
                //购买金币; id 9 is also the paid offer of the tap-for-gold panel
                if (id == 9 && GetGoldControl.instance != null && GetGoldControl.instance.p_planeBlack.activeSelf)
                {
                    DataShopGold2 gold = GameData.Data_ShopGold2[2];
                    GameBean.player_gold += gold.buyNum + gold.giveNum;
                    GetGoldControl.instance.isBuyOk = true;
                    GetGoldControl.instance.buySuccess();
                }
                else if (Shop.Instance != null)
                {
                    Shop.Instance.selectID = id - 7;
                    Shop.Instance.buyGoldSucceed();
                }
                break;
            case 11:
                //新手礼包
                GameBean.payXinshoulibao = 1;
                if (Shop.Instance != null)
                {
                    Shop.Instance.closeXinshou1();
                }
                break;
            case 12:
                //至尊会员: the card can now be claimed each month (Shop.lingquYueka)
                GameBean.payYuekalibao = 1;
                if (Shop.Instance != null)
                {
                    Shop.Instance.openYuekaPlane();
                }
                break;
            case 13:
                //购买熊5
                unlockBear(4);
                break;
            default:
                // 10 道具礼包 and 14 沃币礼包: their contents are not in the data tables.
                Debug.Log("successCallBack: no content for billing id " + id);
                break;
        }
        if (GameDataController.s_gameDataController != null)
        {
            GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        }
    }

    /// <summary>
    /// A locked bear (level -1) becomes level 0; an owned bear keeps its level.
    /// </summary>
    private void unlockBear(int index)
    {
        if (GameBean.player_Lv != null && index < GameBean.player_Lv.Length && GameBean.player_Lv[index] < 0)
        {
            GameBean.player_Lv[index] = 0;
        }
    }
}
