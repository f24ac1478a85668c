using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameProtocol;

/// <summary>
/// Personal game-history screen with two views: a paged list of recent records (UI_type 0) and a
/// monthly summary list (UI_type 1). Server responses for the view not currently shown are dropped.
/// </summary>
public class UIMe_History : MonoBehaviour
{
    /// <summary>
    /// Number of records added to the recent list per paging step.
    /// </summary>
    private const int MAX_ADD_NUM = 10;
    /// <summary>
    /// The recent list is trimmed back to this many rows once it holds more than MAX_NUM + 10.
    /// </summary>
    private const int MAX_NUM = 50;
    private string[] strWeekday;
    public UIButton btnLastMonth;
    public UIButton btnNextMonth;
    public UILabel lbYearMonth;
    public UILabel lbTotelHands;
    public UILabel lbTotelResult;
    public GameObject uiItem;
    public GameObject NoneInfo;
    public UIGrid uiGrid;
    private int iYear;
    private int iMonth;
    private int iMaxYear;
    private int iMaxMonth;
    private int iMinYear;
    private int iMinMonth;

	public UIScrollBar sbList;
	public UIToggle tgLookMeSwitch;
	private int up_down;
	
    private List<GameObject> mList = new List<GameObject>();

    private Color cChoose = new Color(83f/255, 191f/255, 226f/255);
    private Color cNotChoose = new Color(107f/255, 139f/255, 178f/255);

    public GameObject goFrist7Day;
    public GameObject goFristOldMonth;

    public GameObject goFilter;
    public GameObject goTitle;
    public GameObject go7DayPanel;

    public GameObject goOldMonth;
    public UISlider sdOldMonthOr7Day;
    public UILabel lbOldMonth;
    public UILabel lb7Day;

    private bool isChangeSlider = false;

    public UITable Table_Old_M_Panel;
    public GameObject goOld_M_Item;
    List<GameObject> mOldList = new List<GameObject>();

    public GameObject goNoneInfo;
    public GameObject go7DayNoneData;
    public GameObject goOldMonthNoneData;

    //筛选
    public UILabel ul_Filter_All;
    public UILabel ul_Filter_MeCreate;
    public UILabel ul_Filter_MeJoin;
    Color NormalColor = new Color(107f / 255, 139f / 255, 178f / 255);
    Color SelectColor = new Color(115f / 255, 235f / 255, 107f / 255);
    int SelectFilter = 0;

    int UI_type = 0;
    GetHistoryRecord_Res m_Data;
    int old_type = 0;
    
    int m_Num = 0;
    private int m_LastDay = -1;

    int up_RecIndex = 0;
    int down_RecIndex = 0;
    List<HistoryRecord> AllHistoryRecord = new List<HistoryRecord>();

    public static bool m_bForceRefeash = false;

    
    /// <summary>
    /// Pass false when switching back from the monthly view, so the two panels keep the positions
    /// the switch animation gives them.
    /// </summary>
    public void InitHistoryUi(bool isAgainIn = true)
    {
        if (isAgainIn)
        {
            goFrist7Day.SetActive(true);
            goFristOldMonth.SetActive(false);
            Vector3 v1 = goFrist7Day.transform.localPosition;
            v1.x = 0f;
            goFrist7Day.transform.localPosition = v1;
            Vector3 v2 = goFristOldMonth.transform.localPosition;
            // Only the recent panel is active, at x 0; the monthly panel waits 640 units to the
            // side.
            v2.x = 640f;
            goFristOldMonth.transform.localPosition = v2;

        }
        goFilter.SetActive(false);
        go7DayPanel.SetActive(true);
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

        DateTime dtNow = Singleton<ServerTime>.Instance.GetDateTimeByTime32(Singleton<ServerTime>.Instance.CurServerTime);
        lbTotelHands.text = "0";
        lbTotelResult.text = "0";
        uiItem.SetActive(false);
        lbYearMonth.text = dtNow.Year.ToString() + StringUtility.Localize(20000008, "年") + dtNow.Month.ToString() + StringUtility.Localize(20000009, "月");
		GetHistoryRecord_Req req = new GetHistoryRecord_Req();
        NetUtility.Send<GetHistoryRecord_Req>(req);
        NoneInfo.SetActive(false);

        // Arms OnChooseGameType so the next slider change recolours the labels.
        isChangeSlider = true;

        goTitle.SetActive(false);
        go7DayNoneData.SetActive(false);

        sdOldMonthOr7Day.value = 0f;
        UI_type = 0;
    }

    public void InitOldMonthHistoryUi()
    {
        goFilter.SetActive(false);
        goOldMonth.SetActive(true);

        goOldMonthNoneData.SetActive(false);
        GetRoleHistoryRecordGeneral_Req req = new GetRoleHistoryRecordGeneral_Req();
        NetUtility.Send<GetRoleHistoryRecordGeneral_Req>(req);
        UI_type = 1;
    }
    
    void Update()
    {
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
            btnBack();
		}

		// A pending gesture is consumed here, so it leads to btnBack at most once.
		UISystem uiSys = FindObjectOfType<UISystem>();

		if(uiSys && uiSys.isGesture)
		{
			uiSys.isGesture = false;

			btnBack();
		}
		
		// Runs every frame, so the list pages in as soon as the scrollbar nears either end.
		onDragFinished();
    }

    public void btnBack()
    {
        // Leaving is blocked while a message box or wait block is up.
        if(UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out, UIAnchorType.CENTER, true, null, true, null);
    }

    public void ResPotion()
    {
        sbList.value = 0; 
        UIPanel panell = go7DayPanel.GetComponent<UIPanel>();
        if (panell)
        {
            Vector4 v1 = panell.finalClipRegion;
            v1.x = 0;
            panell.finalClipRegion.Scale(v1);
        }
    }

    /// <summary>
    /// Sorts newest first, by descending time.
    /// </summary>
    static System.Comparison<HistoryRecord> ff = delegate(HistoryRecord t1, HistoryRecord t2)
    {
       return  t2.time.CompareTo(t1.time);
    };

    /// <summary>
    /// type 0 shows all records, 1 only those where the player is ho_id, 2 only those with hands
    /// &gt; 0. Each call rebuilds the list from the top.
    /// </summary>
    public void OnPush(GetHistoryRecord_Res data, int type = 0)
    {
        if (data == null)
            return;

        if (UI_type == 1)
            return;

        if (data.record.Count <= 0)
        {
            goFilter.SetActive(false);
            go7DayPanel.SetActive(false);
            go7DayNoneData.SetActive(true);
            return;
        } 
        
        goFilter.SetActive(true);

        if (m_Data != null)
        {
            // A response with the same record count under the same filter counts as unchanged and
            // is not rebuilt.
            if (data.record.Count == m_Data.record.Count && type == old_type)
            {
                return;
            }
        }

        old_type = type;
        m_Data = data;

        foreach (GameObject gbj in mList)
        {
            if (gbj != null)
            {
                gbj.SetActive(false);
                UnityEngine.Object.Destroy(gbj);
            }
        }

        mList.Clear();

        data.record.Sort(ff);
        List<HistoryRecord> list3 = new List<HistoryRecord>();
        if (type == 1)
        {
            foreach(HistoryRecord reclist in data.record)
            {
                if(AvatarUtility.IsSelf(reclist.ho_id))
                {
                    list3.Add(reclist);
                }
            }
        } 
        else if (type == 2)
        {
            foreach(HistoryRecord reclist in data.record)
            {
                if (reclist.hands > 0)
                {
                    list3.Add(reclist);
                }
            }
        }

        List<HistoryRecord> list2 = (type == 1 || type == 2) ? list3 : data.record;
        
        if (list2.Count <= 0)
        {
            go7DayPanel.SetActive(false);
            go7DayNoneData.SetActive(true);
            return;
        }
        go7DayPanel.SetActive(true);
        go7DayNoneData.SetActive(false);
        if (data.record.Count == 0)
        {
            return;
        }

        // AllHistoryRecord holds the sorted, filtered records. The rows on screen are the slice
        // [up_RecIndex, down_RecIndex) of it.
        AllHistoryRecord = list2;
        m_Num = 0;
        m_LastDay = -1;
        up_RecIndex = 0;
        down_RecIndex = 0;

        ResPotion();
        LoadRec_Down();
    }

    public void OnOldMonthPush(GetRoleHistoryRecordGeneral_Res data)
    {
        if (data == null)
            return;

        if (UI_type == 0)
            return;

        if (data.info.Count <= 0)
        {
            goFilter.SetActive(false);
            goOldMonth.SetActive(false);
            goOldMonthNoneData.SetActive(true);
            return;
        }

        foreach (GameObject gbj in mOldList)
        {
            if (gbj != null)
            {
                gbj.SetActive(false);
                UnityEngine.Object.Destroy(gbj);
            }
        }

        mOldList.Clear();

        // Sum of item line heights, passed to UpdateNoneObj1.
        float movePos = 0f;
        int iMaxProfit = 0;
        foreach (RoleRecordGeneral oldList in data.info)
        {
            int profitMax = Math.Abs(oldList.profit_holdem);
            int omhMax = Math.Abs(oldList.profit_plo + oldList.profit_nlo);
            if (profitMax > iMaxProfit)
            {
                iMaxProfit = profitMax;
            }
            if (omhMax > iMaxProfit)
            {
                iMaxProfit = omhMax;
            }
        }
        // Bars are scaled against the largest absolute monthly profit, with a floor of 10000.
        // Small totals then never fill the bar, and the width formula never divides by zero.
        if (iMaxProfit < 10000)
            iMaxProfit = 10000;
        foreach (RoleRecordGeneral oldList in data.info)
        {
            movePos += AddOldItem(oldList, iMaxProfit);
        }

        GameObject go = GameObject.Find("GameFramework");
        UIAnim animGo = go.GetComponent<UIAnim>();
        animGo.UpdateNoneObj1(movePos, goOldMonth.GetComponent<UIPanel>().baseClipRegion, goNoneInfo, 0);

        Table_Old_M_Panel.Reposition();

    }

    /// <summary>
    /// Builds one month row and returns its line height. Rows with both game groups come out 70
    /// taller.
    /// </summary>
    private float AddOldItem(RoleRecordGeneral t, int tMax)
    {
        GameObject go = UnityEngine.Object.Instantiate(goOld_M_Item) as GameObject;

        string strTime = String.Format("{0}{1:D2}", t.year, t.month);
        // A later month gives a larger yyyyMM number and so a smaller name, which keeps the newest
        // month first when the table orders by name.
        go.name = (1000000 - Int32.Parse(strTime)).ToString();
        go.transform.parent = Table_Old_M_Panel.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        UIMe_HistoryOldMonth H = go.GetComponent<UIMe_HistoryOldMonth>();
        H.initPor(t, tMax);
        go.SetActive(true);
        mOldList.Add(go);
        
        return H.us_Line.height;
    }

    /// <summary>
    /// Adds up to MAX_ADD_NUM records that come before up_RecIndex. These are newer, because the
    /// list is sorted newest first.
    /// </summary>
    private void LoadRec_Up()
    {
		up_down = 0;

        if (up_RecIndex <= 0)
        {
			return;
        }

        int toRow = up_RecIndex;
        toRow -= MAX_ADD_NUM;
        if (toRow <= 0)
        {
            toRow = 0;
        }

        for (int i = toRow; i < up_RecIndex; i++)
        {
            // These rows are appended, but AddItem re-sorts mList by name, so they end up at the
            // top.
            AddItem(AllHistoryRecord[i]);
        }

        uiGrid.repositionNow = true;

        up_RecIndex = toRow;

        ClearChatList();
    }

    /// <summary>
    /// Orders rows by the numeric value of their names. Names come from AddItem, so ascending order
    /// means newest first.
    /// </summary>
    public int CompareTo(GameObject go, GameObject go1)
    {
        long my_id = long.Parse(go.name);
        long other_id = long.Parse(go1.name);

        int result = 0;
        if (my_id == other_id)
        {
            result = 0;
        }
        else if (my_id > other_id)
        {
            result = 1;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Adds up to MAX_ADD_NUM records from down_RecIndex onward. Example: with 25 records, calls
    /// show 0..9, then 10..19, then 20..24.
    /// </summary>
    private void LoadRec_Down()
    {
		up_down = 1;

        if (down_RecIndex >= AllHistoryRecord.Count || AllHistoryRecord.Count == 0)
        {
            return;
        }

        int toRow = down_RecIndex;
        toRow += MAX_ADD_NUM;
        if (toRow >= AllHistoryRecord.Count)
        {
            toRow = AllHistoryRecord.Count;
        }

        for (int i = Mathf.Max(0, down_RecIndex); i < toRow ; i++)
        {
            AddItem(AllHistoryRecord[i]);
        }
        if (AllHistoryRecord.Count < MAX_ADD_NUM)
		    FunctionUtility.PathPanel(mList.Count, uiGrid, NoneInfo, mList);
        uiGrid.repositionNow = true;
        // Scroll position is reset only after the first page, once the grid has had time to lay
        // out.
        if (down_RecIndex == 0)
        {
            Invoke("ResPotion", 0.1f);
        }
        down_RecIndex = toRow;
        ClearChatList();
    }

    private void AddItem(HistoryRecord t)
    {
        GameObject go = UnityEngine.Object.Instantiate(uiItem) as GameObject;

        go.transform.parent = uiGrid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        UIMe_HistoryMember H = go.GetComponent<UIMe_HistoryMember>();

        m_Num ++;

        // Inverted timestamp used as the sort key. Time 100 gives 9999999900 and time 200 gives
        // 9999999800, so the later record sorts first.
        long my_id = 10000000000 - t.time;
        go.name = my_id.ToString();

		DateTime time = Singleton<ServerTime>.Instance.GetDateTimeByTime32(t.time);
        string Day = string.Format("{0:D2}-{1:D2}", time.Month, time.Day);
        string Time = string.Format("{0:D2}:{1:D2}", time.Hour, time.Minute);

        // Weekday and date are shown only on the first row of each day. Because records arrive in
        // time order, rows of the same day are adjacent.
        if (time.Day != m_LastDay)
        {
            m_LastDay = time.Day;
			int iDayOfWeek = Convert.ToInt32(time.DayOfWeek);
            if (iDayOfWeek >= 0 && iDayOfWeek < 7)
            {
                H.lbWeekday.text = this.strWeekday[iDayOfWeek];
            }

            H.lbDate.text = Day;
        }
        else 
        {
            H.lbWeekday.text = String.Empty;
            H.lbDate.text = String.Empty;
        }

        if (t.club_name != String.Empty)
        {
            Time += string.Format(StringUtility.Localize(40010052, " (来自{0}俱乐部)"), t.club_name);
        }
        else
        {
            Time += StringUtility.Localize(40010053, " (来自快速局)");
        }

        H.lbTime.text = Time;
        H.iGameID = t.id;
        H.lbRoomName.text = t.room_name;
        H.lbDesc.text = t.sb + "/" + t.bb;
        // duration / 60 shown in hours. For example, 90 gives 1.5h.
        float fHour = t.duration / 60f;
        H.lbTimes.text = fHour + "h";
        H.lbHandsNum.text = t.hands + StringUtility.Localize(40010054, "手");
        if (t.game_type == GameType.GameType_Texas)
        {
            H.spGameType.gameObject.SetActive(false);
        }
        else
        {
            H.spGameType.gameObject.SetActive(true);
        }

        string strResult = String.Empty;
        // Gains are shown in red and losses in green.
        if (t.gain_loss > 0)
        {
            strResult = "+" + StringUtility.ToCurrency(t.gain_loss);
            H.lbResult.color = new Color(230f / 255, 81f / 255, 81f / 255);
        }
        else if (t.gain_loss == 0)
        {
            strResult = "0";
            H.lbResult.color = Color.gray;
        }
        else
        {
            strResult = "-" + StringUtility.ToCurrency(Mathf.Abs(t.gain_loss));
            H.lbResult.color = new Color(88f / 255, 214f / 255, 141f / 255);
        }

        H.lbResult.text = strResult;
        
        go.SetActive(true);

        H.initPor(t);

        mList.Add(go);

        // Keeps mList in name order so that index 0 is the top row. ClearChatList relies on this.
        mList.Sort(CompareTo);
    }


    /// <summary>
    /// Trims mList back to MAX_NUM once it exceeds MAX_NUM + 10. For example, 61 rows lose 11. Rows
    /// are taken from the end opposite to the one just loaded, and the paging index on that side
    /// moves to match.
    /// </summary>
    public void ClearChatList()
    {
        if (mList.Count > (MAX_NUM + 10))
        {

			if(up_down == 1)
			{
                float removeHeight = 0f;
				// Paging down removes rows from the top and advances up_RecIndex.
				while (mList.Count > MAX_NUM)
                {
                    up_RecIndex ++;
                	GameObject gbj = mList[0];
                    if (gbj != null)
                    {
                        gbj.SetActive(false);
                        removeHeight += gbj.GetComponent<BoxCollider>().size.y;
                        UnityEngine.Object.DestroyImmediate(gbj);
                    }
                    mList.RemoveAt(0);
                }
                // Shifts the grid by the removed height so the rows still on screen do not jump.
                Vector3 pos = uiGrid.gameObject.transform.localPosition;
                pos.y -= removeHeight;
                uiGrid.gameObject.transform.localPosition = pos;
			}

			if(up_down == 0)
			{
                float removeHeight = 0f;
	            // Paging up removes rows from the bottom and pulls down_RecIndex back.
	            while (mList.Count > MAX_NUM)
	            {
                    down_RecIndex --;
	                GameObject gbj = mList[mList.Count - 1];
	                if (gbj != null)
	                {
	                    gbj.SetActive(false);
                        removeHeight += gbj.GetComponent<BoxCollider>().size.y;
                        UnityEngine.Object.DestroyImmediate(gbj);
	                }

	                mList.RemoveAt(mList.Count - 1);
	            }
                Vector3 pos = uiGrid.gameObject.transform.localPosition;
                pos.y += removeHeight;
                uiGrid.gameObject.transform.localPosition = pos;
			}
        }
    }

    public void onDragFinished()
    {
        // Loads upward in the top fifth of the scrollbar and downward in the bottom fifth.
        if(sbList.value <= 0.2)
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
        int iLastMonth = (iMonth + 11) % 12;
        int iLastYear = iYear;
        if (iLastMonth == 0)
        {
            iLastMonth = 12;
            iLastYear --;
        }

        GetHistoryRecord_Req req = new GetHistoryRecord_Req();
        NetUtility.Send<GetHistoryRecord_Req>(req);
    }

    public void OnBtnNextMonth()
    {
        int iLastMonth = iMonth + 1;
        int iLastYear = iYear;
        if (iLastMonth == 13)
        {
            iLastMonth = 1;
            iLastYear ++;
        }

        GetHistoryRecord_Req req = new GetHistoryRecord_Req();
        NetUtility.Send<GetHistoryRecord_Req>(req);        
    }

    public void LookAllGames()
    {
        SelectFilter = 0;
        OnPush(m_Data);
        CloseFilter();
    }

    public void LookMeCreateGames()
    {
        SelectFilter = 1;
        OnPush(m_Data, 1);
        CloseFilter();
    }

    public void LookMeJoinGames()
    {
        SelectFilter = 2;
        OnPush(m_Data, 2);
        CloseFilter();
    }

    public void OpenFilter()
    {
        goTitle.SetActive(true);
        ul_Filter_All.color = NormalColor;
        ul_Filter_MeCreate.color = NormalColor;
        ul_Filter_MeJoin.color = NormalColor;

        if (SelectFilter == 0)
        {
            ul_Filter_All.color = SelectColor;
        }
        else if (SelectFilter == 1)
        {
            ul_Filter_MeCreate.color = SelectColor;
        }
        else
        {
            ul_Filter_MeJoin.color = SelectColor;
        }
    }

    public void CloseFilter()
    {
        goTitle.SetActive(false);
    }

    /// <summary>
    /// The call that follows a programmatic reset is skipped once and re-arms the flag. After that,
    /// values at or above 0.5 highlight the monthly label.
    /// </summary>
    public void OnChooseGameType()
    {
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
    /// At an end stop, the matching view opens directly. Otherwise the nearer view opens and the
    /// slider snaps to its end 0.05s later.
    /// </summary>
    public void OnReleaseFg()
    {
        if (sdOldMonthOr7Day.value == 0 || sdOldMonthOr7Day.value == 1)
        {
            if (sdOldMonthOr7Day.value == 0)
            {
                btn7DayHistory();
            }
            else
            {
                btnOldMonthHistory();
            }
            return;
        }
     
        if (sdOldMonthOr7Day.value >= 0.5f)
        {
            btnOldMonthHistory();
            Invoke("ResetSlideerToOne",0.05f);
        }
        else
        {
            btn7DayHistory();
            Invoke("ResetSlideerToZero", 0.05f);
        }
    }

    /// <summary>
    /// Acts only when switching views. Both panels are activated so the animation can slide between
    /// them.
    /// </summary>
    public void btn7DayHistory()
    {
        if (UI_type != 0)
        {
            InitHistoryUi(false);
            goFrist7Day.SetActive(true);
            goFristOldMonth.SetActive(true);
            Animation ai = this.gameObject.GetComponent<Animation>();
            if (ai)
            {
                ai.Play("Anim_History2");
            }
        }
    }

    public void btnOldMonthHistory()
    {
        if (UI_type != 1)
        {
            InitOldMonthHistoryUi();
            goFrist7Day.SetActive(true);
            goFristOldMonth.SetActive(true);
            Animation ai = this.gameObject.GetComponent<Animation>();
            if (ai)
            {
                ai.Play("Anim_History1");
            }
        }
    }


    /// <summary>
    /// Clears isChangeSlider before moving the slider, so this programmatic change is swallowed by
    /// OnChooseGameType.
    /// </summary>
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
}
