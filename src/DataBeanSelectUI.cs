/*
 * Drives the level-select screen. init registers the static instance, fills each chapter map's
 * level buttons from GameBean.beanZhang and creates the list that tracks spawned progress bars.
 * Each frame, Update copies power, gold and diamond into their texts and places the chest progress
 * bars over the 3D chests. setChestsProcess must run after init, because it uses
 * lastProcessItemList. It despawns the previous bars, spawns one per chest of the current chapter
 * and fills processList, which setProcessPos reads. buyItem and showChestsInfo read the static
 * data tables; buyItem also changes the player's currency and prop counts.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;
using UnityEngine.UI;
public class DataBeanSelectUI : MonoBehaviour
{

	public static DataBeanSelectUI s_dataBeanSelectUI = null;
	public Canvas canvas;
	public Camera camera3d;
	public Text p_power_level;
	public Text p_gold_level;
	public Text p_diamond_level;
	public Text levelStarNum;  //选择关卡获得的总星星数
	/// <summary>
	/// ColseAllAnimtor is the only place in this class that raises this event.
	/// </summary>
	public delegate void SelectLevelBtnItemClick(int id);
	public static event SelectLevelBtnItemClick SelectLevelBtnItemClickevent;

	public Transform[] map;//每张关卡地图
	public Transform[] chestsParent;//所有关卡宝箱父物体
	public Transform chestsProcessTran;//宝箱进度条父物体
	List<GameObject> lastProcessItemList;//上个进度条列表
	public Texture[] selectBtnBaseTex;//改变关卡按钮表面上的贴图用到的图片得数组
	public Shader[] grey;
	public Transform bagEff;//背包貌似已经没有使用了
	int ind;

	/// <summary>
	/// setMapData runs before lastProcessItemList is created, which is fine because it never reads
	/// that list. The loading controller is advanced only after the maps are filled.
	/// </summary>
	public void init()
	{
		s_dataBeanSelectUI = this;
		setMapData();
		lastProcessItemList = new List<GameObject>();
		BearMainController.s_bearMainController.loadingUiController.NextStep();
		bagEff.gameObject.SetActive (false);
	}
	
	void setShopData()
    {

    }

	// Update is called once per frame
	public void Update()
    {
		// The text is rebuilt only when it differs from the plain "power/max" form. When power is
		// above max or at zero, the text carries color tags and never equals that form, so it is
		// rebuilt every frame.
		if (p_power_level.text != GameBean.player_power + "/" + GameBean.player_powerMax) {
			if (GameBean.player_power > GameBean.player_powerMax) {
				p_power_level.text = "<color=#3fa2ffff>" + GameBean.player_power + "</color>/" + GameBean.player_powerMax;
			} else if (GameBean.player_power == 0) {
				p_power_level.text = "<color=#ef5d5dff>" + GameBean.player_power + "</color>/" + GameBean.player_powerMax;
			} else {
				p_power_level.text = GameBean.player_power + "/" + GameBean.player_powerMax;
			}
		}
		if (p_gold_level.text != (GameBean.player_gold + "")) {
			p_gold_level.text = GameBean.player_gold + "";
		}
		if (p_diamond_level.text != (GameBean.player_diamond + "")) {
			p_diamond_level.text = GameBean.player_diamond + "";
		}
		// Runs every frame because the chests are 3D objects, so their screen position depends on
		// camera3d.
		setProcessPos();
	}



	/**
	 * 设置选关界面地图
	 */
	public void setMapData()
    {

		LobbyUIController.s_lobbyUIController.SetSelectEffect();
		// Chapter i uses map[i], and level j is found by child name, e.g. chapter 1 level 3 looks
		// up Map_1_3. The first missing name ends the inner loop, so the remaining levels of that
		// chapter are not initialised.
		for (int i = 0; i < GameBean.beanZhang.Count; i++)
        {
            for (int j = 0; j < GameBean.beanZhang[i].guan.Count; j++)
            {
                BeanGuan guan = GameBean.beanZhang[i].guan[j];

				//找到此朱张节对应的地图（即章节地图）下的各个关卡
				Transform t1 = map[i].Find("Map_" + i + "_" + j);
				if(t1 == null)
                {
					break;
                }
				else
                {
					// Hands the saved level state, the level index and the chapter index to the
					// button.
					t1.GetComponent<SelectLevelBtnItem>().Init(guan.state, j, i);
				    
				}
			

			}

        }
    }

	/**
	 * 得到总星数
	 * param zhangIndex 章节的序号 
	 */

	public void setLevelStarNum(int zhangIndex)
    {
		int num = 0;   //统计本章节共有多少颗星

		//确认选中的章节是否合理
		if (zhangIndex >= GameBean.beanZhang.Count) {
			return;
		}
		BeanZhang bz = GameBean.beanZhang [zhangIndex];
		for (int i = 0; i < bz.guan.Count; i++)
        {
            BeanGuan bg = bz.guan[i];
            // Only positive states count as stars, e.g. states 3, 2, 0 and -1 give a total of 5.
            if (bg.state > 0)
            {
                num += bg.state;
            }
        }
        levelStarNum.text = num + "";
    }


	//购买道具
	public void buyItem(int id)
	{

		// These counters and red dots update before the price check, so they advance even when the
		// purchase is refused for lack of currency.
		GameDataController.s_gameDataController.AddDayMission (7, 1);   //每日任务中对应使用道具的次数需要增加
		GameDataController.s_gameDataController.AddChengjiu(6, 1);      //使用道具这一项成就计数器加1	
		DayMissionController.s_dayMissionController.InitRedTip();

		DataShopItem item = GameData.DATA_ShopItem [id];

		// priceType 0 charges gold and 1 charges diamonds; any other type buys nothing.
		switch (item.priceType) {
		case 0:	


			// Refuses only when the balance would go negative, so an exact balance is allowed,
			// e.g. 500 gold for a price of 500 leaves 0.
			if (GameBean.player_gold - item.price < 0) {
				MarketingController.Instance.ShowBuy (MarketingController.MarketId.gold20000_9);   //当金币不足时，推送购买金币提示信息
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("所需金币不足！");
				return;
			}

			//此时，本地玩家扣除道具对应的金币，并且玩家使用的道具数量加1.
			GameBean.player_propNum [id] += 1;
			GameBean.player_gold -= item.price;

			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("成功购买一个 <color=#FF0000>" + item.name + "</color>");

			break;
		case 1:
			

			if (GameBean.player_diamond - item.price < 0) {
				MarketingController.Instance.ShowBuy (MarketingController.MarketId.diamond2000_6);  //当钻石不足时，推送购买钻石提示信息
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("所需钻石不足！");
				return;
			}

			GameBean.player_propNum[id] += 1;
			GameBean.player_diamond -= item.price;
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("成功购买一个 <color=#FF0000>" + item.name + "</color>");


			break;
		default:
			break;
		}
	}
	//上一个宝箱进度
	internal void ClearProcess()
	{
		// Returns every tracked bar to the pool; the caller empties the list afterwards.
		for (int i=0; i<lastProcessItemList.Count; i++) {
			BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject (lastProcessItemList[i]);
		}
	}

	/**
	 * 开启宝箱详情
	 * param chests 点击的是那个宝箱
	 */
public GameObject showChestsRewardInfoPanel;
	public void showChestsInfo(GameObject chests)
	{
		showChestsRewardInfoPanel.SetActive (true);
		ChestsRewardTipInfo chestsRewardTipInfo = showChestsRewardInfoPanel.GetComponent<ChestsRewardTipInfo> ();

		chestsItem = chests.GetComponent<ChestsItem> ();
		int id = chestsItem.chestsID;
		int zhangID = LobbyUIController.s_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex;
		// chestsID 0, 1 and 2 select the matching box reward columns of the current chapter. Any
		// other id leaves the panel holding its previous reward data.
		switch (id)
		{
		case 0:
			chestsRewardTipInfo.rewardTypeStr = GameData.DATA_ZhangBase [zhangID].boxAwardType1;
			chestsRewardTipInfo.rewardNumStr = GameData.DATA_ZhangBase [zhangID].boxAwardNum1;
			chestsRewardTipInfo.setInfo();
			break;
		case 1:
			chestsRewardTipInfo.rewardTypeStr = GameData.DATA_ZhangBase [zhangID].boxAwardType2;
			chestsRewardTipInfo.rewardNumStr = GameData.DATA_ZhangBase [zhangID].boxAwardNum2;
			chestsRewardTipInfo.setInfo();
			break;
		case 2:
			chestsRewardTipInfo.rewardTypeStr = GameData.DATA_ZhangBase [zhangID].boxAwardType3;
			chestsRewardTipInfo.rewardNumStr = GameData.DATA_ZhangBase [zhangID].boxAwardNum3;
			chestsRewardTipInfo.setInfo();
			break;

		}
		Vector2 v2;
		// Projects the chest's world position to the screen through camera3d, then converts it to
		// canvas-local coordinates, and places the panel 80 units above that point. If the
		// conversion fails, the panel keeps its old position.
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (canvas.transform as RectTransform,
			camera3d.WorldToScreenPoint (chests.transform.position), canvas.worldCamera, out v2)) {
			showChestsRewardInfoPanel.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (v2.x, v2.y + 80, 0);
		}

	}


	/**
	 * 关闭宝箱信息
	 */
	public void  CloseChestsInfoPanel()
	{
		showChestsRewardInfoPanel.SetActive (false);
	}

	Transform chestsItemParent;
	ChestsItem chestsItem;
	List<GameObject> processList;
	/**
	 * 设置宝箱进度
	 */
	public void setChestsProcess()
	{
		// Despawning and then clearing ensures lastProcessItemList holds only the bars spawned
		// below.
		ClearProcess ();
		lastProcessItemList.Clear ();
		processList = new List<GameObject> ();
		// The chapter index selects both the chest parent and the ZhangBase row, so chestsParent
		// must have an entry for every chapter used.
		int index = LobbyUIController.s_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex;
		chestsItemParent = chestsParent [index];
		GameObject spawn = null;
		ChestsProcessItem item =null;
		//获得此关卡章节的的宝箱星数需求
		int needstar1 = GameData.DATA_ZhangBase [index].boxOpenNeedStar1;
		int needstar2 = GameData.DATA_ZhangBase [index].boxOpenNeedStar2;
		int needstar3 = GameData.DATA_ZhangBase [index].boxOpenNeedStar3;

		//以数组的形式记录某个章节下的宝箱状态    0：未达到需求星数     1：可领取    2：已领取
		int[] boxState = GameBean.beanZhang [index].boxState; 
		//获得本章节共有多少星星
		int starNum = BearMainController.s_bearMainController.GameDataControllerMemory.getStarNum (index);

		//宝箱状态是有本章节章节共拥有的星数和宝箱所需星数决定的；
		//即便本章节所有的关卡通关了，但是可能就是达不到宝箱的需求星数
		for (int i = 0; i < chestsItemParent.childCount; i++)
        {

			spawn = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName ("chestProcessItem");


			// The chest's id is its child index, which showChestsInfo later maps to a reward
			// column.
			chestsItem = chestsItemParent.GetChild (i).GetComponent<ChestsItem> ();
			chestsItem.chestsID = i;
			switch (i) {
			case 0:
				chestsItem.setChestsState (boxState [i], needstar1, starNum);
				item = spawn.GetComponent<ChestsProcessItem> ();
				item.IniFunc (starNum,needstar1);
				break;
			case 1:
				chestsItem.setChestsState (boxState [i], needstar2, starNum);
				item = spawn.GetComponent<ChestsProcessItem> ();
				item.IniFunc (starNum,needstar2);
				break;
			case 2:
				chestsItem.setChestsState (boxState [i], needstar3, starNum);
				item = spawn.GetComponent<ChestsProcessItem> ();
				item.IniFunc (starNum,needstar3);
				break;
			}

			processList.Add (spawn);
			lastProcessItemList.Add (spawn);
			// SetParent keeps the world transform by default, so the local scale is reset to one
			// afterwards.
			spawn.transform.SetParent (chestsProcessTran);

			spawn.transform.localScale = Vector3.one;
		}
		spawn = null;
		item = null;
	}
	public Vector3 chestsBoxPosOffse;
	private void setProcessPos()
	{
		// When no canvas is assigned, it falls back to the Canvas on the parent of the lobby menu
		// UI.
		if (canvas == null) {
			canvas = LobbyUIController.s_lobbyUIController.menuUI.transform.parent.GetComponent<Canvas> ();
		}
		// processList stays null until setChestsProcess first runs.
		if (processList == null) {
			return;
		}
		if (processList.Count <= 0) {
			return;
		}
		// processList[i] pairs with child i of chestsItemParent, in the same order
		// setChestsProcess spawned them. Each bar sits 3 units below the chest's projected point,
		// shifted by chestsBoxPosOffse.
		for (int i = 0; i < processList.Count; i++)
        {
			Vector2 v2;
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle (canvas.transform as RectTransform,
				    camera3d.WorldToScreenPoint(chestsItemParent.GetChild (i).position), canvas.worldCamera, out v2)) {
				processList [i].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3(v2.x,v2.y-3,0)+chestsBoxPosOffse; 
			}
		
    	}
	}
	internal void ColseAllAnimtor(int id)
	{
		// The null check skips raising the event when no handler is attached.
		if (SelectLevelBtnItemClickevent != null) {
			SelectLevelBtnItemClickevent (id);
		}
	
	}
}
