/*
 * Shows one mail and pays out its attachments. Init hides every reward slot, then shows one slot
 * per attachment and switches the button to the reward sprite when attachments exist. Rward
 * records a mail without attachments in alreadyRead. For a mail with attachments, it grants each
 * one, removes the mail from the player's list, records its ID and stores that ID list in
 * PlayerPrefs. It then saves local data, closes the description view and clears m_email.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmailShowPanel : MonoBehaviour
{
    public Email m_email;
    public Text m_title;
    public Text m_desc;
    public Text m_sender;
    public Text m_sendTime;
    public Text m_rwardTitle;
    public Image[] m_rwardType;
    public Text[] m_rwardnum;
    public Button m_rwardBtn;
    public Sprite m_iknowSpeite;
    public Sprite m_rwardSprite;



    public void Init()
    {
        m_rwardTitle.gameObject.SetActive(false);
        // Slots are reset first, so a panel reused for a mail with fewer attachments does not keep
        // old icons.
        for (int i = 0; i < m_rwardType.Length; i++)
        {
            m_rwardType[i].gameObject.SetActive(false);
            m_rwardnum[i].gameObject.SetActive(false);
        }
        m_title.text = m_email.Title;
        m_desc.text = m_email.Description; 
        m_sender.text = "<color=#a77449>发件人：" + m_email.Sender+"</color>";
        m_sendTime.text = "<color=#a77449>发件人："+ MyTools.StampToDateTime(m_email.SendTime)+"</color>";
        m_rwardBtn.GetComponent<Image>().sprite = m_iknowSpeite;
        if(m_email.FujieList.Count>0){
            m_rwardTitle.gameObject.SetActive(true);
            m_rwardBtn.gameObject.SetActive(true);
            // Attachments index straight into the slot arrays, so a mail needs no more attachments
            // than there are slots.
            for (int i = 0; i < m_email.FujieList.Count; i++)
            {
                m_rwardType[i].gameObject.SetActive(true);
                m_rwardType[i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[m_email.FujieList[i].Type];
                m_rwardnum[i].gameObject.SetActive(true);
                m_rwardnum[i].text ="X"+ m_email.FujieList[i].Num;
            }
			m_rwardBtn.GetComponent<Image>().sprite = m_rwardSprite ;
        }
    
    }

    void OnDisable()
    {

    }
    public void Rward()
    {

        if (m_email.FujieList.Count <= 0)
        {
			GameBean.alreadyRead.Add(m_email.ID);
        }
        else
        {
            for (int i = 0; i < m_email.FujieList.Count; i++)
            {
				// Every attachment goes through RwardWithTypeID. Types 0 to 5 are then also added
				// to GameBean directly by the switch below; other types get only the first call.
				GameDataController.s_gameDataController.RwardWithTypeID(m_email.FujieList[i].Type,m_email.FujieList[i].Num,true);

				switch(m_email.FujieList[i].Type){
				case 0:
					GameBean.player_gold+=m_email.FujieList[i].Num;
					break;
				case 1:
					GameBean.player_diamond+=m_email.FujieList[i].Num;
					break;
				case 2:
					GameBean.player_power+=m_email.FujieList[i].Num;
					break;
				case 3:
					GameBean.player_propNum[0]+=m_email.FujieList[i].Num;
					break;
				case 4:
					GameBean.player_propNum[1]+=m_email.FujieList[i].Num;
					break;
				case 5:
					GameBean.player_propNum[2]+=m_email.FujieList[i].Num;
					break;
				case 6:
					break;
				case 7:
					break;
				case 8:
					break;
				case 9:
					break;
				case 10:
					break;
				case 11:
					break;
				case 12:
					break;
				case 13:
					break;
				}

            }
            GameBean.player_emailList.Remove(m_email);
            GameBean.alreadyRewardEmailList.Add(m_email.ID);
			// Claimed IDs are also written to PlayerPrefs as a string under alreadyEmail,
			// separately from SaveLocalBean.
			PlayerPrefs.SetString("alreadyEmail",GameBean.s_gameBean.alreadyRewardEmailListToJson());
        }
		GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        Debug.Log("领取奖励， 我知道了");
        About.s_about.CloseEmailDescription();
        // m_email is cleared, so a new mail must be assigned before Init or Rward runs again.
        m_email =null;
    }

   



}
