using System;
using System.Collections.Generic;
using UnityEngine;
using CfgDef;

/// <summary>
/// Form listing in-progress tasks and room notes. It rebuilds itself whenever PlayerMain reports a
/// task change while it is shown.
/// </summary>
public class UIPokerNews : UIForm, PlayerMain.Listener
{
	public int iTempRoomid = -1;
	public UILabel lbTitle;
	public GameObject goPrefab;
	public GameObject NoneInfo;
	public UIGrid grInfo;
	
	public NewTipsItem[] arInfo;
	public GameObject goRefuse;
	public UIInput extInfo;
	private NewTipsItem m_NewTipsItem;
	
	public static void ShowTips(string strParentName)
	{
		UIFormManager.OpenForm<UIPokerNews>(UILayerType.LATER_UP, ShowHideDirection.none, ShowHideDirection.none, UIAnchorType.CENTER, true, "UIPokerNews", false, strParentName);
	}
	protected override void _OnShow()
	{
		CloseRefuse();
		InitInfo();
		Singleton<PlayerMain>.Instance.AddListener(this);
		iTempRoomid = -1;
		base._OnShow();
	}
	protected override void _OnHide()
	{
		Singleton<PlayerMain>.Instance.RemoveListener(this);
		iTempRoomid = -1;
		base._OnHide();
	}
	private bool isLiit = true;
	// 初始化新闻内容
	private void InitInfo(bool isInit=true)
	{
		if (isInit)
		{
			// isLiit is cleared while OnOpenUi runs, so any OnTaskChange raised during that call
			// does not rebuild the list again in the middle of this one.
			isLiit = false;
			Singleton<PlayerMain>.Instance.OnOpenUi();
			isLiit = true;
		}
		if (goPrefab == null || grInfo == null)
		{
			return;
		}
		if(arInfo != null)
		{
			for (int j = 0; j < arInfo.Length; j++)
			{
				if (arInfo[j] != null)
				{
					arInfo[j].gameObject.SetActive(false);
					Destroy(arInfo[j].gameObject);
				}
			}
		}
		goPrefab.SetActive(false);
		List<CreaterTask> lstInfo = Singleton<PlayerMain>.Instance.GetDoingTask;
		List<RoomNoteMessage> lstNote = Singleton<PlayerMain>.Instance.GetNotMessage;
		// Notes are sorted newest first and tasks oldest first. Both lists are sorted in place.
		lstNote.Sort(delegate (RoomNoteMessage t1, RoomNoteMessage t2)
		{
			return t2.m_iMsgTime.CompareTo(t1.m_iMsgTime);
		});
		lstInfo.Sort(delegate (CreaterTask t1, CreaterTask t2)
		{
			return t1.m_iMsgTime.CompareTo(t2.m_iMsgTime);
		});

		// Slots are reserved for every task, including skipped ones. A skipped task leaves a null
		// slot, and Length still counts it.
		arInfo = new NewTipsItem[lstInfo.Count + lstNote.Count];
		for (int i = 0; i < lstInfo.Count; i++)
		{
			// Only tasks whose m_iResult is 0 get an item.
			if (lstInfo[i].m_iResult != 0)
			{
				continue;
			}
			GameObject goNews = Instantiate(goPrefab) as GameObject;
			goNews.transform.parent = grInfo.transform;
			goNews.transform.localPosition = Vector3.zero;
			goNews.transform.localRotation = Quaternion.identity;
			goNews.transform.localScale = Vector3.one;
			goNews.SetActive(true);
			// The "0"/"1" prefix puts tasks before notes in name order. D2 keeps indices up to 99
			// in numeric order.
			goNews.name = string.Format("0DoingItem{0:D2}", i);
			NewTipsItem t_item = goNews.GetComponent<NewTipsItem>();
			if (t_item == null)
			{
				t_item = goNews.AddComponent<NewTipsItem>();
			}
			t_item.InitInfo(lstInfo[i], i, true);
			// The slot index equals the task's index i, the same value passed to the item.
			arInfo[i] = t_item;
		}

		for (int i = 0; i < lstNote.Count; i++)
		{
			GameObject goNews = Instantiate(goPrefab) as GameObject;
			goNews.transform.parent = grInfo.transform;
			goNews.transform.localPosition = Vector3.zero;
			goNews.transform.localRotation = Quaternion.identity;
			goNews.transform.localScale = Vector3.one;
			goNews.SetActive(true);
			goNews.name = string.Format("1NoteMessage{0:D2}", i);
			NewTipsItem t_item = goNews.GetComponent<NewTipsItem>();
			if (t_item == null)
			{
				t_item = goNews.AddComponent<NewTipsItem>();
			}
			t_item.SetNotMessage(lstNote[i]);
			// Notes occupy the slots after all task slots.
			arInfo[lstInfo.Count + i] = t_item;
		}

		GameObject _parent = GameObject.Find("GameFramework");
		UIAnim _UIanim = _parent.GetComponent<UIAnim>();
		_UIanim.UpdateNoneObj(arInfo.Length, grInfo, NoneInfo, 0);
		grInfo.Reposition();
	}

	public void OnClickBackGround()
	{
		UIFormManager.CloseForm<UIPokerNews>();
	}
	
	public void OnGetRoomOption(int iSmallBuy)
	{
		// The reply goes to the item whose index SetTempRoomid stored. The index is cleared after
		// one use, so a later reply is ignored.
		if (iTempRoomid != -1 && iTempRoomid >= 0 && iTempRoomid < arInfo.Length)
		{
			NewTipsItem t_item = arInfo[iTempRoomid];
			if (t_item != null)
			{
				t_item.OnGetRoomInfo(iSmallBuy);
			}
			iTempRoomid = -1;
		}
	}

	public void SetTempRoomid(int idx)
	{
		iTempRoomid = idx;
	}

	#region PlayerMain监听更新
	public void OnTaskChange()
	{
		if (isLiit)
		{
			InitInfo(false);
		}
	}

	public void OnMoneyChange() { }
	#endregion  
	#region// 拒绝原因
	public void OpenRefuse(NewTipsItem t_NewTipsItem)
	{
		if (goRefuse)
		{
			goRefuse.SetActive(true);
		}
		m_NewTipsItem = t_NewTipsItem;
	}
	public void btnRefuse()
	{
		// On rejected text the refuse panel stays open and the input keeps its value.
		if (Singleton<WordFilterMgr>.Instance.IsFilted(extInfo.value))
		{
			HUDInfo.ShowErrorMsg(StringUtility.Localize(20000322, "有非法字符,请检查后重新输入"));
			return;
		}
		// m_NewTipsItem is only set by OpenRefuse, so that call must come first.
		m_NewTipsItem.ClubRefuse(extInfo.value);
		CloseRefuse();
		extInfo.value = string.Empty;
	}
	public void CloseRefuse()
	{
		if (goRefuse)
		{
			goRefuse.SetActive(false);
		}
	}
	#endregion
	
}
