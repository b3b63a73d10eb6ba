/*
 * Culls a vertically scrolling grid every frame: each child whose row lies within one cell above
 * the viewport or inside the parent's height gets ScrollShowBase.show, and the rest get close.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollShowControl : MonoBehaviour {
	private GridLayoutGroup mGrid;
	private RectTransform parentRectTransf;
	private RectTransform thisRectTransf;
	
	public void Awake () {
		isInit = false;
		parentRectTransf = transform.parent.GetComponent <RectTransform>();
		thisRectTransf = transform.GetComponent<RectTransform>();
		mGrid = transform.GetComponent<GridLayoutGroup>();
	}
	
	private bool isInit = false;
	private float initY;
	private float tempy;
	void Update () {
		if(transform.childCount == 0){ return; }
		if(!isInit){
			isInit = true;
			// The first position seen while children exist becomes the zero point for the scroll
			// offset.
			initY = thisRectTransf.anchoredPosition.y;
		}
		tempy = thisRectTransf.anchoredPosition.y - initY;
		for(int i = 0; i < transform.childCount; i++){
			// Example: cellSize.y 100, offset 250 and parent height 400 show children 2 to 6 (rows
			// 200 to 600); every child needs a ScrollShowBase.
			if(i * mGrid.cellSize.y >= tempy - mGrid.cellSize.y && i*mGrid.cellSize.y <= tempy + parentRectTransf.rect.height){
				transform.GetChild(i).GetComponent<ScrollShowBase>().show();
			}else{
				transform.GetChild(i).GetComponent<ScrollShowBase>().close();
			}
		}
	}
}
