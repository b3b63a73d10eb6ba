/*
 * Shows the challenge tip panel when the current level gives a collectible the player still lacks.
 * IniFunc reads the chapter's collectible IDs. It shows an icon only if the current guanIndex is
 * listed in that collectible's getGuanID and the matching process slot is still 0. The panel stays
 * active only if at least one icon is shown. If none qualify, or when CloseTipPanel is called, it
 * calls PopTargetTipPanel on the owning GameingUIController and hides itself, so Initlization must
 * supply that controller first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiaozhanTipPanel : MonoBehaviour
{
    internal GameingUIController m_gameingUIController;
    private bool isOpenCollectTipPanel;
    private int tzid;

    //被遮挡页面的提示文字
    public Text[] TipText;

    //图片、文字信息
    public Image[] rewardType;

    public Text[] rewardTexts;

    //收集品显示图片
    public Image[] CollectTypeImages;

    internal void Initlization(GameingUIController gameingUIController)
    {
        m_gameingUIController = gameingUIController;
    }

    public void IniFunc()
    {
        isOpenCollectTipPanel = false;
        // Three icons are cleared up front; CollectTypeImages needs at least as many entries as
        // the chapter's ID list.
        for (int i = 0; i < 3; i++)
        {
            CollectTypeImages[i].gameObject.SetActive(false);
        }

        System.Collections.Generic.List<int> _l = GameBean.beanCollect[GameBean.zhangIndex].GetCollectIDList();
        int _collectID = 0;
        for (int i = 0; i < _l.Count; i++)
        {
            CollectTypeImages[i].gameObject.SetActive(false);
            _collectID = _l[i];
            CollectTypeImages[i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.CollectTypes[_collectID];
            int BianhuaID = -1;
            // BianhuaID ends up as the last matching index. Example: with getGuanID {"2","5"} and
            // guanIndex 5 it is 1. Entries go through int.Parse, which throws on text that is not
            // a number.
            for (int j = 0; j < GameData.DATA_Collect[_collectID].getGuanID.Length; j++)
            {
                if (GameBean.guanIndex == int.Parse(GameData.DATA_Collect[_collectID].getGuanID[j]))
                {
                    BianhuaID = j;
                }
            }

            Debug.Log("收集物ID: " + _collectID);

            // The bounds are checked before process is read; only a slot still at 0 shows the
            // icon.
            if (BianhuaID >= 0 && _collectID < GameBean.beanCollect.Count && BianhuaID < System.Linq.Enumerable.Count(GameBean.beanCollect[_collectID].process) && GameBean.beanCollect[_collectID].process[BianhuaID] == 0)
            {
                CollectTypeImages[i].gameObject.SetActive(true);
                isOpenCollectTipPanel = true;
            }
        }

        // isOpenCollectTipPanel is reset at the start of each call. When nothing is hinted,
        // alreay hides the panel again in the same call.
        gameObject.SetActive(isOpenCollectTipPanel);
        if (!isOpenCollectTipPanel)
        {
            m_gameingUIController.PopTargetTipPanel();
            alreay();
        }
    }

    public void CloseTipPanel()
    {
        Debug.Log("CloseTipPanel");
        // Pops the tip from the controller, then hides this panel.
        m_gameingUIController.PopTargetTipPanel();
        alreay();
    }

    private void alreay()
    {
        gameObject.SetActive(false);
    }
}
