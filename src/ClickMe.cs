/*
 * Lets the player tap the pet to trigger the menu controller's click action and drag horizontally
 * to turn it. All input is gated by the guide's 3D-click flag. The class also exposes fall and
 * landing-dust hooks.
 */
using UnityEngine;
/// <summary>
/// 点击并拖动宠物
/// </summary>
public class ClickMe : MonoBehaviour {
	/// <summary>
	/// Last sampled mouse x, updated on press and on every drag frame, so each drag step sends only
	/// the change since the previous frame.
	/// </summary>
	private 	float 	xpower;
 
	public void OnMouseUpAsButton()
	{
		if(GuideController.Instance.isCanClick3DObj)
		{
			LobbyProcess.m_lobby.m_menuMapControllerMemory.clickPlayer();
		}
	}
 
	public void OnMouseDown()
	{
        if (GuideController.Instance.isCanClick3DObj)
        {
            xpower = Input.mousePosition.x;
        }
	}

    public void OnMouseDrag()
	{
		if(GuideController.Instance.isCanClick3DObj)
		{
			if (xpower != Input.mousePosition.x)
			{
				if (xpower > Input.mousePosition.x)
				{
					// Both branches pass previous minus current x, so dragging right gives a
					// negative value. Example: moving from 300 to 320 passes -20.
					LobbyProcess.m_lobby.m_menuMapControllerMemory.anglePlayer(xpower - Input.mousePosition.x);
				}
				else if (xpower < Input.mousePosition.x)
				{
					LobbyProcess.m_lobby.m_menuMapControllerMemory.anglePlayer(xpower - Input.mousePosition.x);
				}
		       
			}
		} 
		// This runs even while clicks are blocked, so a drag that continues after unlocking does
		// not jump.
		xpower = Input.mousePosition.x;
	}

	public void fall()
	{
		LobbyProcess.m_lobby.m_menuMapControllerMemory.petFall();
	}

	public void addEffDust()
	{
		GameObject dust = (GameObject)Instantiate(MyEffect.myEffect.eff_luodiDust.gameObject);
		dust.transform.position = transform.position;
		Destroy(dust, 3);
	}
}
