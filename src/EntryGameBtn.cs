/*
 * The constructor and the mouse-down handler both have empty bodies.
 */
using UnityEngine;

public class EntryGameBtn : MonoBehaviour
{
	public EntryGameBtn(){
		
	}
	public void OnMouseDown()
    {
    }
}
