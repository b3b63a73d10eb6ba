/*
 * One achievement row in a scroll list. setData fills the fixed texts from the table entry, then
 * calls setBeanProgress to draw the saved progress. setBeanProgress sets the count, the slider,
 * one of three button children by state, the backgrounds, the colors and the row's sibling order.
 * GetReward marks the achievement claimed, grants the reward, redraws the row and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemChengjiuControl : ScrollShowBase {


	private DataChengjiu data;
	public Text t_name,t_infor,t_progress,t_awardNum;
	public Image i_awardType;
	public Transform  award,button;
	public Slider progress;
	public GameObject valueSlider,back1,back2;
	public RectTransform rectTran;

	public Color finishedColor;
	public Color unFinishedColor;
	public Color[] titleTextColor;
	public Color[] rwardTextColor;
	public Color[] processTextColor;

	public void setData(DataChengjiu achievement){
		data=achievement;
		t_name.text = data.name;
		t_infor.text =data.infor;
		t_awardNum.text ="X"+ data.awardNum;
		i_awardType.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites [data.awardType];
		setBeanProgress(GameBean.beanChengjiu[data.id]);
	}

    /**
	 * 更新成就信息
	 * param bean 需要更新的成就的保存数据
	 */ 
    public void setBeanProgress(BeanChengjiu bean)
    {
		// Progress at or past the target shows target/target, e.g. 12 out of 10 shows 10/10.
		if (data.num <= bean.progress) {
			t_progress.text = data.num+"/"+ data.num ;
		} else {
			t_progress.text = bean.progress+"/"+ data.num ;
			t_infor.color =unFinishedColor;
		}
		if (bean.progress == 0) {
			valueSlider.SetActive (false);
		} else {
			valueSlider.SetActive (true);
		}
		// The float casts avoid integer division, e.g. 3 of 10 gives 0.3.
		progress.value = (float)bean.progress/(float)data.num;
		button.GetChild (0).gameObject.SetActive(false);
		button.GetChild(1).gameObject.SetActive(false);
		button.GetChild (2).gameObject.SetActive(false);

		// State 0 means in progress. State 1 means claimable, and the row moves to the top of the
		// list. State 2 means claimed, and the row moves to the bottom.
		if(bean.state==0)
		{
			button.GetChild (0).gameObject.SetActive(true);
			back1.SetActive(true);
			back2.SetActive(false);
			SetColor (0);

		}else if(bean.state==1){
			rectTran.SetAsFirstSibling();
			DayMissionController.s_dayMissionController.chegnjiuRedTip.gameObject.SetActive (true);
			button.GetChild(1).gameObject.SetActive(true);
			back1.SetActive(false);
			back2.SetActive(true);
			SetColor (1);
		}else if(bean.state==2){
			rectTran.SetAsLastSibling();
			button.GetChild (2).gameObject.SetActive(true);
			back1.SetActive(false);
			back2.SetActive(true);
			t_infor.color =finishedColor;
			SetColor (1);
		}

					DayMissionController.s_dayMissionController.InitRedTip();
					
	}
    /*
	 * 成就的按钮领取奖励
	 */ 
    public void GetReward()
    {
		AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		// The state is set to 2 before the redraw below, so setBeanProgress draws the claimed look
		// and keeps the row last.
		GameBean.beanChengjiu [data.id].state = 2;
        GameDataController.s_gameDataController.RwardWithTypeID(GameData.DATA_Chengjiu[data.id].awardType, GameData.DATA_Chengjiu[data.id].awardNum, true);
		rectTran.SetAsLastSibling ();
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
		setBeanProgress (GameBean.beanChengjiu [data.id]);
        Debug.Log("获得成就奖励  ===   "+data.id);
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        TalkingDataControl.onChengjiu( data.infor);
    }

	private void SetColor(int index)
	{
		t_infor.color = titleTextColor[index];
		t_progress.color = processTextColor[index];
		t_name.color = titleTextColor [index];
	
		t_awardNum.color =titleTextColor[index];
	}

}
