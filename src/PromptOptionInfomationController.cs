/*
 * Shows feedback for the scene: it hides the prompt panel on setup and spawns pooled score numbers
 * and floating prompt texts through the BearMainController spawn pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptOptionInfomationController : MonoBehaviour
{
    internal MainController m_mainController; //主控制类
    public GameObject m_promptPanel; //显示信息的面板
    public Text m_showInfomationText; //显示信息的文本框
    public Text m_prompt;
    public Image m_propmptBack;
    /// <summary>
    /// Keeps the main controller and starts with the panel hidden.
    /// </summary>
    public void Initlization(MainController mainController)
    {
        this.m_mainController = mainController;
        IniFunc();
    }
    /// <summary>
    /// 初始化相关的函数
    /// 隐藏信息面板
    /// </summary>
    public void IniFunc()
    {
        m_promptPanel.SetActive(false);
    }

    public void ClosePromptPanel() //关闭窗口
    {
        m_promptPanel.SetActive(false);
    }

    /// <summary>
    /// Spawns a pooled "NumScore" object, sets it to scale 3, places it at the world point under
    /// InitObjParent, and has its DrawNum draw score with the given anchor, type and isDestroy.
    /// </summary>
    public void ShowNumScore(Vector3 point,int score,bool isDestroy, DrawNum.Anchor anchor, DrawNum.Type type)
    {
        GameObject numScore = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("NumScore");
        numScore.transform.localScale = new Vector3(3f,3f,3f);
        // Assigning parent keeps the world transform; the world position is set afterwards, so
        // point is final.
        numScore.transform.parent = BearMainController.s_bearMainController.InitObjParent.transform;
        numScore.transform.position = point;
        DrawNum dn = numScore.GetComponent<DrawNum>();
        dn.num = score;
        dn.showNum(anchor,isDestroy, type);
    }

    public void ShowPromptText(string temp)
    {
        GameObject promptObject = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("t_prompt");
        // Goes under this object's first child, which must exist or GetChild throws.
        promptObject.transform.transform.SetParent(this.transform.GetChild(0));
        // Scale is set after parenting so it is relative to the new parent.
        promptObject.transform.localScale = Vector3.one;
        promptObject.transform.position = Vector3.zero;
        // The PromptItem then animates and despawns the object itself.
        promptObject.transform.GetComponent<PromptItem>().StartMove(temp);
    }
}
