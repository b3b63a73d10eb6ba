/*
 * Shows the current chapter's three collection goals and their shared reward, and lets the player
 * claim that reward once every goal is met. SetState first recomputes the chapter's collect award
 * state (0 in progress, 1 ready, 2 claimed) unless it is already 2. It then fills three goal
 * icons, counts and tick images, plus a fourth reward slot. ClickAndAward grants and saves the
 * reward only in state 1, then redraws. Initlization must run first, because both paths read the
 * chapter index through the stored lobby controller.
 */
using UnityEngine;
using UnityEngine.UI ;

public class CollectUIController : MonoBehaviour 
{
	public Image[] CollectTypeImages;
	public Image[] FinishedImages;

	public Sprite[] TypeSprites;
	public Text[] CollectNumTexts;

	private int collectID = 0;
	private int collectState = 0;
	private int awardType = 0;
	private int awardNum = 0;
	private bool collectReched = true;
	internal LobbyUIController m_lobbyUIController;

	public void Initlization(LobbyUIController lobbyUiController)
	{
		m_lobbyUIController = lobbyUiController;
		InitFunc();
	}

	void Start () 
	{
	
	}
	
	public void InitFunc()
	{
		SetState();
	}

	private void SetState()
	{
		int zhangIndex = m_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex ;
		// Once the state is 2 it is never recomputed, so later collection changes cannot reopen
		// the reward.
		if (GameBean.beanZhang [zhangIndex].collectAwardState != 2)
		{
			collectReched = true;
			// Checks collect entries zhangIndex*3 to zhangIndex*3+2; for example, chapter 2 checks
			// 6, 7 and 8. The state is rewritten on each pass, but collectReched only ever turns
			// false, so the final pass leaves 1 only when all three targets are met. This check
			// indexes by position, while the drawing below goes through collectItemID.
			for (int i = zhangIndex*3; i < 3*zhangIndex+3; i++) 
			{			
				if (GameBean.beanCollect[i].getNum()<GameData.DATA_Collect[i].num)
				{
					collectReched = false;
				}
			
				if (collectReched)
				{
					GameBean.beanZhang [zhangIndex].collectAwardState = 1;
				} else 
				{
					GameBean.beanZhang [zhangIndex].collectAwardState = 0;
				}
			}
		} 
		collectState =  GameBean.beanZhang [zhangIndex].collectAwardState;
		int collectionNum ;
		int dataNum = 0;

		switch (collectState) 
		{
			case 0:
				for (int i = 0; i < 3; i++) 
				{
					// Each goal's ID is parsed from the chapter's string list. It then indexes the
					// icon sprites, the tick sprites and the collect counts and targets.
					collectID = int.Parse (GameBean.beanZhang [zhangIndex].dataZhang.collectItemID [i]);
					CollectTypeImages [i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes [collectID]; 
					FinishedImages [i].sprite = TypeSprites [collectID];
					FinishedImages [i].gameObject.SetActive (false);

					collectionNum = GameBean.beanCollect [collectID].getNum ();
					dataNum = GameData.DATA_Collect [collectID].num;

					// Counts at or above the target show the tick and cap the label. For example,
					// 7 collected of 5 shows "5/5".
					if(collectionNum >=dataNum)
					{
						FinishedImages[i].gameObject.SetActive(true);
						CollectNumTexts[i].text = dataNum+"/"+dataNum;
					}
					else
					{
						FinishedImages[i].gameObject.SetActive(false);
						CollectNumTexts [i].text = collectionNum + "/" + dataNum;
					}
				}

				// Only the first configured reward type and amount are used. Slot 3 shows the
				// reward icon and amount.
				awardType = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardType[0]);
				awardNum = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardNum[0]);
				
				CollectTypeImages [3].sprite =  RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[awardType];
				CollectNumTexts [3].text = awardNum.ToString();
				FinishedImages[3].gameObject.SetActive(false);
	        	break;
	        case 1:
				for (int i = 0; i < 3; i++) 
				{
					collectID = int.Parse (GameBean.beanZhang [zhangIndex].dataZhang.collectItemID [i]);
					CollectTypeImages [i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes [collectID]; 
					FinishedImages [i].sprite = TypeSprites [collectID];

					collectionNum = GameBean.beanCollect [collectID].getNum ();
					dataNum = GameData.DATA_Collect [collectID].num;

					// All goals are met in this state, so labels show target/target. The goal
					// ticks stay hidden, and only the reward slot's tick is shown.
					FinishedImages [i].gameObject.SetActive (false);
					CollectNumTexts [i].text = dataNum + "/" + dataNum;
					Debug.Log( i+"/==="+dataNum + "/" + dataNum);
				}
					
				awardType = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardType[0]);
				awardNum = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardNum[0]);
				
				CollectTypeImages [3].sprite =  RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[awardType];
				CollectNumTexts [3].text = awardNum.ToString();
				FinishedImages[3].gameObject.SetActive(true);

			break;
	        case 2:
				for (int i = 0; i < 3; i++) 
				{
					collectID = int.Parse (GameBean.beanZhang [zhangIndex].dataZhang.collectItemID [i]);
					CollectTypeImages [i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes [collectID]; 
					FinishedImages [i].sprite = TypeSprites [collectID];
				
					collectionNum = GameBean.beanCollect [collectID].getNum ();
					dataNum = GameData.DATA_Collect [collectID].num;
					
					FinishedImages[i].gameObject.SetActive(false);
					CollectNumTexts [i].text = dataNum+"/"+dataNum;
				}		

				awardType = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardType[0]);
				awardNum = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardNum[0]);
				
				CollectTypeImages [3].sprite =  RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[awardType];
				CollectNumTexts [3].text = awardNum.ToString();
				FinishedImages[3].gameObject.SetActive(false);
				// Overwrites the amount set just above with the claimed label.
				CollectNumTexts [3].text = "已领取";
			break;
		default:
			break;
		}	
	}
	
	public void ClickAndAward()
	{
		if (collectState == 1) 
		{
			int zhangIndex = m_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex;
			// Setting state 2 before saving makes later SetState calls skip the recomputation, so
			// the reward cannot be claimed twice.
			GameBean.beanZhang [zhangIndex].collectAwardState = 2;
			awardType = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardType[0]);
			awardNum = int.Parse(GameData.DATA_ZhangBase[zhangIndex].collectAwardNum[0]);

			GameDataController.s_gameDataController.RwardWithTypeID(awardType,awardNum ,true);
			GameDataController.s_gameDataController.localDataController.SaveLocalBean();
			AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_UI_rewardClip);
		} 
		else 
		{
			AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		}
		// Redraws from saved data after either branch, so a claim switches the panel to its
		// claimed look at once.
		SetState ();
	}
}
