/*
 * Runs the activity UI: a notice panel, a leaderboard with world and personal tabs, a phone
 * sign-up window and a QQ reward panel. Other code reaches it through the static Instance set in
 * Awake. The rank-setting methods rebuild the tab lists from the RankData they are given and keep
 * the current user's rows so renames show at once. A coroutine raises a refresh flag every 30
 * seconds, which RefreshRank consumes to limit rank reloads. enterGame resets the per-run counters
 * and start time that getCheck later writes into its report string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIActivity : MonoBehaviour
{
	/// <summary>
	/// Static flags shared with other code. enterGame sets isPlayZBS true and isPlayStart false.
	/// </summary>
	public static bool isPlayZBS = false;
	public static bool isPlayStart = false;
	public static bool isPlayLeiTaiSai = false;

	public static UIActivity Instance;

	/// <summary>
	/// True while the leaderboard or QQ panel is open. The close methods and enterGame clear it.
	/// </summary>
	public bool isOpenPlane = false;
	//信息公告
	public GameObject p_gonggao;
	public Text t_infor;
	public Text t_mName;
	/// <summary>
	/// Raised by runtimeRefresh and cleared by RefreshRank when it allows a reload.
	/// </summary>
	private bool isRefresh;

	//排行榜面板
	public GameObject p_paihang;
	public GameObject lable_l;
	public GameObject lable_r;
	public Toggle label_shijie;
	public Toggle label_wode;
	public GameObject scrollViewL;
	public GameObject scrollViewR;
	//预估排名
	public GameObject i_yugu_l;
	public GameObject i_yugu_r;
	public GameObject itemPaihang;
	public GameObject loading;
	public GameObject t_tipsMy;
	//排行榜规则
	public Text t_guize;
	//昵称输入
	public InputField if_nameInput;
	/// <summary>
	/// Stays true until openPaihang resets it, so switching back to the personal tab shows the tip
	/// again.
	/// </summary>
	private bool isTipsMy = false;//判断是否显示无数据提示
	/// <summary>
	/// Rows kept so changeName can update the shown name in place without asking for the lists
	/// again.
	/// </summary>
	private ItemPaiHang mRankIP;//我的排行显示对象
	private ItemPaiHang mWorldRankIP;//世界的排行显示对象

	//指定赛报名
	public GameObject p_zbsShuru;
	public Text t_mingci;
	public Text t_phoneNum;
	public bool isEndZBS;
	//QQ活动
	public GameObject p_qqhuodong;
	public GameObject p_qqshuruhaoma;
	public GameObject b_lingqu;
	public GameObject b_bunenglingqu;
	public GameObject b_yilingqu;
	public Image i_progress;
	public Text t_qqDay;
	public Text t_qqInfor;
	public Text t_qqProgress;
	public Text qqNum;


	/// <summary>
	/// Captured in enterGame and reported as d0 by getCheck.
	/// </summary>
	private DateTime startTime;
	/// <summary>
	/// Zeroed in enterGame. getCheck reports them as l0, l2 and f.
	/// </summary>
	public int item1Num = 0, item2Num = 0, rebornNum = 0;
	public int playerID = 0;

	public void Awake ()
	{
		// The most recently awakened component becomes the shared Instance.
		Instance = this;
	}
	
	void Start ()
	{
		p_gonggao.SetActive (false);
		p_paihang.SetActive (false);
		p_qqhuodong.SetActive (false);
		p_qqshuruhaoma.SetActive (false);
		
		p_zbsShuru.SetActive (false);
		t_tipsMy.SetActive (false);

		StartCoroutine (runtimeRefresh ());
	}

	/// <summary>
	/// Sets isRefresh before its first wait, so the first RefreshRank after Start is allowed at
	/// once. After that the flag returns every 30 seconds for as long as the coroutine runs.
	/// </summary>
	IEnumerator runtimeRefresh ()
	{
		while (true) {
			isRefresh = true;
			yield return new WaitForSeconds (30);
		}
	}

	public void setInfor (string infor)
	{
		t_infor.text = infor;
		openGonggao ();
	}

	public void openGonggao ()
	{
		p_gonggao.SetActive (true);
	}

	public void closeGonggao ()
	{
		p_gonggao.SetActive (false);
	}

	/// <summary>
	/// Shows the leaderboard with its loading indicator, then asks MySeverData for both rank lists.
	/// </summary>
	public void enterActivity ()
	{
		Instance.openPaihang ();
		MySeverData.Instance ().http_getMyTop ();
		MySeverData.Instance ().http_getWorldTop ();
		closeGonggao ();
	}

	public void openPaihang ()
	{
		isOpenPlane = true;
		p_paihang.SetActive (true);
		loading.SetActive (true);
		isTipsMy = false;
		// Starts on the personal tab and shows the saved nickname in both the input field and the
		// label.
		label_toggle (1);
		label_wode.isOn = true;

		if_nameInput.text = GameBean.nickName;
		t_mName.text = GameBean.nickName;
	}

	public void closePaihang ()
	{
		p_paihang.SetActive (false);
		isOpenPlane = false;
	}

	/// <summary>
	/// id 0 means the world tab and 1 means the personal tab. Everything is hidden first, and only
	/// the requested tab is shown if its toggle is on. The loading indicator is hidden only when
	/// that list already has rows.
	/// </summary>
	public void label_toggle (int id)
	{
		lable_l.SetActive (true);
		lable_r.SetActive (true);

		i_yugu_l.SetActive (false);
		i_yugu_r.SetActive (false);
		scrollViewL.SetActive (false);
		scrollViewR.SetActive (false);
		t_tipsMy.SetActive (false);

		if (id == 0 && label_shijie.isOn) { //世界
			lable_l.SetActive (false);
			i_yugu_l.SetActive (true);
			scrollViewL.SetActive (true);
			// The list rows live under the scroll view's first child.
			if (scrollViewL.transform.GetChild (0).childCount > 0)
				loading.SetActive (false);
		} else if (id == 1 && label_wode.isOn) { //个人
			lable_r.SetActive (false);
			i_yugu_r.SetActive (true);
			scrollViewR.SetActive (true);
			if (scrollViewR.transform.GetChild (0).childCount > 0)
				loading.SetActive (false);
			if (isTipsMy)
				t_tipsMy.SetActive (true);
		}
	}

	public void setWorldRankData (List<RankData> data)
	{
		// Destroy takes effect at the end of the frame, so the child count stays stable during
		// this backward loop.
		for (int i = scrollViewL.transform.GetChild (0).childCount - 1; i >= 0; i--) {
			Destroy (scrollViewL.transform.GetChild (0).GetChild (i).gameObject);
		}
		
		for (int i = 0; i < data.Count; i++) {
			RankData rd = data [i];
			ItemPaiHang ipp = (Instantiate (itemPaihang) as GameObject).GetComponent<ItemPaiHang> ();
			// Remembers the row whose uid matches the signed-in user, for changeName.
			if (SDKControl.uid.Equals (rd.uid)) {
				mWorldRankIP = ipp;
			}
			ipp.setData (rd.iconId, rd.rank, rd.name, rd.score, rd.uid);
			// SetParent keeps world placement by default, so scale and anchored position are reset
			// afterwards to sit the row in the list.
			ipp.transform.SetParent (scrollViewL.transform.GetChild (0));
			ipp.transform.localScale = Vector3.one;
			(ipp.transform as RectTransform).anchoredPosition3D = Vector3.zero;
		}

		loading.SetActive (false);
	}

	public void setMyRankData (List<RankData> data)
	{
		loading.SetActive (false);
		// An empty list shows the no-data tip and returns before clearing, so rows from an earlier
		// load stay visible.
		if (data.Count <= 0) {
			isTipsMy = true;
			t_tipsMy.SetActive (true);
			return;
		}

		for (int i = scrollViewR.transform.GetChild (0).childCount - 1; i >= 0; i--) {
			Destroy (scrollViewR.transform.GetChild (0).GetChild (i).gameObject);
		}
		
		for (int i = 0; i < data.Count; i++) {
			RankData rd = data [i];
			ItemPaiHang ipp = (Instantiate (itemPaihang) as GameObject).GetComponent<ItemPaiHang> ();
			if (SDKControl.uid.Equals (rd.uid)) {
				mRankIP = ipp;
				// Also caches the user's rank and score in MySeverData's statics.
				MySeverData.uds_myRank = rd.rank;//存储我的排名
				MySeverData.uds_historyScore = rd.score;
			}
			ipp.setData (rd.iconId, rd.rank, rd.name, rd.score, rd.uid);
			ipp.transform.SetParent (scrollViewR.transform.GetChild (0));
			ipp.transform.localScale = Vector3.one;
			(ipp.transform as RectTransform).anchoredPosition3D = Vector3.zero;
		}
	}

	/// <summary>
	/// Same flow as setMyRankData, but the rank and score go to the NewZBS statics.
	/// </summary>
	public void setMyRankData_NewZBS (List<RankData> data)
	{
		loading.SetActive (false);
		if (data.Count <= 0) {
			isTipsMy = true;
			t_tipsMy.SetActive (true);
			return;
		}
		
		for (int i = scrollViewR.transform.GetChild (0).childCount - 1; i >= 0; i--) {
			Destroy (scrollViewR.transform.GetChild (0).GetChild (i).gameObject);
		}
		
		for (int i = 0; i < data.Count; i++) {
			RankData rd = data [i];
			ItemPaiHang ipp = (Instantiate (itemPaihang) as GameObject).GetComponent<ItemPaiHang> ();
			if (SDKControl.uid.Equals (rd.uid)) {
				mRankIP = ipp;
				MySeverData.uds_myRank_NewZBS = rd.rank;//存储我的排名
				MySeverData.uds_historyScore_NewZBS = rd.score;
			}
			ipp.setData (rd.iconId, rd.rank, rd.name, rd.score, rd.uid);
			ipp.transform.SetParent (scrollViewR.transform.GetChild (0));
			ipp.transform.localScale = Vector3.one;
			(ipp.transform as RectTransform).anchoredPosition3D = Vector3.zero;
		}
	}

	public void changeName ()
	{
		// The name is read from the t_mName label. It is rejected if empty or if GameData.isMinGan
		// flags it.
		if (string.IsNullOrEmpty (t_mName.text)) {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("名字不能为空！");
			return;
		}

		if (GameData.isMinGan (t_mName.text)) {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("存在敏感字不能使用，请修改！");
			return;
		}

		GameBean.nickName = t_mName.text;
		//直接调用昵称相关函数 修改我的排行显示
		if (mRankIP != null) {
			mRankIP.playerName.text = GameBean.nickName;
		}
		if (mWorldRankIP != null) {
			mWorldRankIP.playerName.text = GameBean.nickName;
		}
		// Saves the new nickname locally after the cached rows are updated.
		GameDataController.s_gameDataController.localDataController.SaveLocalBean ();


		BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("昵称修改成功！");
	}

	public void enterGame ()
	{
		// When the competition has ended, only a notice is shown and nothing else changes.
		if (isEndZBS) {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("活动已经结束了！正在颁奖中！");
			return;
		}

		// A negative level for the selected player makes the run fall back to player 0.
		if (GameBean.player_Lv [GameBean.player_selectPlayerID] < 0) {
			GameBean.player_selectPlayerID = 0;
		}

		// Starts the run record that getCheck reports: start time, zeroed counters and the chosen
		// player.
		startTime = DateTime.Now;
		item1Num = 0;
		item2Num = 0;
		rebornNum = 0;
		isPlayZBS = true;
		isPlayStart = false;
		playerID = GameBean.player_selectPlayerID;
		isOpenPlane = false;
		GuideController.Instance.isCanClick3DObj = true;
		SelectLevelController.instince.m_lobbyUIControllerMemory.m_selectLevelControllerMemory = null;
		// Clears the lobby's level-select reference, then ends the lobby process.
		SelectLevelController.instince.m_lobbyUIControllerMemory.m_lobbyProcessMemory.EndProcess ();
		p_paihang.SetActive (false);
	}

	public void RefreshRank ()
	{
		// When isRefresh is set, it is cleared and the MySeverData rank-list flags are raised.
		// Otherwise a wait prompt is shown. The requests below are sent in both cases.
		if (isRefresh) {
			isRefresh = false;
			MySeverData.isGetRankList = true;
			MySeverData.isGetRankList_NewZBS = true;
		} else {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("请稍等片刻在刷新！");
		}

		// MySeverData.isPlay_NewZBS decides whether the NewZBS rank endpoints or the regular ones
		// are used.
		if (MySeverData.isPlay_NewZBS) {
			MySeverData.Instance ().http_getMyTop_NewZBS ();
			MySeverData.Instance ().http_getWorldTop_NewZBS ();
		} else {
			MySeverData.Instance ().http_getMyTop ();
			MySeverData.Instance ().http_getWorldTop ();
		}
	}


	public void openZbsWin (string txt)
	{
		t_mingci.text = txt;
		p_zbsShuru.SetActive (true);
	}
	
	public void closeZbsWin ()
	{
		p_zbsShuru.SetActive (false);
	}

	public void sendPhoneNum ()
	{
		if (string.IsNullOrEmpty (t_phoneNum.text)) {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("手机号不能为空！");
			return;
		}

		// Only a minimum of 11 characters is checked before sending.
		if (t_phoneNum.text.Length < 11) {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("手机号长度错误！");
			return;
		}

		MySeverData.Instance ().http_getPhoneNum (t_phoneNum.text);
		closeZbsWin ();
	}

	/// <summary>
	/// QQ活动
	/// </summary>
	public void openQQhuodong (string state, string txt, string progressMax)
	{
		isOpenPlane = true;
		// txt must contain '~'. For example "3~a^b" gives day "3" and info "a", newline, "b".
		string[] ss = txt.Split ('~');
		t_qqDay.text = ss [0];
		t_qqInfor.text = ss [1].Replace ("^", "\n");
		// Fill is progress over the parsed maximum, for example progress 5 with "10" gives 0.5.
		i_progress.fillAmount = GameBean.getGuanJindu () / float.Parse (progressMax);
		t_qqProgress.text = GameBean.getGuanJindu () + "/" + progressMax;
		p_qqhuodong.SetActive (true);
		b_lingqu.SetActive (false);
		b_bunenglingqu.SetActive (false);
		b_yilingqu.SetActive (false);
		// Below the maximum, the cannot-claim button shows. Otherwise state "0" shows claim and
		// "1" shows already claimed. Any other state leaves all three buttons hidden.
		if (GameBean.getGuanJindu () < int.Parse (progressMax)) {
			b_bunenglingqu.SetActive (true);
		} else if (state.Equals ("0")) {
			b_lingqu.SetActive (true);
		} else if (state.Equals ("1")) {
			b_yilingqu.SetActive (true);
		}
	}
	public void closeQQhuodong ()
	{
		p_qqhuodong.SetActive (false);
		isOpenPlane = false;
	}

	public void qqLingqu ()
	{
		openShuruQQhao ();
	}

	public void openShuruQQhao ()
	{
		p_qqshuruhaoma.SetActive (true);
	}

	public void closeShuruQQhao ()
	{
		p_qqshuruhaoma.SetActive (false);
	}

	public void qqQueren ()
	{
		if (string.IsNullOrEmpty (qqNum.text)) {
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("QQ号不能为空！");
			return;
		}

		// Sends the QQ number and then closes both the input window and the QQ panel.
		MySeverData.Instance ().http_getQQNum (qqNum.text);
		closeShuruQQhao ();
		closeQQhuodong ();
	}

	public string getCheck ()
	{
		string ss = string.Empty;
		// Builds a semicolon-separated key:value string. It reads indices 0 to 3 of the level and
		// pet-level arrays, plus the score from GameingUIController. Both times use DateTime's
		// default formatting.
		ss = "c:" + SDKControl.cid + ";v:" + SDKControl.ver + ";p0:" + GameBean.player_Lv [0] + ";p1:" + GameBean.player_Lv [1] + ";p2:" + GameBean.player_Lv [2] + ";p3:" + GameBean.player_Lv [3]
		+ ";c0:" + GameBean.player_petLv [0] + ";c1:" + GameBean.player_petLv [1] + ";c2:" + GameBean.player_petLv [2] + ";c3:" + GameBean.player_petLv [3]
		+ ";l0:" + item1Num + ";l2:" + item2Num + ";f:" + rebornNum
		+ ";t:" + GameBean.player_selectPlayerID + ";s:" + GameingUIController.Instance.zbs_scores
		+ ";d0:" + startTime + ";d1:" + DateTime.Now;
		return ss;
	}
}
