using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remarks (friend notes) form with three views. NORMAL shows the letter-grouped list, NAME_SEARCH
/// shows rows whose remark contains the typed text, and COLOR_SEARCH shows rows with one tag.
/// </summary>
public class UIRemarks : UIForm {
	public enum UIRemarksTypeEnum {
		NORMAL,
		NAME_SEARCH,
		COLOR_SEARCH
	}

	public GameObject RemarksDrag;
	private float DragY;
	private float DragPanelY;
	public GameObject RemarksObjectList;
	public GameObject RemarksInfo;
	public GameObject RemarksNoneInfo;
	public GameObject LetterInfo;
	public UIPanel RemarksPanel;
	public UITable RemarksTable;
	public GameObject RemarksSeachList;
	public GameObject RemarksSeachInfo;
	public UIScrollBar scrollBar;

	public GameObject goMailPanel;
	public GameObject goSearchPanel;

	public GameObject SearchObjectList;
	public GameObject SearchInfo;
	public GameObject NoneInfo;
	public UIPanel SearchPanel;
	public UIGrid SearchGrid;
	public UIScrollBar scrollBar1;
	public UIInput uiSearchContent;

	public Dictionary<string, List<FrendRemarks>> MailList = new Dictionary<string, List<FrendRemarks>>();
	private List<GameObject> FrendObj = new List<GameObject>();

	private List<FrendRemarks> SeachFrend = new List<FrendRemarks>();
	private List<GameObject> SeachGoList = new List<GameObject>();
	private Dictionary<string, tempA_Z> tempA_ZList = new Dictionary<string, tempA_Z>();
	private Rect SearchRect = new Rect();
	private string sOldInputContent;

	public GameObject us_Spot;

	public GameObject goColorSearch;
	public GameObject goColorSearchList;
	public GameObject goColorTag;
	public GameObject goTagNoneInfo;
	public UIGrid GridTag;
	public UILabel ul_RemarksNum;
	public GameObject goSearchButton;
	public GameObject goColorSearchButton;
	public GameObject goColorSearchButton2;

	public UISprite us_TagColor;

	public UILabel ul_None;

	private List<GameObject> ObjLstColorTag = new List<GameObject>();

	private UIRemarksTypeEnum mUIType;
	/// <summary>
	/// Returns null for a key that is not in MailList. Start adds every FriendMgr.A_Z entry, so
	/// after Start each letter gives at least an empty list.
	/// </summary>
	public List<FrendRemarks> GetFrendList(string tA_Z) {
		List<FrendRemarks> list = null;
		if (MailList.ContainsKey(tA_Z)) {
			list = MailList[tA_Z];
		}

		return list;
	}

	void Start() {

		mUIType = UIRemarksTypeEnum.NORMAL;
		if (goMailPanel) {
			goMailPanel.SetActive(true);
		}

		if (goSearchPanel) {
			goSearchPanel.SetActive(false);
		}

		// These are templates that are only cloned, so they stay hidden. Each clone is activated
		// on its own.
		RemarksInfo.SetActive(false);
		LetterInfo.SetActive(false);
		RemarksSeachInfo.SetActive(false);
		goColorTag.SetActive(false);
		ul_None.gameObject.SetActive(true);
		us_TagColor.gameObject.SetActive(false);

		// Baseline scroll state. Seach puts it back for the top of the list and offsets it for a
		// letter header.
		DragY = RemarksDrag.transform.localPosition.y;
		DragPanelY = RemarksPanel.clipOffset.y;


		UISprite tSprite = RemarksSeachInfo.GetComponent<UISprite>();
		// Left and top edges of the letter index. For example, an index at x=280 with a sprite
		// width of 40 gives x=260. The height grows by one sprite height for each letter in
		// AddSeachItem.
		SearchRect.x = RemarksSeachList.transform.localPosition.x - tSprite.width / 2;
		SearchRect.y = RemarksSeachList.transform.localPosition.y + tSprite.height / 2;
		SearchRect.width = tSprite.width;

		// MailList must hold a list for every letter before OnDragRemarksList runs, because
		// AddFrendInList adds to the list without a null check.
		for (int i = 0; i < FriendMgr.A_Z.Length; i++) {
			List<FrendRemarks> tMailList = new List<FrendRemarks>();
			if (!MailList.ContainsKey(FriendMgr.A_Z[i])) {
				MailList.Add(FriendMgr.A_Z[i], tMailList);
			}

			AddSeachItem(FriendMgr.A_Z[i]);
		}

		OnDragRemarksList();

		CloseSpot();

		CloseColorSearch();

		UpdateRemarksNum();

		if (RemarksPanel != null) {
			// Only rows near the visible area are kept active and load their icons, so scrolling
			// re-runs the visibility pass.
			RemarksPanel.onClipMove = new UIPanel.OnClippingMoved(OnMove);
		}

		if (SearchPanel != null) {
			SearchPanel.onClipMove = new UIPanel.OnClippingMoved(OnS_Move);
		}
	}

	void Update() {
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			OnClose();
		}

		// A gesture closes the form only when the search box is not pressed, the color picker is
		// closed and no UIMessageInput is open. The flag is cleared so that one gesture closes the
		// form once.
		if (!UICamera.IsPressed(uiSearchContent.gameObject)
			&& goColorSearch.activeInHierarchy == false
			&& UIFormManager.IsActive<UIMessageInput>() == false) {
			UISystem tSys = FindObjectOfType<UISystem>();
			if (tSys && tSys.isGesture) {
				tSys.isGesture = false;
				OnClose();
			}
		}

		// sOldInputContent starts null, so the first Update always runs a pass. With an empty box
		// that pass restores the normal view.
		if (sOldInputContent != uiSearchContent.value) {
			sOldInputContent = uiSearchContent.value;
			TotleSeanch(0);
		}
	}

	public void OnMove(UIPanel panel) {
		foreach (GameObject item in FrendObj) {
			// A row is active only while its y is within 1000 of the clip offset. For example,
			// with clipOffset.y = -500 a row at -1400 (difference 900) is shown and a row at -1600
			// (difference 1100) is hidden.
			if (((panel.clipOffset.y - item.transform.localPosition.y) < 1000) && ((panel.clipOffset.y - item.transform.localPosition.y) > -1000)) {
				item.SetActive(true);
				item.transform.localPosition = new Vector3(0, item.transform.localPosition.y, item.transform.localPosition.z);
				UIRemarks_Item mRemark_Item = item.GetComponent<UIRemarks_Item>();
				if (mRemark_Item) {
					mRemark_Item.LoadIcon();
				}
			} else {
				item.SetActive(false);
			}

		}
	}

	public void OnS_Move(UIPanel panel) {
		foreach (GameObject item in SeachGoList) {
			if (((panel.clipOffset.y - item.transform.localPosition.y) < 1000) && ((panel.clipOffset.y - item.transform.localPosition.y) > -1000)) {
				item.SetActive(true);

				UIRemarks_Item mRemark_Item = item.GetComponent<UIRemarks_Item>();
				if (mRemark_Item) {
					mRemark_Item.LoadIcon();
				}
			} else {
				item.SetActive(false);
			}
		}


	}

	/// <summary>
	/// Dragging over the letter index moves the spot marker. Releasing the pointer always hides it.
	/// </summary>
	void OnGUI() {

		if (Event.current.type == EventType.MouseDrag) {

			if (goMailPanel.activeInHierarchy) {
				SpotRange();
			}
		}

		if (Event.current.type == EventType.MouseUp) {
			CloseSpot();
		}

	}

	public void OnDragRemarksList() {
		foreach (KeyValuePair<int, GameProtocol.Remarks> t in Singleton<FriendMgr>.Instance.GetMappingRemarks()) {
			AddFrendInList(t.Key, t.Value);
		}

		Draw_Logic();
	}

	/// <summary>
	/// 重画列表
	/// </summary>
	public void Draw_Logic() {
		// Dictionary.Add throws on an existing key, so this method can run only once for each form
		// instance.
		for (int i = 0; i < FriendMgr.A_Z.Length; i++) {
			tempA_Z mtemp = new tempA_Z();
			mtemp.objName = string.Empty;
			tempA_ZList.Add(FriendMgr.A_Z[i], mtemp);
		}


		for (int i = 0; i < FriendMgr.A_Z.Length; i++) {
			List<FrendRemarks> mFriendList = GetFrendList(FriendMgr.A_Z[i]);
			if (mFriendList != null) {
				// Empty letters get no header. Seach therefore falls back to an earlier letter.
				if (mFriendList.Count <= 0) {
					continue;
				}

				AddItemLetter(FriendMgr.A_Z[i]);
				// Sorts the MailList list in place, so later name searches see the same order.
				mFriendList.Sort(CompareTo);
				foreach (FrendRemarks mfrend in mFriendList) {
					AddItem(mfrend);
				}
			}
		}



		GameObject tGameFramework = GameObject.Find("GameFramework");
		UIAnim mUIAnim = tGameFramework.GetComponent<UIAnim>();


		// Total height of the rows that have a BoxCollider. Rows without one add nothing.
		float mFriendObjHight = 0f;

		foreach (GameObject item in FrendObj) {

			BoxCollider bCollider = item.GetComponent<BoxCollider>();
			if (bCollider) {
				mFriendObjHight = mFriendObjHight + bCollider.size.y;

			}

		}

		mUIAnim.UpdateNoneObj1(mFriendObjHight, RemarksDrag.GetComponent<UIPanel>().baseClipRegion, RemarksNoneInfo, 1);

		// Layout must happen before OnMove. New rows sit at local y 0 until the table places them,
		// and visibility would be judged on that.
		RemarksTable.Reposition();
		OnMove(RemarksPanel);

		UIWaitBlock.HideUI();
	}

	/// <summary>
	/// 首字母
	/// </summary>
	/// <param name="name"></param>
	public void AddItemLetter(string name) {
		GameObject go = Instantiate(LetterInfo) as GameObject;
		// The header name is kept in tempA_ZList so Seach can find the header by name with
		// FindChild.
		string tName = name + "0" + name;
		go.name = tName;
		// A four-digit creation index goes in front of the name, so names order like creation
		// order below 10000 objects. For example, with 11 objects already in FrendObj the prefix
		// is "0011".
		go.name = string.Format("{0:D4}", FrendObj.Count) + go.name;
		if (tempA_ZList.ContainsKey(name)) {
			tempA_ZList[name].objName = go.name;
		}
		go.transform.parent = RemarksObjectList.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		go.SetActive(true);

		Transform tsprite = go.transform.FindChild("Letter");
		UILabel mUILabel = tsprite.GetComponent<UILabel>();
		mUILabel.text = name;

		FrendObj.Add(go);
	}

	/// <summary>
	/// 添加好友内容
	/// </summary>
	/// <param name="mfrend"></param>
	public void AddItem(FrendRemarks mfrend) {
		GameObject go = Instantiate(RemarksInfo) as GameObject;

		go.name = mfrend.mType + "1" + mfrend.mPinying;
		go.name = string.Format("{0:D4}", FrendObj.Count) + go.name;
		go.transform.parent = RemarksObjectList.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		go.SetActive(true);

		UIRemarks_Item mUIRemarks = go.GetComponent<UIRemarks_Item>();
		if (mUIRemarks) {
			mUIRemarks.Init(mfrend);
		}

		FrendObj.Add(go);
	}

	public void UpdateItem(int id, string remark, CfgDef.RemarkTagType tTag) {
		foreach (GameObject item in FrendObj) {
			UIRemarks_Item mItem = item.GetComponent<UIRemarks_Item>();
			if (mItem && mItem.mFrend.mRole_Id == id) {
				mItem.DrawRemark(remark, tTag);
			}
		}
	}

	/// <summary>
	/// 首字母
	/// </summary>
	/// <param name="name"></param>
	public void AddSeachItem(string name) {
		GameObject go = Instantiate(RemarksSeachInfo) as GameObject;
		go.name = name;

		go.transform.parent = RemarksSeachList.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		go.SetActive(true);

		UIRemarksSeach_Item mItem = go.GetComponent<UIRemarksSeach_Item>();
		mItem.ul_Letter.text = name;

		// With N letters of sprite height h, the index covers N*h units below SearchRect.y.
		SearchRect.height = SearchRect.height + RemarksSeachInfo.GetComponent<UISprite>().height;
	}



	/// <summary>
	/// 将新好友加入列表中
	/// </summary>
	/// <param name="id"></param>
	/// <param name="tRemark"></param>
	public void AddFrendInList(int id, GameProtocol.Remarks tRemark) {
		FrendRemarks mfrend = new FrendRemarks();
		mfrend.mRole_Id = id;
		mfrend.mName = string.Empty;
		mfrend.mRemark = tRemark.remarks;
		mfrend.mTag = (CfgDef.RemarkTagType)tRemark.tag_id;
		// An empty or null pinyin becomes "00" so that Substring(0, 1) below cannot fail.
		mfrend.mPinying = Chinese2Spell.Convert(tRemark.remarks);
		if (string.IsNullOrEmpty(mfrend.mPinying)) {
			mfrend.mPinying = "00";
		}
		string mtype = string.Empty;
		// The last matching letter wins. The comparison is exact and case-sensitive.
		for (int i = 0; i < FriendMgr.A_Z.Length; i++) {
			if (mfrend.mPinying.Substring(0, 1).Equals(FriendMgr.A_Z[i])) {
				mtype = FriendMgr.A_Z[i];
			}
		}

		// A remark whose first character matches no A_Z entry is filed under A_Z[1].
		if (mtype == string.Empty) {
			mtype = FriendMgr.A_Z[1];
		}

		mfrend.mType = mtype;

		List<FrendRemarks> mFriendList = GetFrendList(mtype);
		mFriendList.Add(mfrend);
	}


	public void OpenSpot() {
	}

	public void CloseSpot() {
		if (us_Spot) {
			if (us_Spot.activeInHierarchy == true) {
				us_Spot.SetActive(false);
			}
		}
	}

	public void SpotRange() {
		if (us_Spot) {
			if (us_Spot.activeInHierarchy) {
				// Converts screen pixels to a reference space 640 wide and 1136 high, centred on
				// the screen. On a 1280x2272 screen the pointer at (640, 1136) maps to (0, 0) and
				// the pointer at (1280, 2272) maps to (320, 568).
				float Height = Screen.height / 1136f;

				float y = Input.mousePosition.y / Height - Screen.height / Height / 2;
				Vector3 mVector = new Vector3(us_Spot.gameObject.transform.localPosition.x,
				                              y,
				                              0);
				us_Spot.gameObject.transform.localPosition = mVector;

				// The spot stays visible only within the index's vertical span [SearchRect.y -
				// SearchRect.height, SearchRect.y].
				if ((us_Spot.gameObject.transform.localPosition.y < SearchRect.y - SearchRect.height)
					|| us_Spot.gameObject.transform.localPosition.y > SearchRect.y) {
					CloseSpot();
				}
			} else {
				float Width = Screen.width / 640f;
				float Height = Screen.height / 1136f;

				float x = Input.mousePosition.x / Width - Screen.width / Width / 2;
				float y = Input.mousePosition.y / Height - Screen.height / Height / 2;

				if (x >= SearchRect.x && x <= SearchRect.x + SearchRect.width && y >= SearchRect.y - SearchRect.height && y <= SearchRect.y) {
					us_Spot.SetActive(true);
					Vector3 mVector = new Vector3(us_Spot.gameObject.transform.localPosition.x, y, 0);
					us_Spot.gameObject.transform.localPosition = mVector;
				}
			}
		}
	}



	/// <summary>
	/// 选中首字母 对列表进行拖动
	/// </summary>
	/// <param name="a_z"></param>
	public void Seach(string a_z) {

		int value = -1;
		for (int i = 0; i < FriendMgr.A_Z.Length; i++) {
			if (a_z == FriendMgr.A_Z[i]) {
				value = i;

			}
		}

		if (value == -1) {
			return;
		}

		// Walks back to the nearest earlier letter that has rows, because empty letters have no
		// header to scroll to.
		while (value >= 0) {
			List<FrendRemarks> mFriendList = GetFrendList(FriendMgr.A_Z[value]);
			if (mFriendList.Count <= 0) {
				value--;
			} else {
				break;
			}
		}

		Transform mTransform = null;
		// Index 0, or no non-empty letter at or before the chosen one, scrolls to the top.
		if (value <= 0) {
			if (FrendObj.Count <= 0)
				return;
			mTransform = FrendObj[0].transform;
			if (mTransform != null) {


				Vector3 mReMarkDragVector = RemarksDrag.transform.localPosition;
				mReMarkDragVector.y = DragY;
				RemarksDrag.transform.localPosition = mReMarkDragVector;

				Vector2 mReMarkPanelVector = RemarksPanel.clipOffset;
				mReMarkPanelVector.y = DragPanelY;
				RemarksPanel.clipOffset = mReMarkPanelVector;
			}
		} else {
			if (!tempA_ZList.ContainsKey(FriendMgr.A_Z[value]))
				return;
			mTransform = RemarksObjectList.transform.FindChild(tempA_ZList[FriendMgr.A_Z[value]].objName);


			if (mTransform != null) {
				// The drag object and the clip offset move by opposite amounts. For a header at
				// y=-800, the drag y becomes DragY+800 and the clip offset y becomes
				// DragPanelY-800.
				Vector3 mReMarkDragVector = RemarksDrag.transform.localPosition;
				mReMarkDragVector.y = DragY - mTransform.localPosition.y;
				RemarksDrag.transform.localPosition = mReMarkDragVector;

				Vector2 mReMarkPanelVector = RemarksPanel.clipOffset;
				mReMarkPanelVector.y = DragPanelY + mTransform.localPosition.y;
				RemarksPanel.clipOffset = mReMarkPanelVector;
			}
		}

	}

	/// <summary>
	/// 列表内容搜索
	/// </summary>
	public void TotleSeanch(int type, CfgDef.RemarkTagType tRemarkTag = CfgDef.RemarkTagType.NONE) {
		// Type 0 searches by text and is case-insensitive because both sides are lowered. Any
		// other type filters by tRemarkTag.
		if (type == 0) {
			string tSame = uiSearchContent.value;
			tSame = tSame.ToLower();

			// An empty text restores the normal view and leaves the search rows untouched.
			if (string.IsNullOrEmpty(tSame)) {
				mUIType = UIRemarksTypeEnum.NORMAL;
				if (goMailPanel) {
					goMailPanel.SetActive(true);
				}

				if (goSearchPanel) {
					goSearchPanel.SetActive(false);
				}

				if (goSearchButton) {
					goSearchButton.SetActive(true);
				}

				if (goColorSearchButton) {
					goColorSearchButton.SetActive(true);
				}

				if (ul_RemarksNum) {
					ul_RemarksNum.gameObject.SetActive(true);
				}

				if (goColorSearchButton) {
					goColorSearchButton.transform.localPosition = new Vector3(goColorSearchButton.transform.localPosition.x, 0,
					                                                          goColorSearchButton.transform.localPosition.z);
				}

				if (goColorSearchButton2) {
					goColorSearchButton2.transform.localPosition = new Vector3(goColorSearchButton2.transform.localPosition.x, 300,
					                                                           goColorSearchButton2.transform.localPosition.z);
				}
				return;
			}

			SeachFrend.Clear();

			// Results follow MailList enumeration order and are not sorted here.
			foreach (KeyValuePair<string, List<FrendRemarks>> t in MailList) {
				foreach (FrendRemarks mInfo in t.Value) {
					if (mInfo.mRemark.ToLower().Contains(tSame)) {
						SeachFrend.Add(mInfo);
					}
				}
			}

			goColorSearchButton.SetActive(false);
			mUIType = UIRemarksTypeEnum.NAME_SEARCH;
		} else {
			CloseColorSearch();
			SeachFrend.Clear();

			foreach (KeyValuePair<string, List<FrendRemarks>> t in MailList) {
				foreach (FrendRemarks mInfo in t.Value) {
					if (mInfo.mTag == tRemarkTag) {
						SeachFrend.Add(mInfo);
					}
				}
			}

			// Tag 0 shows the "none" label instead of a color swatch.
			if ((int)tRemarkTag == 0) {
				ul_None.gameObject.SetActive(true);
				us_TagColor.gameObject.SetActive(false);
			} else {
				ul_None.gameObject.SetActive(false);
				us_TagColor.gameObject.SetActive(true);
				CfgDef.CFG_RemarkTag mRemarkTag = Singleton<ConfTagColor>.Instance.GetRemarkTag(tRemarkTag);
				if (mRemarkTag != null) {
					// Config components run from 0 to 255 and are scaled to 0..1. For example, 128
					// becomes about 0.502.
					us_TagColor.color = new Color(mRemarkTag.m_R / 255f, mRemarkTag.m_G / 255f, mRemarkTag.m_B / 255f);
				}
			}


			if (goSearchButton) {
				goSearchButton.SetActive(false);
			}

			if (ul_RemarksNum) {
				ul_RemarksNum.gameObject.SetActive(false);
			}

			goColorSearchButton.transform.localPosition = new Vector3(goColorSearchButton.transform.localPosition.x, 60,
			                                                          goColorSearchButton.transform.localPosition.z);
			goColorSearchButton2.transform.localPosition = new Vector3(goColorSearchButton2.transform.localPosition.x, 320,
			                                                           goColorSearchButton2.transform.localPosition.z);

			mUIType = UIRemarksTypeEnum.COLOR_SEARCH;
		}

		if (goMailPanel) {
			goMailPanel.SetActive(false);
		}

		if (goSearchPanel) {
			goSearchPanel.SetActive(true);
		}

		if (SearchInfo) {
			SearchInfo.SetActive(false);
		}

		foreach (GameObject item in SeachGoList) {
			// Destroy takes effect at the end of the frame, so the row is also deactivated to hide
			// it at once.
			item.SetActive(false);
			Destroy(item.gameObject);
		}

		SeachGoList.Clear();
		SearchGrid.Reposition();

		if (scrollBar1) {
			scrollBar1.value = 0;
		}

		foreach (FrendRemarks mfrend in SeachFrend) {
			AddSearchFrendItem(mfrend);

		}

		GameObject tGameFramework = GameObject.Find("GameFramework");
		UIAnim mUIAnim = tGameFramework.GetComponent<UIAnim>();

		mUIAnim.UpdateNoneObj(SeachFrend.Count, SearchGrid, NoneInfo, 0);

		SearchGrid.Reposition();

		OnS_Move(SearchPanel);

		if (scrollBar1) {
			scrollBar1.value = 0;
		}


		// Each new result list starts from the same fixed panel position and clip offset.
		Vector3 mPanelVector = SearchPanel.gameObject.transform.localPosition;
		mPanelVector.y = 10;
		SearchPanel.gameObject.transform.localPosition = mPanelVector;

		Vector2 mPanelSize = SearchPanel.clipOffset;
		mPanelSize.y = -130;
		SearchPanel.clipOffset = mPanelSize;

	}

	public void AddSearchFrendItem(FrendRemarks mfrend) {
		GameObject go = Instantiate(SearchInfo) as GameObject;
		go.name = mfrend.mType + "1" + mfrend.mPinying;
		go.transform.parent = SearchObjectList.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		go.SetActive(true);

		UIRemarks_Item mUIRemarks = go.GetComponent<UIRemarks_Item>();
		if (mUIRemarks) {
			mUIRemarks.Init(mfrend);
		}

		SeachGoList.Add(go);
	}

	public void UpdateSearchFrendItem(int id, string remark, CfgDef.RemarkTagType tTag) {
		foreach (GameObject item in SeachGoList) {
			UIRemarks_Item mItem = item.GetComponent<UIRemarks_Item>();
			if (mItem && mItem.mFrend.mRole_Id == id) {
				mItem.DrawRemark(remark, tTag);
			}
		}
	}

	/// <summary>
	/// Tag rows are rebuilt every time the picker opens, so each tag's count reflects the current
	/// remarks.
	/// </summary>
	public void OpenColorSearch() {
		if (goColorSearch.activeInHierarchy == false) {
			goColorSearch.SetActive(true);

			foreach (GameObject t in ObjLstColorTag) {
				t.SetActive(false);
				Destroy(t.gameObject);
			}

			ObjLstColorTag.Clear();
			GridTag.Reposition();

			foreach (KeyValuePair<CfgDef.RemarkTagType, CfgDef.CFG_RemarkTag> t in Singleton<ConfTagColor>.Instance.GetLstTagColor()) {
				AddTagItem(t.Value);
			}

			GridTag.Reposition();
		}
	}

	public void CloseColorSearch() {
		if (goColorSearch.activeInHierarchy) {
			goColorSearch.SetActive(false);
		}
	}

	public void UpdateRemarksNum() {
		// Shows the number of stored remarks against a value from the shop entry for the player's
		// VIP level. The label is left unchanged when there is no entry.
		CfgDef.CFG_Shop tShop = Singleton<ConfStore>.Instance.GetShopItem(AvatarUtility.GetPlayerVip());
		if (tShop != null) {
			ul_RemarksNum.text = string.Format("{0}/{1}", Singleton<FriendMgr>.Instance.GetMappingRemarks().Count, tShop.m_C4_A);

		}
	}

	public void AddTagItem(CfgDef.CFG_RemarkTag tag) {
		GameObject go = Instantiate(goColorTag) as GameObject;
		// The clone's name is prefixed with the tag type as four digits. For example, type 3 gives
		// "0003".
		go.name = string.Format("{0:D4}", (int)tag.m_Type) + go.name;
		go.transform.parent = goColorSearchList.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		go.SetActive(true);

		UIColorTag_Item mUIColorTag = go.GetComponent<UIColorTag_Item>();
		if (mUIColorTag) {
			mUIColorTag.Init(tag, 1, GetOneTagNum(tag.m_Type));
		}

		ObjLstColorTag.Add(go);
	}

	public void UpdateObj(int id) {
		foreach (GameObject item in ObjLstColorTag) {
			UIColorTag_Item mtemp = item.GetComponent<UIColorTag_Item>();
			if (mtemp) {
				mtemp.OnRevise(id);
			}
		}
	}

	public int GetOneTagNum(CfgDef.RemarkTagType tag) {
		int count = 0;
		// Counts from the FriendMgr mapping, not from MailList.
		foreach (KeyValuePair<int, GameProtocol.Remarks> t in Singleton<FriendMgr>.Instance.GetMappingRemarks()) {
			if (t.Value.tag_id == (int)tag) {
				count++;
			}
		}

		return count;
	}

	protected override void _OnShow() {

		base._OnShow();
	}

	protected override void _OnHide() {
		base._OnHide();
	}

	/// <summary>
	/// 关闭
	/// </summary>
	public override void OnClose() {
		// In a search view, closing only returns to the normal list and keeps the form open.
		if (mUIType != UIRemarksTypeEnum.NORMAL) // 非常规界面
		{
			uiSearchContent.value = string.Empty;
			ul_None.gameObject.SetActive(true);
			us_TagColor.gameObject.SetActive(false);
			mUIType = UIRemarksTypeEnum.NORMAL;
			if (goMailPanel) {
				goMailPanel.SetActive(true);
			}

			if (goSearchPanel) {
				goSearchPanel.SetActive(false);
			}

			if (goSearchButton) {
				goSearchButton.SetActive(true);
			}

			if (goColorSearchButton) {
				goColorSearchButton.SetActive(true);
			}

			if (ul_RemarksNum) {
				ul_RemarksNum.gameObject.SetActive(true);
			}

			if (goColorSearchButton) {
				goColorSearchButton.transform.localPosition = new Vector3(goColorSearchButton.transform.localPosition.x, 0,
				                                                          goColorSearchButton.transform.localPosition.z);
			}

			if (goColorSearchButton2) {
				goColorSearchButton2.transform.localPosition = new Vector3(goColorSearchButton2.transform.localPosition.x, 300,
				                                                           goColorSearchButton2.transform.localPosition.z);
			}
			return;
		} else if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UIFormManager.IsActive<UIMessageInput>()) {
			return;
		} else {
			mDirection = ShowHideDirection.right_out;
			isDestroy = true;
			base.OnClose();
		}

		// Only reached after base.OnClose, because every other branch returns.
		foreach (GameObject item in FrendObj) {
			UIRemarks_Item mUIRemarks = item.GetComponent<UIRemarks_Item>();
			if (mUIRemarks) {
				mUIRemarks.RemoveLis();
			}
		}

		foreach (GameObject item in SeachGoList) {
			UIRemarks_Item mUIRemarks = item.GetComponent<UIRemarks_Item>();
			if (mUIRemarks) {
				mUIRemarks.RemoveLis();
			}
		}
	}

	public void btnBack() {
		if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed()) {
			return;
		}

		OnClose();
	}

	public bool TouchIng() {
		// Counts as touching while mouse button 0 is held or the first touch is moving.
		if (Input.GetMouseButton(0)) {
			return true;
		}

		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Orders rows by pinyin using culture-sensitive string comparison, with the result reduced to
	/// -1, 0 or 1.
	/// </summary>
	public int CompareTo(FrendRemarks go, FrendRemarks go1) {
		if (go.mPinying.CompareTo(go1.mPinying) == 0) {
			return 0;
		}

		return go.mPinying.CompareTo(go1.mPinying) > 0 ? 1 : -1;
	}
}

/// <summary>
/// One remark row. mType is the A_Z key of the MailList section that holds it.
/// </summary>
public class FrendRemarks {
	public string mType;
	public string mName;
	public string mRemark;
	public CfgDef.RemarkTagType mTag;
	public string mPinying;
	public int mRole_Id;
	public int mIcon;
}

public class tempA_ZRemarks {
	public int count;
	public string objName;
}
