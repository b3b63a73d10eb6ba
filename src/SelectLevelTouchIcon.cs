/*
 * Shows a tips panel while a chapter icon or mission box is pressed and hides it on release.
 * touchDown places the tips above the icon and reads the chapter id from the last character of the
 * icon's sprite name. It then colours the InfoTexts that belong to that chapter's collection and
 * turns on child 0 for each entry already collected.
 */
using UnityEngine;

public class SelectLevelTouchIcon : MonoBehaviour {

	public RectTransform tips;
	private CollectTipeController tipsController;

	void Start () {
		// The tips start hidden; every touch handler uses tips and tipsController, so both must be
		// set by then.
		if(tips){
			tipsController = tips.GetComponent<CollectTipeController>();
			tips.gameObject.SetActive(false);
		}
	}
	
	public void touchDown(int id){
		AudioController.Instance.PlayUiClickSound (AudioController.Instance.m_ui_clickClip);
		tips.gameObject.SetActive(true);
		Vector2 v = transform.GetComponent<RectTransform>().anchoredPosition;
		tips.anchoredPosition = new Vector2(v.x, 90);
		
		string sName = GetComponent<UnityEngine.UI.Image>().sprite.name;
		// Example: sprite name "icon_3" gives chapter 3; only one trailing digit is read, so
		// chapter ids above 9 cannot come from this.
		int chapterId = int.Parse(sName.Substring(sName.Length - 1, 1));
		DataCollect dc = GameData.DATA_Collect[chapterId];
		// Every entry is reset to HideColor with child 0 off before the chapter's own entries are
		// coloured with ShowColor.
		for(int i = 0; i < tipsController.InfoTexts.Length;i++){
			tipsController.InfoTexts[i].color = tipsController.HideColor;
			tipsController.InfoTexts[i].transform.GetChild(0).gameObject.SetActive(false);
		}
		
		for(int i = 0; i < dc.getGuanID.Length; i++){
			tipsController.InfoTexts[int.Parse(dc.getGuanID[i])].color = tipsController.ShowColor;
		}
		
		
		// process[i] pairs with getGuanID[i]; a nonzero value turns on child 0 of that entry, and
		// process must not be longer than getGuanID.
		for(int i = 0; i < GameBean.beanCollect[chapterId].process.Count; i++){
			tipsController.InfoTexts[int.Parse(dc.getGuanID[i])].gameObject.SetActive(true);
			if(GameBean.beanCollect[chapterId].process[i] == 0){
				tipsController.InfoTexts[int.Parse(dc.getGuanID[i])].transform.GetChild(0).gameObject.SetActive(false);
				
			}else{
				tipsController.InfoTexts[int.Parse(dc.getGuanID[i])].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
	}
	public void touchUp(){
		tips.gameObject.SetActive(false);
	}
	
	public void touchGoldDown(){
	}
	public void touchGoldUp(){
	}

	public void touchMissionBoxDown(){
		tips.gameObject.SetActive(true);

		Vector2 v = transform.parent.GetComponent<RectTransform>().anchoredPosition;
		// Mission-box tips sit 155 to the right of the parent's x, at y 100.
		tips.anchoredPosition = new Vector2(v.x + 155,100);
	}

	public void touchMissionBoxUp(){
		tips.gameObject.SetActive(false);
	}

}
