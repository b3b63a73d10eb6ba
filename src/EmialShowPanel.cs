/*
 * Fills the title, description, sender and raw send-time text from m_email, which must be set
 * before Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmialShowPanel : MonoBehaviour
{
    public Email m_email;
    public Text m_title;
    public Text m_desc;
    public Text m_sender;
    public Text m_sendTime;

    public void Init()
    {
        m_title.text = m_email.Title;
        m_desc.text = m_email.Description;
        m_sender.text = "发件人："+m_email.Sender;
        m_sendTime.text = m_email.SendTime;
    }
}
