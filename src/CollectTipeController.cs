/*
 * Holds text slots and hide/show colours for a collection tip; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectTipeController : MonoBehaviour
{
    public Text[] InfoTexts;
    public Color HideColor,ShowColor;
	void Start ()
    {
	
	}
}
