using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using GameProtocol;

/// <summary>
/// Member list. The main list uses the recycled cells of NGUIDynamicScrollBase (m_cellList). Search
/// results are separate objects held in SeachGoList.
/// </summary>
public class UIClub_Member : NGUIDynamicScrollBase
{
	private List<GameObject> MemberObjList = new List<GameObject>();
	public GameObject Target;
	public GameObject MemberList;                 //成员列表
	public UIGrid MemberGrid;
	public UIScrollBar scroll;
	public GameObject MemberInfo;                 //成员信息实体
	public GameObject NoneInfo;
	public GameObject Drag;
	public GameObject SearchDrag;
	public GameObject SearchPanel;                //搜索列表
	public UIGrid SearchGrid;
	public GameObject SearchInfo;
	public GameObject SearchNone;
	public GameObject goAdmin;
	private bool isAdmin = false;                  //点击管理后 变成完成 再次点击 变为管理
	private int Club_ID;
	private List<RoleInfoInClub> SeachMem = new List<RoleInfoInClub>();
	private List<GameObject> SeachGoList = new List<GameObject>();
	
	public UIPortraitComponent Portrait;
	public UILabel ul_Name;
	public UILabel ul_Num;
	//start//
	public GameObject goTitle;
	/// <summary>
	/// Holds the last seen search text. Update compares it with the input every frame, so every
	/// edit re-runs NameSeanch.
	/// </summary>
	private string sOldInputContent = string.Empty;
	public UIInput uin_Search;
	public bool isInSearchState = false;
	//end//
	
	
	void Start ()
	{
	}
	
	public void RefreshData(int _count)
	{
		DataListCount = _count;
	}
	
	/// <summary>
	/// index maps to a position in the member dictionary's key order. The list is rebuilt on every
	/// call, so this relies on that order not changing between calls. On a null dictionary the cell
	/// keeps its previous data. Admin controls are set here so cells scrolled into view match the
	/// current admin mode. The founder or manager variant depends on the viewing player's own role.
	/// </summary>
	protected override void ResetItemData(GameObject go, int index)
	{
		if (go != null)
		{
			go.name = string.Format("{0:D4}", index);

			Dictionary<int, RoleInfoInClub> tDic = ClubManager.Instance.GetClubMemberList(Club_ID);
			if (tDic == null)  return;
	        List<int> listid = new List<int>(tDic.Keys);


            UIClub_MemberInfo NInfo = go.GetComponent<UIClub_MemberInfo>();
            if (NInfo)
			{
				NInfo.init(tDic[listid[index]]);
				//start//
				if (isAdmin)
				{
					NInfo.goOperation.SetActive(isAdmin ? true : false);
					NInfo.goTimeText.SetActive(isAdmin ? false : true);
					//show//
					if (tDic.ContainsKey(AvatarUtility.GetPlayerID()))
					{
						if (tDic[AvatarUtility.GetPlayerID()].character == MemberCharacter.MemberCharacter_Founder)
						{
							NInfo.FounderAdminShow();
						}
						else if (tDic[AvatarUtility.GetPlayerID()].character == MemberCharacter.MemberCharacter_Manager)
						{
							NInfo.ManagerAdminShow();
						}
					}
				}
				//end//
			}
		}
	}
	
	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				btnBack();
			}
		}

        BaseUpdate();
		
		//start//
		if (UICamera.IsPressed(uin_Search.gameObject))
		{
		}
		else
		{
			UISystem ui = UISystem.FindObjectOfType<UISystem>();
			if (ui != null && ui.isGesture)
			{
				ui.isGesture = false;
				btnBack();
			}
		}
		
		if (sOldInputContent != uin_Search.value)
		{
			sOldInputContent = uin_Search.value;
			NameSeanch();
		}
		//end//
	}
	
	public void _Show()
	{
		CloseTitle();

		if (MemberInfo)
		{
			MemberInfo.SetActive(false);
		}
        if (Portrait != null)
        {
            Portrait.SetPortrait(ClubUtility.GetClubIcon(), true);
        }

		if (ul_Name)
		{
			ul_Name.text = ClubUtility.GetClubName();
		}
		
		//重设scrollview//
		ClearList();
		// ClearList always leaves m_cellList null, so the cells are rebuilt here after clearing.
		if (m_cellList == null)
		{
			BaseOnEnable();
		}
		
		UpdateShow(ClubUtility.SelectClubID, true);
	}

    public void InitListShow()
    {
        //start//
        if (Drag)
            Drag.SetActive(true);
        if (SearchDrag)
            SearchDrag.SetActive(false);

        if (uin_Search)
            uin_Search.value = string.Empty;
        sOldInputContent = string.Empty;
        isInSearchState = false;
        //end//
    }
	
	/// <summary>
	/// Leaves admin mode on every refresh. The header shows members/cap, e.g. "12/30", where the
	/// cap is m_C1_A of the club-level shop entry. The admin button is visible only to the founder.
	/// If the player is not in the member list, its visibility is left unchanged.
	/// </summary>
	public void UpdateShow(int Club_id,bool isUpdate = false)
	{
		Club_ID = Club_id;
		isAdmin = false;
		CfgDef.CFG_Shop conf = Singleton<ConfStore>.Instance.GetClubLevelItem(ClubUtility.GetClubLvl());
		if (conf != null)
		{
			if (ul_Num)
                ul_Num.text = string.Format("{0}/{1}", ClubManager.Instance.GetClubMemberNum(ClubUtility.SelectClubID), conf.m_C1_A);
		}
		
		UILabel btlabel = goAdmin.GetComponent<UILabel>();
		if (btlabel)
		{
			btlabel.text = StringUtility.Localize(30030011, "管理");
		}
		Dictionary<int, RoleInfoInClub> tDic = ClubManager.Instance.GetClubMemberList(Club_id);
		if (tDic == null) return;
		
		if (tDic.ContainsKey(AvatarUtility.GetPlayerID()))
		{
			if (tDic[AvatarUtility.GetPlayerID()].character != MemberCharacter.MemberCharacter_Founder)
			{
                goAdmin.SetActive(false);
			}
			else
			{
                goAdmin.SetActive(true);
			}
		}

		//start//
		ListNoneNoneHeight = 0;
		
		// Below m_maxLine members, the placeholder fills the rest of the view and its height is
		// kept in ListNoneNoneHeight. Otherwise the placeholder is hidden and the height stays 0.
		if (tDic.Count < m_maxLine)
		{
			GameObject gmAreaInfo = GameObject.Find("GameFramework");
			UIAnim mAnim = gmAreaInfo.GetComponent<UIAnim>();
			
			if (mAnim != null)
			{
				ListNoneNoneHeight = mAnim.UpdateNoneObj(tDic.Count, MemberGrid, NoneInfo);
			}
		}
		else
		{
			NoneInfo.SetActive(false);
		}
		//end//
		
		RefreshData(tDic.Count);
		
		InvokeUpdate(isUpdate);
	}
	
	//设置滚动条状态//
	public void InvokeUpdate(bool isUpdate)
	{
		if (isUpdate)
		{
			scroll.value = 0;
		}
	}
	
	/// <summary>
	/// Removes the member locally and updates the count. The cells are rebuilt only when fewer than
	/// m_maxLine members remain. Otherwise only DataListCount changes.
	/// </summary>
	public void DelMember(RoleInfoInClub roleInfo)
	{
		ClubManager.Instance.DelClubMember(ClubUtility.SelectClubID, roleInfo.role_id);
		
		CfgDef.CFG_Shop conf = Singleton<ConfStore>.Instance.GetClubLevelItem(ClubUtility.GetClubLvl());
		if (conf != null)
		{
			if (ul_Num)
                ul_Num.text = string.Format("{0}/{1}", ClubManager.Instance.GetClubMemberNum(ClubUtility.SelectClubID), conf.m_C1_A);
		}
		
		//refresh//
		Dictionary<int, RoleInfoInClub> tDic = ClubManager.Instance.GetClubMemberList(ClubUtility.SelectClubID);
		if (tDic != null)
		{
			//start//
			ListNoneNoneHeight = 0;
			
			if (tDic.Count < m_maxLine)
			{
				ClearList();
				if (m_cellList == null)
				{
					BaseOnEnable();
				}
				
				GameObject gmAreaInfo = GameObject.Find("GameFramework");
				UIAnim mAnim = gmAreaInfo.GetComponent<UIAnim>();
				
				if (mAnim != null)
				{
					ListNoneNoneHeight = mAnim.UpdateNoneObj(tDic.Count, MemberGrid, NoneInfo);
				}
			}
			else
			{
				NoneInfo.SetActive(false);
			}
			//end//
			
			RefreshData(tDic.Count);
		}
	}
	
	public void AddSearchMemberObj(RoleInfoInClub roleInfo, int i)
	{
		GameObject go = GameObject.Instantiate(SearchInfo) as GameObject;
		// Search entries are named by the bare padded index with no template suffix. CompareTo
		// parses these names as integers, and the list is re-sorted after every add.
		go.name = string.Format("{0:D4}", i);
		go.transform.parent = SearchPanel.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
		
		UIClub_MemberInfo NInfo = go.GetComponent<UIClub_MemberInfo>();
		if (NInfo)
		{
			NInfo.init(roleInfo);
			//start//
			if (isAdmin)
			{
				NInfo.goOperation.SetActive(isAdmin ? true : false);
				NInfo.goTimeText.SetActive(isAdmin ? false : true);
				//show//
				
				Dictionary<int, RoleInfoInClub> tDic = ClubManager.Instance.GetClubMemberList(ClubUtility.SelectClubID);
				if (tDic != null)
				{
					if (tDic.ContainsKey(AvatarUtility.GetPlayerID()))
					{
						if (tDic[AvatarUtility.GetPlayerID()].character == MemberCharacter.MemberCharacter_Founder)
						{
							NInfo.FounderAdminShow();
						}
						else if (tDic[AvatarUtility.GetPlayerID()].character == MemberCharacter.MemberCharacter_Manager)
						{
							NInfo.ManagerAdminShow();
						}
					}
				}
			}
			//end//
		}
		
		SeachGoList.Add(go);
		
		SeachGoList.Sort(CompareTo);
		
		GameObject gmAreaInfo = GameObject.Find("GameFramework");
		UIAnim mAnim = gmAreaInfo.GetComponent<UIAnim>();
		
		if (mAnim != null)
		{
			mAnim.UpdateNoneObj(SeachGoList.Count, SearchGrid, SearchNone);
		}
	}
	
	public void DelSearchMember(RoleInfoInClub roleInfo)
	{
		// i advances only when nothing is removed, because Remove shifts the later entries down
		// into the same index.
		for (int i = 0; i < SeachGoList.Count; )
		{
			UIClub_MemberInfo tMemberInfo = SeachGoList[i].GetComponent<UIClub_MemberInfo>();
			if (tMemberInfo != null && tMemberInfo.RoleInfo != null)
			{
				if (tMemberInfo.RoleInfo.role_id == roleInfo.role_id)
				{
					UnityEngine.GameObject.Destroy(SeachGoList[i].gameObject);
					SeachGoList.Remove(SeachGoList[i]);
				}
				else
				{
					i++;
				}	
			}
			else
			{
				i++;
			}
		}
		// The refresh is delayed until the destroyed objects are gone, since Destroy is deferred
		// to the end of the frame.
		Invoke("OnDelSearchMemUpdate", 0.05f);
	}
	
	public void OnDelSearchMemUpdate()
	{
		GameObject gmAreaInfo = GameObject.Find("GameFramework");
		UIAnim mAnim = gmAreaInfo.GetComponent<UIAnim>();

		if (mAnim != null)
		{
			mAnim.UpdateNoneObj(SeachGoList.Count, SearchGrid, SearchNone);
		}
		SearchGrid.Reposition();
	}
	
	/// <summary>
	/// Matching is case-insensitive and by substring, on the role name or the friend remark name.
	/// Empty text shows the normal list and leaves search state off. Search objects are destroyed
	/// and rebuilt from scratch on each run.
	/// </summary>
	public void NameSeanch()
	{
		isInSearchState = false;
		
		string sText = uin_Search.value;
		sText = sText.ToLower();
		if (string.IsNullOrEmpty(sText))
		{
			if (Drag)
				Drag.SetActive(true);
			if (SearchDrag)
				SearchDrag.SetActive(false);

			return;
		}

		SeachMem.Clear();
		Dictionary<int, RoleInfoInClub> tDic = ClubManager.Instance.GetClubMemberList(Club_ID);
		foreach (KeyValuePair<int, RoleInfoInClub> item in tDic)
		{
			string sRemarkName = string.Empty;
			string sRemarkNameTmp = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(item.Value.role_id);
			if (!String.IsNullOrEmpty(sRemarkNameTmp))
			{
				sRemarkName = sRemarkNameTmp;
			}

			if (item.Value.role_name.ToLower().Contains(sText) || sRemarkName.ToLower().Contains(sText))
			{
				SeachMem.Add(item.Value);
			}
		}

		isInSearchState = true;
		
		if (Drag)
            Drag.SetActive(false);
		if (SearchDrag)
			SearchDrag.SetActive(true);
		if (SearchInfo)
			SearchInfo.SetActive(false);
		foreach (var go in SeachGoList)
		{
			go.SetActive(false);
			GameObject.Destroy(go.gameObject);
		}
		SeachGoList.Clear();
		SearchGrid.Reposition();
		
		int i = 0;
		foreach(RoleInfoInClub item in SeachMem)
		{
			AddSearchMemberObj(item, i);
			i++;
		}
		
		GameObject gmAreaInfo = GameObject.Find("GameFramework");
		UIAnim mAnim = gmAreaInfo.GetComponent<UIAnim>();
		
		mAnim.UpdateNoneObj(SeachGoList.Count, SearchGrid, SearchNone);

		SearchGrid.Reposition();
	}
	
	/// <summary>
	/// Orders objects by the integer value of their names, so every name must parse as an int or
	/// int.Parse throws.
	/// </summary>
	public int CompareTo(GameObject go, GameObject go1)
	{
		int n = 0;
		if (int.Parse(go.name) == int.Parse(go1.name))
		{
			n = 0;
		}
		else if (int.Parse(go.name) > int.Parse(go1.name))
		{
			n = 1;
		}
		else
		{
			n = -1;
		}
		return n;
	}
	
	
	/// <summary>
	/// Applies to the search objects while searching, otherwise to every recycled cell. Cells
	/// filled later pick up the mode in ResetItemData.
	/// </summary>
	public void btnAdmin()
	{
		isAdmin = !isAdmin;
		UILabel btlabel = goAdmin.GetComponent<UILabel>();
		if (btlabel)
		{
			btlabel.text = isAdmin ? StringUtility.Localize(30030010, "完成") : StringUtility.Localize(30030011, "管理");
		}
		
		List<GameObject> SearchObjList;
		
		
		//start//
		if (isInSearchState)
		{
			SearchObjList = SeachGoList;
		}
		else
		{
			SearchObjList = new List<GameObject>();
			for (int i = 0; i < m_cellList.Length; ++i)
			{
				SearchObjList.Add(m_cellList[i]);
			}
		}
		foreach (var item in SearchObjList)
		{
			UIClub_MemberInfo NInfo = item.GetComponent<UIClub_MemberInfo>();
			if (NInfo != null)
			{
				NInfo.goOperation.SetActive(isAdmin ? true : false);
				NInfo.goTimeText.SetActive(isAdmin ? false : true);
				//show//
				Dictionary<int, RoleInfoInClub> tDic = ClubManager.Instance.GetClubMemberList(ClubUtility.SelectClubID);
				if (tDic != null)
				{
					if (tDic.ContainsKey(AvatarUtility.GetPlayerID()))
					{
						if (tDic[AvatarUtility.GetPlayerID()].character == MemberCharacter.MemberCharacter_Founder)
						{
							NInfo.FounderAdminShow();
						}
						else if (tDic[AvatarUtility.GetPlayerID()].character == MemberCharacter.MemberCharacter_Manager)
						{
							NInfo.ManagerAdminShow();
						}
					}
				}
			}
		}
		//end//
	}
	
	/// <summary>
	/// Both lists are checked because search entries and main cells are separate objects. Only the
	/// first match in each list is updated. If the manager lookup fails, the old RoleInfo is kept.
	/// </summary>
	public void OnAdvancementClubMemRes(AdvancementClubMem_Res res)
	{
		//searchTime
		if (isInSearchState)
		{
			foreach (var item in SeachGoList)
			{
				UIClub_MemberInfo mInfo = item.GetComponent<UIClub_MemberInfo>();
				if (mInfo != null)
				{
					if (mInfo.RoleInfo.role_id == res.role_id)
					{
						RoleInfoInClub roleInfo = ClubManager.Instance.GetClubMember(res.club_id, res.role_id);
						if (roleInfo != null)
						{
							mInfo.RoleInfo = roleInfo;
						}
						mInfo.ShowAdminTag(mInfo.RoleInfo.character);
						break;
					}
				}
			}
		}
		foreach (var item in m_cellList)
		{
			UIClub_MemberInfo mInfo = item.GetComponent<UIClub_MemberInfo>();
			if (mInfo != null)
			{
				if (mInfo.RoleInfo.role_id == res.role_id)
				{
					RoleInfoInClub roleInfo = ClubManager.Instance.GetClubMember(res.club_id, res.role_id);
					if (roleInfo != null)
					{
						mInfo.RoleInfo = roleInfo;
					}
					mInfo.ShowAdminTag(mInfo.RoleInfo.character);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes the tag of the player's own row from its current RoleInfo, without fetching it
	/// again.
	/// </summary>
	public void AdvancementClubMem(AdvancementClubMem res)
	{
		//onsearch time//
		if (isInSearchState)
		{
			foreach (var item in SeachGoList)
			{
				UIClub_MemberInfo mInfo = item.GetComponent<UIClub_MemberInfo>();
				if (mInfo != null)
				{
					if (mInfo.RoleInfo.role_id == AvatarUtility.GetPlayerID())
					{
						mInfo.ShowAdminTag(mInfo.RoleInfo.character);
						break;
					}
				}
			}
		}
		foreach (var item in m_cellList)
		{
			UIClub_MemberInfo mInfo = item.GetComponent<UIClub_MemberInfo>();
			if (mInfo != null)
			{
				if (mInfo.RoleInfo.role_id == AvatarUtility.GetPlayerID())
				{
					mInfo.ShowAdminTag(mInfo.RoleInfo.character);
					break;
				}
			}
		}
	}
	
	public void btnBack()
	{
        // 避免点击快捷键时误触发截图
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }
        // The switch is deferred to the end of the frame via LogicBack, after ShowUI has been
        // called.
        UICaptureScreenshot.ShowUI();

        StartCoroutine(LogicBack());
	}

    System.Collections.IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();

        //init//
        isAdmin = false;
        UILabel btlabel = goAdmin.GetComponent<UILabel>();
        if (btlabel)
        {
            btlabel.text = StringUtility.Localize(30030011, "管理");
        }

        //返回俱乐部舞台(管理界面)
        UIClub mClub = Target.GetComponent<UIClub>();
        if (mClub != null)
        {
            mClub._ReShowClubUI(UITypeEnum.Club_Admin);
        }

        //还原工会头像//
        if (Portrait != null)
        {
            Portrait.setDefault();
        }
    }

	public void btnMailList()
	{
		UIMailList mailList = UIFormManager.OpenForm<UIMailList>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
		if (mailList != null)
		{
            mailList.initData(1, ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID));
		}
	}
	
	//start//
	public void OpenTitle()
	{
		if (goTitle)
		{
			goTitle.SetActive(true);
		}
	}
	
	public void CloseTitle()
	{
		if (goTitle)
		{
			goTitle.SetActive(false);
		}
	}
	//end//
	
	public void Letter()
	{
		
	}
	
	public void Time()
	{
		
	}
	
	/// <summary>
	/// Sets m_cellList to null after destroying the cells. Callers test for null to decide whether
	/// to call BaseOnEnable.
	/// </summary>
	public void ClearList()
	{
		if (m_cellList != null)
		{
			foreach (var item in m_cellList)
			{
				GameObject.Destroy(item.gameObject);
			}
			m_cellList = null;
		}
		
	}
}
