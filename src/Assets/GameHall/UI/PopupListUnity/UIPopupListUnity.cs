using UnityEngine;
using System.Collections.Generic;
using CfgDef;

/// <summary>
/// Modal list popup. The chosen index is sent back with SendMessage to the object and method given
/// to ShowUI.
/// </summary>
public class UIPopupListUnity : UIForm 
{
	public UILabel lbTitle;
	public GameObject goPrefab;
	public UIGrid grPrefab;
	public List<GameObject> lstGo;
	private List<CFG_Countrycode> lstAllShowStr; 
	private GameObject goEvent;
	public UITexture spBackGround;
	public BoxCollider bxBackGround;
	public UIPanel panel;
	public UIScrollView dsView;
	/// <summary>
	/// These are static, so the gap and offset are measured once, on the first show. Every later
	/// instance resizes from those first values, not from an already resized layout.
	/// </summary>
	private static bool s_bFirstRecordView = true;
	private static float s_fSliderHeightDiffer = 0.0f;
	private static Vector2 s_fSliderOffset = new Vector2();
	private string strCallBack = "SendChooseMsg";
	private int iCurChosse = -1;
	private string strTitle = string.Empty;
	
	public void OnClickMax()
	{
		UIFormManager.CloseForm<UIPopupListUnity>();
		
		if(goEvent != null && strCallBack != null)
		{
			// Closing without choosing, for example with the back key, sends the index originally
			// passed to ShowUI.
			goEvent.SendMessage(strCallBack, iCurChosse);
		}
	}
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				OnClickMax();
			}
		}
	}

	protected override void _OnShow()
	{
		SetListInfo();
		base._OnShow();
	}
	
	private void SetListInfo()
	{
		if (goPrefab == null || grPrefab == null)
		{
			return;
		}
		if (lbTitle)
		{
			lbTitle.text = strTitle;
		}
		goPrefab.SetActive(false);

		for (int i = 0; i < lstGo.Count; i++)
		{
			if (lstGo[i] != null)
			{
				lstGo[i].SetActive(false);
				Destroy(lstGo[i]);
			}
		}
		lstGo.Clear();

		for (int i = 0; i < lstAllShowStr.Count; i++)
		{
			GameObject t_POp = Instantiate(goPrefab) as GameObject;
			// Clones are parented to the prefab's own parent, not to grPrefab.
			t_POp.transform.parent = goPrefab.transform.parent;
			t_POp.transform.localPosition = Vector3.zero;
			t_POp.transform.localRotation = Quaternion.identity;
			t_POp.transform.localScale = Vector3.one;
			t_POp.SetActive(true);
			PopupListItem t_item = t_POp.GetComponent<PopupListItem>();
			if(t_item == null)
			{
				t_item = t_POp.AddComponent<PopupListItem>();
			}
			t_item.SetInfo(lstAllShowStr[i]);
			lstGo.Add(t_POp);
		}
		PathUI(lstAllShowStr.Count);
		grPrefab.Reposition();
	}
	
	private void PathUI(int iNum)
	{
		bool t_bScroll = false;
		// At most 8 rows are shown. Longer lists keep that height and turn scrolling on.
		if (iNum > 8)
		{
			iNum = 8;
			t_bScroll = true;
		}
		if (s_bFirstRecordView)
		{
			s_bFirstRecordView = false;
			s_fSliderHeightDiffer = spBackGround.height - panel.baseClipRegion.w;
			s_fSliderOffset = panel.clipOffset;
		}
		int iHeit = (int)grPrefab.cellHeight;
		int iJu = iNum * iHeit;
		// Example: 5 rows of cellHeight 60 and a title height of 30 give 300 + 100 + 60 = 460.
		int iAllHe = iJu + 100 + lbTitle.height * 2;

		lbTitle.gameObject.transform.localPosition = new Vector3(lbTitle.gameObject.transform.localPosition.x, (iAllHe)/2-80, lbTitle.gameObject.transform.localPosition.z);
		spBackGround.height = iAllHe;
		bxBackGround.size = new Vector3(spBackGround.width - 100, iAllHe - 100, 0);
		float fx = panel.baseClipRegion.x;
		float fw = panel.baseClipRegion.z;
		// Keeps the clip region the same distance inside the background as it was on the first
		// show.
		float fh = iAllHe - s_fSliderHeightDiffer;
		panel.transform.localPosition = new Vector3(panel.transform.localPosition.x,  fh/2-50, panel.transform.localPosition.z);
		panel.baseClipRegion = new Vector4(fx, -fh/2+30, fw, fh);
		// Resets the scroll position to where it was on the first show.
		panel.clipOffset = s_fSliderOffset;
		dsView.enabled = t_bScroll;
	}
	
	public void OnChoose(int iChoose)
	{
		iCurChosse = iChoose;
		OnClickMax();
	}
    
	public static void ShowUI(List<CFG_Countrycode> lstName, int iCurrName, GameObject goEventObj, string func, string strTitle)
	{
		
		// Only one popup at a time; an open one is closed first.
		if (UIFormManager.IsActive<UIPopupListUnity>())
		{
			UIFormManager.CloseForm<UIPopupListUnity>();
		}
		UIPopupListUnity PopUi = UIFormManager.OpenForm<UIPopupListUnity>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER_UP, false, "UIPopupListUnity", true);
		if (PopUi)
		{
			PopUi.goEvent = goEventObj;
			PopUi.strCallBack = func;
			// SetListInfo iterates this list, so it must not be null.
			PopUi.lstAllShowStr = lstName;
			PopUi.iCurChosse = iCurrName;
			PopUi.strTitle = strTitle;
			Singleton<UIFormManager>.Instance.ShowUIFormModal(PopUi, UIForm.ShowHideDirection.none);
		}
	}
}
