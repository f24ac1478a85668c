using UnityEngine;
using System;
using System.Collections.Generic;
using GameProtocol;

// 附近的人，牌局等
public class NearClubItem : MonoBehaviour
{
    public UIPortraitComponent Portrait;
    public UILabel lbClubName;
    public UILabel lbNum;
    public UILabel lbArea;
    public UILabel lbDistance;
    public GameObject go_Star;

    /// <summary>
    /// The member count shows current members over the capacity from the club level config. The
    /// star count comes from the club level.
    /// </summary>
    public void SetInfo(CfgDef.NearClubDate info)
    {
        // The template star stays hidden. The visible stars are created from it under the same
        // parent.
        go_Star.SetActive(false);
        if (Portrait)
        {
            Portrait.Type = PortraitType.Club;
            // An icon id of 0 means no custom icon, so the default portrait is used.
            if (info.m_iClubIcon == 0)
            {
                Portrait.setDefault();
            }
            else
            {
                Portrait.SetPortrait(info.m_iClubIcon);
            }
            Portrait.ttPortrait.gameObject.SetActive(true);
        }
        lbClubName.text = info.m_strClubName;
        lbNum.text = string.Format("{0}/{1}",info.m_iCurNum , Singleton<ConfStore>.Instance.GetClubLevelItem(info.m_iClubLevel).m_C1_A);
        lbArea.text = Singleton<ConfCity>.Instance.GetCityName(info.m_iClubCity);

        GameObject frameObject = GameObject.Find("GameFramework");
        UIAnim selfAnim = frameObject.GetComponent<UIAnim>() as UIAnim;
        selfAnim.CreateMoreObj(go_Star, go_Star.transform.parent.gameObject, ClubManager.Instance.ClubLvlChange(info.m_iClubLevel), false, 5, 0);

        lbDistance.text = StringUtility.ValueToCurrency(info.m_iDistance);
    }
}

public class NearGameItem : MonoBehaviour
{
    public UIPortraitComponent Portrait;
    public UILabel lbRoomName;
    public UILabel lbLevel;
    public UILabel lbTime;
    public UILabel lbNum;
    public UILabel lbDis;
    public UILabel lbEndTime;
    public UILabel lbDistance;
    public UIPortraitComponent Portrait1;

    public void SetInfo(CfgDef.NearGameDate info)
    {
        lbRoomName.text=info.m_strRoomName;
        lbLevel.text = info.m_isb.ToString() + "/" + info.m_ibb.ToString();
        // m_iTime is in minutes. For example, 90 shows as 1.5h.
        float fVerTime = (float)info.m_iTime / 60;

        lbTime.text = fVerTime.ToString() + "h";


        lbNum.text = info.m_iSitNum.ToString() + "/" + info.m_iPosNum.ToString();

        if (Portrait1)
        {
            Portrait1.Type = PortraitType.User;
            // This portrait always shows the room creator. Portrait switches between the club and
            // the creator below.
            if(info.m_iCIcon==0)
            {
                Portrait1.setDefault();
            }
            else
            {
                Portrait1.SetPortrait(info.m_iCIcon);
            }
           Portrait1.ttPortrait.gameObject.SetActive(true);
        }

        lbDis.text = info.m_strCName;
        lbDistance.text = StringUtility.ValueToCurrency(info.m_iDistance);
        // 是否来自俱乐部
        if (info.m_strClubName.Length>0)
        {
            if (Portrait)
            {
                Portrait.Type = PortraitType.Club;
                if(info.m_iClubIcon==0)
                {
                    Portrait.setDefault();
                }
                else
                {
                    Portrait.SetPortrait(info.m_iClubIcon);
                }
                Portrait.ttPortrait.gameObject.SetActive(true);
            }

            lbDis.text = lbDis.text + " " + string.Format(StringUtility.Localize(20000240, "(来自俱乐部：{0})"), info.m_strClubName);
        }
        else
        {
            if (Portrait)
            {
                Portrait.Type = PortraitType.User;
                if (info.m_iCIcon == 0)
                {
                    Portrait.setDefault();
                }
                else
                {
                    Portrait.SetPortrait(info.m_iCIcon);
                }
                Portrait.ttPortrait.gameObject.SetActive(true);
            }
            lbDis.text = lbDis.text +" " + StringUtility.Localize(20000241, "(快速局)");
        }

        // 开始时间有
        if (info.m_iBeginTime == 0)
        {
            lbEndTime.text = StringUtility.Localize(20000242, "准备中");
            lbEndTime.color = Color.yellow;
        }
        else
        {
            int curTime = Singleton<ServerTime>.Instance.CurServerTime;
            // The end time in seconds is begin + minutes * 60. For example, begin 1000 with 120
            // minutes ends at 8200.
            if (info.m_iBeginTime + info.m_iTime * 60 < curTime)
            {
                lbEndTime.text = StringUtility.Localize(20000243, "已结束");
                lbEndTime.color = Color.gray;
            }
            else
            {
                lbEndTime.color = Color.green;
                int remainTimeSec = info.m_iTime * 60 - (curTime - info.m_iBeginTime);
                float remainTimeHour = (float)remainTimeSec / 3600;
                // One hour or more shows hours with one decimal, for example 5400 s as 1.5h. Less
                // than that shows whole minutes, for example 1500 s as 25m.
                if (remainTimeHour >= 1)
                {
                    lbEndTime.text = StringUtility.Localize(20000244, "剩余:") + remainTimeHour.ToString("F1") + "h";
                }
                else
                {
                    float remainTimeMin = (float)remainTimeSec / 60;
                    lbEndTime.text = StringUtility.Localize(20000244, "剩余:") + remainTimeMin.ToString("F0") + "m";
                }
            }
        }
    }
    public void OnClickTalkToCreate()
    {

    }
}

public class NearRoleItem : MonoBehaviour
{
    public UILabel lbName;
    public UISprite spSex;
    public UILabel lbSig;
    public UILabel lbDistance;
    public UIPortraitComponent Portrait;


    public void SetInfo(CfgDef.NearRoleDate info)
    {


        string name = info.m_strName;
        string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(info.m_iRoleID);
        if (remarkName != null)
        {
            name = remarkName;
        }
        lbName.text = name;

        lbDistance.text = StringUtility.ValueToCurrency(info.m_iDistance);
        
            lbSig.text = info.m_strSign;
        
        spSex.spriteName = info.m_bMale ? "male" : "female";

        if (Portrait)
        {
            Portrait.Type = PortraitType.User;
            if (info.m_iIcon==0)
            {
                Portrait.setDefault();
            }
            else
            {
                Portrait.SetPortrait(info.m_iIcon);
            }
            Portrait.ttPortrait.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// One list row with three child layouts. Each setter shows exactly one layout and records its kind
/// in curType.
/// </summary>
public class NearItem : MonoBehaviour
{
    public NearRoleItem     goPlayer;
    public NearGameItem     goGame;
    public NearClubItem     goClub;
    CfgDef.NearType         curType;
    public void SetPlayerInfo(CfgDef.NearRoleDate info)
    {
        goPlayer.gameObject.SetActive(true);
        goGame.gameObject.SetActive(false);
        goClub.gameObject.SetActive(false);
        goPlayer.SetInfo(info);
        curType = CfgDef.NearType.PLAYER;
    }

    public void OnClickItem()
    {
        Debug.Log(curType.ToString());
    }

    public void SetGameInfo(CfgDef.NearGameDate info)
    {
        goPlayer.gameObject.SetActive(false);
        goGame.gameObject.SetActive(true);
        goClub.gameObject.SetActive(false);
        goGame.SetInfo(info);
        curType = CfgDef.NearType.GAME;
    }

    public void SetClubInfo(CfgDef.NearClubDate info)
    {
        goPlayer.gameObject.SetActive(false);
        goGame.gameObject.SetActive(false);
        goClub.gameObject.SetActive(true);
        goClub.SetInfo(info);
        curType = CfgDef.NearType.CLUB;
    }

}

/// <summary>
/// Holds the nearby players, games and clubs, each with its own start cursor. ClearData resets both
/// lists and cursors.
/// </summary>
public class NearMgr : Singleton<NearMgr>
{
    private List<CfgDef.NearRoleDate> lstNearRoleDate=new List<CfgDef.NearRoleDate>();
    private List<CfgDef.NearGameDate> lstNearGameDate = new List<CfgDef.NearGameDate>();
    private List<CfgDef.NearClubDate> lstNearClubDate = new List<CfgDef.NearClubDate>();
    int iCurNearRolePos = 0;
    int iCurNearGamePos = 0;
    int iCurNearClubPos = 0;

    /// <summary>
    /// 获取前20位附近玩家名单
    /// </summary>
    /// <returns></returns>
    public List<CfgDef.NearRoleDate> GetFirstNearPlayerDates()
    {
        List<CfgDef.NearRoleDate> lst = new List<CfgDef.NearRoleDate>();
        lst.Clear();
        // The upper bound is index 20 counted from the list start, not from the cursor. With a
        // cursor at p, at most 20 - p items come back. With 30 items and p = 0, 20 come back.
        for (int i = iCurNearRolePos; i < Mathf.Min(lstNearRoleDate.Count, 20); i++)
        {
            lst.Add(lstNearRoleDate[i]);
        }
        return lst;
    }

    public void ClearData()
    {
        lstNearRoleDate.Clear();
        lstNearGameDate.Clear();
        lstNearClubDate.Clear();
        iCurNearRolePos = 0;
        iCurNearGamePos = 0;
        iCurNearClubPos = 0;
    }

    /// <summary>
    /// 获取前20位附近房间名单
    /// </summary>
    /// <returns></returns>
    public List<CfgDef.NearGameDate> GetFirstNearGameDates()
    {
        List<CfgDef.NearGameDate> lst = new List<CfgDef.NearGameDate>();
        lst.Clear();
        for (int i = iCurNearGamePos; i < Mathf.Min(lstNearGameDate.Count, 20); i++)
        {
            lst.Add(lstNearGameDate[i]);
        }
        return lst;
    }

    /// <summary>
    /// 获取前20位附近俱乐部名单
    /// </summary>
    /// <returns></returns>
    public List<CfgDef.NearClubDate> GetFirstNearClubDates()
    {
        List<CfgDef.NearClubDate> lst = new List<CfgDef.NearClubDate>();
        lst.Clear();
        for (int i = iCurNearClubPos; i < Mathf.Min(lstNearClubDate.Count, 20); i++)
        {
            lst.Add(lstNearClubDate[i]);
        }
        return lst;
    }

}










// UIFind
public class UIFind : MonoBehaviour, PlayerMain.Listener
{
    public GameObject uiFindItem;
    public GameObject NoneInfo;
    public UIGrid uiGrid;
    public GameObject uiTips;
    public GameObject goToUpdate;       // 下拉更新
    public UIScrollView svDrap;         // 下拉
    private List<GameObject> mList = new List<GameObject>();
    public UILabel lbNearPlayerNum;
    public UILabel lbNearGameNum;
    public UILabel lbNearClubNum;
    public GameObject goFindItem;
    public UINotice mNoteItem;
    public GameObject goTaskBtn;
    public UILabel lbTask;
    public GameObject   goTaskBG;
    public bool isShowNote;

    public void OnGetRoomOption(int n)
    {

    }
    private void OnDisable()
    {
        Singleton<PlayerMain>.Instance.RemoveListener(this);
    }
    public void OnEnable()
    {
        Singleton<PlayerMain>.Instance.AddListener(this);
        // DateTime ticks are 100 ns, so 50,000,000 ticks is 5 s. Reopening the page within 5 s of
        // the last request sends nothing.
        if (DateTime.Now.Ticks > s_nLastRefeash + 50000000)
        {
            if (uiFindItem)
            {
                uiFindItem.SetActive(false);
            }
            RequestFindUpdate();
        }

        RushTaskInfo();

        if (s_nLastRefeash == 0)
        {
            goFindItem.SetActive(false);
            mNoteItem.gameObject.SetActive(false);
        }
        else
        {
            goFindItem.SetActive(true);
            mNoteItem.gameObject.SetActive(false);
        }
        isShowNote = false;
        goToUpdate.SetActive(false);
    }

    public void OnTaskChange()
    {
        RequestFindUpdate();
        RushTaskInfo();
    }

    /// <summary>
    /// 30 * 1000 * 10000 ticks is 30 s. This is the automatic refresh interval.
    /// </summary>
    private static long s_nRefeashTimeIntrval = (long)30 * 1000 * 10000;
    public static PushDiscover g_Discover;
    /// <summary>
    /// Static, so the refresh throttle is shared by all instances and survives disable and enable.
    /// </summary>
    public static long s_nLastRefeash = 0;
    //#更新间隔

    /// <summary>
    /// 请求服务器更新自己的“发现”
    /// </summary>
    public void RequestFindUpdate()
    {
        GetDiscoverRuning_Req req = new GetDiscoverRuning_Req();
        NetUtility.Send(req);
        // The time is stamped when the request is sent, not when the reply arrives, so the
        // interval counts from the request.
        s_nLastRefeash = System.DateTime.Now.Ticks;
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            if (DateTime.Now.Ticks > s_nLastRefeash + s_nRefeashTimeIntrval)
            {
                RequestFindUpdate();
            }
        }
    }

    public void OnGUI()
    {
        if (!goToUpdate.gameObject.activeInHierarchy)
        {
            // Pulling the list down past -80 shows the refresh hint.
            if (svDrap.transform.localPosition.y < -80.0f)
            {
                goToUpdate.SetActive(true);
            }
        }
        else
        {
            if (svDrap.transform.localPosition.y >= -80.0f)
            {
                goToUpdate.SetActive(false);
            }
            else
            {
                // Releasing while still past the threshold triggers the refresh. Moving back above
                // it only hides the hint.
                if (Event.current.type == EventType.MouseUp)
                {
                    RequestFindUpdate();
                }
            }
        }
    }

    public void OnPush(PushDiscover data)
    {
        if (data == null)
        {
            return;
        }

        goFindItem.SetActive(true);
        mNoteItem.gameObject.SetActive(false);

        // Sorts in place, newest begin time first. Games not yet started (begin_t 0) end up last.
        data.info_runing.Sort((Discover_Runing t1, Discover_Runing t2) =>
        {
            return t2.begin_t.CompareTo(t1.begin_t);
        });

        uiFindItem.SetActive(false);
        NoneInfo.SetActive(false);
        // Rows from the previous push are destroyed before rebuilding, so the list never holds
        // stale entries.
        foreach (GameObject item in mList)
        {
            item.SetActive(false);
            GameObject.Destroy(item.gameObject);
        }
        mList.Clear();

        List<string> lstDates = new List<string>();
        lstDates.Clear();

        // The saved key is the room id followed by the invitation code, the same form built in the
        // loop. For example, room 12 with invitation 3456 gives "123456".
        string strGameingID = PlayerPrefs.GetString("SY_PokerLastRoomID", string.Empty);
        bool bGameingID = false;
        int Indx = 0;
        foreach (var go in data.info_runing)
        {
            lstDates.Add((int)go.room_id + go.invitation.ToString());

            // 判断是否参加过牌局
            bool isGMComm = Singleton<RoomMgr>.Instance.IsSitDownByRoomID(go.room_id, go.invitation);

            GameObject uiGo = (GameObject)Instantiate(uiFindItem);
            uiGo.transform.parent = uiGrid.transform;
            uiGo.transform.localPosition = Vector3.zero;
            uiGo.transform.localRotation = Quaternion.identity;
            uiGo.transform.localScale = Vector3.one;

            UIFind_Member uiMember = uiGo.GetComponent<UIFind_Member>();

            Indx++;
            // The name prefix puts rooms the player sat in (100000 + n) before the others (200000
            // + n). Server order is kept within each group. For example, Test100001 and
            // Test200002.
            int iIndex = 200000;
            if (isGMComm)
            {
                iIndex = 100000;
            }
            uiGo.name = "Test" + string.Format("{0:D4}", iIndex + Indx);
            uiMember.iRoomID = go.room_id;
            uiMember.iInvitationID = go.invitation;
            uiMember.ul_Name.text = go.name;
            uiMember.ul_Blind.text = go.sb.ToString() + "/" + go.bb.ToString();
            uiMember.ul_PersonNum.text = go.sitdow_num.ToString() + "/" + go.pos_num.ToString();
            string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(go.builder_id);
            if (!String.IsNullOrEmpty(remarkName))
            {
                uiMember.ul_OwnerName.text = remarkName;
            }
            else
            {
                uiMember.ul_OwnerName.text = go.builder_name;
            }

            if (go.game_type == GameType.GameType_Normal)
            {
                uiMember.sp_GameType.gameObject.SetActive(false);
            }
            else
            {
                uiMember.sp_GameType.gameObject.SetActive(true);
            }

            if (strGameingID != string.Empty)
            {
                if (strGameingID == (int)go.room_id + go.invitation.ToString())
                {
                    uiMember.goGameingTips.SetActive(true);
                    bGameingID = true;
                }
                else
                {
                    uiMember.goGameingTips.SetActive(false);
                }
            }
            else
            {
                uiMember.goGameingTips.SetActive(false);
            }

            uiMember.go_News.SetActive(false);
            int iTasknum = Singleton<PlayerMain>.Instance.GetDoingTaskNumByRoomID(go.room_id);
            // The task badge appears only on rooms built by the local player.
            if (iTasknum > 0 && go.builder_id == AvatarUtility.GetPlayBaseInfo().roleid)
            {
                uiMember.go_News.SetActive(true);
                uiMember.ul_NewsNum.text = iTasknum.ToString();
            }

            uiMember.data = go;
            uiGo.SetActive(true);

            uiMember.initPortrait();
            // The club or quick-game suffix is appended after the owner or remark name is set.
            if (go.club_id > 0)
            {
                uiMember.ul_OwnerName.text += string.Format(StringUtility.Localize(50070001, "  (来自俱乐部：{0})"), go.club_name);
            }
            else
            {
                uiMember.ul_OwnerName.text += StringUtility.Localize(50070002, "  (快速局)");
            }

            // end_t is the game length in minutes, shown in hours.
            float fVerTime = (float)go.end_t / 60;
            uiMember.ul_Time.text = fVerTime.ToString() + "h";

            if (go.begin_t == 0)
            {
                uiMember.ul_Status.text = StringUtility.Localize(20000242, "准备中");
                uiMember.ul_Status.color = Color.yellow;
                uiMember.ul_ReminTime.text = string.Empty;
            }
            else
            {
                #region 详细结束时间
                int curTime = Singleton<ServerTime>.Instance.CurServerTime;
                // A finished game shows its end clock time in place of the time left.
                if (go.begin_t + go.end_t * 60 < curTime)
                {
                    uiMember.ul_Status.text = StringUtility.Localize(20000243, "已结束");
                    uiMember.ul_Status.color = Color.gray;

                    DateTime dt = Singleton<ServerTime>.Instance.GetDateTimeByTime32(go.begin_t + go.end_t * 60);

                    uiMember.ul_ReminTime.text = dt.Hour.ToString() + ":" + dt.Minute.ToString();
                }
                else
                {
                    uiMember.ul_Status.text = StringUtility.Localize(50070003, "进行中");
                    uiMember.ul_Status.color = Color.green;

                    int remainTimeSec = go.end_t * 60 - (curTime - go.begin_t);
                    float remainTimeHour = (float)remainTimeSec / 3600;
                    if (remainTimeHour >= 1)
                    {
                        uiMember.ul_ReminTime.text = string.Format(StringUtility.Localize(50070004, "剩余:{0}h"), remainTimeHour.ToString("F1"));
                    }
                    else
                    {
                        float remainTimeMin = (float)remainTimeSec / 60;
                        uiMember.ul_ReminTime.text = string.Format(StringUtility.Localize(50070005, "剩余:{0}m"), remainTimeMin.ToString("F0"));
                    }
                }
                #endregion
            }

            // Runs last so "joined" overrides whatever status and color were set above.
            if (isGMComm)
            {
                uiMember.ul_Status.text = StringUtility.Localize(50070024, "参与过");
                uiMember.ul_Status.color = Color.red;
            }

            mList.Add(uiGo);
        }

        FunctionUtility.PathPanel(mList.Count, uiGrid, NoneInfo, mList);
        uiGrid.Reposition();

        if (data.info_runing.Count > 0)
        {
            uiTips.SetActive(false);
        }
        else
        {

            uiTips.SetActive(true);
        }

        //设置附近
        int iPlayerNum = 1;
        int iGameNum = 2;
        int iClubNum = 3;

        RushNearNum(iPlayerNum, iGameNum, iClubNum);

        List<CfgDef.RankRoleDate> lstPepoleDate = new List<CfgDef.RankRoleDate>();

        RushPeopleRankInfo(lstPepoleDate);

        List<CfgDef.RankClubDate> lstClubDate = new List<CfgDef.RankClubDate>();

        RushClubRankInfo(lstClubDate);


        // Passes the key of every room in this push to RoomMgr.
        ClearLostDate(lstDates);

        // The saved last-room key is cleared when that room is not in this push.
        if (!bGameingID)
        {
            PlayerPrefs.SetString("SY_PokerLastRoomID", string.Empty);
            PlayerPrefs.Save();
            //消除标记
        }

    }

    private void RushPeopleRankInfo(List<CfgDef.RankRoleDate> lstdate)
    {
    }
    private void RushClubRankInfo(List<CfgDef.RankClubDate> lstdate)
    {
    }

    private void RushNearNum(int iPlayerNum, int iGameNum, int iClubNum)
    {
        lbNearPlayerNum.text = string.Format(StringUtility.Localize(20000245, "附近有{0}个玩家"), iPlayerNum);
        lbNearGameNum.text = string.Format(StringUtility.Localize(20000246, "附近有{0}个牌局"), iGameNum);
        lbNearClubNum.text = string.Format(StringUtility.Localize(20000247, "附近有{0}个俱乐部"), iClubNum);
    }

    private void RushTaskInfo()
    {
        int iDoingTask = Singleton<PlayerMain>.Instance.GetDoingTaskNum;
        int iNoteMessageNum = Singleton<PlayerMain>.Instance.GetNoteMessageNum;

        // The badge count is new notes plus tasks in progress. With only note messages, the button
        // shows without a number.
        int iNewsNum = Singleton<PlayerMain>.Instance.GetisHaveNewNote() + iDoingTask;

        if (iNewsNum > 0)
        {
            goTaskBtn.SetActive(true);
            lbTask.gameObject.SetActive(true);
            goTaskBG.SetActive(true);
            lbTask.text = iNewsNum.ToString();
        }
        else if (iNoteMessageNum > 0)
        {
            goTaskBtn.SetActive(true);
            lbTask.gameObject.SetActive(false);
            goTaskBG.SetActive(false);
        }
        else
        {
            goTaskBtn.SetActive(false);
            lbTask.gameObject.SetActive(false);
            goTaskBG.SetActive(false);
        }
    }

    public void OnClickPokerNews()
    {
        UIPokerNews.ShowTips("UILobby");
    }

    public void OnMoneyChange()
    {
    }

    public void OnClickNearPlayer()
    {
        UINear.RankType = CfgDef.NearType.PLAYER;
        UIFormManager.OpenForm<UINear>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none);
    }

    public void OnClickNearGame()
    {
        UINear.RankType = CfgDef.NearType.GAME;
        UIFormManager.OpenForm<UINear>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none);
    }

    public void OnClickNearClub()
    {
        UINear.RankType = CfgDef.NearType.CLUB;
        UIFormManager.OpenForm<UINear>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none);
    }

    public void OnClickPeopleRank()
    {
        UIRank.iRank = 1;
        UIFormManager.OpenForm<UIRank>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none);
    }

    public void OnClickClubRank()
    {
        UIRank.iRank = 2;
        UIFormManager.OpenForm<UIRank>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none);
    }

    public void OnClickCloseNote()
    {
        mNoteItem.OnClickBack();
        mNoteItem.gameObject.SetActive(false);
        goFindItem.SetActive(true);
        isShowNote = false;
    }

    public void OnClickNote()
    {
        mNoteItem.gameObject.SetActive(true);
        goFindItem.SetActive(false);
        isShowNote = true;
    }

    private void ClearLostDate(List<string> lstDate)
    {
        Singleton<RoomMgr>.Instance.ClearLostDate(lstDate);
    }
}

public class UIFind_Member : MonoBehaviour
{
    public UISprite sp_Head;
    public UILabel ul_Name;
    public UILabel ul_ReminTime;
    public UILabel ul_Blind;
    public UILabel ul_Time;
    public UILabel ul_PersonNum;
    public UILabel ul_OwnerName;
    public UILabel ul_Status;
    public GameObject go_News;
    public UILabel ul_NewsNum;
    public GameProtocol.Discover_Runing data;
    public UISprite sp_GameType;
    public GameObject goGameingTips;
    public UIPortraitComponent Portrait;
    public UIPortraitComponent Portrait1;


    #region 左边房间缩列图

    public int iRoomID;
    public int iInvitationID;

    /// <summary>
    /// Club rooms show the club icon on the left, and other rooms show the builder. Portrait1
    /// always shows the builder.
    /// </summary>
    public void initPortrait()
    {
        if (data.club_id > 0)
        {
            if (Portrait)
            {
                Portrait.Type = PortraitType.Club;
                Portrait.setDefault();
                Portrait.SetPortrait(data.club_icon);
            }
        }
        else
        {
            if (Portrait)
            {
                Portrait.Type = PortraitType.User;
                Portrait.setDefault();
                if (Portrait)
                {
                    Portrait.SetPortrait(data.builder_icon);
                }
            }
        }


        Portrait1.Type = PortraitType.User;
        if (Portrait1)
        {
            Portrait1.SetPortrait(data.builder_icon);
        }
    }

    /// <summary>
    /// Asks for confirmation first. The message box calls OnClickEnterRoom on this object by name.
    /// </summary>
    public void btnFindItem()
    {
        string str = StringUtility.Localize(30030087, "进入房间:") + ul_Name.text;
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), str, gameObject, "OnClickEnterRoom", null);
    }

    public void OnClickEnterRoom(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            GameProtocol.EnterRoom_Req req = new GameProtocol.EnterRoom_Req();
            // Only the invitation code is sent to join. iRoomID is not part of the request.
            req.invitation_code = iInvitationID;

            UIWaitBlock.ShowUI(StringUtility.Localize(20000033, "加入房间..."));
            NetUtility.Send(req);
        }
    }
    #endregion
}
