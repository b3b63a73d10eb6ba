/*
 * Parses tab-separated text tables from MyTools.loadTxt into static lists, hashtables and objects
 * that the rest of the game reads as shared configuration. loadData is the single entry point: it
 * runs every loader in a fixed order and then picks a first set of daily missions. Most loaders
 * skip the first line, split each later line on tabs and parse cells by column position. Each one
 * clears its target before refilling it, so calling loadData again rebuilds the tables instead of
 * appending to them. The static lookups at the end (word check, enemy and organ lookup) only
 * return loaded values after loadData has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
public class GameData {
	public static readonly string path="Data/";
	public static DataBase DATA_Gamebase=new DataBase();                     //游戏基础数据
	public static List<DataPlayerBase> DATA_PlayerBase=new List<DataPlayerBase>();  //玩家基础数据
	public static List<DataPetBase> DATA_PetBase=new List<DataPetBase>();       //宠物基础数据
	public static List<DataPetSkillType> Data_PetSkillType=new List<DataPetSkillType>();       //宠物技能类型
	
	public static List<DataShopGold> DATA_ShopGold =new List<DataShopGold>();  // 商店基础数据
	public static List<DataShopGold2> Data_ShopGold2 =new List<DataShopGold2>();  //金币商城
	public static List<DataShopDiamond> DATA_ShopDiamond =new List<DataShopDiamond>(); //钻石商城
	public static List<DataShopItem> DATA_ShopItem= new List<DataShopItem>();   //道具商店
	
	public static List<DataZhang> DATA_ZhangBase= new List<DataZhang>();	// 章节基础数据地图
	/// <summary>
	/// Holds one inner list per chapter, in the same order as DATA_ZhangBase: DATA_Zhang[0] comes
	/// from file zhang1, DATA_Zhang[1] from zhang2, and so on.
	/// </summary>
	public static List<List<DataGuanZhang>> DATA_Zhang= new List<List<DataGuanZhang>>();	// 章节基础数据关卡
	
	public static List<DataTiaoZhan> DATA_TiaoZhan= new List<DataTiaoZhan>();	//挑战模式
	public static List<DataCollect> DATA_Collect= new List<DataCollect>();	//收集页
	public static List<DataChengjiu> DATA_Chengjiu= new List<DataChengjiu>();	//成就
	public static List<DataDayMission> DATA_DayMission= new List<DataDayMission>();	//每日任务

	public static List<DataDayMissionControl> DATA_DayMissionControl =new List<DataDayMissionControl>();
	
	/// <summary>
	/// Holds one inner list per chapter, filled from DropItem1, DropItem2 and so on, in step with
	/// DATA_Zhang.
	/// </summary>
	public static List<List<DataDropItem>> Data_DropItemZhang=new List<List<DataDropItem>>();	//每关卡掉落物品表

	public static List<string> dataMinGanCi=new List<string>();         //敏感词
	public static string[] Data_Talk=null;         //对话随机配置表
	
	public static BloodVial Data_BloodVial=new BloodVial();                            //奖励血瓶配置表
	public static Hashtable Data_Organ=new Hashtable();                               //敌人器官
	public static Hashtable Data_Enemy=new Hashtable();                               //敌人数据
	public static List<DataActiveValue> Data_ActiveValue=new List<DataActiveValue>();           //每日活跃度配置
	public static List<DataLogin> Data_Login=new List<DataLogin>();  //登录奖励
	
	public static List<DataSceneProp> Data_SceneProp=new List<DataSceneProp>();  
	public static List<DataTalkScript> Data_TalkScript=new List<DataTalkScript>();     // 剧情对话
	/// <summary>
	/// Starts null; InitTodayMission and getDayMission each replace it with a new list instead of
	/// editing the old one.
	/// </summary>
	public static List<DataDayMission> ToDayMissions=null;	//每日任务
	public static List<LuckDraw> Data_LuckDraw=new List<LuckDraw>();	//幸运转盘

	
	public static List<GuideTalkData> Data_GuideTalk=new List<GuideTalkData>();    //新手指引数据
	public static List<Pet1BoxDropData> Data_Pet1Drop=new List<Pet1BoxDropData>();    //宝箱概率掉落
	public static List<DataGGTuijian> Data_GuoguanTuijian = new List<DataGGTuijian>();    //过关推荐关卡配置

	public static int LTS_AI_ID=0;       //临时 类型  
	public static int LTS_AI_Lv=0;       //临时 等级
	
	/// <summary>
	/// This is an instance method, but every table it writes is static, so any GameData instance
	/// loads data shared by the whole game. Order matters where one table sizes another: the
	/// chapter files depend on DATA_ZhangBase, the drop files on DATA_Zhang, and InitTodayMission
	/// on DATA_DayMission.
	/// </summary>
	public void loadData(){
		Debug.Log("读取data 信息");
		
		loadDataMinGanCi(MyTools.loadTxt("min"));
		loadDataBase(MyTools.loadTxt("gameBase"));
		loadDataPlayerBase( MyTools.loadTxt("playerBase") );
		loadDataPetBase( MyTools.loadTxt("petBase") );
		loadDataPetSkillType(MyTools.loadTxt("PetSkillType"));

		loadDataShopGold( MyTools.loadTxt("shopGold") );
		loadDataShopGold2( MyTools.loadTxt("shopGold2") );
		loadDataShopDiamond( MyTools.loadTxt("shopDiamond") );
		loadDataShopItem(MyTools.loadTxt("shopItem"));

		loadDataZhangBase( MyTools.loadTxt("zhangBase") );
		
		// loadDataZhang only appends, so the list is emptied first. The loop then loads one file
		// per chapter row; three rows in zhangBase load zhang1, zhang2 and zhang3.
		DATA_Zhang.Clear();
		for(int i=0;i<DATA_ZhangBase.Count;i++){
			loadDataZhang(MyTools.loadTxt("zhang"+(i+1)));
		}		
		loadDataTiaoZhan(MyTools.loadTxt("tiaozhan"));
		loadDataCollect(MyTools.loadTxt("shouji"));
		loadDataChengjiu(MyTools.loadTxt("chengjiu"));
		
		loadDataDayMission(MyTools.loadTxt("dayMission"));
		loadDataDayMissionConlrol(MyTools.loadTxt("missionControl"));
		
		// Same append-only pattern. The file count follows DATA_Zhang.Count, so drop tables exist
		// for exactly the chapters loaded above.
		Data_DropItemZhang.Clear();
		for(int i=0;i<DATA_Zhang.Count;i++){
			loadDataDropItem(MyTools.loadTxt("DropItem"+(i+1)));
		}
		
		loadBloodVial(MyTools.loadTxt("BloodVial"));
		
		loadDataOrgan(MyTools.loadTxt("organ"));
		
		loadDataEnemy(MyTools.loadTxt("enemy"));		
		
		loadDataDayMissionActive(MyTools.loadTxt("dayMissionActive"));		

		loadDataLogin(MyTools.loadTxt("login"));
		
		loadDataTalk(MyTools.loadTxt("talk"));	
		
		loadDataTalkScript(MyTools.loadTxt("talkscript"));
		
		// Runs after loadDataDayMission so the random picks index a filled DATA_DayMission.
		InitTodayMission();
		
		loadDataSceneProp(MyTools.loadTxt("SceneProp"));
		loadDataLuckyDraw(MyTools.loadTxt("LuckDrawData"));
		loadDataLuckyDrawTimes(MyTools.loadTxt("LuckDrawTimes"));
		
		loadDataGuideTalk(MyTools.loadTxt("GuideTalkData"));
		
		loadDataPet1BoxDrop(MyTools.loadTxt("Pet1BoxDropData"));  // 宝箱掉落配置
		
		loadDataGG(MyTools.loadTxt("gktuijian"));  //过关推荐关卡配置
		
	}
	
	/// <summary>
	/// Builds ToDayMissions from the whole mission table. GetRandomSequence1 gets 0,
	/// DATA_DayMission.Count and 5, and each value it returns is used directly as an index into
	/// DATA_DayMission, keeping the order the values come back in.
	/// </summary>
	public void InitTodayMission(){
		List<int> missions=new List<int>();
		missions=MyTools.GetRandomSequence1(0,DATA_DayMission.Count,5);
		ToDayMissions=new List<DataDayMission>();
		for(int i=0;i<missions.Count;i++){
			ToDayMissions.Add(DATA_DayMission[missions[i]]);
		}
	}
	
	public static void getDayMission(){
		//确定当前难度
		int index=0;
		int t=GameBean.getGuanJindu();
		// Scans every row and keeps the last one whose id is at or below the progress value t.
		// With ids 1, 10, 20 and t = 12, rows 0 and 1 match and index ends at 1. If none match,
		// index stays 0, and an empty control table makes the indexing below throw.
		for(int i=0;i<DATA_DayMissionControl.Count;i++){
			if( t >= DATA_DayMissionControl[i].id ){
				index=i;
			}
		}
		
		List<int> missions=new List<int>();
		// missionDIST[1]+1 puts the upper argument in the same form as InitTodayMission's Count,
		// one past the last index. So missionDIST is an inclusive range of DATA_DayMission
		// indices: 3,8 allows indices 3 to 8.
		missions=MyTools.GetRandomSequence1( DATA_DayMissionControl[index].missionDIST[0] , DATA_DayMissionControl[index].missionDIST[1]+1 , 5);
		ToDayMissions=new List<DataDayMission>();
		for(int i=0;i<missions.Count;i++){
			ToDayMissions.Add(DATA_DayMission[missions[i]]);
		}
	}
	
	//加载敏感词表格
	private void loadDataMinGanCi(string[] datas){
		// Only the first line is read. Words are separated by single spaces, and the empty pieces
		// left by repeated spaces are dropped after trimming.
		dataMinGanCi.Clear();
		string[] curs=datas[0].Split(' ');
		for(int i=0;i<curs.Length;i++){
			if(!string.IsNullOrEmpty( curs[i].Trim() ) ){
				dataMinGanCi.Add( curs[i].Trim() );
			}
		}
	}

	
	//加载游戏基础表格
	private void loadDataBase(string[] datas){
		// Reads a single row at line index 1 and ignores any later lines; buyPowerPrice is kept as
		// unparsed comma-separated strings.
		string[] cur = datas[1].Trim().Split('\t');
		DATA_Gamebase.powerMax=int.Parse( cur[0] );
		DATA_Gamebase.powerCDTIme=int.Parse( cur[1] );
		DATA_Gamebase.buyPowerPrice= cur[2].Split(',');
		DATA_Gamebase.hpBase=int.Parse( cur[3] );
	}
	//加载Up锁定表格
	private void loadDataPlayerBase(string[] datas){
		DATA_PlayerBase.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataPlayerBase item = new DataPlayerBase();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.priceType=int.Parse( cur[2] );
			item.priceValue=cur[3];
			item.infor=cur[4];
			item.character=cur[5];
			item.init();
			DATA_PlayerBase.Add(item);
		}
	}
	
	//加载Up锁定表格
	private void loadDataPetBase(string[] datas){
		DATA_PetBase.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataPetBase item = new DataPetBase();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.priceType=int.Parse( cur[2] );
			item.priceValue=int.Parse( cur[3] );
			item.infor=cur[4];
			item.character=cur[5];
			item.zhang=int.Parse( cur[6] );
			item.guan=int.Parse( cur[7] );
			item.unlockInfor=cur[8];
			item.init();
			DATA_PetBase.Add(item);
		}
	}
	//  加载技能表格
	private void loadDataPetSkillType(string[] datas){
		Data_PetSkillType.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur = datas[i+1].Trim().Split('\t');
			DataPetSkillType item=new DataPetSkillType();
			item.id=int.Parse( cur[0] );
			item.info=cur[1];
			Data_PetSkillType.Add(item);
		}
	}
	
	//加载Up商品表格
	private void loadDataShopGold(string[] datas){
		DATA_ShopGold.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataShopGold item = new DataShopGold();
			// Columns are not read in order: infor comes from column 2, the gold price type and
			// price from columns 3 and 4, and the gold amount from column 5.
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.buyGoldPriceType=int.Parse( cur[3] );
			item.buyGoldNum=int.Parse( cur[5] );
			item.buyGoldPriceNum=int.Parse( cur[4] );
			item.buyCount=int.Parse( cur[6] );
			item.buyPowerNum=int.Parse( cur[7] );
			item.buyPowerPriceType=int.Parse( cur[8] );
			item.buyPowerPriceNum=int.Parse( cur[9] );
			item.infor=cur[2];
			DATA_ShopGold.Add(item);
		}
	}
	//加载金币商城表格
	private void loadDataShopGold2(string[] datas){
		Data_ShopGold2.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataShopGold2 item = new DataShopGold2();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.price=int.Parse( cur[2] );
			item.buyNum=int.Parse( cur[3] );
			item.giveNum=int.Parse( cur[4] );
			// needRMB is taken from column 7; columns 5 and 6 are not read by this loader.
			item.needRMB=int.Parse( cur[7] );
			Data_ShopGold2.Add(item);
		}
	}
	//加载Up商品表格
	private void loadDataShopDiamond(string[] datas){
		DATA_ShopDiamond.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataShopDiamond item = new DataShopDiamond();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.price=int.Parse( cur[2] );
			item.buyNum=int.Parse( cur[3] );
			item.giveNum=int.Parse( cur[4] );
			item.needRMB=int.Parse( cur[7] );
			DATA_ShopDiamond.Add(item);
		}
	}
	//加载Up商品表格
	private void loadDataShopItem(string[] datas){
		DATA_ShopItem.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataShopItem item = new DataShopItem();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.priceType=int.Parse( cur[2] );
			item.price=int.Parse( cur[3] );
			item.haveMax=int.Parse( cur[4] );
			// Fractional values use InvariantCulture, so a cell such as 1.5 parses the same on
			// devices whose locale writes a comma as the decimal separator.
			item.cdTime=float.Parse( cur[5], CultureInfo.InvariantCulture );
			item.buffTime=float.Parse( cur[6], CultureInfo.InvariantCulture );
			item.infor=cur[7];
			item.buyNum=int.Parse( cur[8] );
			item.addValue=int.Parse( cur[9] );
			DATA_ShopItem.Add(item);
		}
	}
	
	//加载章节表格
	private void loadDataZhangBase(string[] datas){
		DATA_ZhangBase.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataZhang item = new DataZhang();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			// Comma lists such as the collect and box fields stay as string arrays; they are not
			// converted to numbers here.
			item.collectItemID=cur[2].Split(',');
			item.collectAwardType=cur[3].Split(',');
			item.collectAwardNum=cur[4].Split(',');
			item.boxOpenNeedStar1=int.Parse( cur[5] );
			item.boxOpenNeedStar2=int.Parse( cur[6] );
			item.boxOpenNeedStar3=int.Parse( cur[7] );
			item.boxAwardType1=cur[8].Split(',');
			item.boxAwardType2=cur[9].Split(',');
			item.boxAwardType3=cur[10].Split(',');
			item.boxAwardNum1=cur[11].Split(',');
			item.boxAwardNum2=cur[12].Split(',');
			item.boxAwardNum3=cur[13].Split(',');
			DATA_ZhangBase.Add(item);
		}
	}
	//加载关卡表
	private void loadDataZhang(string[] datas){
		// Builds one chapter's level list from one file and appends it, so its position in
		// DATA_Zhang depends on the call order in loadData.
		List<DataGuanZhang> item=new List<DataGuanZhang>();
		for(int i=0;i<datas.Length-1;i++){
			string[] curs=datas[i+1].Trim().Split('\t');
			DataGuanZhang curd=new DataGuanZhang();
			curd.id=int.Parse( curs[0] );
			curd.needPower=int.Parse( curs[1] );
			curd.awardType=curs[2].Split(',');
			curd.awardNum=curs[3].Split(',');
			curd.tzTargetID=curs[4].Split(',');
			curd.tzTargetNum=curs[5].Split(',');
			curd.tzAwardType=curs[6].Split(',');
			curd.tzAwardNum=curs[7].Split(',');
			curd.passLevelTime=int.Parse( curs[8] );
			curd.tuijian=new int[2];
			// Column 9 must hold at least two comma-separated integers: 3,5 gives tuijian {3, 5},
			// and a single value makes the [1] access throw.
			curd.tuijian[0]=int.Parse(curs[9].Split(',')[0]);
			curd.tuijian[1]=int.Parse(curs[9].Split(',')[1]);
			item.Add(curd);
		}
		DATA_Zhang.Add(item);
	}
	
	//加载挑战表格
	private void loadDataTiaoZhan(string[] datas){
		DATA_TiaoZhan.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataTiaoZhan item = new DataTiaoZhan();
			item.id=int.Parse( cur[0] );
			item.infor=cur[1];
			DATA_TiaoZhan.Add(item);
		}
	}
	
	//加载收集表
	private void loadDataCollect(string[] datas){
		DATA_Collect.Clear();
		for (int i=0; i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataCollect item=new DataCollect();
			item.id=int.Parse( cur[0] );
			item.name=cur[1];
			item.num=int.Parse( cur[2] );
			item.getZhangID=int.Parse( cur[3] );
			item.getGuanID=cur[4].Split(',');
			DATA_Collect.Add(item);
		}
	}
	//加载成就表格
	private void loadDataChengjiu(string[] datas){
		DATA_Chengjiu.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataChengjiu curs=new DataChengjiu();
			curs.id=int.Parse( cur[0] );
			curs.name=cur[1];
			curs.type=int.Parse( cur[2] );
			curs.num=int.Parse( cur[3] );
			curs.awardType=int.Parse( cur[4] );
			curs.awardNum=int.Parse( cur[5] );
			curs.infor=cur[6];
			DATA_Chengjiu.Add(curs);
		}
	}
	//加载每日任务
	private void loadDataDayMission(string[] datas){
		DATA_DayMission.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataDayMission curm=new DataDayMission();
			curm.id=int.Parse( cur[0] );
			curm.type=int.Parse( cur[1] );
			curm.infor=cur[2];
			curm.rwardType=cur[3].Split(',');
			curm.rwardNum=cur[4].Split(',');
			curm.targetNum=int.Parse( cur[5] );
			curm.gotoUiId=int.Parse( cur[6] );
			curm.name=cur[7];
			DATA_DayMission.Add(curm);
		}
	}
	
	//每日任务控制
	private void loadDataDayMissionConlrol(string[] datas){
		DATA_DayMissionControl.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataDayMissionControl curm=new DataDayMissionControl();
			curm.id=int.Parse( cur[0] );
			// Column 1 holds two comma-separated integers written into an existing missionDIST
			// array, so DataDayMissionControl must supply one with at least two slots.
			// getDayMission keeps the last row whose id is reached, so row order decides which
			// range applies.
			string[] t=cur[1].Split(',');
			curm.missionDIST[0]=int.Parse(t[0]);
			curm.missionDIST[1]=int.Parse(t[1]);
			DATA_DayMissionControl.Add(curm);
		}
	}
	
	//加载奖励表
	private void loadDataDropItem(string[] datas){
		//每次加载一关的奖励表格
		List<DataDropItem> item=new List<DataDropItem>();
		for(int i=0;i<datas.Length-1;i++){
			string[] curs=datas[i+1].Trim().Split('\t');
			DataDropItem curd=new DataDropItem();
			curd.LevelID=int.Parse( curs[0] );
			curd.Type=int.Parse( curs[1] );
			curd.Hp=int.Parse( curs[2] );
			curd.HpNum=int.Parse( curs[3] );
			curd.GoldNum=curs[4].Split(',');
			curd.GoldProbability=int.Parse( curs[5] );
			
			curd.EnmeyTypeID=int.Parse( curs[7] );
			curd.EnemyNum=int.Parse( curs[8] );
			curd.EnemyProbability=int.Parse( curs[9] );
			item.Add(curd);
		}
		Data_DropItemZhang.Add(item);
	}
	
	//加载血瓶表格
	private void loadBloodVial(string[] datas){
		// Each row replaces Data_BloodVial with a new object, so after the loop it holds the
		// values of the last row; with no rows the previous object is kept.
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			Data_BloodVial=new BloodVial();
			Data_BloodVial.ID=int.Parse( cur[0] );
			Data_BloodVial.DropProbility=float.Parse( cur[1], CultureInfo.InvariantCulture );
			Data_BloodVial.AddHP=float.Parse( cur[2], CultureInfo.InvariantCulture );
			Data_BloodVial.DropValue=float.Parse( cur[3], CultureInfo.InvariantCulture );
		}
	}
	
	//加载怪物器官表格
	private void loadDataOrgan(string[] datas){
		Data_Organ.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataOrgan item=new DataOrgan();
			item.key=cur[0];
			item.att=float.Parse(cur[1], CultureInfo.InvariantCulture);
			// Hashtable.Add throws on a duplicate key, so a repeated name in column 0 throws out
			// of loadData and the loaders after it do not run.
			Data_Organ.Add(item.key,item);
		}
	}
	
	//加载怪物数据
	private void loadDataEnemy(string[] datas){
		Data_Enemy.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataEnemy item=new DataEnemy();
			item.key=cur[0];
			item.hp=int.Parse(cur[1]);
			item.att=float.Parse(cur[2], CultureInfo.InvariantCulture);
			// Column 0 is the name getEnemyData looks up; duplicate names throw here just as in
			// the organ table.
			Data_Enemy.Add(item.key,item);
		}
	}
	//登录奖励表格
	private void loadDataLogin(string[] datas){
		Data_Login.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataLogin item=new DataLogin();
			item.dayID=int.Parse(cur[0]);
			item.type=cur[1];
			item.num=cur[2];
			Data_Login.Add(item);
		}
	}
	//奖励品道具表
	private void loadDataSceneProp(string[] datas){
		//先清空
		Data_SceneProp.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataSceneProp item=new DataSceneProp();
			item.id=int.Parse(cur[0]);
			item.name=cur[1];
			item.description=cur[2];
			item.buffTime=float.Parse(cur[3], CultureInfo.InvariantCulture);
			item.buffValue=float.Parse(cur[4], CultureInfo.InvariantCulture);
			Data_SceneProp.Add(item);
		}
	}
	
	//每日活跃度表格
	private void loadDataDayMissionActive(string[] datas){
		Data_ActiveValue.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataActiveValue item=new DataActiveValue();
			item.id=int.Parse(cur[0]);
			item.activeValue=int.Parse(cur[1]);
			string[] da=null;
			// Award types and award numbers are parsed separately, and nothing here checks that
			// their lengths match; 1,2 in column 2 gives awardType {1, 2}.
			da=cur[2].Split(',');
			
			item.awardType=new int[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.awardType[i0]=int.Parse(da[i0]);
			}
			da=cur[3].Split(',');
			item.awardNum=new int[da.Length];
			for(int i1=0;i1<da.Length;i1++){
				item.awardNum[i1]=int.Parse(da[i1]);
			}
			Data_ActiveValue.Add(item);
		}
	}

	//幸运转盘
	private void loadDataLuckyDraw(string[] datas){
		Data_LuckDraw.Clear();
		// Unlike the other loaders, every line is parsed, the first included. Column 0 of each
		// line is skipped, and each later cell is an id,min,max triple: 7,0,30 gives id 7, min 0,
		// max 30.
		for(int i=0;i<datas.Length;i++){
			string[] cur=datas[i].Trim().Split('\t');
			LuckDraw item=new LuckDraw();
			// Arrays are sized by the cell count minus the skipped first column, so rows may have
			// different numbers of entries.
			item.id=new int[cur.Length-1];
			item.min=new int[cur.Length-1];
			item.max=new int[cur.Length-1];
			
			for(int i0=1;i0<cur.Length;i0++){
				item.id[i0-1]=int.Parse( cur[i0].Split(',')[0] );
				item.min[i0-1]=int.Parse( cur[i0].Split(',')[1] );
				item.max[i0-1]=int.Parse( cur[i0].Split(',')[2] );
			}
			Data_LuckDraw.Add(item);
		}
	}
	private void loadDataLuckyDrawTimes(string[] datas){
	}
	
	//新手引导导入
	private void loadDataGuideTalk(string[] datas){
		Data_GuideTalk.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			GuideTalkData item=new GuideTalkData();
			item.id=int.Parse(cur[0]);
			string[] da=cur[1].Split(',');
			item.isShowObject=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.isShowObject[i0]=da[i0];
			}
			da=cur[2].Split(',');
			item.isShowDuoD=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.isShowDuoD[i0]=da[i0];
			}
			da=cur[3].Split(',');
			item.duoDuoEntryTime=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.duoDuoEntryTime[i0]=da[i0];
			}
			da=cur[4].Split(',');
			item.heightLightIs3D=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.heightLightIs3D[i0]=da[i0];
			}
			
			// Talk texts are split on a vertical bar instead of a comma, so each text may itself
			// contain commas.
			da=cur[5].Split('|');
			item.talks=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.talks[i0]=da[i0];
			}
			Data_GuideTalk.Add(item);
		}
	}
	
	//宝箱掉落
	private void loadDataPet1BoxDrop(string[] datas){
		Data_Pet1Drop.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			Pet1BoxDropData item=new Pet1BoxDropData();
			item.desc=cur[0];
			item.probability=int.Parse(cur[1]);
			item.dropNum=int.Parse(cur[2]);
			Data_Pet1Drop.Add(item);
		}
	}

	// 过关推荐配置
	private void loadDataGG(string[] datas){
		Data_GuoguanTuijian.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataGGTuijian item=new DataGGTuijian();
			item.zhang=int.Parse(cur[0]);
			item.guan=int.Parse(cur[1]);
			Data_GuoguanTuijian.Add(item);
		}
	}
	
	//对话表
	private void loadDataTalk(string[] datas){
		Data_Talk=null;
		// Entry i comes from line i+1 and only column 1 is kept, giving one string per row after
		// the first.
		Data_Talk=new string[datas.Length-1];
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			Data_Talk[i]=cur[1];
		}
	}
	
	//剧情表
	private void loadDataTalkScript(string[] datas){
		Data_TalkScript.Clear();
		for(int i=0;i<datas.Length-1;i++){
			string[] cur=datas[i+1].Trim().Split('\t');
			DataTalkScript item=new DataTalkScript();
			item.id=int.Parse(cur[0]);
			// Each of columns 1 to 9 is a comma list parsed into its own array. Columns 5 and 7
			// stay strings, and columns 6, 8 and 9 are invariant-culture floats. Every array's
			// length comes from its own cell, so nothing here makes them equal.
			string[] da=cur[1].Split(',');
			item.actID=new int[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.actID[i0]=int.Parse(da[i0]);
			}
			
			da=cur[2].Split(',');
			item.tagertID=new int[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.tagertID[i0]=int.Parse(da[i0]);
			}
			
			da=cur[3].Split(',');
			item.talkID=new int[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.talkID[i0]=int.Parse(da[i0]);
			}
			da=cur[4].Split(',');
			item.isMoveCam=new int[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.isMoveCam[i0]=int.Parse(da[i0]);
			}
			da=cur[5].Split(',');
			item.talkScripts=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.talkScripts[i0]=da[i0];
			}
			da=cur[6].Split(',');
			item.waitTime=new float[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.waitTime[i0]=float.Parse(da[i0], CultureInfo.InvariantCulture);
			}
			da=cur[7].Split(',');
			item.animation=new string[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.animation[i0]=da[i0];
			}
			da=cur[8].Split(',');
			item.animationTime=new float[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.animationTime[i0]=float.Parse(da[i0], CultureInfo.InvariantCulture);
			}
			
			da=cur[9].Split(',');
			item.moveSpeed=new float[da.Length];
			for(int i0=0;i0<da.Length;i0++){
				item.moveSpeed[i0]=float.Parse(da[i0], CultureInfo.InvariantCulture);
			}
			
			
			Data_TalkScript.Add(item);
		}
	}
	
	//读文字是否是敏感词   false=不是敏感词 true=敏感词
	public static bool isMinGan( string txt ){
		bool r=false;
		for(int i=0;i<dataMinGanCi.Count;i++){
			if( txt.IndexOf( dataMinGanCi[i] ) >-1 ){
				r=true;
				break;
			}
		}
		return r;
	}
	
	//获取怪物数据
	public static DataEnemy getEnemyData( string name ){
		// Hashtable returns null for a name that was not in the enemy table.
		return (DataEnemy)Data_Enemy[name];
	}
	//获取怪物器官
	public static DataOrgan getOrganData( string name ){
		// Same lookup against the organ table, keyed by column 0 of the organ file.
		return (DataOrgan)Data_Organ[name];
	}
}
