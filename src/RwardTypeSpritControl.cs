using UnityEngine;

public class RwardTypeSpritControl : MonoBehaviour
{
    public static RwardTypeSpritControl s_rwardTypeSpriiteControl;

    public Sprite[] TypeSprites;
    public Sprite[] CollectTypes;
    public Sprite[] LoadingTipsSprite;
    // Start is called before the first frame update
    void Start()
    {
        // The static field stays null until Start runs; the last instance started wins.
        s_rwardTypeSpriiteControl = this;
    }

}
