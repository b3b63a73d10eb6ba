/*
 * Slides a prompt banner in and out. Start parks it at y 296. show moves it to y -34 over one
 * second, plays a sound after half a second and schedules Hide three seconds later. Hide slides it
 * back up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AchievementTaskPrompt : MonoBehaviour
{
	public static AchievementTaskPrompt Instance;
	public GameObject promptP;
	public Image icon;
	public Sprite[] type;
	public Text t_desc;
	public AchievementTaskPrompt(){
		Instance = this;
	}

	void Start()
	{
		promptP.transform.rectTransform().DOAnchorPos3D(new Vector3(0,296,0),0);

	}

	public void show(string desc)
	{
		promptP.transform.rectTransform().DOAnchorPos3D(new Vector3(0,-34,0),1);
		t_desc.text = desc;
		promptP.SetActive (true);
		CancelInvoke ("Hide");
		Invoke ("PlaySound", 0.5f);
		Invoke ("Hide", 3f);
	}
	void PlaySound(){
		AudioController.Instance.PlayGameSound(AudioController.Instance.get_goleClip);
	}
	public void Hide(){
		promptP.transform.rectTransform().DOAnchorPos3D(new Vector3(0,296,0),1);
    }
}
