using UnityEngine;

/// <summary>
/// In-level prop bar (战斗商店): the prop buttons. Prop buttons
/// (PropButton) listen to combatShopUpdateEvent to refresh their counts.
/// </summary>
public class CombatShop : MonoBehaviour
{
    public delegate void CombatShopUpdate();
    public static event CombatShopUpdate combatShopUpdateEvent;

    public static CombatShop Instance;

    /// <summary>
    /// Prop buttons in shopItem order (grow, invincible, heal); each carries a PropButton.
    /// </summary>
    public GameObject[] propBtn;

    /// <summary>
    /// The prop bar shown during a level.
    /// </summary>
    public GameObject propShopPanel;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the prop bar again (e.g. after the shop's prop panel closes) and refreshes the
    /// counts, which a purchase may have changed.
    /// </summary>
    public void OpenPropShop()
    {
        propShopPanel.SetActive(true);
        UpdatePropNum();
    }

    public static void UpdatePropNum()
    {
        if (combatShopUpdateEvent != null)
        {
            combatShopUpdateEvent();
        }
    }
}
