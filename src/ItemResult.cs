using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds image and sprite references; SetValue does nothing.
/// </summary>
public class ItemResult : MonoBehaviour
{
    public Image[] SucceedImage;
    public Image[] FaildImages;
    public Sprite[] TypeSprites;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetValue()
    {
    }
}
