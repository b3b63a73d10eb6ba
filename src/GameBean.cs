/*
 * Keeps the player's save state in static fields that every caller shares. init sizes the level,
 * pet and prop arrays and builds the chapter, achievement, collection and daily-mission lists from
 * the GameData tables, so it must run before ToJson, which reads those arrays. ToJson flattens all
 * of this state into one JSON object string. initLoginData uses the stored last-login time to pick
 * the daily reward and missions. The power methods step player_power up toward player_powerMax
 * using powerDate, saving through GameDataController each time a point is granted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
public class GameBean 
{
	#region parameter
	/// <summary>
	/// Set to the instance whose init ran last.
	/// </summary>
	public static GameBean s_gameBean;

	public static string nickName = "玩家";

	public static int player_gold = 0;
	public static int player_diamond = 0;
	public static int player_power = 10;
	public static int player_powerMax = 10;
	
	
	public static int zhangIndex;
	public static int guanIndex;
	
	public static int willunlockPlayerId;
	public static int tuijiePlayerId;
	
	public static int player_selectPlayerID = 0;
	public static int player_selectPetID = 0;

	/// <summary>
	/// These arrays stay null until init sizes them from the GameData table counts.
	/// </summary>
	public static int[] player_Lv;
	public static int[] player_petLv;
	public static int[] player_propNum;	

	public static int player_vipLv = 0;

	public static string zbsState = string.Empty;

	public static long player_powerTime = 0;
	public static string player_lastLoginTime = string.Empty;
	public static int player_loginCount = 0;

	public static int player_huoyue = 0;
	public static int[] player_huoyueState = new int[5];
	public static int player_isCurrentGameFirstlogin = 0;
	public static int player_isFirstLogin = 0;

	public static List<BeanZhang> beanZhang = new List<BeanZhang>();
	public static List<BeanChengjiu> beanChengjiu = new List<BeanChengjiu>();

	public static List<BeanDayMission> beanDayMission = new List<BeanDayMission>();

	public static List<BeanCollect> beanCollect = new List<BeanCollect>();

	public static List<Email> player_emailList = new List<Email> ();

	public static int isEnterBossLv2 = 0;
	public static int player_buyPowerCount = 0;
	public static int player_buyGoldCount = 0;
	public static int player_isBuyBear3 = 0;

	public static List< int > alreadyRewardEmailList = new List<int> ();
	public static List< int > alreadyRead = new List<int> ();

	public static int payMoni_res = 0;
	public static int payMoni_player = 0;
	public static int payMoni_item = 0;

	public static int payXinshoulibao = 0;
	public static int payYuekalibao = 0;

	public static int isReward = 0;
	
	public static int[] awardBoxState = new int[48];
	
	public static int curGuideId = 0;
	
	public static int talkingDataYinDaoStep = 0;
	#endregion

	public static int oneGame = 0;

	#region powerTimer

	/// <summary>
	/// True while a countdown toward powerDate is running for the next power point.
	/// </summary>
	public static bool isPowerDate = false;
	public static DateTime oldPowerDate;
	/// <summary>
	/// Holds the moment the next power point is due. It is written to JSON as ticks, and
	/// initPowerTime restores it from oldPowerDate.
	/// </summary>
	private static DateTime powerDate ;
	#endregion

	public static int baoyueLingqu = 1;
	public static string getYueka_Time = string.Empty;

	#region init
	public void init () 
	{
		s_gameBean = this;
		player_Lv = new int[GameData.DATA_PlayerBase.Count];

		// Entry 0 keeps the default 0 and every other entry becomes -1; the pet array below
		// follows the same pattern.
		for (int i = 0; i < player_Lv.Length; i ++) {
			if (i == 0) {
				continue;
			}
		
			player_Lv[i] = -1;
		}

		player_petLv = new int[GameData.DATA_PetBase.Count];
		
		for (int i = 0; i < player_petLv.Length; i++) {
			if (i == 0) {
				continue;
			}
			
			player_petLv[i] = -1;
		}
		
		player_propNum = new int[GameData.DATA_ShopItem.Count];
		
		// Every prop count starts at 2.
		for (int i = 0; i < player_propNum.Length; i++) {
			player_propNum[i] = 2;
		}

		player_powerMax = GameData.DATA_Gamebase.powerMax;
		beanZhang.Clear();

		for (int i = 0; i < GameData.DATA_ZhangBase.Count; i ++) {
			BeanZhang beanZ = new BeanZhang();
			beanZ.init(GameData.DATA_ZhangBase[i]);
			beanZhang.Add(beanZ);
		}

		beanChengjiu.Clear();
		for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++) {
			BeanChengjiu beanC = new BeanChengjiu();
			beanC.id = GameData.DATA_Chengjiu[i].id;
			beanChengjiu.Add(beanC);
		}

		beanCollect.Clear ();
		for (int i = 0; i < GameData.DATA_Collect.Count; i++) {
			DataCollect collect = GameData.DATA_Collect[i];
			BeanCollect beanC = new BeanCollect();
			beanC.id = collect.id;
			// One zero is added per entry of getGuanID, so process lines up index by index with
			// that array.
			for( int j = 0; j < collect.getGuanID.Length; j++){
				beanC.process.Add(0);
			}
			beanCollect.Add(beanC);
			
		}

		
	
		
		beanDayMission.Clear();
		for (int i = 0; i < GameData.ToDayMissions.Count; i++) {
			BeanDayMission beanC = new BeanDayMission();
			beanC.id = GameData.ToDayMissions[i].id;
			beanDayMission.Add(beanC);
			
		}
	}
	#endregion

	#region ToJson
	/// <summary>
	/// Joins the values with underscores and drops the trailing one with Substring, so {0,-1,-1}
	/// becomes "0_-1_-1".
	/// </summary>
	private string player_LvToJson()
	{
		string  result = string.Empty;

		for (int i = 0; i < player_Lv.Length; i ++) {
			result += player_Lv[i]+ "_";			
		}
		result = result.Substring(0, result.Length - 1);

		return result;
	}

	private string player_petLvToJson()
	{
		string  result = string.Empty;
		
		for (int i = 0; i < player_petLv.Length; i ++) {
			result += player_petLv[i]+ "_";			
		}
		result = result.Substring(0, result.Length - 1);
		
		return result;
	}

	private string player_propNumToJson()
	{
		string  result = string.Empty;
		
		for (int i = 0; i < player_propNum.Length; i ++) {
			result += player_propNum[i]+ "_";			
		}
		result = result.Substring(0, result.Length - 1);
		
		return result;
	}
	
	private string player_huoyueStateToJson()
	{
		string  result = string.Empty;
		
		for (int i = 0; i < player_huoyueState.Length; i ++) {
			result += player_huoyueState[i]+ "_";			
		}
		result = result.Substring(0, result.Length - 1);
		
		return result;
	}

	/// <summary>
	/// Each mission writes its own JSON, the items are joined by commas, and the last comma is cut
	/// before "]" is added, so two missions give "[a,b]".
	/// </summary>
	private string renwuToJson()
	{
		string result = string.Empty;
		result += "[";
		for (int i = 0; i <  beanDayMission.Count; i++) {
			result += beanDayMission[i].ToJson()+",";
		}
		
		result = result.Substring(0, result.Length - 1);
		result += "]";
		
		return result;
	}
	private string chengjiuToJson()
	{
		string result = string.Empty;
		result += "[";
		for (int i = 0; i <  beanChengjiu.Count; i++) {
			result += beanChengjiu[i].ToJson()+",";
		}

		result = result.Substring(0, result.Length - 1);
		result += "]";
		
		return result;
	}

	private string BeanCollectToJson()
	{
		
		string result = string.Empty;
		result += "[";
		for (int i = 0; i <  beanCollect.Count; i++) {
			result += beanCollect[i].ToJson()+",";
		}
		result = result.Substring(0, result.Length - 1);
		result += "]";
		
		return result;
	}
	
	private string BeanZhangToJson()
	{
		string result = string.Empty;
		result += "[";
		for (int i = 0; i <  beanZhang.Count; i++) {
			result += beanZhang[i].ToJson()+",";
		}
		result = result.Substring(0, result.Length - 1);
		result += "]";
		
		return result;
	}




	/// <summary>
	/// Gives a comma-joined list with no brackets; the length check leaves an empty list as an
	/// empty string.
	/// </summary>
	public string alreadyRewardEmailListToJson()
	{
		string result = string.Empty;
		for (int i = 0; i <  alreadyRewardEmailList.Count; i++) {
			result += alreadyRewardEmailList[i]+",";
		}
		if( result.Length > 0 ){
			result = result.Substring(0, result.Length - 1);
		}
		return result;
	}
	public string alreadyEmailistToJson()
	{
		string result = string.Empty;
		for (int i = 0; i <  alreadyRead.Count; i++) {
			result += alreadyRead[i]+",";
		}
		if( result.Length > 0 ){
			result = result.Substring(0, result.Length - 1);
		}
		return result;
	}
	
	public string awardBoxlistToJson()
	{
		string result = string.Empty;
		for (int i = 0; i <  awardBoxState.Length; i++) {
			result += awardBoxState[i]+",";
		}
		if( result.Length > 0 ){
			result = result.Substring(0, result.Length - 1);
		}
		return result;
	}


	/// <summary>
	/// Pieces 13-15 and 21 are JSON arrays written without quotes; every other value is a quoted
	/// string. powerDate is written as ticks. nickName has its quotes and backslashes escaped.
	/// </summary>
	public string ToJson()
	{
		string result = string.Empty;
		result = string.Format("\"player_Lv\":\"{0}\",\"player_petLv\":\"{1}\",\"player_propNum\":\"{2}\",\"player_gold\":\"{3}\",\"player_diamond\":\"{4}\"," +
		                       "\"player_power\":\"{5}\",\"player_powerMax\":\"{6}\",\"player_powerTime\":\"{7}\",\"player_vipLv\":\"{8}\"," +
		                       "\"player_lastLoginTime\":\"{9}\",\"player_loginCount\":\"{10}\",\"player_huoyue\":\"{11}\",\"player_huoyueState\":\"{12}\"," +
		                       "\"beanZhang\":{13},\"beanChengjiu\":{14},\"beanCollect\":{15},\"player_selectPlayerID\":\"{16}\",\"player_selectPetID\":\"{17}\"," +
		                       "\"isBuyBear3\":\"{18}\",\"player_buyGoldCount\":\"{19}\",\"player_buyPowerCount\":\"{20}\",\"beanRenwu\":{21}" +
		                       ",\"alreadyRewardEmailList\":\"{22}\",\"player_isFirstLogin\":\"{23}\"" +
		                       ",\"curGuideId\":\"{24}\",\"powerDate\":\"{25}\",\"talkingDataYinDaoStep\":\"{26}\",\"player_zhangIndex\":\"{27}\",\"player_guanIndex\":\"{28}\",\"player_alreadyEmails\":\"{29}\"" +
		                       ",\"payMoni_res\":\"{30}\",\"payMoni_player\":\"{31}\",\"payMoni_item\":\"{32}\"" +
		                       ",\"awardBox\":\"{33}\",\"payXinshoulibao\":\"{34}\",\"nickName\":\"{35}\",\"payYuekalibao\":\"{36}\",\"getYueka_Time\":\"{37}\",\"baoyueLingqu\":\"{38}\"",
                               player_LvToJson(),player_petLvToJson(),player_propNumToJson(),player_gold,player_diamond,
		                       player_power,player_powerMax,player_powerTime,player_vipLv,player_lastLoginTime,
		                      player_loginCount,player_huoyue,player_huoyueStateToJson(),BeanZhangToJson(),chengjiuToJson(),BeanCollectToJson(),player_selectPlayerID,player_selectPetID,
		                       player_isBuyBear3,player_buyGoldCount,player_buyPowerCount,
		                       renwuToJson(),alreadyRewardEmailListToJson(),player_isFirstLogin
		                       ,curGuideId,powerDate.Ticks,talkingDataYinDaoStep,zhangIndex,guanIndex,alreadyEmailistToJson(),payMoni_res,payMoni_player,payMoni_item,
		                       awardBoxlistToJson(),payXinshoulibao,nickName.Replace("\\", "\\\\").Replace("\"", "\\\""),payYuekalibao,getYueka_Time,baoyueLingqu);
		// string.Format builds only the member list, so the outer braces are added here, which
		// avoids escaping them inside the format string.
		return "{" + result + "}";
	}
	#endregion

	//计算日期
	public static string getStringDate(){
		// Uses the current culture's default date format; getDays parses it back with
		// Convert.ToDateTime.
		return System.DateTime.Now.ToString ();
	}

	//计算相差天数
	public static int getDays(string date1, string date2){

		// With no recorded login there is nothing to parse, and -1 is returned.
		if (date1 == null || date1 == string.Empty ) {
			return -1;
		}

		DateTime newDate = System.Convert.ToDateTime (date1);
		DateTime oldDate = System.Convert.ToDateTime(date2);   

		// Only calendar dates are compared, time of day is dropped, and the result is date2 minus
		// date1. A login at 23:59 yesterday checked at 00:01 today gives 1.
		System.TimeSpan cha = oldDate.Date.Subtract(newDate.Date);
		int days = cha.Days;
	
		return days;
	}

	//初始化登录时数据
	public void initLoginData () {
		// A result of -1 for a missing login falls into the last branch, which grants the reward
		// and resets the count to 0.
		float day = 	getDays(player_lastLoginTime, getStringDate());

		if (day == 0) {
			isReward = 0;
		} else if (day == 1){
			isReward = 1;
			// On consecutive days the count rises and is held at 6: 5 becomes 6, and 6 stays 6.
			if( player_loginCount >= 6){
				player_loginCount = 6;
			}else{
				player_loginCount ++;
			}
		} else {
			isReward = 1;
			player_loginCount = 0;
		}
		
		if (isReward == 1) {

			// On a new day, missions are drawn again and the progress beans are rebuilt fresh to
			// match them.
			GameData.getDayMission();

			beanDayMission.Clear();

			for (int i = 0; i < GameData.ToDayMissions.Count; i++) {
				BeanDayMission beanC = new BeanDayMission();
				beanC.id = GameData.ToDayMissions[i].id;
				beanDayMission.Add(beanC);

			}
		} else {
			// On the same day, today's missions are rebuilt from the ids saved in beanDayMission.
			// This needs at least five saved entries, and each id indexes DATA_DayMission.
			GameData.ToDayMissions.Clear();
			for(int i=0; i<5; i++) {
				GameData.ToDayMissions.Add(GameData.DATA_DayMission[beanDayMission[i].id]);
			}
		}


	}
	


	#region open level
	public void OpenLevel () 
	{
		// When the flag is set, the first 12 levels of the first four chapters get state 3, except
		// index 11, which gets 0; at least four chapters of 12 levels must exist.
		if (BearMainController.s_bearMainController.isOpenAllLevel) {
			
			for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 12; j++) {
					
					beanZhang [i].guan [j].state = 3;
					if( j == 11 ){
						beanZhang [i].guan [j].state = 0;
					}
				}
			}
		}
	}	
	#endregion


	#region 时间操作
	// cd 设置
	private static void setPowerTimer() {
		// Starts a new countdown one cooldown from now while power is below max; otherwise it
		// stops the countdown.
		if (player_power < player_powerMax) {
			powerDate = System.DateTime.Now.AddSeconds(GameData.DATA_Gamebase.powerCDTIme);
			isPowerDate = true;
			
		}else{
			isPowerDate = false;						
		}
		
	}

	// 使用精力开始cd
	public static  void  setUsePowerTimer()
	{
		
		// A countdown that is already running is left alone, so spending more power doesn't push
		// back the point already pending.
		if( isPowerDate ){
			return;
		}
		if (player_power < player_powerMax) {
			powerDate = System.DateTime.Now.AddSeconds(GameData.DATA_Gamebase.powerCDTIme);
			isPowerDate = true;
		}
	}

	// 加精力
	public static  void  updataPowerTimer()
	{
		
		if ( isPowerDate) {		

			// Each call grants at most one point once powerDate has passed, saves, then measures
			// the next countdown from now.
			if( powerDate < System.DateTime.Now){
				player_power += 1;
				GameDataController.s_gameDataController.localDataController.SaveLocalBean();
				setPowerTimer();
			}			
			if( player_power >= player_powerMax){
				isPowerDate = false;
			}
		}
	}

	public static string getPowerTime()
	{
		// Only the Minutes and Seconds parts of the remaining span are shown, so 4 min 5 s reads
		// "04:05".
		return string.Format("{0:D2}:{1:D2}", (powerDate - System.DateTime.Now).Minutes, (powerDate - System.DateTime.Now).Seconds);
	}


	public void initPowerTime () {

		// Catches up on power earned while away. Starting from the saved date, each cooldown that
		// has passed adds one point, and powerDate moves forward by one cooldown rather than from
		// now. Take a 300 s cooldown, power 7 of 10 and a saved date 12 minutes ago: points are
		// granted at -12, -7 and -2 minutes, reaching 10, and then the loop stops the countdown.
		powerDate = oldPowerDate;
		while( true ){
		
		isPowerDate = true;
		if( player_power < player_powerMax){
			if( powerDate < System.DateTime.Now){
				player_power += 1;
				GameDataController.s_gameDataController.localDataController.SaveLocalBean();
			}else{
				break;
				
			}
		}else{
			isPowerDate = false;
				break;
		}

					
		if (player_power < player_powerMax) {
				powerDate = powerDate.AddSeconds(GameData.DATA_Gamebase.powerCDTIme);
			
		}
		
	}
	}
	#endregion
	/// <summary>
	/// Counts levels with state above 0 in each chapter, stopping that chapter at its first level
	/// at 0 or below, so states [3,3,0,3] count 2.
	/// </summary>
	public static int getGuanJindu(){
		int jindu = 0;
		for (int i = 0; i < beanZhang.Count; i++) {
			for (int j = 0; j < beanZhang[i].guan.Count; j++) {
				if (beanZhang[i].guan[j].state > 0) {
					jindu++;
				}else{
					break;
				}
				
			}
		}

		return jindu;
	}
}
