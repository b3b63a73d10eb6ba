/*
 * Holds a reward tip panel that hides itself on start; setInfo fills each slot's amount text and
 * icon from parallel string arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestsRewardTipInfo : MonoBehaviour
{

    public Image[] rewardImage;
    public Sprite[] RewardTypeSprites;
    public Text[] rewardNumText;

    public string[] rewardTypeStr;
    public string[] rewardNumStr;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void setInfo()
    {
        // rewardNumStr sets the loop length, so the other three arrays need at least that many
        // entries. Each type string must parse as an integer index into the shared type sprites.
        for (int i = 0; i < rewardNumStr.Length; i++)
        {
            rewardNumText[i].text = rewardNumStr[i];
            rewardImage[i].sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[int.Parse(rewardTypeStr[i])];
        }
    }
}
