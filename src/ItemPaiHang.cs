/*
 * Fills one leaderboard row from string data. Ranks 1 to 3 show a medal icon, and other ranks show
 * the rank text. The row whose uid matches the signed-in user gets highlight colors and the local
 * nickname.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPaiHang : ScrollShowBase
{
    public Text rank;
    public Text playerName;
    public Text score;
    public GameObject[] pic_bear;
    public GameObject[] rankIcon;   //0:gold;    1:slive;    2:zhang

    Image back;
    public Color mBackC;      //背后图片颜色设置
    public Color mNameC;      //用户名名字颜色设置
    public void setData(int bearid,string ranks, string name, string scores,string uid)
    {
        back = GetComponent<Image>();

        for (int i = 0; i < pic_bear.Length; i++)
        {
            pic_bear[i].SetActive(false);
        }

        for (int j = 0; j < rankIcon.Length; j++)
        {
            rankIcon[j].SetActive(false);
        }

        // bearid is used directly as an index, so it must fall within pic_bear.
        pic_bear[bearid].SetActive(true);

        rank.gameObject.SetActive(false);
        rank.text = ranks;
        playerName.text = name;
        score.text = scores;

        // int.Parse throws on non-numeric rank text. For example, rank "2" shows rankIcon[1],
        // while rank "7" shows the rank text instead.
        if(int.Parse(ranks)<4)
        {
            rankIcon[int.Parse(ranks) - 1].SetActive(true);
        }
        else
        {
            rank.gameObject.SetActive(true);
        }

        if (SDKControl.uid.Equals(uid))
        {
            back.color = mBackC;
            playerName.color = mNameC;
            playerName.text = GameBean.nickName;
        }
        
    }
}
