/*
 * Fills a recommendation panel with one bear and one pet for the current level, taken from the
 * tuijian pair in GameData.DATA_Zhang at GameBean.zhangIndex and guanIndex. Init must run before
 * the click handlers, since they read that pair. ClickBear maps bear values 1 to 3 to a
 * MarketingController purchase, and ClickPet opens the pet panel for the pet value.
 */
using UnityEngine;
using UnityEngine.UI;
public class TuiJieController : MonoBehaviour {
	public static TuiJieController Instance;
	public GameObject TuijianPanel;
	public Image[] icon;
	public Button[] b_state;
	public Image[] b_click;
	public Sprite[] BearSprites;
	public Sprite[] PetSprites;
	public Sprite[] lingquOr;
	public Image[] name;
	public Sprite[] bearName;
	public Sprite[] petName;
	public Text[] desc;
	public string[] bearDesc = {"攀爬蛛网 快捷便利","闪电冲刺 急速爆裂","随意飞行 翱翔天际"};
	public string[] petDesc = {"震地一击 静止机关","关卡宝藏 全部发现","关卡地形 一览无遗"};

	public TuiJieController(){
		// Instance is set in the constructor, so it points to the most recently constructed
		// component.
		Instance = this;
	}
	
	int[] tuijie = new int[2];
	public void Init(bool isShow){
		curIsShow = isShow;
		tuijie = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tuijian;
		TuijianPanel.SetActive(isShow);
		SetUiState();
	}
	public void ClickBear(){
		// Bear values other than 1 to 3 only play the click sound.
		switch(tuijie[0]){
		case 1:
			MarketingController.Instance.ShowBuy(MarketingController.MarketId.bear1_0);
			break;
		case 2:
			MarketingController.Instance.ShowBuy(MarketingController.MarketId.allAward_2);
			break;
		case 3:
			MarketingController.Instance.ShowBuy(MarketingController.MarketId.bear2_1);
			break;
		}
		AudioController.Instance.PlayUiClickSound (AudioController.Instance.m_ui_clickClip);
	}
	public void ClickPet(){
		MarketingController.Instance.OpenPetPanel(tuijie[1]);
		AudioController.Instance.PlayUiClickSound (AudioController.Instance.m_ui_clickClip);
	}
	private bool curIsShow;
	public void SetUiState(){
		if(!curIsShow)
			return;
		// A bear value below 1 leaves the panel contents unchanged; values are 1-based, so value 1
		// selects index 0 of each sprite and text array.
		if(tuijie[0] < 1)
			return;
		icon[0].sprite = BearSprites[tuijie[0] - 1];
		icon[1].sprite = PetSprites[tuijie[1] - 1];
		// lingquOr[0] is used when the player's level for that bear or pet is negative and
		// lingquOr[1] otherwise; the b_click hint shows only in the negative case.
		b_state[0].GetComponent<Image>().sprite = lingquOr[GameBean.player_Lv[tuijie[0]] < 0? 0:1];
		b_state[1].GetComponent<Image>().sprite = lingquOr[GameBean.player_petLv[tuijie[1]] < 0? 0:1];
		b_click[0].gameObject.SetActive(GameBean.player_Lv[tuijie[0]] < 0? true : false);
		b_click[1].gameObject.SetActive(GameBean.player_petLv[tuijie[1]] < 0? true : false);

		name[0].sprite = bearName[tuijie[0]-1];
		name[1].sprite = petName[tuijie[1]-1];
		desc[0].text = bearDesc[tuijie[0]-1];
		desc[1].text = petDesc[tuijie[1]-1];

	}
}
