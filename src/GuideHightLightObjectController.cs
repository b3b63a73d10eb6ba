/*
 * Listens to the guide's static events and applies them to this scene's highlight objects. It
 * moves a guide's object onto the guide layer and can reparent it under the prompt view. It shows
 * an arrow and a dark overlay, and later restores all of it. Every handler first checks isHitId,
 * so a controller reacts only to the guide ids listed in its guideId array.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GuideHightLightObjectController : MonoBehaviour
{
    GuideTalkData data;
	public int[] guideId;
	public GameObject[] heightLight1;
	public GameObject[] heightLight2;
	public GameObject[] heightLight3;
	public Transform ShowParent;
	public Transform ShowParent3d;
	public Transform[] originParent1;
	public Transform[] originParent2;
	public Transform[] originParent3;
	int[] orginLayer;
	public Image i_dim;
	public Image i_mask;
	int curSetNum = 0;
	bool isCanNext = false;
	
	void Start()
	{

		Init();

		
	}
	
	public void Init()
	{
		// Sized like heightLight1, so saved parents are indexed by guide id too.
		originParent1 = new Transform[heightLight1.Length];
		GuideController.ShowHightLightEvent += ShowHightLight;       
		GuideController.HideHightLightEvent += HideHightLight;	
		GuideController.dimEvent += DimScreen;	
		GuideController.GuideEndEvent += GuideEnd;	
		GuideController.HideAllEvent += HideAll;
        GuideController.CanNextEvent += isCanNextFunc;
		// Original layers are saved once so HideAll can put each object back on its own layer.
		orginLayer = new int[heightLight1.Length];
		for ( int j = 0; j < heightLight1.Length; j++)
		{			
			if (heightLight1[j])
			{
				orginLayer[j] = heightLight1[j].layer;			
			}	
		}
		
		//箭头是第一个孩子
		ShowParent.GetChild(0).gameObject.SetActive(false);
		i_mask.gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		// The events are static and would keep calling this destroyed object, so all six handlers
		// are removed.
		GuideController.ShowHightLightEvent -= ShowHightLight;
		GuideController.HideHightLightEvent -= HideHightLight;
		GuideController.dimEvent -= DimScreen;
		GuideController.GuideEndEvent -= GuideEnd;
		GuideController.HideAllEvent -= HideAll;
        GuideController.CanNextEvent -= isCanNextFunc;
		i_dim = null;
		ShowParent = null;
		orginLayer = null;
		data = null;
		heightLight1 = null;
		heightLight2 = null;
		heightLight3=null;
		ShowParent = null;
		ShowParent3d = null;
    }

	/// <summary>
	/// 显示高亮
	/// </summary>
	void ShowHightLight(int curStepNum)
	{
		if (!isHitId()) return;
        curSetNum = curStepNum;
		data = GameData.Data_GuideTalk[GameBean.curGuideId];
		MyTools.SetObjectLayer(heightLight1[GameBean.curGuideId], TagLayerManager.Layer_Guide);
		//打开箭头和暗遮罩
		ShowParent.GetChild (0).gameObject.SetActive (true);
		switch (data.heightLightIs3D[curStepNum])
		{
			case "1" ://高亮物体是3d
				// Code 1 saves the parent, moves the object under ShowParent and blocks next-step
				// input; code 2 lets the guide accept clicks on 3D objects.
				originParent1[GameBean.curGuideId] = heightLight1[GameBean.curGuideId].transform.parent;
				//父物体变成提示界面
				heightLight1[GameBean.curGuideId].transform.parent = ShowParent;	
                isCanNextFunc(false);	
				
				break;
			case "2" ://高亮物体是3d
				GuideController.Instance.isCanClick3DObj = true;			
				break;
			default:
				break;
			
		}
	
		// A highlight uses a darker overlay (alpha 0.8) than DimScreen's 0.3.
		i_dim.color = new Color(0f, 0f, 0f, 0.8f);
	}
	//隐藏高亮
	void HideHightLight()
	{
        if (!isHitId()) return;
		//关闭箭头和暗遮罩
		ShowParent.GetChild (0).gameObject.SetActive(false);
	}

	/// <summary>
	/// 引导界面变暗
	/// </summary>
	void DimScreen()
	{
		if (!isHitId()) return;
		i_dim.gameObject.SetActive(true);
		i_dim.color = new Color(0f,0f,0f,0.3f);
		
	}

	/// <summary>
	/// 引导结束
	/// </summary>
	void GuideEnd()
	{
		if (!isHitId()) return;
		//退场动画结束隐藏引导界面
		i_dim.gameObject.SetActive(false);
	}
	public void HideAll()
	{
		if (!isHitId()) return;
		//关闭箭头和暗遮罩
		for (int a=0; a<heightLight1.Length; a++)
		{
			if (heightLight1[a])
			{
				MyTools.SetObjectLayer(heightLight1[a], orginLayer[a]);
				// An object is moved back only when the last highlighted step moved objects and
				// only while it is still under ShowParent; before any highlight, data is null and
				// this is skipped.
				if (data != null && data.heightLightIs3D[curSetNum] == "1" && heightLight1[a].transform.parent == ShowParent)
				{
						heightLight1[a].transform.parent = originParent1[a];						
				}
			}
		}
		i_dim.gameObject.SetActive(false);
	}
	/// <summary>
	/// 有效判断
	/// </summary>
	bool isHitId()
	{
		bool isHit = false;
		// True only when guideId holds the current id at that same index: for guideId {0, 1, 5},
		// guides 0 and 1 match, guide 2 does not, and guide 3 is out of range.
		if (GameBean.curGuideId >= guideId.Length)
		{
            return false;
		}
		if (GameBean.curGuideId == guideId[GameBean.curGuideId])
		{
			isHit = true;
		}
		return isHit;
	}
    /// <summary>
    /// 能否下一步动画
    /// </summary>
    /// <param name="isCan"></param>
    void isCanNextFunc(bool isCan)
    {
        isCanNext = isCan;
        i_mask.gameObject.SetActive(!isCan);
        // A large index moves the mask toward the end of its sibling list, and later UI siblings
        // draw on top.
        i_mask.transform.SetSiblingIndex(transform.parent.childCount);
    }
}
