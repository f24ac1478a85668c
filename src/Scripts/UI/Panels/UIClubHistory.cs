using System;
using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

/// <summary>
/// Club history panel with two views switched by a slider: recent records in a scrolling grid that
/// keeps only a window of items, and month summaries in a table.
/// </summary>
public class UIClubHistory : UIForm 
{
    /// <summary>
    /// Up to MAX_ADD_NUM records are added per load step. ClearChatList trims only after mList
    /// exceeds MAX_NUM + 10 (60), and then cuts it back to MAX_NUM (50).
    /// </summary>
    private const int MAX_ADD_NUM = 10;
    private const int MAX_NUM = 50;

    public static bool m_bForceRefeash = false;

    string[] strWeekday;
    //主UI
    public GameObject			uiItem;			        //item的预设
	public GameObject			NoneInfo;		        //没有数据时显示
	public UIGrid 				uiGrid;			        //保存大家的地方

    int iYear;
    int iMonth;
    int iMaxYear;
    int iMaxMonth;
    // 有记录的最小年份和月份
    int iMinYear;
    int iMinMonth;

	public UIScrollBar 			sbList;			        //手机滚动的地方
	List<GameObject> 			mList = new List<GameObject>();	//所有item的链表
    int up_down;

    public GameObject go7DayPanel;  // 上部最近7天信息的面板
    public GameObject goOldMonth;   // 上部以月为单位的面板
    public UISlider sdOldMonthOr7Day;
    public UILabel lbOldMonth;
    public UILabel lb7Day;
    bool isChangeSlider = false;

    #region 7天数据变量
    private GetClubHistoryRecord_Res m_Data = null;

    private Color cChoose = new Color(83.0f / 255, 191.0f / 255, 226.0f / 255);
    private Color cNotChoose = new Color(107.0f / 255, 139.0f / 255, 178.0f / 255);
    int m_Num = 0;
    int up_RecIndex = 0;
    int down_RecIndex = 0;
    static Comparison<HistoryRecord_InClub> eu;
    private List<HistoryRecord_InClub> AllHistoryRecord = new List<HistoryRecord_InClub>();
    #endregion
    
    #region 上月列表类信息
    public UITable Table_Old_M_Panel;
    public GameObject goOld_M_Item;

    public GameObject goNoneInfo = null;
    private List<GameObject> mOldList = new List<GameObject>();
    #endregion

    public GameObject goNoneData;

	void Start () 
	{
	}

	//=====================================
	// 初始化7天战绩 UI
	//=====================================
	public void InitHistoryUi()
    {
        go7DayPanel.SetActive(true);
        goOldMonth.SetActive(false);
        goOld_M_Item.SetActive(false);
        strWeekday = null;
        strWeekday = new string[7];
        strWeekday[0] = StringUtility.Localize(50070009, "周日");
        strWeekday[1] = StringUtility.Localize(50070010, "周一");
        strWeekday[2] = StringUtility.Localize(50070011, "周二");
        strWeekday[3] = StringUtility.Localize(50070012, "周三");
        strWeekday[4] = StringUtility.Localize(50070013, "周四");
        strWeekday[5] = StringUtility.Localize(50070014, "周五");
        strWeekday[6] = StringUtility.Localize(50070015, "周六");

        System.DateTime dtTimeNow = Singleton<ServerTime>.Instance.GetDateTimeByTime32(Singleton<ServerTime>.Instance.CurServerTime);

        uiItem.SetActive(false);

        // 获取记录
        NetUtility.Send<GetClubHistoryRecord_Req>(new GetClubHistoryRecord_Req() { club_id = ClubUtility.SelectClubID }, -1, 2, string.Empty);

        NoneInfo.SetActive(false);
        goNoneData.SetActive(false);
        isChangeSlider = true;
        sdOldMonthOr7Day.value = 0;
    }


    /// <summary>
    /// 初始化上个月战绩UI
    /// </summary>
    public void InitOldMonthHistoryUi()
    {
        go7DayPanel.SetActive(false);
        goOldMonth.SetActive(true);
        goNoneData.SetActive(false);
        // 获取 以月为单位的历史数据
        NetUtility.Send<GetClubHistoryRecordGeneral_Req>(new GetClubHistoryRecordGeneral_Req() { club_id = ClubUtility.SelectClubID }, -1, 2, string.Empty);
    }

	void Update () 
	{
		// The Android back key and the UISystem gesture both close the panel. The gesture flag is
		// cleared first so it fires only once.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
			OnClose();

		UISystem pSys = GameObject.FindObjectOfType<UISystem>();
		if (pSys != null && pSys.isGesture)
		{
			pSys.isGesture = false;
			OnClose();
		}
        onDragFinished();
	}

	public override void OnClose ()
	{
		mDirection = ShowHideDirection.right_out;	
		isDestroy = true;

		base.OnClose();
	}

    //=====================================
    // 刷新位置
    //=====================================
    public void ResPotion()
    {
        sbList.value = 0;
        UIPanel pUIPanel = uiGrid.gameObject.transform.parent.GetComponent<UIPanel>();
        if (pUIPanel != null)
        {
            Vector4 p = pUIPanel.finalClipRegion;
            p.x = 0;
            pUIPanel.finalClipRegion.Scale(p);
        }
    }



	//=====================================
	// 7天战绩数据返回的处理
	//=====================================
	public void OnPush(GetClubHistoryRecord_Res data)
	{
        if (data == null)
        {
            return;
        }
        // An empty response hides both views and shows goNoneData instead.
        if (data.record.Count <= 0)                     //判断是否有数据，没有 不执行操作
        {
            go7DayPanel.SetActive(false);
            goOldMonth.SetActive(false);
            goNoneData.SetActive(true);
            return;
        }
        if (m_Data != null)
        {
            // A response with the same record count as the one already shown is ignored.
            if (data.record.Count == m_Data.record.Count)       // 发送一次协议只处理1次
            {
                return;
            }
        }

        m_Data = data;

        foreach (GameObject item in mList)              //删除原有item
        {
            if (item != null)
            {
                item.SetActive(false);
                GameObject.Destroy(item);
            }
        }
        mList.Clear();

        
        // 以时间从近到远排序
        data.record.Sort
        (
            delegate(HistoryRecord_InClub t1, HistoryRecord_InClub t2)
            {
                return t2.time.CompareTo(t1.time);
            }
        );
  
            int allHands = 0;

            foreach (HistoryRecord_InClub hr in data.record)
            {
                allHands += hr.hands;
            }

         

            if (data.record.Count == 0)                     //判断是否有数据，没有 不执行操作
            {
                return;
            }

            // This holds the sorted response list itself. The up and down indices index into it.
            AllHistoryRecord = data.record;

            // Reset the window and the day-header tracking, then load the first page from the top.
            m_Num = 0;
            m_LastDay = -1;
            up_RecIndex = 0;
            down_RecIndex = 0;

            ResPotion();

            LoadRec_Down();       

	}

    // 以月为单位的战绩数据返回处理
    public void OnOldMonthPush(GetClubHistoryRecordGeneral_Res data)
    {
        // An empty list shows goNoneData but does not return, so old rows are still cleared below.
        if (data.info.Count <= 0)                     //判断是否有数据
        {
            go7DayPanel.SetActive(false);
            goOldMonth.SetActive(false);
            goNoneData.SetActive(true);
        }

        foreach (GameObject item in mOldList)              //删除原有item
        {
            if (item != null)
            {
                item.SetActive(false);
                GameObject.Destroy(item);
            }
        }
        mOldList.Clear();


        float t = 0;
        foreach (ClubRecordGeneral info in data.info)
        {
            t += AddOldItem(info);
        }

        GameObject pGF = GameObject.Find("GameFramework");
        UIAnim pAnim = pGF.GetComponent<UIAnim>();
        // t is the summed line height of all rows, passed with the panel's clip region.
        pAnim.UpdateNoneObj1(t, goOldMonth.GetComponent<UIPanel>().baseClipRegion, goNoneInfo, 0);

        Table_Old_M_Panel.Reposition();
    }

    float AddOldItem(ClubRecordGeneral t)
    {
        GameObject goItem = GameObject.Instantiate(goOld_M_Item) as GameObject;

        string date = string.Format("{0}{1:D2}", t.year, t.month);
        // The name is 1000000 minus the yyyyMM number, so a later month gets a smaller name.
        // {1:D2} keeps the month at two digits, so every yyyyMM has the same width.
        goItem.name = (1000000 - int.Parse(date)).ToString();
        goItem.transform.parent = Table_Old_M_Panel.transform;
        goItem.transform.localPosition = Vector3.zero;
        goItem.transform.localRotation = Quaternion.identity;
        goItem.transform.localScale = Vector3.one;

        UIClubHistoryOldMonth item = goItem.GetComponent<UIClubHistoryOldMonth>();
        item.initPor(t);

        goItem.SetActive(true);

        mOldList.Add(goItem);


        // The caller sums this height. UIClubHistoryOldMonth.initPor may already have grown it by
        // 60.
        return item.us_Line.height;
    }



	/// <summary>
	/// Adds up to MAX_ADD_NUM records just above the window, from [up_RecIndex - 10, up_RecIndex).
	/// For example, up_RecIndex 15 adds 5..14 and becomes 5. up_down = 0 makes ClearChatList trim
	/// from the bottom.
	/// </summary>
	void LoadRec_Up()
	{
        up_down = 0;
        if (up_RecIndex <= 0)
        {
            return;
        }

        int end = up_RecIndex;
        end -= MAX_ADD_NUM;
        if (end <= 0)
        {
            end = 0;
        }

        for (int i = end; i < up_RecIndex; ++i)
        {
            AddItem(AllHistoryRecord[i]);
        }

        uiGrid.repositionNow = true;
        up_RecIndex = end;

        ClearChatList();
    }


    #region UI上下移动时动态Load 和 Clear Item使用的相关函数

    /// <summary>
    /// Sorts items by their numeric name in ascending order. Every name in mList comes from
    /// AddItem, so long.Parse sees only digits there.
    /// </summary>
    public int CompareTo(GameObject go, GameObject go1)
    {
        int iRest = 0;
        long value1 = long.Parse(go.name);
        long value2 = long.Parse(go1.name);
        if (value1 == value2)
        {
            iRest = 0;
        }
        else if (value1 > value2)
        {
            iRest = 1;
        }
        else
        {
            iRest = -1;
        }
        return iRest;
    }

    int m_LastDay = -1;
    /// <summary>
    /// Adds records [down_RecIndex, down_RecIndex + 10), clamped to Count. For example, with 23
    /// records and down_RecIndex 20, it adds 20..22 and sets down_RecIndex to 23. up_down = 1 makes
    /// ClearChatList trim from the top.
    /// </summary>
    void LoadRec_Down()
    {
        up_down = 1;
        if (down_RecIndex >= AllHistoryRecord.Count || AllHistoryRecord.Count == 0)
        {
            return;
        }

        int end = down_RecIndex;
        end += MAX_ADD_NUM;
        if (end >= AllHistoryRecord.Count)
        {
            end = AllHistoryRecord.Count;
        }

        for (int i = Mathf.Max(0, down_RecIndex); i < end; ++i)
        {
            AddItem(AllHistoryRecord[i]);
        }

        if(AllHistoryRecord.Count < MAX_ADD_NUM)
            FunctionUtility.PathPanel(mList.Count, uiGrid, NoneInfo, mList);


        uiGrid.repositionNow = true;
        // On the first page ResPotion runs again 0.1s later, after the grid has had time to
        // reposition.
        if (down_RecIndex == 0)
        {
            Invoke("ResPotion", 0.1f);
        }

        down_RecIndex = end;

        ClearChatList();
    }




    void AddItem(HistoryRecord_InClub t)
    {
        //实例化
        GameObject go = (GameObject)GameObject.Instantiate(uiItem);
        go.transform.parent = uiGrid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        UIClubHistoryMember hm = go.GetComponent<UIClubHistoryMember>();

        ++m_Num;
        // A larger time gives a smaller name, so an ascending sort puts the newest first. For
        // example, time 1500000000 gives "8500000000".
        long jfk = 10000000000 - t.time;
        string jfk1 = jfk.ToString();
        go.name = jfk1;

        System.DateTime timeServer = Singleton<ServerTime>.Instance.GetDateTimeByTime32(t.time);
        string szDate = string.Format("{0:D2}-{1:D2}", timeServer.Month, timeServer.Day);
        string szTime = string.Format("{0:D2}:{1:D2}", timeServer.Hour, timeServer.Minute);

        // Weekday and date are shown only when the day of month differs from the previous item
        // added. Every other item gets blank labels.
        if (timeServer.Day != m_LastDay)
        {
            m_LastDay = timeServer.Day;
            int iWeekday = System.Convert.ToInt32(timeServer.DayOfWeek);
            if (iWeekday >= 0 && iWeekday < 7)
            {
                hm.lbWeekday.text = strWeekday[iWeekday];
            }

            hm.lbDate.text = szDate;
        }
        else
        {
            hm.lbWeekday.text = string.Empty;
            hm.lbDate.text = string.Empty;
        }

        hm.lbTime.text = szTime;

        hm.iGameID = t.id;
        hm.lbRoomName.text = t.room_name;
        hm.lbDesc.text = t.sb.ToString() + "/" + t.bb.ToString();
        // duration / 60 is displayed with an "h" suffix. For example, 90 shows as "1.5h".
        float hours = (float)(t.duration) / 60;
        hm.lbTimes.text = hours.ToString() + "h";
        hm.lbHandsNum.text = t.hands.ToString() + StringUtility.Localize(40010054, "手");
        if (t.game_type == GameType.NORMAL)
        {
            hm.spGameType.gameObject.SetActive(false);
        }
        else
        {
            hm.spGameType.gameObject.SetActive(true);
        }

        go.SetActive(true);
        hm.initPor(t);


        //添加到list中
        mList.Add(go);
        // The list is re-sorted after every add, so mList[0] is always the newest item on screen.
        mList.Sort(CompareTo);

    }

	/// <summary>
	/// Once mList exceeds 60 items, trims it back to 50 from the end opposite the last load
	/// direction. The grid moves by the removed colliders' heights so the remaining rows stay in
	/// place. The index for that side moves too, so the removed records load again later. For
	/// example, 61 items after a down load removes 11 from the top and adds 11 to up_RecIndex.
	/// </summary>
	public void ClearChatList()
	{
		if(mList.Count > MAX_NUM+10)
		{
            if (up_down == 1)
            {
                float hgt = 0;
                while (mList.Count > MAX_NUM)
                {
                    up_RecIndex++;
                    GameObject go = mList[0];
                    if (go != null)
                    {
                        go.SetActive(false);
                        hgt += go.GetComponent<BoxCollider>().size.y;
                        GameObject.DestroyImmediate(go);
                    }
                    mList.RemoveAt(0);
                }
                Vector3 v3 = uiGrid.gameObject.transform.localPosition;
                v3.y -= hgt;
                uiGrid.gameObject.transform.localPosition = v3;
            }

            if (up_down == 0)
            {
                float hgt = 0;
                while (mList.Count > MAX_NUM)
                {
                    down_RecIndex--;
                    GameObject go = mList[mList.Count - 1];
                    if (go != null)
                    {
                        go.SetActive(false);
                        hgt += go.GetComponent<BoxCollider>().size.y;
                        GameObject.DestroyImmediate(go);
                    }
                    mList.RemoveAt(mList.Count - 1);
                }
                Vector3 v3 = uiGrid.gameObject.transform.localPosition;
                v3.y += hgt;
                uiGrid.gameObject.transform.localPosition = v3;
            }

		}
	}

    /// <summary>
    /// Called every frame from Update. At or below 0.2 it loads upward, and at or above 0.8 it
    /// loads downward. Each load does nothing once its index reaches its end.
    /// </summary>
    public void onDragFinished()
    {
        if (sbList.value <= 0.2)
        {
			LoadRec_Up();
        }
        else if (sbList.value >= 0.8)
        {
			LoadRec_Down();
        }
    }


	public void OnBtnLastMonth()
	{
        int	y = iYear;
        // This wraps January back to December of the previous year: iMonth 1 gives 0, which
        // becomes 12 with y - 1.
        int m = (iMonth + 12-1) % 12;
        if(m == 0)
        {
            m = 12;
            y -= 1;
        }
        NetUtility.Send<GetClubHistoryRecord_Req>(new GetClubHistoryRecord_Req() { club_id = ClubUtility.SelectClubID }, -1, 2, string.Empty);
    }
	public void OnBtnNextMonth()
	{
        int	y = iYear;
        int m = iMonth + 1;
        if(m == 13)
        {
            m = 1;
            y += 1;
        }
        NetUtility.Send<GetClubHistoryRecord_Req>(new GetClubHistoryRecord_Req() { club_id = ClubUtility.SelectClubID }, -1, 2, string.Empty);
    }

    public void LookMeCreateGames()
    {
        OnPush(m_Data);
    }

 
    /// <summary>
    /// 改变选中的游戏类型
    /// </summary>
    public void OnChooseGameType()
    {
        // isChangeSlider false marks a value set by ResetSlideer*. That one callback is skipped
        // and the flag re-armed.
        if (!isChangeSlider)
        {
            isChangeSlider = true;
            return;
        }
        if (sdOldMonthOr7Day.value >= 0.5f)
        {
            lbOldMonth.color = cChoose;
            lb7Day.color = cNotChoose;
            lbOldMonth.effectStyle = UILabel.Effect.Outline8;
            lb7Day.effectStyle = UILabel.Effect.None;
        }
        else
        {
            lbOldMonth.color = cNotChoose;
            lb7Day.color = cChoose;
            lbOldMonth.effectStyle = UILabel.Effect.None;
            lb7Day.effectStyle = UILabel.Effect.Outline8;
        }
    }

    /// <summary>
    /// On release the slider snaps. At 0 or 1 it opens that view directly. Otherwise the nearer
    /// half picks the view, and the slider is set to that end after 0.05s.
    /// </summary>
    public void OnReleaseFg()
    {
        if (sdOldMonthOr7Day.value == 0 || sdOldMonthOr7Day.value == 1)
        {
            if (sdOldMonthOr7Day.value == 0)
            {
                InitHistoryUi();
            }
            else
            {
                InitOldMonthHistoryUi();
            }
            return;
        }
        if (sdOldMonthOr7Day.value >= 0.5f)
        {
            InitOldMonthHistoryUi();
            Invoke("ResetSlideerToOne",0.05f);
        }
        else
        {
            InitHistoryUi();
            Invoke("ResetSlideerToZero",0.05f);
        }
        
    }

    public void ResetSlideerToZero()
    {
        isChangeSlider = false;
        sdOldMonthOr7Day.value = 0;
    }
    public void ResetSlideerToOne()
    {
        isChangeSlider = false;
        sdOldMonthOr7Day.value = 1;
    }
    #endregion
}
