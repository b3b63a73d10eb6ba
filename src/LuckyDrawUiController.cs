/*
 * Runs a six-card lucky draw shown after every third level. Open rolls one reward per card from
 * GameData.Data_LuckDraw rows 0–5 and stores them twice: randomLuckDrawId keeps roll order, and
 * randomLuckDrawId2 is used up as cards are revealed. The player picks one card with AwardBtn. A
 * second later showRward shows the first rolled reward on that card and grants it, and a second
 * after that showOtherReward deals the rest randomly onto the other cards. The remainder is
 * offered through AwardAllBtn, and getAllAward grants it. isCanClick and itemIsOpen allow one pick
 * until Open runs again.
 */
using DG.Tweening;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDrawUiController : MonoBehaviour
{
    public static LuckyDrawUiController Instance;

    public SkeletonAnimation[] luckSpineAni;
    public SkeletonAnimation awardBtnSpine;
    public GameObject BG;
    public GameObject luckDrawPanel;
    private bool isCanClick;
    /// <summary>
    /// Index of the picked card into all the per-card arrays.
    /// </summary>
    private int curSelectId;

    public Image[] rewardBack1;
    public Image[] rewardBack2;

    public GameObject awardBtn;
    public GameObject closeBtn;

    public Image[] rewardTypes;//显示奖励图片
    public Text[] rewardNums;//显示奖励数量
    private List<int[]> randomLuckDrawId = new List<int[]>();//格式 是由随机之后的一组 type,num      随机之后的结果
    private List<int[]> randomLuckDrawId2 = new List<int[]>();//格式 是由随机之后的一组 type,num      随机之后的结果
    private LuckDraw data;
    private LuckDraw luckDrawTemp;
    /// <summary>
    /// One flag per card, rebuilt on each Open; AwardBtn ignores cards already flagged.
    /// </summary>
    private List<bool> itemIsOpen = new List<bool>();

    public Image[] brushLightImage;//对应的物品背面有没有闪的光效
    public Text rewardTips;//对应物品出现之前的提示，点击试试运气

    private List<int> rwardType = new List<int>();
    private List<int> rwardNum = new List<int>();

    public Text rewardAllNeedRmb;//gou
    public Text rewardAllNeedRmb_mm;//咪咕

    public Image[] getAllImage;//点击获取全部奖励之后，添加图标到奖品上面
    public GameObject cancelButton;
    public GameObject title2;//完成当前关卡由言之有物变为获得全部奖励

    //资费说明
    public Text t_zifeishuomingMohu;
    public Text t_zifeishuomingQingxi;

    public void showZifeiInfor()
    {
        // isOn[24] is checked first, so when both flags are on only the blurred text is shown.
        if (MarketingController.Instance.isOn[24] == 1)//模糊
        {
            t_zifeishuomingMohu.gameObject.SetActive(true);
        }
        else if (MarketingController.Instance.isOn[25] == 1)//清晰
        {
            t_zifeishuomingQingxi.gameObject.SetActive(true);
        }
    }

    private void Awake()
    {
        Instance = this;
        luckDrawPanel.SetActive(false);
        BG.SetActive(false);
    }

    private void Update()
    {
        // Pressing B opens the panel directly, so the level check in Open is the only gate.
        if (Input.GetKeyDown(KeyCode.B))
        {
            Open();
        }
    }

    public void Open()
    {
        // Example: chapter 1 level 3 gives 1*12+3 = 15, which opens the panel; level 4 gives 16,
        // which hides it.
        if ((GameBean.zhangIndex * 12 + GameBean.guanIndex) % 3 != 0)//如果不是可以打开的关卡
        {
            Close1();
            // BackImage is turned on on both paths, as at the end of Open.
            GameingUIController.Instance.BackImage.gameObject.SetActive(true);
            return;
        }

        GameingUIController.Instance.LuckPanelIsOpen = true;
        awardBtn.SetActive(false);
        title2.SetActive(false);
        closeBtn.SetActive(false);
        cancelButton.SetActive(false);
        rewardAllNeedRmb.gameObject.SetActive(false);
        rewardAllNeedRmb_mm.gameObject.SetActive(false);
        t_zifeishuomingMohu.gameObject.SetActive(false);
        t_zifeishuomingQingxi.gameObject.SetActive(false);

        BG.SetActive(true);
        luckDrawPanel.SetActive(true);
        luckDrawPanel.GetComponent<RectTransform>().localScale = Vector3.zero;
        // The panel starts at zero scale and bounces up to full size in half a second.
        luckDrawPanel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);

        rewardTips.gameObject.SetActive(true);
        isCanClick = true;
        itemIsOpen.Clear();
        randomLuckDrawId.Clear();
        randomLuckDrawId2.Clear();

        //必须随机出6组未领取的奖励，如果随机到的物品都是已领取的，会重新随机这一项
        int typeRandom;
        // Row i supplies card i: val picks one column, and the count is drawn from that column's
        // min to max using MyTools.GetRandomSequence1.
        for (int i = 0; i < 6; i++)
        {
            int[] reward = new int[2];//奖励内容
            int val = MyTools.GetRandomSequence1(0, GameData.Data_LuckDraw[i].id.Length, 1)[0];//本次随机到的id
            reward[0] = GameData.Data_LuckDraw[i].id[val];
            reward[1] = MyTools.GetRandomSequence1(GameData.Data_LuckDraw[i].min[val], GameData.Data_LuckDraw[i].max[val], 1)[0];//对应的数量
            // Row 1 holds bears and row 2 holds skins. When GetBearPet finds nothing left to win,
            // the card falls back to a prop from row 6.
            if (i == 1)//添加小熊
            {
                int bearPetId = GetBearPet(reward[0], val, 1);
                if (bearPetId == -1)//当奖励池里没有未获得的熊了，奖品换成消除道具
                {
                    val = MyTools.GetRandomSequence1(0, GameData.Data_LuckDraw[6].id.Length, 1)[0];
                    reward[0] = GameData.Data_LuckDraw[6].id[val];//本次随机到的id
                    reward[1] = MyTools.GetRandomSequence1(GameData.Data_LuckDraw[6].min[val], GameData.Data_LuckDraw[6].max[val], 1)[0];//对应的数量
                }
                else
                {
                    reward[0] = bearPetId;
                }
            }
            if (i == 2)//添加皮肤
            {
                int bearPetId = GetBearPet(reward[0], val, 2);
                if (bearPetId == -1)//当皮肤池里没有未解锁的皮肤了，解奖品换成消除道具
                {
                    val = MyTools.GetRandomSequence1(0, GameData.Data_LuckDraw[6].id.Length, 1)[0];
                    reward[0] = GameData.Data_LuckDraw[6].id[val];//本次随机到的id
                    reward[1] = MyTools.GetRandomSequence1(GameData.Data_LuckDraw[6].min[val], GameData.Data_LuckDraw[6].max[val], 1)[0];//对应的数量
                }
                else
                {
                    reward[0] = bearPetId;
                }
            }
            randomLuckDrawId.Add(reward);
            // randomLuckDrawId2 is cleared at the start of Open, so it holds only this opening's items.
            randomLuckDrawId2.Add(reward);
        }

        // Each card is reset face down, with its reward hidden and its spine looping action_0.
        for (int i = 0; i < randomLuckDrawId.Count; i++)
        {
            itemIsOpen.Add(false);
            rewardBack1[i].gameObject.SetActive(false);
            rewardBack2[i].gameObject.SetActive(false);
            getAllImage[i].gameObject.SetActive(false);
            rewardTypes[i].gameObject.SetActive(false);
            rewardNums[i].gameObject.SetActive(false);
            brushLightImage[i].gameObject.SetActive(false);//把物品里面的本身涂层光效隐藏，显示spine动画做的涂层
            luckSpineAni[i].gameObject.SetActive(true);
            luckSpineAni[i].AnimationName = "action_0";
            luckSpineAni[i].loop = true;
            luckSpineAni[i].Reset();
        }
        GameingUIController.Instance.BackImage.gameObject.SetActive(true);
        // The full-set price texts use price index 2, the same index that AwardAllBtn passes to
        // unlock.
        rewardAllNeedRmb.text = SDKControl.priceDescription(2);
        rewardAllNeedRmb_mm.text = SDKControl.priceDescription(2);

        t_zifeishuomingMohu.text = "￥" + SDKControl.curprice[2];
        t_zifeishuomingQingxi.text = "￥" + SDKControl.curprice[2];
    }

    /// <summary>
    /// A bear id counts as unowned when it is 7–9 and player_Lv[bId-6] is below 0; a skin id counts
    /// when it is above 9 and player_petLv[bId-10] is below 0. Otherwise the search steps to the
    /// next column of the row, wrapping around. It stops with -1 when it reaches a -1 id or when
    /// random passes twice the row length. Example: with 5 ids and val 2, it checks columns 3, 4,
    /// 0, 1 and so on until random passes 10.
    /// </summary>
    private int GetBearPet(int bId, int random, int index)//用于随机获得熊和皮肤，如果这个熊是已经获得的，则会重新随机
    {
        if (index == 1 && bId < 10 && bId > 6 && GameBean.player_Lv[bId - 6] < 0)//5只小熊中还有没被获得的
        {
            return bId;
        }
        if (index == 2 && bId > 9 && GameBean.player_petLv[bId - 10] < 0)//5个熊的皮肤中是否还有没获得的
        {
            return bId;
        }
        random++;
        bId = GameData.Data_LuckDraw[index].id[random % GameData.Data_LuckDraw[index].id.Length];
        if (bId == -1)//如果随机到的是-1，那么就是判定为道具添加，直接返回
        {
            return bId;
        }
        if (random > GameData.Data_LuckDraw[index].id.Length * 2)//当随机到的次数超过2轮之后，就跳出本次随机
        {
            return -1;
        }
        return GetBearPet(bId, random, index);
    }

    //当点击某一个物品的时候，显示奖励的图片---id==-1时表示 是在播放随机动画时，从随机奖品中随机抽出奖品显示，否则-是摸哪个了，就显示哪个奖品，其余的显示随机出来的奖品
    private void setPanelData(int id)
    {
        // With a card id, the loop jumps to that card, uses entry 0 (the first rolled reward) and
        // breaks after one card. With -1, every card except the picked one gets a random remaining
        // entry.
        for (int i = 0; i < 6; i++)
        {
            if (id == -1 && curSelectId == i) continue;//当curSelectId==i时不让中奖动画影响到已经中奖后的奖品显示

            int RandomId = MyTools.GetRandomSequence1(0, randomLuckDrawId2.Count, 1)[0];

            if (id != -1)
            {
                i = id;
                RandomId = 0;
            }//使用每组的第一个，也就是点击那一个物品所中的奖励，都是把第一组随机到的数字拿出后，再使用输入第一组的方式，从数字下标0开始即可总能对应
            rewardTypes[i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[randomLuckDrawId2[RandomId][0]];
            rewardNums[i].text = "X" + randomLuckDrawId2[RandomId][1];

            // Reward ids 7, 9, 11, 12 and 13 get the shine overlay and a 73 px icon; all others
            // are 59 px.
            if (randomLuckDrawId2[RandomId][0] == 7 || randomLuckDrawId2[RandomId][0] == 9 || randomLuckDrawId2[RandomId][0] == 11 || randomLuckDrawId2[RandomId][0] == 12 || randomLuckDrawId2[RandomId][0] == 13)
            {
                brushLightImage[i].gameObject.SetActive(true);
                rewardTypes[i].rectTransform.sizeDelta = new Vector2(73, 73);
            }
            else
            {
                rewardTypes[i].rectTransform.sizeDelta = new Vector2(59, 59);
            }
            // Removing the used entry stops any reward from being shown twice; the five cards left
            // use up the five remaining entries.
            randomLuckDrawId2.RemoveAt(RandomId);

            luckSpineAni[i].gameObject.SetActive(true);
            luckSpineAni[i].AnimationName = "action_0";
            luckSpineAni[i].loop = true;
            luckSpineAni[i].Reset();

            if (id != -1) break;
        }
    }

    //打开之后所有物品从背面翻过来，显示所需物品需要摇奖所需内容
    private void showRward()
    {
        setPanelData(curSelectId);
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_open_poker);
        // When isOn[20] and isOn[23] are both 0 the plain price text is used, otherwise the _mm
        // one; either shows only when isShowRmbInShop is set.
        if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
        {
            rewardAllNeedRmb.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            rewardAllNeedRmb_mm.gameObject.SetActive(false);
        }
        else
        {
            rewardAllNeedRmb.gameObject.SetActive(false);
            rewardAllNeedRmb_mm.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        }
        // The other cards play action_1 once, while the picked card hides its spine and shows its
        // revealed back.
        for (int i = 0; i < luckSpineAni.Length; i++)
        {
            if (i == curSelectId) continue;

            luckSpineAni[i].AnimationName = "action_1";
            luckSpineAni[i].loop = false;
            luckSpineAni[i].Reset();
        }
        rewardTypes[curSelectId].gameObject.SetActive(true);
        rewardNums[curSelectId].gameObject.SetActive(true);

        luckSpineAni[curSelectId].gameObject.SetActive(false);
        rewardBack1[curSelectId].gameObject.SetActive(true);

        rwardNum.Clear();
        rwardType.Clear();
        // Only reward 0 is granted here, matching the picked card; getAllAward skips it for that
        // reason.
        rwardType.Add(randomLuckDrawId[0][0]);
        rwardNum.Add(randomLuckDrawId[0][1]);
        StartCoroutine(GameDataController.s_gameDataController.RewardShow(rwardType, rwardNum, true, 0));

        // Invoke finds the method by its string name, so renaming showOtherReward would stop this
        // call without a compile error.
        Invoke("showOtherReward", 1);
    }

    //随机结束的时候显示自己抽中的奖励，其余奖励点击隐藏
    private void showOtherReward()
    {
        setPanelData(-1);
        rwardType.Clear();
        rwardNum.Clear();
        // isOn[21] decides whether the close button or the cancel button is shown.
        if (MarketingController.Instance.isOn[21] == 0)
            closeBtn.SetActive(true);
        else
        {
            cancelButton.SetActive(true);
        }
        for (int i = 0; i < rewardBack1.Length; i++)
        {
            if (i == curSelectId) continue;
            rewardBack2[i].gameObject.SetActive(true);
            getAllImage[i].gameObject.SetActive(true);

            luckSpineAni[i].gameObject.SetActive(false);
            rewardTypes[i].gameObject.SetActive(true);
            rewardNums[i].gameObject.SetActive(true);
        }

        awardBtn.SetActive(true);
        title2.SetActive(true);

        // The buy-all button plays action_1 unless both flags are 0 and prices are hidden, in
        // which case it plays action_0.
        if (MarketingController.Instance.isOn[20] == 0 && MarketingController.Instance.isOn[23] == 0)
        {
            if (BearMainController.s_bearMainController.isShowRmbInShop)
            {
                awardBtnSpine.AnimationName = "action_1";
            }
            else
            {
                awardBtnSpine.AnimationName = "action_0";
            }
        }
        else
        {
            awardBtnSpine.AnimationName = "action_1";
        }
        awardBtnSpine.loop = true;
        awardBtnSpine.Reset();
        showZifeiInfor();
    }

    public void AwardBtn(int id)//点击某一个物品，点击之后，随机展示摇奖过程，如果尝试完刷新页面之后，摇奖是不能用的
    {
        // A card that is already open is rejected first, then any click after the first pick.
        if (itemIsOpen[id])
        {
            return;
        }
        if (!isCanClick)
        {
            return;
        }
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_open_poker);
        curSelectId = id;
        isCanClick = false;//点击之后 ，就不能再点击其他按钮了，直到重新打开界面
        itemIsOpen[id] = true;
        luckSpineAni[id].AnimationName = "action_3";
        luckSpineAni[id].loop = false;
        luckSpineAni[id].Reset();
        rewardTips.gameObject.SetActive(false);
        // The reveal waits one second for the action_3 flip; the string name must match showRward.
        Invoke("showRward", 1);
    }

    public void AwardAllBtn()
    {
        AudioController.Instance.PlayGameSound(AudioController.Instance.m_ui_clickClip);
        // This only starts unlock 2; the rewards are granted in getAllAward.
        MarketingController.Instance.unlock(2);
    }

    //用于完成关卡之后，领取所有奖励
    public void getAllAward()
    {
        rwardNum.Clear();
        rwardType.Clear();
        for (int i = 0; i < randomLuckDrawId.Count; i++)
        {
            // Entries 1–5 are granted, since entry 0 was granted when the card was picked.
            if (i == 0) continue;
            rwardType.Add(randomLuckDrawId[i][0]);
            rwardNum.Add(randomLuckDrawId[i][1]);
        }

        Shop.Instance.openShowSucc("成功购买全部奖励！");
        StartCoroutine(GameDataController.s_gameDataController.RewardShow(rwardType, rwardNum, true, 0));
        // The panel shrinks over 0.3 s and is then hidden by Close1.
        luckDrawPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => { Close1(); });
    }

    public void Close()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        luckDrawPanel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => { Close1(); });
    }

    /// <summary>
    /// Hides without animation; Open uses it for levels that are not eligible, and the shrink
    /// tweens call it when they finish.
    /// </summary>
    private void Close1()
    {
        BG.SetActive(false);
        luckDrawPanel.SetActive(false);
    }
}
