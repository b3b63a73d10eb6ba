/*
 * Plays the opening Spine cutscene and ends it either when the player presses skip or after a
 * fixed timeout, then starts the loading UI on a first run. Initlization must run first, because
 * it sets the static Instance and hides the skip button. PlayCG(Begin) schedules ShowCGBtn and
 * SkinCG with Invoke, and SkinCG cancels both so that ending early does not fire them again.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CGController : MonoBehaviour {

    public static CGController Instance;

    public SkeletonAnimation m_skeAnim;

    public SkeletonDataAsset m_begin;

    public Button m_skinBtn;

    public Image m_clickAnywhere;

    /// <summary>
    /// Audio is started and stopped by turning this source's GameObject on and off.
    /// </summary>
    public AudioSource souce;

    /// <summary>
    /// CG动画枚举
    /// </summary>
    public enum CGName
    {
        /// <summary>
        /// 开头
        /// </summary>
        Begin,
        /// <summary>
        /// 结束
        /// </summary>
        End,
    }

    public void Initlization(MainController mainController)
    {
        // Instance is assigned here rather than in Awake, so it stays null until this method is
        // called.
        Instance = this;
        
        m_skeAnim.enabled = false;
        m_skinBtn.gameObject.SetActive(false);
        m_clickAnywhere.gameObject.SetActive(true);
    }
    /// <summary>
    /// 播放CG动画
    /// </summary>
    /// <param name="_name">CG动画枚举</param>
    public void PlayCG(CGName _name)
    {
        switch (_name)
        {
            case CGName.Begin:

                
                m_skeAnim.gameObject.SetActive(true);
                m_skeAnim.enabled = true;
                // The data asset, animation name and loop flag are set before Reset, so the
                // rebuilt skeleton plays the opening clip once.
                m_skeAnim.skeletonDataAsset = m_begin;
                m_skeAnim.AnimationName = "animation";
                m_skeAnim.loop = false;
                m_skeAnim.Reset();

                // If skip is pressed at 10 seconds, SkinCG runs at that moment and its
                // CancelInvoke stops the call scheduled for 28 seconds.
                Invoke("SkinCG",28);
                Invoke("ShowCGBtn", 2.5f);
                m_clickAnywhere.gameObject.SetActive(true);
                souce.gameObject.SetActive(true);
                break;
            // End plays no animation; it only hides the skip button and turns the audio object on.
            case CGName.End:

                m_skinBtn.gameObject.SetActive(false);
                souce.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 点击 跳过 按钮
    /// </summary>
    public void SkinCG()
    {
        m_skeAnim.gameObject.SetActive(false);
        m_skinBtn.gameObject.SetActive(false);
        m_clickAnywhere.gameObject.SetActive(false);
        // Marks the first login as done, and starts the loading UI only when no saved "localbean"
        // key exists.
        GameBean.player_isFirstLogin = 1;
        souce.gameObject.SetActive(false);
        if (!PlayerPrefs.HasKey("localbean"))
        {
            BearMainController.s_bearMainController.InitLoadingUI();
        }
        HideSkinBtn();
        CancelInvoke("ShowCGBtn");
        CancelInvoke("HideSkinBtn");
        CancelInvoke("SkinCG");
    }
    /// <summary>
    /// 当满足一定条件后 按钮显示
    /// </summary>
    public void ShowCGBtn()
    {
        m_skinBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击任意位置 
    /// </summary>
    public void ClickAnyWhere()
    {
        
    }
    private void HideSkinBtn()
    {
        m_skinBtn.gameObject.SetActive(false);
    }
}
