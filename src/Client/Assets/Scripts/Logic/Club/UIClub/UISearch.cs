using System;
using System.Collections.Generic;
using GameProtocol;
using UnityEngine;


public class UISearch : NGUIDynamicScrollBase
{
    public GameObject Target;
    public GameObject goBase;

    public GameObject SearchClubList;

    public GameObject SearchClubInfo;

    public GameObject NoneInfo;

    public UIGrid SearchClubListGrid;

    public UIPanel SearchPanel;

    // 俱乐部列表
    private List<ClubBaseInfo> SearchClubList_Data = null;
    // list objs 用于销毁
    public List<GameObject> SearchClubList_Obj = new List<GameObject>();

    public void RefreshData(int _count)
    {
        DataListCount = _count;
    }

    protected override void ResetItemData(GameObject go, int index)
    {
        if (go != null)
        {
            Search_Club search_Club = go.GetComponent<Search_Club>();
            if (search_Club != null)
            {
                search_Club.init(SearchClubList_Data[index]);
            }
            // Cells are named by index with four digits, so index 7 becomes "0007".
            go.name = string.Format("{0:D4}", index);
        }
    }

    public void _Show()
    {
        // Destroying the cells and nulling m_cellList makes BaseOnEnable build a fresh set.
        ClearList();

        if (SearchClubInfo) SearchClubInfo.SetActive(false);

        if (m_cellList == null)
        {
            BaseOnEnable();
        }

        if (goBase)
        {
            UICustomScrollView us = goBase.GetComponent<UICustomScrollView>();
            if (us)
            {
                us.verticalScrollBar.value = 0;
            }

            UIPanel up = goBase.GetComponent<UIPanel>();
            if(up)
            {
                Vector4 cr = up.finalClipRegion;
                cr.x = 0;
                up.finalClipRegion.Scale(cr);
            }
        }
    }

    public void UpdateDraw(List<ClubBaseInfo> clubList)
    {
        // The data is set before the count so ResetItemData indexes the new list. Below one page
        // (m_maxLine), UIAnim sizes the empty filler; a full page hides NoneInfo.
        SearchClubList_Data = clubList;

        ListNoneNoneHeight = 0;

        if (clubList.Count < m_maxLine)
        {
            GameObject _common = GameObject.Find("GameFramework");
            UIAnim anim = _common.GetComponent<UIAnim>();
            if(anim)
            {
                ListNoneNoneHeight = anim.UpdateNoneObj(clubList.Count, this.SearchClubListGrid, this.NoneInfo, 0);
            }
        }
        else
        {
            NoneInfo.SetActive(false);
        }

        RefreshData(clubList.Count);
    }

    void Update()
    {
        if(UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if(UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                btnBack();
            }
        }
        BaseUpdate();
        UISystem uiSystem = UnityEngine.Object.FindObjectOfType<UISystem>();
        if(uiSystem)
        {
            if(uiSystem.isGesture)
            {
                uiSystem.isGesture = false;
                btnBack();
            }
        }
    }

    public void ClearList()
    {
        // old list
        if (m_cellList != null)
        {
            foreach (GameObject go in m_cellList)
            {
                GameObject.Destroy(go.gameObject);
            }
            m_cellList = null;
        }
    }


    public void btnBack()
    {
        // Ignored while a capture is already showing, so repeated presses do not start a second
        // back.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed()) return;
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());

    }

    private System.Collections.IEnumerator LogicBack()
    {
        // The club UI switch is put off to the end of the frame, after UICaptureScreenshot.ShowUI
        // has run.
        yield return new WaitForEndOfFrame();
        UIClub mClub = Target.GetComponent<UIClub>();
        if (mClub)
        {
            mClub._ReShowClubUI(UITypeEnum.Club_Join);
        }
    }
}
