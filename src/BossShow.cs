/*
 * Plays a boss intro banner and then runs the boss health bar. show starts the boss's Spine clip
 * and reveals its head and name; when a clip ends, it starts the boss music, restores the combat
 * UI, destroys the first child and slides the bar in. The bar then counts up from zero to hpMax by
 * tweening actorAction's x. After that, Update shows the live hp and destroys the bar once the
 * boss's hp reaches zero.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
using UnityEngine.UI;

public class BossShow : MonoBehaviour 
{
	public int bossID;
	public RectTransform bossHp;
	public Slider bossSlider;
	public int bossLv = 3;

	public SkeletonAnimation skeletonAnimation;
	public RectTransform bossHeads;
	public RectTransform bossNameList;
	public RectTransform bossLvList;
	public Text t_hp;
	public RectTransform actorAction;

	[HideInInspector]
	public MyActor boss;
	private bool updateHp;
	private bool isFinish;
	public void show()
	{
		skeletonAnimation.AnimationName = "action_"+bossID;

		for (int i = 0; i < bossHeads.childCount; i++) 
		{
			bossHeads.GetChild(i).gameObject.SetActive(false);
			bossNameList.GetChild(i).gameObject.SetActive(false);
		}
		// bossID indexes both lists, so each needs a child at that index, and bossNameList needs
		// at least as many children as bossHeads.
		bossHeads.GetChild(bossID).gameObject.SetActive(true);
		bossNameList.GetChild(bossID).gameObject.SetActive(true);

		skeletonAnimation.state.End += (Spine.AnimationState state, int trackIndex) => 
		{
			AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_boosClip, true);
			showHp();
			GameingController.Instance.HideCombatUi(false, 0.3f, Ease.OutQuad);
			GameingUIController.Instance.setMaskUI(false);
			Destroy(transform.GetChild(0).gameObject);
		};
	}

	private void Update()
	{
		// Nothing updates until the bar has slid in and boss has been assigned.
		if(isFinish && boss!=null)
		{
			if(updateHp)
			{
				t_hp.text = boss.hp.ToString()+"/"+((int)boss.hpMax).ToString();
				bossSlider.value = boss.hp/boss.hpMax;
				if(boss.hp <= 0)
				{
					Destroy(gameObject);
				}
			}
			else
			{
				// During the count-up the tweened x is shown as hp, so an x of 250 with hpMax 500
				// reads "250/500" with a half-filled slider.
				t_hp.text = ((int)actorAction.anchoredPosition.x).ToString()+"/"+((int)boss.hpMax).ToString();
				bossSlider.value = actorAction.anchoredPosition.x/boss.hpMax;
			}
			
		}
	}

	
	private void showHp()
	{
		setLv();
		bossSlider.value = 0f;
		t_hp.text = 0.ToString()+"/"+((int)boss.hpMax).ToString();
		bossHp.DOAnchorPos(new Vector2(bossHp.anchoredPosition.x,140),1f).OnComplete(finish);
	}

	private void finish()
	{
		isFinish = true;
		actorAction.anchoredPosition = Vector2.zero;
		// Tweens from 0 to hpMax over 1.5 s; the hpMoveDone callback then switches Update to real
		// hp.
		actorAction.DOAnchorPos(new Vector2(boss.hpMax,0),1.5f).OnComplete(hpMoveDone);
	}
	
	
	private void hpMoveDone()
	{
		updateHp = true;
	}

	private void setLv()
	{
		for (int i = 0; i < bossLvList.childCount; i++) 
		{
			bossLvList.GetChild(i).gameObject.SetActive(false);
		}
		for (int j = 0; j < bossLvList.childCount; j++) 
		{
			// Shows only the first bossLv icons, so with bossLv 3 and five children, indices 0 to
			// 2 are on.
			if(j< bossLv)
			{
				bossLvList.GetChild(j).gameObject.SetActive(true);
			}
		}
	}
}
