using GameProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIClub_Have : MonoBehaviour
{
    List<GameObject> ClubObjList = new List<GameObject>();
    public GameObject ClubObjectList;
    public GameObject ClubInfo;
    public GameObject ClubNoneInfo;
    public UIGrid ClubGrid;

    public GameObject goC_J;

    public GameObject goToUpdate;
    public GameObject goDrap;   //拖拽Panle

    public void _Show()
    {
       
        if (goC_J != null)
        {
            goC_J.SetActive(false);
        }
        if (ClubInfo != null)
        {
            ClubInfo.SetActive(false);
        }

        // The list scrolls back to the top only when the flag is already set. Otherwise this call
        // just sets it.
        if (ClubManager.Instance.isUpdateClubTop == true)
        {
            UIScrollView no = goDrap.GetComponent<UIScrollView>();
            {
                if (no != null)
                    no.verticalScrollBar.value = 0.0f;
            }
        }
        else
        {
            ClubManager.Instance.isUpdateClubTop = true;
        }

        CleanClub_List();
        OnUpdateGrid();
    }

    public void OnGUI()
    {
        // Pull-to-refresh: the indicator shows once the drag panel is pulled below y = -100. A
        // mouse-up while it is still showing triggers the refresh.
        if (goToUpdate.gameObject.activeInHierarchy == false)
        {
            if (goDrap.transform.localPosition.y < -100)
            {
                goToUpdate.SetActive(true);
            }
        }
        else
        {
            if (goDrap.transform.localPosition.y >= -100)
            {
                goToUpdate.SetActive(false);
            }
            else
            {
                if (Event.current.type == EventType.MouseUp)
                {
                    onDragFinished();
                }
            }
        }
    }

    public void OnDisable()
    {
        CleanClub_List();
    }

    public void CleanClub_List()
    {
        // Listeners are removed before each item is destroyed. This runs on disable as well as
        // before every rebuild.
        foreach (GameObject mObj in ClubObjList)
        {
            mObj.SetActive(false);

            Club_Item mUnionItem = mObj.GetComponent<Club_Item>();
            if (mUnionItem != null)
            {
                mUnionItem.RemoveListener();
            }
            GameObject.Destroy(mObj.gameObject);
        }
        ClubObjList.Clear();
    }
    public void OnUpdateGrid()
    {      
        ClubGrid.Reposition();
        foreach (KeyValuePair<int, GameProtocol.ClubBaseInfo> mClubInfo in ClubManager.Instance.GetClubList())
        {
            AddClubItemObject(mClubInfo.Value.club_id);
        }
    }

    /// <summary>
    /// 拉拽末尾拉新获取松手后，发送获取联盟请求
    /// </summary>
    public void onDragFinished()
    {
        UIScrollView no = goDrap.GetComponent<UIScrollView>();
        {
            if (no != null)
            {
                // Ticks are 100 ns units, so 50000000 is 5 seconds. Pulls released sooner than
                // that after the last refresh send nothing.
                if (System.DateTime.Now.Ticks > ClubManager.Instance.s_nLastRefeash + 50000000)
                {
                    ClubManager.Instance.isSwitchUI_GetClubList = false;
                    ClubProtocol.SendGetClubList();
                    ClubManager.Instance.s_nLastRefeash = System.DateTime.Now.Ticks;
                }
            }
        }
    }
    public void AddClubItemObject(int club_id)
    {
        // ClubInfo is the hidden template; each clone is activated below.
        GameObject mObj = GameObject.Instantiate(ClubInfo) as GameObject;
        ChatManager.ChatMsgList data = ChatManager.Instance().GetClubChatData(club_id);
        if (data != null)
        {
            List<ChatMsg> list = data.GetChatAllList();
            long dw = 0;
            if (list != null)
            {
                if (list.Count > 0)
                {
                    // Subtracting the last message time from a fixed constant gives later messages
                    // smaller names, e.g. time 1600000000 gives 8400000000. With no chat data, the
                    // clone keeps its default instantiated name.
                    dw = 10000000000 - list[list.Count - 1].time;
                    mObj.name = dw.ToString();
                }
                else
                {
                    ClubBaseInfo clubinfo = ClubManager.Instance.GetCurClubInfo(club_id);
                    dw = 10000000000 - clubinfo.create_time;
                    mObj.name = dw.ToString();
                }
            }
        }
        // After reparenting, the local transform is reset so the clone sits at the grid origin at
        // unit scale.
        mObj.transform.parent = ClubObjectList.transform;
        mObj.transform.localPosition = Vector3.zero;
        mObj.transform.localRotation = Quaternion.identity;
        mObj.transform.localScale = Vector3.one;

        Club_Item mUnionItem = mObj.GetComponent<Club_Item>();
        ClubObjList.Add(mObj);
        mObj.SetActive(true);
        if (mUnionItem != null)
        {
            mUnionItem.init(club_id);
            mUnionItem.UpdateNews();
        }

        GameObject no = GameObject.Find("GameFramework");
        {
            var na = no.GetComponent<UIAnim>();
            // Updates the empty-list placeholder from the current item count.
            na.UpdateNoneObj(ClubObjList.Count, ClubGrid, ClubNoneInfo);
        }

        ClubGrid.Reposition();

    }
    public void RemoveClubItemObject(int club_id)
    {
        GameObject mTarget = null;
        foreach (GameObject mObj in ClubObjList)
        {
            Club_Item mUnionItem = mObj.GetComponent<Club_Item>();
            if (mUnionItem != null && mUnionItem.ClubID == club_id)
            {
                mTarget = mObj;
                break;
            }
        }
        // Unknown club ids are ignored.
        if (mTarget == null)
        {
            return;
        }
        Club_Item mItem = mTarget.GetComponent<Club_Item>();
        if (mItem != null)
        {
            mItem.RemoveListener();
        }
        // Destroy takes effect later, so the list entry is removed here to keep the count passed
        // to UpdateNoneObj correct.
        GameObject.Destroy(mTarget.gameObject);
        ClubObjList.Remove(mTarget);
        ClubGrid.Reposition();
        GameObject no = GameObject.Find("GameFramework");
        {
            var na = no.GetComponent<UIAnim>();
            na.UpdateNoneObj(ClubObjList.Count, ClubGrid, ClubNoneInfo);
        }
    }
    /// <summary>
    /// Recomputes one item's name from its latest chat time, then reorders the grid.
    /// </summary>
    public void OnRepositionNow(int club_id)
    {
        ChatManager.ChatMsgList data = ChatManager.Instance().GetClubChatData(club_id);
        // Clubs without chat data keep their current name and position.
        if (data == null)
        {
            return;
        }
        List<ChatMsg> list = data.GetChatAllList();
        GameObject mTarget = null;
        foreach (GameObject mObj in ClubObjList)
        {
            Club_Item mUnionItem = mObj.GetComponent<Club_Item>();
            if (mUnionItem != null && mUnionItem.ClubID == club_id)
            {
                mTarget = mObj;
                break;
            }
        }
        if (mTarget == null)
        {
            return;
        }
        long dw = 0;
        if (list != null)
        {
            if (list.Count > 0)
            {
                dw = 10000000000 - list[list.Count - 1].time;
                mTarget.name = dw.ToString();
            }
            else
            {
                ClubBaseInfo clubinfo = ClubManager.Instance.GetCurClubInfo(club_id);
                dw = 10000000000 - clubinfo.create_time;
                mTarget.name = dw.ToString();
            }
        }
        ClubGrid.Reposition();
    }
    public void btnOther()
    {
        if(goC_J!=null)
        goC_J.SetActive(false);
    }
    public void btnC_J()
    {
        if (goC_J != null)
        {
            goC_J.SetActive(true);
        }
    }
    public void btnCreateClub()
    {
        if (goC_J != null)
        {
            goC_J.SetActive(false);
        }
        CityMgr.SelectCity = null;
        // A zero or negative result from SureCreateNum opens the create form as Create_None.
        if (ClubManager.Instance.SureCreateNum() <= 0)
        {
            ClubManager.Instance.CurClubType = UITypeEnum.Create_None;
        }
        else
        {
            ClubManager.Instance.CurClubType = UITypeEnum.Create_Have;
        }

        UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER);
        // Items stay in the list but stop listening while the UIClub form is open.
        foreach (GameObject mObj in ClubObjList)
        {
            Club_Item mUnionItem = mObj.GetComponent<Club_Item>();
            if (mUnionItem != null)
            {
                mUnionItem.RemoveListener();
            }
        }
    }
    public void btnJoinClub()
    {
        goC_J.SetActive(false);
        ClubManager.Instance.CurClubType = UITypeEnum.Club_Join;           
        Singleton<ConfCity>.Instance.CurLevel = 0;
        UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in
            , UIForm.ShowHideDirection.none, UIAnchorType.CENTER);

        foreach (GameObject mObj in ClubObjList)
        {
            Club_Item mUnionItem = mObj.GetComponent<Club_Item>();
            if (mUnionItem != null)
            {
                mUnionItem.RemoveListener();
            }
        }
    }
}
