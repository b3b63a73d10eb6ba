using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 触摸控制. The level's on-screen buttons: left and right, jump, and attack. Next to a box,
/// barrel or climbing web the attack button becomes the option button (lift, throw, climb), and
/// SetOptionButtonState shows which one it is.
/// </summary>
public class TouchController : MonoBehaviour
{
    public Image m_attackButton;

    public Sprite attackSprite;

    public Sprite optionSprite;

    internal bool isOption = false;

    private MyBear Bear
    {
        get
        {
            if (GameingController.Instance == null)
            {
                return null;
            }
            return GameingController.Instance.PlayerControllerMemory;
        }
    }

    /// <summary>
    /// true: the attack button shows the option icon; false: the attack icon.
    /// </summary>
    public void SetOptionButtonState(bool value)
    {
        if (isOption == value)
        {
            return;
        }
        isOption = value;
        m_attackButton.sprite = value ? optionSprite : attackSprite;
    }

    public void LeftButtonDown()
    {
        if (Bear != null)
        {
            Bear.moveX = -1;
        }
    }

    public void RightButtonDown()
    {
        if (Bear != null)
        {
            Bear.moveX = 1;
        }
    }

    /// <summary>
    /// Releasing either direction button stops the bear.
    /// </summary>
    public void MoveButtonUp()
    {
        if (Bear != null)
        {
            Bear.moveX = 0;
        }
    }

    public void JumpButtonDown()
    {
        if (Bear != null)
        {
            Bear.JumpButtonDown();
        }
    }

    public void JumpButtonUp()
    {
        if (Bear != null)
        {
            Bear.JumpButtonUp();
        }
    }

    public void AttackButtonDown()
    {
        if (Bear != null)
        {
            Bear.Attack();
        }
    }

    public void AttackButtonUp()
    {
        if (Bear != null)
        {
            Bear.AttackEnd();
        }
    }
}
