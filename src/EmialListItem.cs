using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mailbox row that opens its own mail and shows the send time as raw text.
/// </summary>
public class EmialListItem : MonoBehaviour
{
    public Email m_email;
    public Text m_title;
    public Text m_Sender;
    public Text m_SenderTime;

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        m_title.text = m_email.Title+"ID:"+m_email.ID;
        m_Sender.text = "发件人：" + m_email.Sender;
        m_SenderTime.text = m_email.SendTime;
    }


    public void OpenEmailDescription()
    {
        About.s_about.OpenEmailDescription(GameBean.player_emailList.IndexOf(m_email));
    }
}
