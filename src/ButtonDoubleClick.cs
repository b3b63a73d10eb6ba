/*
 * Declares an empty MonoBehaviour that adds no fields or behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonDoubleClick : MonoBehaviour
{
}
