/*
 * A mail list row. Init fills the title, sender and formatted send time. Clicking opens the mail
 * by its position in GameBean.player_emailList, and DesMe returns the row to the spawn pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailListItem : MonoBehaviour
{
    public Email m_email;
    public Text m_title;
    public Text m_Sender;
    public Text m_SenderTime;
    // Use this for initialization
    void Start()
    {

    }



   public  void Init()
    {
        m_title.text = m_email.Title;
        m_Sender.text = "发件人：" + m_email.Sender;
        m_SenderTime.text = MyTools.StampToDateTime(m_email.SendTime);
    }


    public void OpenEmailDescription()
    {
        About.s_about.OpenEmailDescription(getEmailListIndex(m_email.ID));
    }


    private int getEmailListIndex(int _emailID)
    {
        int _id = 0;
        // Matches by ID. The last match wins, and 0 is returned when nothing matches.
        for (int i = 0; i < GameBean.player_emailList.Count; i++)
        {
            if (_emailID == GameBean.player_emailList[i].ID)
                _id = i;
        }
        return _id;
    }

    public void DesMe(){
		BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject (gameObject);
	}
}
