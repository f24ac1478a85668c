using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

/// <summary>
/// Club list. mInType 0 lists joined clubs that arrive through ShowItem. mInType 1 lists
/// ClubManager's clubs, to share with mCurSeeRoleName.
/// </summary>
public class UIClubList : UIForm 
{
    #region =================== 界面控件变量 ===================
    public GameObject goBase;
    public GameObject ClubList;
    public GameObject ClubInfo;                 //生成对象用

    public GameObject NoneInfo;
    public UIGrid Grid;
    public UILabel ul_Name;
    #endregion

    #region =================== 数据变量 ===================
    //0、自己   1、查看别人
    public int mInType = 0;
    //当前是否有被查看
    public int mCurSeeRoleID = 0;
    public string mCurSeeRoleName;
    #endregion

    #region =================== 缓存游戏对象 ===================
    public List<GameObject> ClubList_Obj = new List<GameObject>();
    #endregion

    public void _Show(int type)
    {
        mInType = type;
        if (mInType == 0)
        {
            ul_Name.text = StringUtility.Localize(30030138, "加入的俱乐部"); //我加入的俱乐部
        }
        else
        {
            ul_Name.text = StringUtility.Localize(30030146, "分享俱乐部"); //分享俱乐部
        }
        if (ClubInfo)
        {
            ClubInfo.SetActive(false);
        }
        if (goBase)
        {
            UIScrollView pUIScrollView = goBase.GetComponent<UIScrollView>();
            if (pUIScrollView != null)
            {
                // Reset scrolling to the top whenever the list is shown.
                pUIScrollView.verticalScrollBar.value = 0;
            }
            UIPanel pUIScrollViewPanel = goBase.GetComponent<UIPanel>();
            if (pUIScrollViewPanel != null)
            {
                Vector4 p = pUIScrollViewPanel.finalClipRegion;
                p.x = 0;
                pUIScrollViewPanel.finalClipRegion.Scale(p);
            }
        }


        //直接显示我加入的俱乐部
        if (mInType == 1)
        {
            int i = 0;
            foreach (KeyValuePair<int, ClubBaseInfo> info in ClubManager.Instance.GetClubList())
            {
                AddClubItemObject(info.Value, i);
                i++;
            }
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            btnBack();
        UISystem pSys = GameObject.FindObjectOfType<UISystem>();
        if (pSys != null && pSys.isGesture)
        {
            pSys.isGesture = false;
            btnBack();
        }
    }

    public void ShowItem(GetClubListWithRid_Res res)
    {
        int i = 0;
        foreach (ClubBaseInfo info in res.clubinfo)
        {
            AddClubItemObject(info, i);
            i++;
        }
    }

    public void AddClubItemObject(ClubBaseInfo _clubInfo, int i)
    {
        GameObject go = (GameObject)GameObject.Instantiate(ClubInfo);
        // The index is padded to four digits so name order follows arrival order. For example,
        // index 7 gives "0007" + name. This holds up to 9999 items.
        go.name = string.Format("{0:D4}", i) + go.name;
        go.transform.parent = ClubList.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        go.SetActive(true);

        UIClubList_Item pClubItem = go.GetComponent<UIClubList_Item>();
        if(pClubItem)
        {
            pClubItem.init(_clubInfo);
        }
        Grid.Reposition();

        ClubList_Obj.Add(go);
        GameObject pGF = GameObject.Find("GameFramework");
        UIAnim pAnim = pGF.GetComponent<UIAnim>();
        if (pAnim != null)
        {
            // Called after every add with the current count, so the empty-state object follows the
            // list size.
            pAnim.UpdateNoneObj(ClubList_Obj.Count, Grid, NoneInfo, 0);
        }

    }

    /// <summary>
    /// Destroy is deferred to the end of the frame. The list is cleared at once.
    /// </summary>
    public void ClearList()
    {
        foreach (GameObject item in ClubList_Obj)
        {
            GameObject.Destroy(item.gameObject);
        }

        ClubList_Obj.Clear();
    }


    #region ==================== 按钮事件处理 时间 ====================

    public void btnBack()
    {
        // Back is ignored while a message box or wait block is up, so the list does not close
        // under a dialog.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        ClearList();

        OnClose();
    }

	protected override void _OnHide()
	{
		base._OnHide ();
	}

	public override void OnClose ()
	{
		mDirection = ShowHideDirection.right_out;	
		isDestroy = true;

		base.OnClose();
	}

    public void OnShareClub()
    {
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030151, "分享成功！"));
    }

    #endregion
}
