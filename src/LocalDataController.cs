/*
 * Stores the player's save as a JSON string in PlayerPrefs, reconciles it with a copy held on a
 * server, and fetches updated files when a connection exists. InitLocalBean drives the sequence:
 * LoadLocalBean reads the stored JSON, applies it and, when connected, checks for update files; a
 * worker thread then sends the local save to the server, keeps the reply in serverbeanStr and sets
 * isLoadFinish to 1. A caller that polls getIsLoadFinish then calls
 * setDataInGame_serviceDownLoadFinish, which chooses the server or the local JSON, applies it
 * through DeserializeLocalBean and sets the flag to 2. SaveLocalBean writes the game state back,
 * including when the component is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class LocalDataController : MonoBehaviour
{
	private const string beanName = "localbean.txt";
	
	/// <summary>
	/// Set by Initlization.
	/// </summary>
	internal GameDataController m_gameDataController;
	
	/// <summary>
	/// Assigned in LoadLocalBean and read by ResponseLoadFileList and by the worker thread, so
	/// LoadLocalBean has to run before either of them.
	/// </summary>
	private GameSystemController gameSystem;
	
	/// <summary>
	/// Folder for downloaded files, chosen in Initlization; on platforms other than the Windows
	/// editor and Android it stays null.
	/// </summary>
	public string downLoadDatapath;
	
	private string upGroudVersion = "0.0.0.0";
	
	private string upGroudDownLoadLsitStr = string.Empty;
	
	/// <summary>
	/// Load progress polled through getIsLoadFinish: -1 while loading, 1 once the server push
	/// thread has ended, 2 once a save has been applied to GameBean. The value 1 is written from
	/// the worker thread.
	/// </summary>
	private int isLoadFinish = -1;
	
	/// <summary>
	/// Parsed update reply. Its "object" entry (upGroudInfo) holds "fileVOs" and "newVer", and
	/// DownLoadFile reads newVer again after the last file arrives.
	/// </summary>
	private IDictionary upGroudDic;
	private int code;
	private IDictionary upGroudInfo;
	
	/// <summary>
	/// Entries still waiting to download. DownLoadFile removes each entry once it succeeds, so the
	/// list shrinks as files arrive.
	/// </summary>
	public IList fileVos;
	private static Dictionary<string, int> ft;
	private static Dictionary<string, int> fu;
	/// <summary>
	/// Raw reply from pushLocalBean; stays empty when there is no connection.
	/// </summary>
	public string serverbeanStr = string.Empty;
	public string localBeanStr = string.Empty;
	/// <summary>
	/// Counter sent to the server with the save. It is read from the "ram" key, set to 0 when no
	/// save exists, and incremented in PlayerPrefs by setDataInGame_serviceDownLoadFinish.
	/// </summary>
	public int ram = 1;
	public bool m_isConnect;
	
	/// <summary>
	/// Used as the DES initialization vector by both EncryptDES and DecryptDES.
	/// </summary>
	private static byte[] Keys = new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

	public static string keyss = "CHANGEME";

	
	
	/// <summary>
	/// Keeps the controller reference and picks the download folder: Assets/Resources/DownLoad in
	/// the Windows editor, the persistent data folder on Android.
	/// </summary>
	internal void Initlization(GameDataController gameDataController)
	{
        m_gameDataController = gameDataController;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            downLoadDatapath = Application.dataPath + "/Resources/DownLoad/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            downLoadDatapath = Application.persistentDataPath + "/";
        }
	}
	
	public void ClearLocalBean()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// The current GameBean state is written whenever this component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		SaveLocalBean();
	}
	
	/// <summary>
	/// Serializes the in-memory GameBean and replaces the "localbean" key. Save flushes PlayerPrefs
	/// to disk immediately.
	/// </summary>
	public void SaveLocalBean()
	{
		string tempJson = GameBean.s_gameBean.ToJson();
		PlayerPrefs.DeleteKey("localbean");
		PlayerPrefs.SetString("localbean", tempJson);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// 对比版本.
	/// </summary>
	private void ResponseLoadFileList()
    {
        // Sends the channel, game version, game id and current update version in a blocking call,
        // so the frame waits for the JSON reply.
        upGroudDownLoadLsitStr = FHttp.httpGetVersionWithPost(gameSystem.channelUid, gameSystem.gameVer, gameSystem.gameUid, upGroudVersion);      
       
         IDictionary tempDic001 = (IDictionary)MiniJSON.Json.Deserialize(upGroudDownLoadLsitStr);


        // A reply with an "error" key ends the method with no state change, because both switch
        // branches do nothing.
        if (tempDic001.Contains("error"))
        {
            switch (tempDic001["error"].ToString())
            {
                case "connectToServer": //连接服务器失败                    
                    break;
                default:                 
                    break;
            }
        }
        else
        {
            upGroudDic = (IDictionary)MiniJSON.Json.Deserialize(upGroudDownLoadLsitStr);

            // A nonzero code stops here, leaving fileVos and upGroudInfo as they were.
            code = int.Parse(upGroudDic["code"].ToString());
            if (code != 0)
            {
                return;
            }
            upGroudInfo = (IDictionary)upGroudDic["object"];


            // Each entry carries an "id" and a "name", which DownLoadFile passes to httpGetFile.
            fileVos = (IList)upGroudInfo["fileVOs"];

            downLoadMaxCount = fileVos.Count;          

            // When there are files, newVer is stored only after the last one downloads; when there
            // are none, it is stored at once. If a download fails, the old version is kept and the
            // next run requests the same list again.
            if (downLoadMaxCount > 0)
            {
                StartCoroutine(DownLoadFile(fileVos));
            }
            else
            {
                PlayerPrefs.SetString("upGroudVersion", upGroudInfo["newVer"].ToString());
                PlayerPrefs.Save();
            }
        }
    }

    private IEnumerable IeResponseLoadFileList()
    {
        yield return new WaitForSeconds(1);
    }
	
	/// <summary>
	/// Counts download attempts, including failed ones. Together with downLoadMaxCount it gives
	/// progress, for example 2 of 5.
	/// </summary>
	internal int downLoadCount;
	internal int downLoadMaxCount;
	
	/// <summary>
	/// Downloads the first entry, removes it on success and starts a new coroutine for the
	/// remainder, so files are fetched one at a time in list order. With three entries, three
	/// coroutines run, and the third one stores newVer. httpGetFile has already finished before the
	/// yield, so the yield only moves the result check to a later frame.
	/// </summary>
	private IEnumerator DownLoadFile(IList list)
	{
		IDictionary loadFile = (IDictionary)list[0];

		int id = int.Parse(loadFile["id"].ToString());

		string fileName = loadFile["name"].ToString();
		
		string loadResult = FHttp.httpGetFile(id, fileName);
		downLoadCount++;

		yield return loadResult;
		// A null result ends the chain: the entry stays in the list, and newVer is not stored.
		if (loadResult != null)
		{
			list.Remove(loadFile);
			
			if (list.Count > 0)
			{
				StartCoroutine(DownLoadFile(list));
			}
			else
			{
				PlayerPrefs.SetString("upGroudVersion", upGroudInfo["newVer"].ToString());
				PlayerPrefs.Save();
			}
		}
	}
	
	/// <summary>
	/// Resets the flag, loads on the main thread, then starts the server push on a new thread. The
	/// order matters because the thread reads gameSystem and localBeanStr, which LoadLocalBean
	/// sets.
	/// </summary>
	public void InitLocalBean()
	{
		isLoadFinish = -1;
		
		LoadLocalBean();
		
		Thread thread = new Thread(new ThreadStart(LoadLocalBean_service));
		thread.Start();
	}
	
	/// <summary>
	/// Polled by callers. 1 means the server push has ended, or was skipped when offline; 2 means
	/// the save has been applied.
	/// </summary>
	public int getIsLoadFinish()
	{
		return isLoadFinish;
	}
	
	/// <summary>
	/// With a stored save, applies it and restores ram and the update version. Without one, takes
	/// the JSON of the current in-memory GameBean as the save to send and sets ram to 0. When
	/// connected, it then runs the blocking update check.
	/// </summary>
	public void LoadLocalBean()
	{
		gameSystem = GameSystemController.Instance;
		if (PlayerPrefs.HasKey("localbean"))
		{
			localBeanStr = PlayerPrefs.GetString("localbean");
			DeserializeLocalBean(localBeanStr);
			ram = PlayerPrefs.GetInt("ram");
			upGroudVersion = PlayerPrefs.GetString("upGroudVersion");
			// GetString returns an empty string for a missing key, which has length 0 and so
			// resets the version.
			if (upGroudVersion.Length < 2)
			{
				upGroudVersion = "0.0.0.0";
			}
		}
		else
		{
			localBeanStr = GameBean.s_gameBean.ToJson();
			upGroudVersion = "0.0.0.0";
			ram = 0;
        }
        if (BearMainController.s_bearMainController.isConnect)
        {
            ResponseLoadFileList();
        }
	}
	
	/// <summary>
	/// Runs on the worker thread. When connected, it sets the server URL and sends gold, the first
	/// player_Lv entry, diamonds, device and user ids, the local JSON and ram. isLoadFinish becomes
	/// 1 whether or not a request was made, so the poller can always move on.
	/// </summary>
	private void LoadLocalBean_service()
	{
        if (BearMainController.s_bearMainController.isConnect)
        {
            Contant.setURL(Contant.serverUrl);

            serverbeanStr = FHttp.pushLocalBean(GameBean.player_gold.ToString(),
                    GameBean.player_Lv[0].ToString(),
                    GameBean.player_diamond.ToString(),
                    gameSystem.mac,
                    gameSystem.gameUid,
                    gameSystem.uid,
                    gameSystem.channelUid,
                    localBeanStr, "" + ram);
        }
        isLoadFinish = 1;
	}
	
	/// <summary>
	/// Picks the JSON that becomes the game state. If the outer code is 0 and the inner object code
	/// is also 0, the local save is kept and the stored ram goes up by 1. Any other inner code
	/// takes user.tag as the save and stores the server's ram plus 1; for example, server ram 7
	/// becomes 8 locally. In every other case localBeanStr stays unchanged.
	/// </summary>
	public void setDataInGame_serviceDownLoadFinish()
	{
        // 链接上服务器就从服务器获取文件
        if (BearMainController.s_bearMainController.isConnect)
        {
            IDictionary tempDic001 = (IDictionary)MiniJSON.Json.Deserialize(serverbeanStr);

            // loggerr collects a trace line at each stage of this check.
            BearMainController.s_bearMainController.loggerr += string.Format(
                   "向服务器获取存档1, 服务器返回来的存档：{0}", serverbeanStr);

            // 判断返回的存档字符串是否合法
            if (tempDic001.Contains("code"))
            {
                BearMainController.s_bearMainController.loggerr += string.Format(
                   "向服务器获取存档2：");
                if (int.Parse(tempDic001["code"].ToString()) == 0)
                {
                    BearMainController.s_bearMainController.loggerr += string.Format(
                   "向服务器获取存档3：");
                    IDictionary tempDic002 = ((IDictionary)tempDic001["object"]);

                    IDictionary tempDic003 = (IDictionary)tempDic002["user"];

                    int sss = int.Parse(tempDic002["code"].ToString());

                    if (sss == 0)
                    {
                        PlayerPrefs.SetInt("ram", PlayerPrefs.GetInt("ram") + 1);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        tempDic003 = (IDictionary)tempDic002["user"];

                        localBeanStr = (string)(tempDic003["tag"]);
                        PlayerPrefs.SetInt("ram", int.Parse(tempDic003["ram"].ToString()) + 1);
                        PlayerPrefs.Save();
                    }
                }
            }
            else if (tempDic001.Contains("error"))
            {
                switch (tempDic001["error"].ToString())
                {
                    case "connectToServer": //连接服务器失败                    
                        break;
                    default:
                        break;
                }
            }
        }

        // Applies whichever JSON was chosen: the server tag, or the local save when the server
        // reply was not used or there was no connection.
        DeserializeLocalBean(localBeanStr);


        // A save that already has gold but guide step 0 gets curGuideId 2.
        if (GameBean.player_gold != 0&&GameBean.curGuideId==0)
        {
            GameBean.curGuideId = 2;
        }

        // Signals to the poller that GameBean now holds the loaded save.
        isLoadFinish = 2;
    }
	
	/// <summary>
	/// Writes every field of a save JSON into GameBean's static state. Text without "player_Lv" is
	/// replaced by the stored save. Lists of numbers are underscore-separated, so "3_1_0" puts 3, 1
	/// and 0 into player_Lv[0..2]; later slots keep their old values, and more parts than slots
	/// throws. List entries map to GameBean slots by position, not by id.
	/// </summary>
	private void DeserializeLocalBean(string _localBean)
	{
		if (!_localBean.Contains("player_Lv"))
		{
			_localBean = PlayerPrefs.GetString("localbean");
		}
		
        // The mission list is rebuilt from the stored save rather than from _localBean: one
        // DATA_DayMission entry is added per stored mission, taken by index.
        if (PlayerPrefs.HasKey("localbean"))
		{
			GameData.ToDayMissions.Clear();
			
			string tempStr = PlayerPrefs.GetString("localbean");
			
			IDictionary tempDic001 = (IDictionary)MiniJSON.Json.Deserialize(tempStr);
			
			IList missionList = (IList)tempDic001["beanRenwu"];
			
			for(int i = 0; i < missionList.Count; i++)
			{
				GameData.ToDayMissions.Add(GameData.DATA_DayMission[i]);
			}
		}
		
		IDictionary tempDic = (IDictionary)MiniJSON.Json.Deserialize(_localBean);
		
		_localBean = string.Empty;
		
		string[] tempStr2 = tempDic["player_Lv"].ToString().Split('_');
		
		for (int i = 0; i < tempStr2.Length; i++)
		{
			GameBean.player_Lv[i] = int.Parse(tempStr2[i]);
		}

		string[] tempStr3 = tempDic["player_petLv"].ToString().Split('_');
		
		for (int i = 0; i < tempStr3.Length; i++)
		{
			GameBean.player_petLv[i] = int.Parse(tempStr3[i]);

		}


		string[] tempStr4 = tempDic["player_propNum"].ToString().Split('_');
		for (int i = 0; i < tempStr4.Length; i++)
		{
			GameBean.player_propNum[i] = int.Parse(tempStr4[i]);

		}


		int tempInt = int.Parse(tempDic["player_gold"].ToString());
		GameBean.player_gold = tempInt;

		int tempInt2 = int.Parse(tempDic["player_diamond"].ToString());
		GameBean.player_diamond = tempInt2;

		int tempInt3 = int.Parse(tempDic["player_power"].ToString());
		GameBean.player_power = tempInt3;

		int tempInt4 = int.Parse(tempDic["player_powerMax"].ToString());
		GameBean.player_powerMax = tempInt4;			
			
		int tempInt5 = int.Parse(tempDic["player_powerTime"].ToString());
		GameBean.player_powerTime = tempInt5;

		int tempInt6 = int.Parse(tempDic["player_selectPlayerID"].ToString());
		GameBean.player_selectPlayerID = tempInt6;
			
		int tempInt7 = int.Parse(tempDic["player_selectPetID"].ToString());
        GameBean.player_selectPetID = tempInt7;

		int tempInt8 = int.Parse(tempDic["player_vipLv"].ToString());
			
        GameBean.player_vipLv = tempInt8;
		
		int tempInt9 = int.Parse(tempDic["player_loginCount"].ToString());
		GameBean.player_loginCount = tempInt9;
		
		GameBean.player_lastLoginTime = tempDic["player_lastLoginTime"].ToString();
		
		int tempInt10 = int.Parse(tempDic["player_huoyue"].ToString());
		GameBean.player_huoyue = tempInt10;
		
		string[] tempStr11 = tempDic["player_huoyueState"].ToString().Split('_');
		for (int i = 0; i < tempStr11.Length; i++)
		{
			GameBean.player_huoyueState[i] = int.Parse(tempStr11[i]);
		}
		
		// For each chapter: id, state, award state and box states, then for each "guan" entry its
		// id, state and two underscore lists of challenge states and progress.
		IList tempList1 = (IList)tempDic["beanZhang"];
		IDictionary tempDic1 = null;
		IList tempList2 = null;
		IDictionary tempDic2 = null;
		
		for (int i = 0; i < tempList1.Count; i ++)
		{
			tempDic1 = (IDictionary)tempList1[i];
			GameBean.beanZhang[i].id = int.Parse(tempDic1["id"].ToString());
			GameBean.beanZhang[i].state = int.Parse(tempDic1["state"].ToString());
			GameBean.beanZhang[i].collectAwardState = int.Parse(tempDic1["collectAwardState"].ToString());
			
			string[] boxStateStr = (string[])tempDic1["boxState"].ToString().Split('_');
			for(int k = 0;k<boxStateStr.Length;k++)
			{
				GameBean.beanZhang[i].boxState[k] = int.Parse(boxStateStr[k]);
			}
			
			tempList2 = (IList)tempDic1["guan"];
			for (int j = 0; j < tempList2.Count; j ++)
			{
				tempDic2 = (IDictionary)tempList2[j];
				GameBean.beanZhang[i].guan[j].id = int.Parse(tempDic2["id"].ToString());
				GameBean.beanZhang[i].guan[j].state = int.Parse(tempDic2["state"].ToString());
				
				string[] tempStr1 = (string[])tempDic2["tiaozhanState"].ToString().Split('_');
				for(int k = 0;k<tempStr1.Length;k++)
				{
					GameBean.beanZhang[i].guan[j].tiaozhanState[k] = int.Parse(tempStr1[k]);
				}
				
				string[] progressStr = (string[])tempDic2["tiaozhanProgress"].ToString().Split('_');
				for(int k = 0;k<progressStr.Length;k++)
				{
					GameBean.beanZhang[i].guan[j].tiaozhanProgress[k] = int.Parse(progressStr[k]);
				}
			}
		}
		
		// Each collection's progress list is cleared and refilled, so its length follows the save.
		IList tempList3 = (IList)tempDic["beanCollect"];
		IDictionary tempDic3 = null;
		for (int i = 0; i < tempList3.Count; i ++)
		{
			tempDic3 = (IDictionary)tempList3[i];
			GameBean.beanCollect[i].id = int.Parse(tempDic3["id"].ToString());
			
			string[] collectStr = (string[])tempDic3["progress"].ToString().Split('_');
			GameBean.beanCollect[i].process.Clear();
			for (int j = 0; j < collectStr.Length; j ++)
			{
				GameBean.beanCollect[i].process.Add(int.Parse(collectStr[j]));
			}
		}
		
		IList tempList4 = (IList)tempDic["beanChengjiu"];
		IDictionary tempDic4 = null;
		for (int i = 0; i < tempList4.Count; i ++)
		{
			tempDic4 = (IDictionary)tempList4[i];
			GameBean.beanChengjiu[i].id = int.Parse(tempDic4["id"].ToString());
			GameBean.beanChengjiu[i].progress = int.Parse(tempDic4["progress"].ToString());
			GameBean.beanChengjiu[i].state = int.Parse(tempDic4["state"].ToString());
		}
		
		// beanDayMission is cleared and rebuilt with new BeanDayMission objects, in save order.
		IList tempList5 = (IList)tempDic["beanRenwu"];
		IDictionary tempDic5 = null;
		GameBean.beanDayMission.Clear();
		for (int i = 0; i < tempList5.Count; i ++)
		{
			tempDic5 = (IDictionary)tempList5[i];
			BeanDayMission tempMission = new BeanDayMission();
			
			tempMission.id = int.Parse(tempDic5["id"].ToString());
			tempMission.progress = int.Parse(tempDic5["progress"].ToString());
			tempMission.state = int.Parse(tempDic5["state"].ToString());
			
			GameBean.beanDayMission.Add(tempMission);
		}
		
		// Email ids are comma-separated. An empty string leaves alreadyRead as it was instead of
		// clearing it.
		string tempStr12 = tempDic["player_alreadyEmails"].ToString();
		if (tempStr12.Length >= 1)
		{
			string[] emailStr = tempStr12.ToString().Split(',');
			GameBean.alreadyRead.Clear();
			for (var i = 0; i < emailStr.Length; i++)
			{
				GameBean.alreadyRead.Add(int.Parse(emailStr[i]));
			}
		}
		
		GameBean.player_isBuyBear3 = int.Parse(tempDic["isBuyBear3"].ToString());

       
        GameBean.player_buyGoldCount = int.Parse(tempDic["player_buyGoldCount"].ToString());

		GameBean.player_buyPowerCount = int.Parse(tempDic["player_buyPowerCount"].ToString());

		GameBean.player_isFirstLogin = int.Parse(tempDic["player_isFirstLogin"].ToString());

        int tep_zhang = int.Parse(tempDic["player_zhangIndex"].ToString());
        GameBean.zhangIndex = tep_zhang;

        int tep_guan = int.Parse(tempDic["player_guanIndex"].ToString());
        GameBean.guanIndex = tep_guan;


		// powerDate is stored as DateTime ticks; initPowerTime runs after it is restored.
		GameBean.oldPowerDate = new System.DateTime(long.Parse(tempDic["powerDate"].ToString()));
		GameBean.s_gameBean.initPowerTime();
		
		GameBean.curGuideId = int.Parse(tempDic["curGuideId"].ToString());
		
		GameBean.talkingDataYinDaoStep = int.Parse(tempDic["talkingDataYinDaoStep"].ToString());
		
		string tempEmails = tempDic["alreadyRewardEmailList"].ToString();
		
		// A bad number stops the fill with the error swallowed. The list was cleared first, so it
		// keeps only the entries parsed before the failure.
		try
		{
			if (tempEmails.Length > 0)
			{
				string[] alreadyRewardEmailListStr = tempEmails.Split(',');
				GameBean.alreadyRewardEmailList.Clear();
				for (int i = 0; i < alreadyRewardEmailListStr.Length; i++)
				{
					GameBean.alreadyRewardEmailList.Add(int.Parse(alreadyRewardEmailListStr[i].ToString()));
				}
			}
		}
		catch (Exception)
		{
			
		}
		
		// These keys are optional. Through the non-generic IDictionary indexer a missing key reads
		// as null, so a save without them keeps the current values.
		if (tempDic["payMoni_res"] != null)
		{
			GameBean.payMoni_res = int.Parse(tempDic["payMoni_res"].ToString());
			GameBean.payMoni_player = int.Parse(tempDic["payMoni_player"].ToString());
			GameBean.payMoni_item = int.Parse(tempDic["payMoni_item"].ToString());
		}
		
		if (tempDic["payXinshoulibao"] != null)
		{
			GameBean.payXinshoulibao = int.Parse(tempDic["payXinshoulibao"].ToString());
		}
		
		if (tempDic["payYuekalibao"] != null)
		{
			GameBean.payYuekalibao = int.Parse(tempDic["payYuekalibao"].ToString());
		}
		
		if (tempDic["baoyueLingqu"] != null)
		{
			GameBean.baoyueLingqu = int.Parse(tempDic["baoyueLingqu"].ToString());
		}
		
		if (tempDic["getYueka_Time"] != null)
		{
			GameBean.getYueka_Time = tempDic["getYueka_Time"].ToString();
		}
		
		if (tempDic["nickName"] != null)
		{
			GameBean.nickName = tempDic["nickName"].ToString();
		}
		
		// Comma-separated. The loop runs over the whole awardBoxState array, so the string needs
		// at least that many parts.
		if (tempDic["awardBox"] != null)
		{
			string[] tempStr1 = tempDic["awardBox"].ToString().Split(',');
			for(int k = 0;k<GameBean.awardBoxState.Length;k++)
			{
				GameBean.awardBoxState[k] = int.Parse(tempStr1[k]);
			}
		}
		
		
		// Derived login and level data are computed only after every field has been set.
		GameBean.s_gameBean.initLoginData();
        GameBean.s_gameBean.OpenLevel();
	}
	
	/// <summary>
	/// Encrypts with DES, using the UTF-8 bytes of the key's first 8 characters as the key and Keys
	/// as the IV, and returns Base64. Any failure, such as a key shorter than 8 characters, returns
	/// the input unchanged.
	/// </summary>
	public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            return encryptString;
        }
    }

	/// <summary>
	/// Uses the whole key string, so it has to encode to exactly 8 bytes. Bad Base64, a wrong key
	/// or bad padding all return the input unchanged.
	/// </summary>
	public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            return decryptString;
        }
    }
    
    /// <summary>
    /// Builds the path as path + "//" + name. An existing file is deleted and recreated, then info
    /// is written followed by a newline.
    /// </summary>
    private void CreateFile(string path , string name , string info)
    {
        //文件流信息
        StreamWriter sw;

        FileInfo t = new FileInfo(path + "//" + name);
        if (!t.Exists)
        {
            //如果此文件不存在则创建
            sw = t.CreateText();
        }
        else
        {
            //如果此文件存在则删除后重新创建
            DeleteFile(path, name);
            sw = t.CreateText();
        }
        //以行的形式写入信息
        sw.WriteLine(info);
        //关闭流
        sw.Close();
        //销毁流
        sw.Dispose();

    }

    //读取文件
     private ArrayList LoadFile(string path, string name)
    {
        //使用流的形式读取
        StreamReader sr = null;
        // Any failure to open the file returns null. Otherwise each line becomes one element,
        // without its line ending.
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception e)
        {
            //路径与名称未找到文件则直接返回空
            return null;
        }

        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            //一行一行的读取
            //将每一行的内容存入数组链表容器中
            arrlist.Add(line);
        }
        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        //将数组链表容器返回
        return arrlist;
    }

    /// <summary>
    /// Joins the lines with no separator, so a file holding "a" and "b" on two lines gives "ab".
    /// Returns null when the file cannot be opened.
    /// </summary>
    private string LoadFileStr(string path, string name)
    {
        string str = string.Empty;
        
        //使用流的形式读取
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path + "//" + name);
        }
        catch (Exception e)
        {
            //路径与名称未找到文件则直接返回空
            return null;
        }

        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            //一行一行的读取
            //将每一行的内容存入数组链表容器中
            arrlist.Add(line);
        }

        for (int i = 0; i < arrlist.Count; i++)
        {
            str += arrlist[i].ToString();
        }

        //关闭流
        sr.Close();
        //销毁流
        sr.Dispose();
        //返回拼接后的字符串
        return str;
    }

    /// <summary>
    /// File.Delete does not throw when the file does not exist.
    /// </summary>
    private void DeleteFile(string path, string name)
    {
        File.Delete(path + "//" + name);
    }
    
    public void GetVersionList()
    {
        
     }
}
