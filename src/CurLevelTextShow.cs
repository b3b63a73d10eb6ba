/*
 * Writes the current chapter and level as one-based text into this object's Text component once at
 * start. For example, zhangIndex 0 and guanIndex 4 give 1-5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurLevelTextShow : MonoBehaviour {


	// Use this for initialization
	void Start () {
		string str = string.Empty;
		if(GameBean.zhangIndex<10)
		{
			str = str + string.Empty + (GameBean.zhangIndex+1);
		}
		else
		{
			str = str + (GameBean.zhangIndex+1);
		}
		str += "-";
		if (GameBean.guanIndex < 10) {
			str = str+string.Empty+(GameBean.guanIndex + 1);
		} else {
			str +=  (GameBean.guanIndex + 1);
		}
		// A Text component must sit on the same GameObject.
		this.GetComponent<Text> ().text = str;
	}

}
