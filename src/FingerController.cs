/*
 * Animates the attached Image through MarketingController's FinterSprites, moving one frame every
 * 0.2 seconds and wrapping back to the first after the last.
 */
using UnityEngine;
using UnityEngine.UI;
public class FingerController : MonoBehaviour {
	float timer=0f;
	int curIndex=0;
	Image im;
	float addNextTimer=0.2f;

	void Awake(){
		im=GetComponent<Image> ();
	}
	void Update(){
		timer += Time.deltaTime;
		if (timer >= addNextTimer) {
			curIndex++;
			if(curIndex>=MarketingController.Instance.FinterSprites.Length){
				curIndex = 0;
			}
			timer = 0;
		}
		im.sprite = MarketingController.Instance.FinterSprites [curIndex];
	}
}
