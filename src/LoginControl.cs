/*
 * Drives the daily login-reward panel. setData lays out one slot per reward day from
 * GameData.Data_Login and GameBean.player_loginCount, and loginDay pays out the entry at that
 * count. The static flags isFristOpenSbGuangdian and isFristLogin2 limit the marketing panel and
 * the notice/QB requests to the first setData call of the session. After paying out, loginDay
 * saves local data and calls openFirst, which either opens a shop panel or runs the same notice/QB
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginControl : MonoBehaviour {
	public static bool isFristLogin = true;
	private static bool isFristLogin2 = true;
	private static bool isFristOpenSbGuangdian = true;
	public GameObject[] day;
	public Text num0;
	public Text num1;
	public GameObject loginUI;
	
	public Color m_grey;
	public void setData(){
		// Every entry except the last gets a day slot; the last entry is shown separately through
		// num0 and num1.
		for(int i = 0; i < GameData.Data_Login.Count - 1; i++)
		{
			DataLogin data = GameData.Data_Login[i];
			day[i].transform.GetChild(0).gameObject.SetActive(false);
			day[i].transform.GetChild(1).gameObject.SetActive(false);
			GameObject icom = day[i].transform.GetChild(2).gameObject;
			for(int j = 0; j < icom.transform.childCount; j++)
			{
				icom.transform.GetChild(j).gameObject.SetActive(false);
			}
			// Type "0" shows the first icon child; any other type shows the second.
			if(data.type =="0")
			{
				icom.transform.GetChild(0).gameObject.SetActive(true);
			}else{
				icom.transform.GetChild(1).gameObject.SetActive(true);
			}
			day[i].transform.GetChild(3).GetComponent<Text>().text = "x" + data.num;
			
			// Only the slot at index player_loginCount gets highlight children 1 and 4; every
			// other slot shows plain child 0.
			if(GameBean.player_loginCount == i)
			{
				day[i].transform.GetChild(1).gameObject.SetActive(true);
				day[i].transform.GetChild(4).gameObject.SetActive(true);
			}else{
				day[i].transform.GetChild(0).gameObject.SetActive(true);
				day[i].transform.GetChild(4).gameObject.SetActive(false);
			}
			// Child 5 marks slots before the current count, e.g. a count of 3 marks slots 0 to 2.
			if(i < GameBean.player_loginCount)
			{
				day[i].transform.GetChild(5).gameObject.SetActive(true);
			}else{
				day[i].transform.GetChild(5).gameObject.SetActive(false);
			}
			// Child 0's label is white up to and including the current slot and m_grey after it.
			if(GameBean.player_loginCount >= i)
			{
				day[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().color= Color.white;
			}else{
				day[i].transform.GetChild(0).GetChild(0).GetComponent<Text>().color= m_grey;
			}
		}

		// The last entry's num must hold at least two comma-separated values, or datas[1] throws.
		DataLogin data1 = GameData.Data_Login[GameData.Data_Login.Count - 1];
		string[] datas = data1.num.Split(',');
		num0.text = "x" + datas[0];
		num1.text = "x" + datas[1];

		if(SDKControl.isOpenSbGuangdian && isFristOpenSbGuangdian){
			MarketingController.Instance.sbGuangdianPanel.SetActive(true);
		}
		// With isReward 1 the claim panel opens; otherwise it hides, and only on the first call is
		// switch 33 checked for the notice request before switch 34 for the QB request.
		if(GameBean.isReward == 1){
			loginUI.SetActive(true);
		}else{
			loginUI.SetActive(false);
			if(isFristLogin2){
				if(MarketingController.Instance.isOn[33] == 1){
					MySeverData.Instance().http_Notice();
				}else if(MarketingController.Instance.isOn[34] == 1){
					MySeverData.Instance().http_getQB();
				}
			}
		}
		isFristOpenSbGuangdian = false;
		isFristLogin2 = false;
	}

	public void loginDay(){
		// player_loginCount indexes Data_Login directly, so it must be below the entry count.
		DataLogin data = GameData.Data_Login[GameBean.player_loginCount];
		// Claiming also zeroes player_huoyue, baoyueLingqu and every player_huoyueState entry.
		GameBean.player_huoyue = 0;
		GameBean.baoyueLingqu = 0;
		for(int i = 0; i < GameBean.player_huoyueState.Length; i++){
			GameBean.player_huoyueState[i] = 0;
		}
		// Counts 0 to 5 carry a single reward: type 0 adds gold, type 1 adds diamonds, and
		// RwardWithTypeID gets the parsed type and amount.
		if(GameBean.player_loginCount < 6)
		{
			if(data.type == "0")
			{
				GameBean.player_gold += int.Parse(data.num);
			}else if(data.type == "1")
			{
				GameBean.player_diamond += int.Parse(data.num);
			}
			GameDataController.s_gameDataController.RwardWithTypeID(int.Parse(data.type),int.Parse(data.num), true);
		}else{
			// Count 6 and above uses parallel comma-separated lists, e.g. type "0,1" with num
			// "100,5" adds 100 gold and 5 diamonds; other types are only passed to showReward.
			string[] datatype = data.type.Split(',');
			string[] datanum = data.num.Split(',');
			for(int i = 0; i < datatype.Length; i++){
				if(datatype[i] == "0")
				{
					GameBean.player_gold += int.Parse(datanum[i]);
				}else if(datatype[i] == "1"){
					GameBean.player_diamond += int.Parse(datanum[i]);
				}
			}
			GameDataController.s_gameDataController.showReward(datatype,datanum);
		}
		
		// isReward is cleared before SaveLocalBean, so the saved state records both the claim and
		// the new last-login date.
		GameBean.player_lastLoginTime = GameBean.getStringDate();
		loginUI.SetActive(false);
		GameBean.isReward = 0;

		GameDataController.s_gameDataController.localDataController.SaveLocalBean();

		openFirst();
	}
	public void openFirst(){
		// player_Lv[2] above -1 takes precedence; the notice/QB choice runs only when it is not
		// and curGuideId is nonzero.
		if(GameBean.player_Lv[2] > -1){
			Shop.Instance.OpenBear3Panel(true);
		}else if(GameBean.curGuideId != 0){
			if(MarketingController.Instance.isOn[33] == 1){
				MySeverData.Instance().http_Notice();
			}else if(MarketingController.Instance.isOn[34] == 1){
				MySeverData.Instance().http_getQB();
			}
		}
	}

}
