/*
 * Sets up and reacts to one 3D level button. Init stores the level id, state and chapter, then
 * chooses textures, shaders and visible base children by state (-1 greyed, 0 open, above 0 a count
 * of children 0 to 2 shown) and by whether the level is 5 or 11, which use the boss instead of the
 * bag. A click, when no blocking panel is open, plays the button's animation, reports the
 * selection and moves the shared bagEff marker onto it. Each button hooks StopAnim to
 * SelectLevelBtnItemClickevent, so the others stop animating when that event carries a different
 * id.
 */
using UnityEngine;

public class SelectLevelBtnItem : MonoBehaviour
{
	public GameObject b_base;
	public GameObject b_bag;
	public GameObject b_boss;
	public MeshRenderer baseMeshRend;
	public MeshRenderer bagMeshRend;
	public MeshRenderer bossMeshRend;
	private int curId;
	private int curState;
	private int curZhangIndex;
	private int curGuanIndex;
	public Animator bag;
	public Animator boss;

	public void OnMouseUpAsButton()
	{
		// An open level-info panel, shop diamond, power or gold panel, activity plane or p_yueka
		// panel, or a guide step that forbids 3D clicks, swallows the click.
		if (SelectLevelController.instince.m_levelInfoPanel.active)
			return;
		if (Shop.Instance.m_shopDiamondPanel.active)
			return;
		if (Shop.Instance.m_shopPowerPanel.active)
			return;
		if (Shop.Instance.m_shopGoldPanel.active)
			return;
		if (GuideController.Instance.isGuide && !GuideController.Instance.isCanClick3DObj)
			return;
		if (SelectLevelController.instince.isOpenLevelInfoPanel || UIActivity.Instance.isOpenPlane || Shop.Instance.p_yueka.activeSelf)
			return;
		// Negative states reject the click with a prompt instead of selecting the level.
		if (curState < 0)
		{
			BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("关卡未开启，请先完成上一关。");
			return;
		}
		PlayAnim();
		// SelectLevelItem receives this object's name and the level id stored by Init.
		SelectLevelController.instince.SelectLevelItem(gameObject.name, curId);

		GuideController.Instance.NextStep ();
		// The single shared bagEff object is reparented to this button and lifted two units above
		// it, so it follows whichever button was clicked last.
		DataBeanSelectUI.s_dataBeanSelectUI.bagEff.gameObject.SetActive (true);
		DataBeanSelectUI.s_dataBeanSelectUI.bagEff.transform.parent = transform;
		DataBeanSelectUI.s_dataBeanSelectUI.bagEff.transform.position = transform.position + Vector3.up * 2;
	}

	public void Init(int state, int lvNum, int zhangIndex)
	{
		curId = lvNum;
		curState = state;
		curZhangIndex = zhangIndex;
		// Greyed look: all base children off, texture 0 with grey[0] shaders, and only child 3
		// shown greyed, plus child 4 from level 9 onward.
		if (curState == -1)
		{
			for (int i = 0; i < b_base.transform.childCount; i++)
			{
				b_base.transform.GetChild(i).gameObject.SetActive(false);
			}
			baseMeshRend.materials[0].mainTexture = DataBeanSelectUI.s_dataBeanSelectUI.selectBtnBaseTex[0];
			baseMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
			bagMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
			bossMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
			b_base.transform.GetChild(3).gameObject.SetActive(true);
			b_base.transform.GetChild(3).GetComponent<MeshRenderer>().material.shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
			if(lvNum >= 9){
				b_base.transform.GetChild(4).gameObject.SetActive(true);
				b_base.transform.GetChild(4).GetComponent<MeshRenderer>().material.shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[0];
			}
		}
		else if (curState == 0)
		{
			// State 0 starts the animation right away and uses texture 0 like state -1, but with
			// grey[2] shaders.
			PlayAnim();
			for (int i = 0; i < b_base.transform.childCount; i++)
			{
				b_base.transform.GetChild(i).gameObject.SetActive(false);
			}
			baseMeshRend.materials[0].mainTexture = DataBeanSelectUI.s_dataBeanSelectUI.selectBtnBaseTex[0];
			baseMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			bagMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			bossMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];

			b_base.transform.GetChild(3).gameObject.SetActive(true);
			b_base.transform.GetChild(3).GetComponent<MeshRenderer>().material.shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			if(lvNum >= 9){
				b_base.transform.GetChild(4).gameObject.SetActive(true);
				b_base.transform.GetChild(4).GetComponent<MeshRenderer>().material.shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			}
		}
		else
		{
			for (int i = 0; i < b_base.transform.childCount; i++)
			{
				b_base.transform.GetChild(i).gameObject.SetActive(false);
			}

			// States above 0 use texture 2; children 0 to 2 are cleared and then curState of them
			// shown, e.g. state 2 shows children 0 and 1.
			baseMeshRend.materials[0].mainTexture = DataBeanSelectUI.s_dataBeanSelectUI.selectBtnBaseTex[2];
			baseMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			bagMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			bossMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			for (int i = 0; i < 3; i++)
			{
				b_base.transform.GetChild(i).gameObject.SetActive(false);
			}
			for (int i = 0; i < curState; i++)
			{
				b_base.transform.GetChild(i).gameObject.SetActive(true);
			}

			b_base.transform.GetChild(3).gameObject.SetActive(true);
			b_base.transform.GetChild(3).GetComponent<MeshRenderer>().material.shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			if(lvNum >= 9){
				b_base.transform.GetChild(4).gameObject.SetActive(true);
				b_base.transform.GetChild(4).GetComponent<MeshRenderer>().material.shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
			}
		}

		// Levels 5 and 11 hide the bag, use texture 1 and hide child 3; level 11 also hides child
		// 4, which levels 9 and above had turned on.
		if (lvNum == 5 || lvNum == 11)
		{
            b_bag.SetActive(false);
			baseMeshRend.materials[0].mainTexture = DataBeanSelectUI.s_dataBeanSelectUI.selectBtnBaseTex[1];
			b_base.transform.GetChild(3).gameObject.SetActive(false);
			if(lvNum == 11){
				b_base.transform.GetChild(4).gameObject.SetActive(false);
			}
		}
		else
		{
			b_boss.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		// Each button fires its bag's isJing trigger whenever B is pressed.
		if (Input.GetKeyDown(KeyCode.B))
		{
			bag.SetTrigger("isJing");
		}
	}
	/// <summary>
	/// Levels 5 and 11 animate the boss, others the bag, by setting isDong on and isJing off.
	/// </summary>
	internal void PlayAnim()
	{
		if (curId == 5 || curId == 11)
		{
			boss.SetBool("isDong", true);
			boss.SetBool("isJing", false);
		}
		else
		{
			bag.SetBool("isDong", true);
			bag.SetBool("isJing", false);
		}
		// Buttons in the player's current chapter also get grey[1] shaders, and the bag material
		// gets a white _Color and an orange-yellow _RimColor.
		if (curZhangIndex == GameBean.zhangIndex)
		{
			bagMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[1];
			bossMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[1];
			bag.renderer.material.SetColor("_Color", new Color(1, 1, 1));
			bag.renderer.material.SetColor("_RimColor", new Color(1, 0.8f, 0));
		}
	}
	/// <summary>
	/// Event handler: ignores the event for this button's own id and for buttons with a negative
	/// state, and otherwise reverts the bag or boss to isJing with grey[2].
	/// </summary>
	private void StopAnim(int id)
	{
		if (id == curId)
			return;
		if (curState < 0)
			return;

		if (curId == 5 || curId == 11)
		{
			boss.SetBool("isDong", false);
			boss.SetBool("isJing", true);
			bossMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
		}
		else
		{
			bag.SetBool("isDong", false);
			bag.SetBool("isJing", true);
			bagMeshRend.materials[0].shader = DataBeanSelectUI.s_dataBeanSelectUI.grey[2];
		}
	}
	void Start()
	{
		// The handler is added in Start and removed in OnDestroy, so the static event does not
		// call back into destroyed buttons.
		DataBeanSelectUI.SelectLevelBtnItemClickevent += StopAnim;
	}
	void OnDestroy()
	{
		bag = null;
		boss = null;
		DataBeanSelectUI.SelectLevelBtnItemClickevent -= StopAnim; 
	}
}
