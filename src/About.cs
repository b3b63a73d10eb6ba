using UnityEngine;

/// <summary>
/// The "about" page with the mailbox: lists the mails, opens a mail (EmailShowPanel) from its
/// list row and closes it again once read or claimed.
/// </summary>
public class About : MonoBehaviour
{
    public static About s_about;

    public GameObject m_emailDescriptionPanel;
    public EmailShowPanel m_emailShowPanel;
    /// <summary>
    /// Parent of the mail rows (EmailListItem).
    /// </summary>
    public Transform m_emailListParent;

    void Awake()
    {
        s_about = this;
    }

    /// <summary>
    /// Mail button of the menu: shows the mailbox, one row (pool "EmailListItem") per mail.
    /// </summary>
    public void OpenEmailList()
    {
        m_emailListParent.gameObject.SetActive(true);
        EmailListItem[] items = m_emailListParent.GetComponentsInChildren<EmailListItem>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].DesMe();
        }
        for (int i = 0; i < GameBean.player_emailList.Count; i++)
        {
            GameObject row = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("EmailListItem");
            row.transform.SetParent(m_emailListParent);
            row.transform.localScale = Vector3.one;
            EmailListItem item = row.GetComponent<EmailListItem>();
            item.m_email = GameBean.player_emailList[i];
            item.Init();
        }
    }

    public void CloseEmailList()
    {
        m_emailListParent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens mail index of GameBean.player_emailList.
    /// </summary>
    public void OpenEmailDescription(int index)
    {
        if (index < 0 || index >= GameBean.player_emailList.Count)
        {
            return;
        }
        m_emailShowPanel.m_email = GameBean.player_emailList[index];
        m_emailDescriptionPanel.SetActive(true);
        m_emailShowPanel.Init();
    }

    /// <summary>
    /// Closes the mail; rows of mails that left the list (claimed) go back to the pool.
    /// </summary>
    public void CloseEmailDescription()
    {
        m_emailDescriptionPanel.SetActive(false);
        EmailListItem[] items = m_emailListParent.GetComponentsInChildren<EmailListItem>();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].m_email == null || !GameBean.player_emailList.Contains(items[i].m_email))
            {
                items[i].DesMe();
            }
        }
    }
}
