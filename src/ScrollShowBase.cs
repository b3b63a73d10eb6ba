/*
 * Shows or hides every child from index 2 onward; the first two children are never touched.
 */
using UnityEngine;

public class ScrollShowBase : MonoBehaviour {
	public void show(){
		for(int i = 0; i < transform.childCount; i++){
			if(i > 1){
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
	public void close(){
		for(int i = 0; i < transform.childCount; i++){
			if(i > 1){
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
