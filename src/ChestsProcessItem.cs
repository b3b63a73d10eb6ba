/*
 * Stores a chest's star requirement and current count and writes them as a "current/needed" label,
 * with the shown count capped at the requirement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestsProcessItem : MonoBehaviour
{
    /// <summary>
    /// 需要收集的星数
    /// </summary>
    public int needStar;
    /// <summary>
    /// 当前的星数
    /// </summary>
    public int curStar;
    /// <summary>
    /// 宝箱当前状态
    /// </summary>
    public int state;
    /// <summary>
    /// 显示的文本
    /// </summary>
    public Text processText;

    public void IniFunc(int _curStar,int _needStar)
    {
        // Negative counts become 0. For example, 15 stars of 12 shows "12/12", and -3 of 12 shows
        // "0/12".
        if(_curStar<=0)
        {
            _curStar = 0;
        }
        needStar = _needStar;
        curStar = _curStar;
        if(curStar>_needStar)
        {
            processText.text = _needStar + "/" + _needStar;
        }
        else
        {
            processText.text = curStar + "/" + _needStar;
        }
    }
}
