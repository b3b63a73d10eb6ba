/*
 * Shows the integer num as a row of digit sprites on the children of number. The sprite set and
 * digit spacing are picked by type, and the anchor sets where the digits sit.
 */
using UnityEngine;

public class DrawNum : MonoBehaviour
{
	public int num = 0;
	public Sprite[] numUIList;
	public Sprite[] numGAMEList;
	
	public GameObject number;
	public GameObject sign;
	
	public GameObject infor;

	private float numUIStep = 0.12f;
	private float numGameStep = 0.15f;

	public enum Type
	{
		UI = 0,
		GAME = 1
	}
	
	public enum Anchor
	{
		center = 0,
		left = 1,
		right = 2
	}

	public void showNum( Anchor anchor, bool isDestory , Type type ) 
	{
		float atp = numUIStep;
		Sprite[] alp = null;
		switch (type) {
		case Type.UI:
			alp = numUIList;
			atp = numUIStep;
			break;
		case Type.GAME:
			alp = numGAMEList;
			atp = numGameStep;
			break;
		default:
			break;
		}


		// Every child is hidden and recentred first, so digits left over from a longer earlier
		// number don't stay visible.
		for (int i = 0; i < number.transform.childCount; i++) {
			GameObject go = number.transform.GetChild(i).gameObject;
			go.SetActive(false);
			go.transform.localPosition = Vector3.zero;
			
		}

		string str = num + "";
		
		// Child i takes the i-th digit from the right, so child 0 holds the ones digit; number
		// needs at least as many children as num has digits.
		for (int i = 0; i < str.Length; i ++) {
			GameObject go = number.transform.GetChild(i).gameObject;
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();

			sr.sprite = alp[int.Parse(str.Substring(str.Length - i - 1, 1))];
		
			number.transform.GetChild(i).gameObject.SetActive(true);
			switch (anchor) {
			case Anchor.center:
				break;
			case Anchor.left:
				// For 305 with the UI step of 0.12, the 5 on child 0 sits at x 0.24 and the 3 on
				// child 2 sits at 0, so the number grows rightward from the origin.
				go.transform.localPosition = Vector3.right * (str.Length - 1 - i) * atp;
				break;
			case Anchor.right:
				go.transform.localPosition = Vector3.left * (i) * atp;
				break;
			}
		}

		if (isDestory) {

		}
	}
}
