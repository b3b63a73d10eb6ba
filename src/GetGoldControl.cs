/*
 * Runs a timed gold-tapping popup. open spins a pointer for five seconds, and each click adds 50
 * to the tally. Three or more clicks within two seconds make Update switch the popup to a purchase
 * offer through goldTimeEnd2. When the spin ends, goldTimeEnd shows either that offer or the
 * tapped total. buy sends the offer to SDKControl, or with no offer credits the tally through
 * buySuccess, which saves and then calls close. num, clickNum and isBuy are shared by all these
 * paths and are reset only by open and close.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetGoldControl : MonoBehaviour
{
    public static GetGoldControl instance;
    /// <summary>
    /// Gold tapped this round, credited to GameBean.player_gold only by buySuccess.
    /// </summary>
    private int num;
    public Text t_click_num;
    public GameObject p_planeBlack;
    public GameObject b_close;
    public GameObject b_queding;
    public GameObject b_lingqu;
    public GameObject i_tile_0;
    public GameObject i_tile_1;
    public GameObject i_tile_2_end;
    public GameObject i_zhizhen;
    public GameObject t_price;
    /// <summary>
    /// Set by goldTimeEnd2 when a fast burst is detected; buy and goldTimeEnd use it to choose
    /// between the offer and the plain tally.
    /// </summary>
    private bool isBuy;
    private float clickTime;
    private int clickNum;
    private bool isClick;

    public bool isBuyOk;//是否购买了6元档位金币只用于文本区分说明，实际效果见isBuy
    public ParticleSystem eff_gold;

    public void Start()
    {
        instance = this;
        eff_gold.gameObject.SetActive(false);
        p_planeBlack.SetActive(false);
    }

    public void open()
    {
        // When isOn[42] is 0 the popup stays closed and the previous round's state is left
        // untouched.
        if (MarketingController.Instance.isOn[42] == 0) return;

        isBuy = false;
        isBuyOk = false;
        isClick = false;
        num = 0;
        clickNum = 0;
        t_click_num.text = "x0";
        i_zhizhen.transform.rotation = Quaternion.Euler(Vector3.zero);
        // The spin always runs to completion, so goldTimeEnd still fires five seconds later even
        // after goldTimeEnd2 has already switched to the offer.
        i_zhizhen.transform.DOLocalRotate(new Vector3(0, 0, -360), 5, RotateMode.FastBeyond360)
        .OnComplete(() => { goldTimeEnd(); });
        b_close.SetActive(false);
        b_lingqu.SetActive(true);
        b_queding.SetActive(false);
        i_tile_0.SetActive(true);
        i_tile_1.SetActive(false);
        i_tile_2_end.SetActive(false);
        p_planeBlack.SetActive(true);
    }

    public void Update()
    {
        // Example: three clicks within 2 s give clickNum 3 while clickTime is at most 2, so the
        // offer opens. Two clicks followed by a pause past 2 s zero both counters, and timing
        // waits for the next click.
        if (isClick && clickNum > 0)
        {
            clickTime += Time.deltaTime;
            if (clickTime <= 2 && clickNum > 2)
            {
                goldTimeEnd2();
            }
            else if (clickTime > 2)
            {
                clickNum = 0;
                clickTime = 0;
            }
        }
    }

    public void click()
    {
        isClick = true;
        clickNum++;
        num += 50;
        eff_gold.gameObject.SetActive(true);
        eff_gold.Play();
        t_click_num.text = "x" + num;
    }

    private void goldTimeEnd()
    {
        if (isBuy)
        {
            t_price.SetActive(true);
            // With the offer active the text shows buyNum plus giveNum of shop entry 2 instead of
            // the tapped tally.
            t_click_num.text = "x" + (GameData.Data_ShopGold2[2].buyNum + GameData.Data_ShopGold2[2].giveNum);
        }
        else
        {
            t_price.SetActive(false);
            t_click_num.text = "x" + num;
        }
        b_close.SetActive(true);
        b_lingqu.SetActive(false);
        b_queding.SetActive(true);
        i_tile_0.SetActive(false);
        i_tile_1.SetActive(false);
        i_tile_2_end.SetActive(true);
    }

    public void buy()
    {
        if (isBuy)
        {
            // If isOn[19] is 1 or the SDK has already succeeded, item 9's success callback runs
            // directly; otherwise billing for item 9 starts.
            if (MarketingController.Instance.isOn[19] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
            {
                SDKControl._Instance.successCallBack(9);
            }
            else
            {
                SDKControl.onBilling(9);
            }
        }
        else
        {
            buySuccess();
        }
    }

    private void goldTimeEnd2()
    {
        isBuy = true;
        isClick = false;
        t_click_num.text = "x" + (GameData.Data_ShopGold2[2].buyNum + GameData.Data_ShopGold2[2].giveNum);
        b_close.SetActive(true);
        b_lingqu.SetActive(false);
        b_queding.SetActive(true);
        i_tile_0.SetActive(false);
        i_tile_1.SetActive(true);
        i_tile_2_end.SetActive(false);
        t_price.SetActive(true);
    }

    public void buySuccess()
    {
        if (num > 0)
        {
            // Example: with num 200 the message adds 200 plus 60 (30 percent) to the shop entry's
            // amounts, but only num is added to the player's gold below.
            if (isBuy && isBuyOk)
            {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("恭喜获得金币" + (GameData.Data_ShopGold2[2].buyNum + GameData.Data_ShopGold2[2].giveNum + num + (int)(num * 0.3f)) + "！");
            }
            else
            {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("恭喜获得金币" + num + "！");
            }
            GameBean.player_gold += num;
            BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        }
        // close runs even when nothing was tapped.
        close();
    }

    public void close()
    {
        num = 0;
        clickNum = 0;
        isBuy = false;
        isBuyOk = false;
        isClick = false;
        eff_gold.gameObject.SetActive(false);
        p_planeBlack.SetActive(false);
    }
}
