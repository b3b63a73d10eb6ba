/*
 * Runs the game's server requests for notices, leaderboards, score upload, nickname change, prize
 * queries and contact submission as coroutines on one scene instance. Each public http_ method
 * starts a private coroutine. The coroutine waits for the end of the frame, checks reachability,
 * calls a synchronous FHttp method and parses the JSON reply with LitJson, where a code of 0 means
 * success. Results go into UIActivity, GameingUIController or static fields. The leaderboard lists
 * and score strings are static and shared. The isGetRankList flags, set after a score upload, make
 * the next leaderboard fetch refresh instead of reusing the cached lists.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;

public class MySeverData : MonoBehaviour {

	private static MySeverData instance;

	/// <summary>
	/// The instance is set in Awake, so Instance() returns null until an object has awakened, and
	/// the most recently awakened object replaces any earlier one.
	/// </summary>
	public void Awake()
	{
		instance = this;
	}

	public static MySeverData Instance(){
		return instance;
	}

	void Start () {
	
	}


	/** 获取当前公告*/
	public void http_Notice() {
		// Each notice request also starts the prize-record query as a separate coroutine.
		StartCoroutine (getNotice());
		http_getWinner ();
	}
		
	/* 获取自己的排行*/
	public void http_getMyTop() {
		// The request is skipped when cached rows exist and no refresh is flagged. It runs when
		// the cache is empty or isGetRankList is true, and only the world-list fetches clear that
		// flag.
		if (myRanks.Count != 0 && !isGetRankList)
			return;

		StartCoroutine (getMyTop ());
	}

	/** 获取世界排行列表*/
	public void http_getWorldTop() {
		if (worldRanks.Count != 0 && !isGetRankList)
			return;

		StartCoroutine (getWorldTop ());
	}

	/* 新 获取自己的排行*/
	public void http_getMyTop_NewZBS() {
		// Uses the same cache rule as http_getMyTop, but with the second leaderboard's list and
		// flag.
		if (myRanks_NewZBS.Count != 0 && !isGetRankList_NewZBS)
			return;

		StartCoroutine (getMyTop_NewZBS ());
	}

	/** 新 获取世界排行列表*/
	public void http_getWorldTop_NewZBS() {
		if (worldRanks_NewZBS.Count != 0 && !isGetRankList_NewZBS)
			return;

		StartCoroutine (getWorldTop_NewZBS());
	}

	/** 修改昵称*/
	public void http_getNewName(string newName) {
		StartCoroutine (getNewName (newName));
	}

	/** 查询活动中奖记录*/
	public void http_getWinner() {
		StartCoroutine (getWinner());
	}


	/** 输入中奖手机号*/
	public void http_getPhoneNum(string phone) {
		StartCoroutine (getPhoneNum (phone));
	}
	/** 上传新飞机分数*/
	public void http_getNewScore(string score, string cheat) {
		// isPlay_NewZBS chooses which leaderboard's best score is compared. Only a score strictly
		// above the stored best is uploaded, so 120 against a best of 100 uploads and 100 against
		// 100 does not. Otherwise the score is recorded locally and the end panel opens at once. A
		// non-numeric score or best makes int.Parse throw.
		if (isPlay_NewZBS) {
			if (int.Parse (score) > int.Parse (uds_historyScore_NewZBS)) {
				StartCoroutine (getNewScore (score,UIActivity.Instance.getCheck()));
			} else {
				uds_currentScore_NewZBS = score;
				GameingUIController.Instance.openTiaozhanEnd ();
			}

		} else {
			if (int.Parse (score) > int.Parse (uds_historyScore)) {
				StartCoroutine (getNewScore (score,UIActivity.Instance.getCheck()));
			} else {
				uds_currentScore = score;
				GameingUIController.Instance.openTiaozhanEnd ();
			}
		}
	}

	/** 查询qb活动是否开启*/
	public void http_getQB() {
		StartCoroutine (getQB());
	}

	/** 输入中奖qq号*/
	public void http_getQQNum(string qqNum) {
		StartCoroutine (getQQNum (qqNum));
	}

	//判断是否联网
	public static bool IsHttpConnection()
	{
		// This reports reachability only, not whether the server answers. Every branch logs at
		// error level, and any reachable network type returns true.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (Application.internetReachability.Equals(NetworkReachability.ReachableViaCarrierDataNetwork))
			{
				Debug.LogError("HttpUtility==>IsHttpConnection: Data NetWork");
			}
			else if (Application.internetReachability.Equals(NetworkReachability.ReachableViaLocalAreaNetwork))
			{
				Debug.LogError("HttpUtility==>IsHttpConnection: Wife NetWork");
			}
			else
			{
				Debug.LogError("HttpUtility==>IsHttpConnection: unknown NetWork");
			}

			return true;
		}else{
			Debug.LogError("HttpUtility==>IsHttpConnection: Not NetWork");
			return false;
		}
	}

	/** 获取当前公告*/
	private IEnumerator getNotice() {
		// Every coroutine here first waits for the end of the current frame, so the synchronous
		// request starts after that frame has rendered.
		yield return new WaitForEndOfFrame();

		if (IsHttpConnection ()) {
			// FHttp returns the raw reply text. Parse errors, missing keys and a non-numeric code
			// all end up in the catch below.
			String st = FHttp.http_getNotice ();
			try {
				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse (mJsonData ["code"].ToString ());
				if (code == 0) {
					// Only the first entry of activitys is read. A status of "0" stores the group
					// id, fills the notice texts with ^ turned into line breaks and opens the
					// notice; any other status marks the event as ended.
					JsonData mj = mJsonData ["object"] ["activitys"] [0];
					GameBean.zbsState = mj ["status"].ToString();
					if (GameBean.zbsState.Equals("0")) {
						SDKControl.groupId = mj ["id"].ToString ();
						UIActivity.Instance.t_infor.text = mj ["pic"].ToString ().Replace ("^", "\n");
						UIActivity.Instance.t_guize.text = mj ["name"].ToString ().Replace ("^", "\n");
						UIActivity.Instance.openGonggao ();
					} else {
						UIActivity.Instance.isEndZBS = true;
					}

				} else {
					Debug.Log ("获取公告失败!code!=0");
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("获取公告失败!");
				}
			}  
			catch (Exception e) {
				Debug.Log ("获取公告异常->失败!" + e);
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("获取公告失败!");
			}
		} else {
			Debug.Log ("http_Notice==>网络不通!");
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("网络不通!");
		}
	}

	/**获取我的排行列表*/
	private IEnumerator getMyTop() {
		yield return new WaitForEndOfFrame();

		if (IsHttpConnection ()) {
			String st = FHttp.http_getMyTop ();
			try {
				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					JsonData jsonList = mJsonData ["object"] ["ranks"];
					// The list is cleared before it is refilled. If a row fails to parse, myRanks
					// stays partly filled and setMyRankData is not called.
					myRanks.Clear ();
					if (jsonList.Count > 0) {
						for (int i = 0; i < jsonList.Count; i++) {	
							RankData rank = new RankData ();
							rank.rank = jsonList [i] ["rankMax"].ToString ();
							rank.name = jsonList [i] ["nickname"].ToString ();
							rank.score = jsonList [i] ["score"].ToString ();
							// The uid key is optional. Casting to IDictionary tests for it first,
							// because reading a missing key from JsonData would throw and abort
							// the whole list.
							if(((IDictionary)jsonList[i]).Contains("uid"))
								rank.uid = jsonList [i] ["uid"].ToString ();

							// The feijiID key must be present and numeric, or parsing of the whole
							// list fails.
							rank.iconId = int.Parse ( jsonList[i]["feijiID"].ToString ());
							myRanks.Add (rank);
						}
					}
					UIActivity.Instance.setMyRankData (myRanks);
				} else {
					Debug.Log ("获取我的排行失败!code!=0");
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("获取我的排行失败!");
				}
			}  
			catch (Exception e) {
				Debug.Log ("获取我的排行异常->失败!" + e);
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("获取我的排行失败!");
			}
		} else {
			Debug.Log ("http_getMyTop==>网络不通!");
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("网络不通!");
		}
	}

	/**新 获取我的排行列表*/
	private IEnumerator getMyTop_NewZBS() {
		yield return new WaitForEndOfFrame();

		if (IsHttpConnection ()) {
			String st = FHttp.http_getMyTop_NewZBS ();

			try {
				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					JsonData jsonList = mJsonData ["object"] ["ranks"];
					myRanks_NewZBS.Clear ();
					if (jsonList.Count > 0) {
						for (int i = 0; i < jsonList.Count; i++) {	
							RankData rank = new RankData ();
							rank.rank = jsonList [i] ["rankMax"].ToString ();
							rank.name = jsonList [i] ["nickname"].ToString ();
							rank.score = jsonList [i] ["score"].ToString ();
							if(((IDictionary)jsonList[i]).Contains("uid"))
								rank.uid = jsonList [i] ["uid"].ToString ();

							rank.iconId = int.Parse ( jsonList[i]["feijiID"].ToString ());
							myRanks_NewZBS.Add (rank);
						}
					}
					UIActivity.Instance.setMyRankData_NewZBS (myRanks_NewZBS);
				} else {
					Debug.Log ("获取我的排行失败!code!=0");
				}
			}  
			catch (Exception e) {
				Debug.Log ("获取我的排行异常->失败!" + e);
			}
		} else {
			Debug.Log ("http_getMyTop==>网络不通!");
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("网络不通!");
		}
	}
	/*获取世界排行榜*/
	private IEnumerator getWorldTop() {
		yield return new WaitForEndOfFrame();

		if (IsHttpConnection ()) {
			String st = FHttp.http_getWorldTop ();

			try {
				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					JsonData jsonList = mJsonData ["object"] ["ranks"];
					worldRanks.Clear ();
					for (int i = 0; i < jsonList.Count; i++) {	
						RankData rank = new RankData ();
						rank.rank = jsonList [i] ["rankMax"].ToString ();
						rank.name = jsonList [i] ["nickname"].ToString ();
						rank.score = jsonList [i] ["score"].ToString ();
						if(((IDictionary)jsonList[i]).Contains("uid"))
							rank.uid = jsonList [i] ["uid"].ToString ();

						rank.iconId = int.Parse ( jsonList[i]["feijiID"].ToString ());
						worldRanks.Add (rank);
					}
					// Clearing the flag marks the cached lists as fresh, so the next http_getMyTop
					// and http_getWorldTop calls reuse them if they are non-empty.
					isGetRankList = false;
					UIActivity.Instance.setWorldRankData (worldRanks);
				} else {
					Debug.Log (" 获取世界排行失败!code!=0");
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("获取世界排行失败!");
				}
			}  
			catch (Exception e) {
				Debug.Log (" 获取世界排行异常->失败!" + e);
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("获取世界排行失败!");
			}
		} else {
			Debug.Log ("http_getWorldTop==>网络不通!");
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("网络不通!");
		}
	}

	/*新 获取世界排行榜*/
	private IEnumerator getWorldTop_NewZBS() {
		yield return new WaitForEndOfFrame();

		if (IsHttpConnection ()) {
			String st = FHttp.http_getWorldTop_NewZBSTop ();

			try {
				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					JsonData jsonList = mJsonData ["object"] ["ranks"];
					worldRanks_NewZBS.Clear ();
					for (int i = 0; i < jsonList.Count; i++) {	
						RankData rank = new RankData ();
						rank.rank = jsonList [i] ["rankMax"].ToString ();
						rank.name = jsonList [i] ["nickname"].ToString ();
						rank.score = jsonList [i] ["score"].ToString ();
						if(((IDictionary)jsonList[i]).Contains("uid"))
							rank.uid = jsonList [i] ["uid"].ToString ();

						rank.iconId = int.Parse ( jsonList[i]["feijiID"].ToString ());
						worldRanks_NewZBS.Add (rank);
					}
					isGetRankList = false;
					UIActivity.Instance.setWorldRankData (worldRanks_NewZBS);
				} else {
					Debug.Log ("新 获取世界排行失败!code!=0");
				}
			}  
			catch (Exception e) {
				Debug.Log ("新 获取世界排行异常->失败!" + e);
			}
		} else {
			Debug.Log ("http_getWorldTop_New==>网络不通!");
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("网络不通!");
		}
	}
	/** 修改昵称*/
	private IEnumerator getNewName(string newName) {
		yield return new WaitForEndOfFrame();
		if (IsHttpConnection ()) {
			String st = FHttp.http_getNewName (newName);
			try {

				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					string name = mJsonData ["object"] ["newName"].ToString ();
					// The nickname accepted by the server is kept in a static field, and no prompt
					// is shown on success or on failure.
					MySeverData.newName = name;
				} else {
					Debug.Log (" 获取 修改昵称失败!code!=0");
				}
			}  
			catch {
				Debug.Log (" 获取 修改昵称异常->失败!");
			}
		} else {
			Debug.Log ("http_getNewName==>网络不通!");
		}
	}

	/** 查询活动中奖记录*/
	private IEnumerator getWinner() {
		yield return new WaitForEndOfFrame();
		if (IsHttpConnection ()) {
			String st = FHttp.http_getWinner ();
			try {

				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					JsonData award = mJsonData ["object"] ["award"];
					// The prize popup opens only when the award list is non-empty, and it uses the
					// award text of the first entry.
					if (award.Count > 0) {
						UIActivity.Instance.openZbsWin (award [0] ["award"].ToString ());
					}

				} else {
					Debug.Log (" 获取 查询中奖失败!code!=0");
				}
			}  
			catch {
				Debug.Log (" 获取 查询中奖异常->失败!");
			}
		} else {
			Debug.Log ("http_getWinner==>网络不通!");
		}
	}


	/** 输入中奖手机号*/
	private IEnumerator getPhoneNum(string phone) {
		yield return new WaitForEndOfFrame();
		if (IsHttpConnection ()) {
			String st = FHttp.http_getPhoneNum (phone);
			try {

				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("发送手机号码成功！");

				} else {
					Debug.Log (" 获取 发送手机号失败!code!=0");
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("发送手机号码失败！");
				}
			}  
			catch {
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("发送手机号码失败！");
				Debug.Log (" 获取 发送手机号异常->失败!");
			}
		} else {
			// When there is no network this path only logs, while the failure paths above also
			// show a prompt.
			Debug.Log ("http_getPhoneNum==>网络不通!");
		}
	}

	/** 上传新飞机分数*/
	private IEnumerator getNewScore(string score,string cheat) {
		yield return new WaitForEndOfFrame();
		if (IsHttpConnection ()) {
			String st = FHttp.http_getNewScore (score,cheat);
			try {

				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					// On success, the returned score and rank are written to the fields of the
					// active leaderboard. The matching refresh flag is then set, so the next
					// leaderboard fetch reloads, and the end panel opens.
					string currentScore = mJsonData ["object"] ["result"] ["score"].ToString ();
					string historyBast = mJsonData ["object"] ["result"] ["oldRank"].ToString ();
					string myRank = mJsonData ["object"] ["result"] ["rank"].ToString ();
					if (isPlay_NewZBS) {
						uds_currentScore_NewZBS = currentScore;
						uds_myRank_NewZBS = myRank;
						isGetRankList_NewZBS = true;
						GameingUIController.Instance.openTiaozhanEnd ();
					} else {
						uds_currentScore = currentScore;
						uds_myRank = myRank;
						isGetRankList = true;
						GameingUIController.Instance.openTiaozhanEnd ();
					}

					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("上传积分成功!");
				} else {
					Debug.Log (" 获取 上传积分失败!code!=0");
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("上传积分失败!");
					// Every failure of the upload, including no network, shows the retry panel
					// instead of the end panel.
					GameingUIController.Instance.p_retry.SetActive (true);
				}
			}  
			catch {
				Debug.Log (" 获取 上传积分异常->失败!");
				BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("上传积分失败!");
				GameingUIController.Instance.p_retry.SetActive (true);
			}
		} else {
			Debug.Log ("http_getNewScore==>网络不通!");
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("网络不通!");
			GameingUIController.Instance.p_retry.SetActive (true);
		}
	}

	/** 查询qb活动是否开启*/
	private IEnumerator getQB() {
		yield return new WaitForEndOfFrame();
		if (IsHttpConnection ()) {
			String st = FHttp.http_getQB ();
			try {

				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					string qbState = mJsonData ["object"] ["qbState"].ToString ();
					string qbTxt = mJsonData ["object"] ["qbText"].ToString ();
					string mapMax = mJsonData ["object"] ["mapMax"].ToString ();
					// The result is cached in static fields. The panel opens only when qbState is
					// not "-1", and "-1" is also the default value before any reply.
					qb_qbState = qbState;
					qb_qbTxt = qbTxt;
					qb_mapMax = mapMax;
					if (!qbState.Equals ("-1")) {
						UIActivity.Instance.openQQhuodong (qbState, qb_qbTxt, mapMax);
					}
				} else {
					Debug.Log (" 获取 获取qb活动失败!code!=0");
				}
			}  
			catch (Exception e) {
				Debug.Log (" 获取 获取qb活动异常->失败!" + e);
			}
		} else {
			Debug.Log ("http_getQB==>网络不通!");
		}
	}

	/** 输入中奖qq号*/
	private IEnumerator getQQNum(string qqNum) {
		yield return new WaitForEndOfFrame();
		if (IsHttpConnection ()) {
			String st = FHttp.getQQNum (qqNum);
			try {

				JsonData mJsonData = JsonMapper.ToObject (st);
				int code = int.Parse(mJsonData["code"].ToString());
				if (code == 0) {
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("QQ号码上传成功！");

				} else {
					BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText ("发送QQ号码失败！");
					Debug.Log (" 获取 发送qq号码失败!code!=0");
				}
			}  
			catch {
				// A malformed reply is only logged, with no prompt to the player.
				Debug.Log (" 获取  发送qq号码异常->失败!");
			}
		} else {
			Debug.Log ("http_getQQNum==>网络不通!");
		}
	}

	/// <summary>
	/// Returns true only while the personal list is empty; it does not look at isGetRankList or at
	/// the second leaderboard.
	/// </summary>
	public static bool isGetRanks() {
		bool isGet = false;

		if (myRanks.Count == 0) {
			isGet = true;
		}

		return isGet;
	}
	/// <summary>
	/// Both flags start true, so the first fetch of each list always runs even if cached rows
	/// somehow exist.
	/// </summary>
	public static bool isGetRankList = true;
	public static bool isGetRankList_NewZBS = true;
	/// <summary>
	/// Chooses which set of best score, current score and rank fields http_getNewScore and
	/// getNewScore read and write.
	/// </summary>
	public static bool isPlay_NewZBS = false;

	static string notice_txt = "公告";

	static List<RankData> myRanks = new List<RankData>();
	static List<RankData> worldRanks = new List<RankData>();

	static List<RankData> myRanks_NewZBS = new List<RankData>();
	static List<RankData> worldRanks_NewZBS = new List<RankData>();

	static string newName = "玩家";
	static string winnerTxt = "中奖弹框文字内容";

	static string phoneNum = "13000000000";

	/// <summary>
	/// Scores and ranks are kept as strings and parsed with int.Parse when they are compared, so
	/// they must hold plain integers.
	/// </summary>
	public static string uds_currentScore = "0";
	public static string uds_historyScore = "0";
	public static string uds_myRank  = "0";

	public static string uds_currentScore_NewZBS = "0";
	public static string uds_historyScore_NewZBS = "0";
	public static string uds_myRank_NewZBS  = "0";

	static string qb_qbState = "-1";
	static string qb_qbTxt = "qb活动文字内容";
	static string qb_mapMax = "6";

	static string qb_qqNum = "1000000";
}
