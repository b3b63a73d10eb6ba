/*
 * Sets this Text on each enable to a chapter-and-item label, unless the lobby controller or its
 * level-select memory is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectTipsItem : MonoBehaviour {
	void OnEnable () {
		if(LobbyUIController.s_lobbyUIController == null || 
		LobbyUIController.s_lobbyUIController.m_selectLevelControllerMemory == null)
		{
			return;
		}
		int lvNum = LobbyUIController.s_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex;
		// Example: tempZhangIndex 2 and object name "Item_3a" give "3-3a", since the first five
		// characters of the name are dropped.
		GetComponent<Text>().text = (lvNum + 1) + "-" + name.Substring(5,name.Length - 5);
	}
}
