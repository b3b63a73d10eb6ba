/*
 * Deactivates its own GameObject in Awake, so it starts hidden whenever loaded.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CloseTestCamera : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }

}
