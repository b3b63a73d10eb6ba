/*
 * Fills one row of the challenge screen from its arguments. The slider shows current progress over
 * max, the reward icon comes from the shared sprite table indexed by reward type, and the count's
 * colour depends on that type.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战界面每一项item
/// </summary>
public class TiaoZhanInfoItem : MonoBehaviour {
	//滑动条slider
	public Slider m_slider;
	//图标
	public Image m_star;
	//奖励品类型
	public Image m_rewardTypeImage;
	//已经完成
	public Image m_finishImage;
	//奖励数量
	public Text m_rewardNum;
	//挑战目标信息
	public Text m_targetInfo;
	//未获得的星星
	public Sprite m_starNull;
	//获得的星星
	public Sprite m_starFull;
	//挑战类型图式数组
	public Sprite[] m_rewardTypeSprite;
	//滑动条进度
	public float processValue;
	//挑战界面，奖励金币数量颜色
	public Color tiaozhanAwardGoldNumColor;
	//挑战界面，奖励钻石数量颜色
	public Color tiaozhanUnAwardDiamondColor;

	/// <summary>
	/// 设置挑战信息
	/// </summary>
	/// <param name="max">Max.</param>
	/// <param name="cur">Current.</param>
	public void SetValue(float max,float cur,string _targetInfo,int _rewardType,int _rewardNum){
		m_targetInfo.text = _targetInfo;
		m_finishImage.gameObject.SetActive(false);	
		// Float ratio of current to max progress, for example cur 3 and max 10 gives a slider
		// value of 0.3.
		m_slider.value = cur / max;

		m_rewardTypeImage.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[_rewardType];
		m_rewardNum.text = "X " + _rewardNum;
		// Reward type 0 gets the gold colour. Every other type gets the diamond colour.
		if(_rewardType == 0){
			m_rewardNum.color = tiaozhanAwardGoldNumColor;
		}
		else{
			m_rewardNum.color = tiaozhanUnAwardDiamondColor;
		}
	}
}
