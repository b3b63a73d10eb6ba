/*
 * Declares a level-item click handler whose body is empty.
 */
using UnityEngine;

public class SelectLevelItem : MonoBehaviour {

	public void OnMouseUpAsButton()
	{
	}
}
