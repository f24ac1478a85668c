using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameProtocol;

/// <summary>
/// Join-request list for the selected club. Rows are recycled cells driven by DataListCount from
/// the scroll base class.
/// </summary>
public class UIClub_Apply : NGUIDynamicScrollBase
{
    public GameObject Target;
    public GameObject ApplyList; // Table
    public GameObject ApplyInfo; // 单个列表
    public GameObject NoneInfo;  // 初始列表
    public UIGrid ApplyGrid;
    public UICustomScrollView mdpChatList;
    public UIScrollBar scrollBar;
    public GameObject goRefuse;
    public UIInput extInfo;

    private List<GameObject> ApplyObjList = new List<GameObject>();

    private ApplyerInfo iApplyInfo;

    public void RefreshData(int _count)
    {
        DataListCount = _count;
    }

    /// <summary>
    /// Fills a recycled cell from the applicant at this index. The name is zero-padded, e.g. index
    /// 7 becomes "0007", so name order matches index order up to 9999.
    /// </summary>
    protected override void ResetItemData(GameObject go, int index)
    {
        if (null != go)
        {
            UIClub_ApplyInfo tUI = go.GetComponent<UIClub_ApplyInfo>();
            if (tUI != null)
            {
                List<ApplyerInfo> loadInfo = ClubManager.Instance.GetApplyerInfoList(ClubUtility.SelectClubID);
                if (loadInfo != null)
                {
                    tUI.init(this, loadInfo[index], ApplyGrid);
                }
            }
            go.name = string.Format("{0:D4}", index);
        }
    }

    public void _Show()
    {
        // Old cells are destroyed and m_cellList set to null, so BaseOnEnable below rebuilds them.
        ClearList();
        if (goRefuse)
        {
            goRefuse.SetActive(false);
        }
        if (ApplyInfo)
        {
            ApplyInfo.SetActive(false);
        }

        if(m_cellList == null)
            BaseOnEnable();

        NewsMsg tNewMsg = ClubManager.Instance.GetClubNews(ClubUtility.SelectClubID);
        if (tNewMsg != null)
        {
            // Opening the list counts as reading it, so the admin badge count drops to zero.
            tNewMsg.Admin_num = 0;
        }

        if (scrollBar)
        {
            scrollBar.value = 0;
        }
        if (mdpChatList)
        {
            Vector4 mBackVe4 = mdpChatList.gameObject.GetComponent<UIPanel>().finalClipRegion;
            mBackVe4.x = 0;
            mdpChatList.gameObject.GetComponent<UIPanel>().finalClipRegion.Scale(mBackVe4);
        }

        List<ApplyerInfo> list = ClubManager.Instance.GetApplyerInfoList(ClubUtility.SelectClubID);
        if (list == null)
            return;
        ListNoneNoneHeight = 0;
        // With fewer rows than fit on screen, placeholder filler is laid out and its height kept;
        // a full list hides the filler.
        if (list.Count < m_maxLine)
        {
            
            GameObject obj = GameObject.Find("GameFramework");
            UIAnim mAnim = obj.GetComponent<UIAnim>();
            if (mAnim != null)
            {
                ListNoneNoneHeight = mAnim.UpdateNoneObj(list.Count, ApplyGrid, NoneInfo, 0);
            }
        }
        else
        {
            NoneInfo.SetActive(false);
        }
        RefreshData(list.Count);
    }

    public void ClearList()
    {
        if (m_cellList != null)
        {
            foreach (GameObject go in m_cellList)
            {
                Destroy(go.gameObject);
            }
            m_cellList = null;
        }
    }

    void Update()
    {
        if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)))
        {
            // Unlike the admin page, back here does not check for an open share window before
            // going back.
            btnBack();
        }

        // BaseUpdate runs every frame to keep the recycled cells in place while scrolling.
        BaseUpdate();
        UISystem us = GameObject.FindObjectOfType<UISystem>();
        if (us != null && us.isGesture == true)
        {
            us.isGesture = false;
            btnBack();
        }
    }

    public void AddApplyInfo(ApplyerInfo applyInfo)
    {
        int clubid = applyInfo.club_id;
        List<ApplyerInfo> list = ClubManager.Instance.GetApplyerInfoList(clubid);
        if (list != null)
        {
            ListNoneNoneHeight = 0;
            // Cells are rebuilt only for a short list; a longer list only gets a new count.
            if (list.Count < m_maxLine)
            {
                ClearList();
                if (m_cellList == null)
                    BaseOnEnable();
                GameObject obj = GameObject.Find("GameFramework");
                UIAnim mAnim = obj.GetComponent<UIAnim>();
                if (mAnim != null)
                {
                    ListNoneNoneHeight = mAnim.UpdateNoneObj(list.Count, ApplyGrid, NoneInfo, 0);
                }
            }
            else
            {
                NoneInfo.SetActive(false);
            }
            RefreshData(list.Count);
        }

    }

    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed()
            || UICaptureScreenshot.IsShowed())
            return;
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }

    IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();
        // Leaving the list clears the badge count and every applicant's reminder flag before
        // returning to the admin page.
        NewsMsg tNewMsg = ClubManager.Instance.GetClubNews(ClubUtility.SelectClubID);
        if (tNewMsg != null)
        {
            tNewMsg.Admin_num = 0;
        }
        List<ApplyerInfo> list = ClubManager.Instance.GetApplyerInfoList(ClubUtility.SelectClubID);
        if (list != null)
        {
            foreach (ApplyerInfo Apply in list)
            {
                Apply.isRemind = false;
            }
        }
        UIClub mClub = Target.GetComponent<UIClub>();
        mClub._ReShowClubUI(UITypeEnum.Club_Admin);
    }

    public void ApplerReturn(int code, ApplyerInfo applyInfo, string ext = "")
    {
        // The answer is sent, and the applicant is removed locally right away without waiting for
        // a reply.
        ClubProtocol.SendVerifyJoinClub(code, applyInfo.club_id, applyInfo.applyer_id, ext);
        DelAppler(applyInfo);
    }

    public void UpdAppler(ApplyerInfo applyInfo)
    {
        int clubid = applyInfo.club_id;
        List<ApplyerInfo> list = ClubManager.Instance.GetApplyerInfoList(clubid);
        if (list != null)
        {
            ListNoneNoneHeight = 0;
            if (list.Count < m_maxLine)
            {
                ClearList();
                if (m_cellList == null)
                    BaseOnEnable();
                GameObject obj = GameObject.Find("GameFramework");
                UIAnim mAnim = obj.GetComponent<UIAnim>();
                if (mAnim != null)
                {
                    ListNoneNoneHeight = mAnim.UpdateNoneObj(list.Count, ApplyGrid, NoneInfo, 0);
                }
            }
            else
            {
                NoneInfo.SetActive(false);
            }
            RefreshData(list.Count);
        }
    }

    public void DelAppler(ApplyerInfo applyInfo)
    {
        int clubid = applyInfo.club_id;
        int playerid = applyInfo.applyer_id;
        List<ApplyerInfo> list = ClubManager.Instance.GetApplyerInfoList(clubid);
        if (list != null)
        {
            // Every entry for the same applicant is removed. The index advances only when nothing
            // was removed, which relies on DelApplyerInfo shrinking this same list.
            for (int i = 0; i < list.Count; )
            {
                if (list[i].applyer_id == playerid)
                {
                    ClubManager.Instance.DelApplyerInfo(clubid, list[i]);
                }
                else
                    i++;
            }

            ListNoneNoneHeight = 0;
            if (list.Count < m_maxLine)
            {
                ClearList();
                if (m_cellList == null)
                    BaseOnEnable();
                GameObject obj = GameObject.Find("GameFramework");
                UIAnim mAnim = obj.GetComponent<UIAnim>();
                if (mAnim != null)
                {
                    ListNoneNoneHeight = mAnim.UpdateNoneObj(list.Count, ApplyGrid, NoneInfo, 0);
                }
            }
            else
            {
                NoneInfo.SetActive(false);
            }
            RefreshData(list.Count);
        }
    }

    public void OpenRefuse(ApplyerInfo m_ApplyInfo)
    {
        if (goRefuse)
        {
            goRefuse.SetActive(true);
        }
        iApplyInfo = m_ApplyInfo;
    }

    public void btnRefuse()
    {
        // Text that fails the word filter stops the send; the refuse panel and its text stay as
        // they are.
        if (Singleton<WordFilterMgr>.Instance.IsFilted(extInfo.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000322, "有非法字符,请检查后重新输入"));
            return;
        }
        // A refusal sends 301004 with the typed reason, while an acceptance sends 0.
        ApplerReturn(301004, iApplyInfo, extInfo.value);
        // Task type 2 is used for a refusal and 1 for an acceptance.
        Singleton<PlayerMain>.Instance.RemoveClubTask(iApplyInfo.club_id, iApplyInfo.applyer_id, 2);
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
}
