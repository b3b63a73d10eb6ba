/*
 * Drives one reward chest on the level-select screen through four states, switching its glow
 * objects, animation clips and the shader on its body and base meshes to match. Callers pass
 * setChestsState a stored flag and star counts. It picks a state and hands off to SetState, which
 * does all the visual work. Pressing a chest that can open moves it to Receiveing, marks its slot
 * claimed for the current chapter, shows the reward and saves. Otherwise the press asks the shared
 * UI to show chest info, and the release closes it.
 */
using UnityEngine;

public class ChestsItem : MonoBehaviour
{
    public enum ChestsState
    {
        Unfinished,//未完成
        NoReceive,//已完成未领取
        Receiveing,//正在点击领取
        Received//已领取
    }

    /// <summary>
    /// Holds the last state passed to SetState. Receiveing never stays here, because SetState
    /// immediately recurses into Received from that branch.
    /// </summary>
    public ChestsState curChestsState = ChestsState.NoReceive;
    /// <summary>
    /// 宝箱ID
    /// </summary>
    public int chestsID;
    /// <summary>
    /// 外层光圈
    /// </summary>
    public GameObject outsideLight;
    /// <summary>
    /// 内层光圈
    /// </summary>
    public GameObject insideLight;
    /// <summary>
    /// 底座
    /// </summary>
    public GameObject dizuo;
    /// <summary>
    /// 宝箱的动画控制
    /// </summary>
    public Animation anim;

    /// <summary>
    /// 是否可以打开宝箱
    /// </summary>
    private bool isCanOpen = false;


    void Start()
    {
        // Replaces any Animation assigned in the inspector with the one on this object. SetState
        // reaches the chest's child meshes through anim.transform, so it depends on this field
        // being set.
        anim = GetComponent<Animation>();
    }

    /// <summary>
    /// 设置宝箱状态
    /// </summary>
    /// <param name="state">0 未领取，1 已领取</param>
    /// <param name="needStar">需要星数</param>
    /// <param name="curStar">当前星数</param>
    public void setChestsState(int state, int needStar, int curStar)
    {
        // State values other than 0 or 1 match no case and leave the chest unchanged. Example:
        // state 0, needStar 12, curStar 9 gives Unfinished, while curStar 12 gives NoReceive,
        // because equal counts pass.
        switch(state)
        {
            case 0:     //没解锁，还未可以打开
                if (needStar > curStar)
                {
                    SetState(ChestsState.Unfinished);
                }
                else
                {
                    SetState(ChestsState.NoReceive);
                }
                break;
            case 1:     //已经领取了
                SetState(ChestsState.Received);
                break;
        }
    }
    /// <summary>
    /// 设置宝箱动画表现
    /// </summary>
    /// <param name="_state">宝箱状态</param>
    public void SetState(ChestsState _state)
    {      
        curChestsState = _state;
        // Runs on every call and reads grey[0]. The branches below also read grey[2], so the grey
        // array needs at least three entries.
        BearMainController.s_bearMainController.loggerr += "宝箱用到的shader： "+ DataBeanSelectUI.s_dataBeanSelectUI.grey[0].name;
        switch(curChestsState)
        {
            case ChestsState.Unfinished:
                Debug.Log("未完成");
                isCanOpen = false;
                outsideLight.SetActive(false);
                insideLight.SetActive(false);
                // Child 0 must carry a SkinnedMeshRenderer and child 2 a MeshRenderer. This state
                // swaps in grey[0], while NoReceive and Received use grey[2].
                anim.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
                anim.transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
              
                break;
            case ChestsState.NoReceive:
                Debug.Log("完成未领取");
                isCanOpen = true;
                outsideLight.SetActive(true);
                insideLight.SetActive(true);
                  anim.Play("zuixin");
                anim.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
                anim.transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
               
                break;
            case ChestsState.Receiveing:
                Debug.Log("领取");

                AudioController.Instance.PlayUiClickSound(AudioController.Instance.UI_openboxClip);

                isCanOpen = false;

                // This recursive call runs the whole Received branch first, including its
                // cross-fade and grey[2] shaders. The lines after it then repeat the light and
                // animation changes, and curChestsState ends as Received.
                SetState(ChestsState.Received);
                outsideLight.SetActive(false);
                insideLight.SetActive(false);
                anim.CrossFade("zuixin0",0.1f);
                break;
            case ChestsState.Received:
                Debug.Log("已领取");
                anim.CrossFade("zuixin0",0.1f);             
                anim.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
                anim.transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
                outsideLight.SetActive(false);
                insideLight.SetActive(false);
                break;
        }
    }

    private void OnMouseDown()
    {
        // Clicks are ignored while the level info panel is open or while the guide blocks clicks
        // on 3D objects.
        if (SelectLevelController.instince.m_levelInfoPanel.active)
        {
            return;
        }
        if(!GuideController.Instance.isCanClick3DObj)
        {
            return;
        }
        if (isCanOpen)
        {
            SetState(ChestsState.Receiveing);
            // The same boxState slot is written to 1 again inside ClickChestsAward, using the same
            // chapter index.
            GameBean.beanZhang[LobbyUIController.s_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex].boxState[chestsID] = 1;
            ClickChestsAward();
        }
        else
        {
            DataBeanSelectUI.s_dataBeanSelectUI.showChestsInfo(this.gameObject);
        }
    }


    private void OnMouseUp()
    {
        // Closes the info panel on every release, including after a claim when no panel was
        // opened.
        DataBeanSelectUI.s_dataBeanSelectUI.CloseChestsInfoPanel();
    }

    void ClickChestsAward()
    {
        Debug.Log("收取宝箱奖励数量");
        int zhangID = LobbyUIController.s_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex;
        int awardType = 0;
        int awardNum = 0;
        // chestsID picks which of the chapter's three configured box rewards is shown. No branch
        // matches other IDs.
        if (chestsID == 0)
        {
            GameDataController.s_gameDataController.showReward(GameData.DATA_ZhangBase[zhangID].boxAwardType1, GameData.DATA_ZhangBase[zhangID].boxAwardNum1);
        }
        else if (chestsID == 1)
        {
            GameDataController.s_gameDataController.showReward(GameData.DATA_ZhangBase[zhangID].boxAwardType2, GameData.DATA_ZhangBase[zhangID].boxAwardNum2);
        }
        else if (chestsID == 2)
        {
            GameDataController.s_gameDataController.showReward(GameData.DATA_ZhangBase[zhangID].boxAwardType3, GameData.DATA_ZhangBase[zhangID].boxAwardNum3);
        }
        GameBean.beanZhang[zhangID].boxState[chestsID] = 1;
        // Saves local data right after the flag is written, so the claim persists.
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
    }
}
