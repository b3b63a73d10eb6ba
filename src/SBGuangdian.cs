/*
 * Hides its own object six seconds after Start on Android, and at once elsewhere.
 */
using UnityEngine;

public class SBGuangdian : MonoBehaviour {
	void Start () {
		if(Application.platform == RuntimePlatform.Android){
			Invoke("closePanel",6f);
		}else{
			closePanel();
		}
	}
	void closePanel(){
		gameObject.SetActive(false);
	}
}
