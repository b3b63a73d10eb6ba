/*
 * Runs the daily mission panel: the activity bar with its reward boxes, the random pick of today's
 * missions, and the red dots on the mission, achievement and menu tabs. Initlization stores the
 * lobby controller and the static instance, and it must run before Init, which calls into that
 * controller. Activity is kept in GameBean.player_huoyue, and each box's state in
 * GameBean.player_huoyueState: 0 not reached, 1 claimable, 2 claimed. setHuoyueStateImage raises
 * boxes to 1, and OpenActiveValRwardTips moves them to 2 and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class DayMissionController : MonoBehaviour
{
	public static  DayMissionController  s_dayMissionController;
	internal LobbyUIController m_lobbyUiController;
	public   Text[] M_activeValueText;
	public   Text  m_curActiveVal;
	public   Slider  m_curActiveValProcess;
	public   Sprite[] m_boxStateSprite;
	public   Image[] m_activeBtn;
	public   GameObject  m_activeValRewardTips;
	public   Image[] m_rwardType;
	public   Text[] m_rwardNum;
	public   Image renwuRedTip;
	public Image chegnjiuRedTip;
	public Image menuRedTip;
	public Toggle RenwuToggle;
	public void Initlization(LobbyUIController lobbyUiController){

		m_lobbyUiController=lobbyUiController;
		m_activeValRewardTips.gameObject.SetActive(false);
		s_dayMissionController = this;
	}
	public void  Init(){
		renwuRedTip.gameObject.SetActive (false);
		chegnjiuRedTip.gameObject.SetActive (false);
		menuRedTip.gameObject.SetActive (false);
		RenwuToggle.isOn = true;
//每日活跃值的显示
		for (int i=0; i<GameData.Data_ActiveValue.Count; i++) {  //读数据库里的
						// M_activeValueText needs at least as many entries as the activity table.
						M_activeValueText [i].text = GameData.Data_ActiveValue [i].activeValue.ToString ();
				}

		m_curActiveVal.text = GameBean.player_huoyue.ToString();      //这个是真正起作用的值

		setHuoyueStateImage ();
		float _process=GameBean.player_huoyue;
		// The bar fill is current activity divided by the last table entry's threshold, e.g. 60
		// out of 120 gives 0.5. Copying the value into a float first avoids integer division.
		m_curActiveValProcess.value = _process / GameData.Data_ActiveValue [GameData.Data_ActiveValue.Count - 1].activeValue;
		m_lobbyUiController.initRenwuChengjiu ();
				
		}




	//活跃值显示以及更新
	public void setProgress(int value){
		// Adds to the stored activity, then redraws the number, the bar and the box states.
		GameBean.player_huoyue += value;      //增加的是实际起作用的值
		m_curActiveVal.text = GameBean.player_huoyue.ToString();
		float _process=GameBean.player_huoyue;
		m_curActiveValProcess.value = _process / GameData.Data_ActiveValue [GameData.Data_ActiveValue.Count - 1].activeValue;

		//显示目前处于什么状态
		setHuoyueStateImage ();
	}

	private void setHuoyueStateImage(){       //活跃值显示有3种情况，不可领取，可领取，已领取
		int  _state=0;
		// A box becomes 1 once activity reaches its threshold, unless it is already 2, so claimed
		// boxes stay claimed. The state then picks the sprite, and child 0 is shown only for
		// claimed boxes.
		for (int i=0; i<m_activeBtn.Length; i++) {
			//b判断玩家什么时候可以领取活跃值奖励，不是播放时一时领取
			if (GameBean.player_huoyueState [i] != 2 && GameBean.player_huoyue >= GameData.Data_ActiveValue [i].activeValue) {
				GameBean.player_huoyueState [i] = 1;
			}
			_state = GameBean.player_huoyueState [i];
			m_activeBtn [i].sprite = m_boxStateSprite [_state];
			if(_state==2){
				m_activeBtn [i].transform.GetChild (0).gameObject.SetActive (true);
			}else{
				m_activeBtn [i].transform.GetChild (0).gameObject.SetActive (false);
			}
			if(_state==0){
				m_activeBtn[i].transform.GetChild(1).GetComponent<Text>().color=new  Color( 167/225f, 116/225f, 73/225f,1);
			}else{
				m_activeBtn[i].transform.GetChild(1).GetComponent<Text>().color=new  Color( 253/225f, 78/225f, 2/225f, 1);
			}

		}
	}

	//生成每日任务初始化



	public void  InitTodayMission(){
		List<int> _list=new List<int>();
		// Picks five distinct indices from the whole mission table.
		_list= GetRandomSequence1 (0, GameData.DATA_DayMission.Count, 5);
		GameData.ToDayMissions = new List<DataDayMission> ();
		for (int i=0; i<_list.Count; i++) {
			GameData.ToDayMissions.Add(GameData.DATA_DayMission[_list[i]]);
				}
		

	}
	private List<int > GetRandomSequence1(int min, int max, int randomCount)      //在[min,max)范围内随机抽取不重复的randomCount个下标
	{
		List<int> _list=new List<int>();
		int _ind=0;
		// Draws again on every repeat, so [min, max) must hold at least randomCount values or the
		// loop never ends, e.g. a table with fewer than five missions.
		while (randomCount > 0)//当随机个数大于0的时候就要继续随机，当随机个数等于0时，就得出本次需要的全部随机数
		{
			_ind = Random.Range(min, max);//确定随机数下限上限
			if (_list.Contains(_ind))//如果随机数重复了，重新随机
				continue;
			_list.Add(_ind);//数据添加到集合中
			randomCount--;

		}
		return _list;
		

	}
	public void OpenActiveValRwardTips(GameObject btn){

		// The reward index comes from the last character of the button's name minus one, e.g. a
		// name ending in 3 gives index 2. A non-digit ending makes int.Parse throw.
		int _rwardId=int.Parse(btn.name.Substring(btn.name.Length-1,1));
		_rwardId = _rwardId-1;       //下标从0开始

		//针对不同的玩家状态进行不同的处理方式
		switch (GameBean.player_huoyueState [_rwardId]) {
		
				// States 0 and 2 only show the tip beside the button, listing each reward type
				// sprite and amount.
				case 0:           //活跃值尚未达到，则单纯弹出，展示领取的奖励
					
						m_activeValRewardTips.gameObject.SetActive (true);
						m_activeValRewardTips.transform.position = btn.transform.position + new Vector3 (-0.8f, 0.9f, 0);

						for (int i = 0; i < m_rwardType.Length; i++) {
								int _rwarType = GameData.Data_ActiveValue [_rwardId].awardType [i];
								int _rwaNum = GameData.Data_ActiveValue [_rwardId].awardNum [i];
								m_rwardType [i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites [_rwarType];
								m_rwardNum [i].text = _rwaNum.ToString ();
						}
				
						break; 
				// Grants the reward, marks the box claimed, redraws the boxes and saves. This
				// branch shows no tip.
				case 1:              //活跃值已达到，且玩家还没有领取，则进行奖励发放，通知数据库玩家已经领取，再弹出
						
						TalkingDataControl.onDayMissionHuoyue ("活跃"+(_rwardId+1));
						GameDataController.s_gameDataController.showReward (GameData.Data_ActiveValue [_rwardId].awardType, GameData.Data_ActiveValue [_rwardId].awardNum, true);
						GameBean.player_huoyueState [_rwardId] = 2;

						setHuoyueStateImage ();
						GameDataController.s_gameDataController.localDataController.SaveLocalBean ();
						
						break;


				case 2:    //活跃值达到，且玩家已经领取奖励，则单纯弹出奖励，展示领取的奖励
						m_activeValRewardTips.gameObject.SetActive (true);
						m_activeValRewardTips.transform.position = btn.transform.position + new Vector3 (-0.8f, 0.9f, 0);
						for (int i = 0; i < m_rwardType.Length; i++) {
								int _rwarType = GameData.Data_ActiveValue [_rwardId].awardType [i];
								int _rwaNum = GameData.Data_ActiveValue [_rwardId].awardNum [i];
								m_rwardType [i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites [_rwarType];
								m_rwardNum [i].text = _rwaNum.ToString ();
						}
						break;
		default:
			break;
		}

	}
		

	public void CloseActiveValRewarTips(){
		
		m_activeValRewardTips.gameObject.SetActive (false);
	}
	//红点问题的编写
	public  void InitRedTip(){
		// All dots are hidden first. Then any mission or achievement in state 1 shows its tab dot
		// and the menu dot, so the menu dot ends up shown if either list has one.
		if (menuRedTip) {
			menuRedTip.gameObject.SetActive (false);
		}
			if (renwuRedTip) {
			 renwuRedTip.gameObject.SetActive (false);
			}
		for (int i=0; i<GameBean.beanDayMission.Count; i++) {
			if(GameBean.beanDayMission[i].state==1){
				renwuRedTip.gameObject.SetActive(true);
				menuRedTip.gameObject.SetActive(true);
				break;
			}
		}
			if (chegnjiuRedTip) {
			 chegnjiuRedTip.gameObject.SetActive (false);
			}
		for (int i=0; i<GameBean.beanChengjiu.Count; i++) {
						if (GameBean.beanChengjiu [i].state == 1) {
								chegnjiuRedTip.gameObject.SetActive (true);
								menuRedTip.gameObject.SetActive(true);
								break;
						}
		}

				

				
	}


		

}
