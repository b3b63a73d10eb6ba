/*
 * Resets the Image tint to OrigColor on every enable, fetching the Image once; both mouse handlers
 * are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelArrow : MonoBehaviour {
	public Color OrigColor = new Color(1,1,1,0.8f);
	public Color ClickColor = new Color(1,1,1,1);

	private Image image;

	void OnEnable () {
		if(!image)
		image = GetComponent<Image>();
		image.color = OrigColor;
	}
	public void OnMouseDown(){
	}
	public void OnMouseUp(){
	}
}
