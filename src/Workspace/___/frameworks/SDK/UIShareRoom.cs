using UnityEngine;


public class UIShareRoom : MonoBehaviour
{
    public UISprite us_Bg;
    public UILabel ul_GameType;
    public UILabel ul_InviNum;
    public UILabel ul_RoomName;
    public UILabel ul_FounderName;
    public UILabel ul_CreateTime;
    public UILabel ul_RoomTime;
    public UILabel ul_Ante;
    public UILabel ul_Bb;
    public UILabel ul_MinCarry;
    public UILabel ul_MaxCarry;
    public UILabel ul_TotalCarry;

    public UIToggle uto_Straddle;
    public UIToggle uto_IP;
    public UIToggle uto_GPS;
    public UIToggle uto_27;

    public UIPortraitComponent Portrait;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Fills the invitation card for the current room. If the room info, options or blind config is
    /// missing, it returns and leaves every label unchanged.
    /// </summary>
    public void SetInvitationInfo()
    {
        GameProtocol.RoomInfo roomInfo = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
        if (roomInfo == null)
            return;

        GameProtocol.RoomOptions curOpts = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (curOpts == null)
            return;

        CfgDef.CFG_BetSet tBetSetConf = ConfBlindSet.Instance.GetConfByIDX(curOpts.para_id);
        if (tBetSetConf == null)
            return;

        if (ul_GameType)
        {
            ul_GameType.text = curOpts.game_type == GameProtocol.GameType.GAMETYPE_HOLDEM ? StringUtility.Localize(50080001, "德州扑克邀请码") : StringUtility.Localize(50080005, "奥马哈邀请码");
            ul_GameType.color = curOpts.game_type == GameProtocol.GameType.GAMETYPE_HOLDEM ? new Color(0.33333334f, 0.74509805f, 0.88235295f) : new Color(1.0f, 0.8627451f, 0.40784314f);
        }
        if (ul_InviNum)
        {
            ul_InviNum.text = roomInfo.baseinfo.invitation.ToString();
        }
        if (ul_RoomName)
        {
            ul_RoomName.text = curOpts.name;
        }


        if (ul_FounderName)
        {
            string remarksName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(Singleton<RoomMgr>.Instance.GetCreateID());
            // A friend remark takes precedence over the creator's name. Only null falls back, so
            // an empty remark is shown as it is.
            if (remarksName != null)
            {
                ul_FounderName.text = remarksName;
            }
            else
            {
                ul_FounderName.text = Singleton<RoomMgr>.Instance.GetCurRoomCreateName();
            }
        }

        if (Portrait)
            Portrait.SetPortrait(Singleton<RoomMgr>.Instance.GetCurRoomCreateIcon(),true);
        // A start time exists only once the room has left ROOMSTATUS_WAIT.
        if (roomInfo.baseinfo.status == GameProtocol.RoomStatus.ROOMSTATUS_WAIT)
        {
            if (ul_CreateTime)
            {
                ul_CreateTime.text = StringUtility.Localize(20000078, "暂未开局");
            }
        }
        else
        {
            System.DateTime dtStart = ServerTime.Instance.GetDateTimeByTime32(roomInfo.baseinfo.starttime);
            if (ul_CreateTime)
            {
                ul_CreateTime.text = StringUtility.Localize(20000057, "开局时间:") + " " + string.Format(StringUtility.Localize(20000055, "{0:D2}月{1:D2}日 {2:D2}:{3:D2}"), dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute);
            }
        }

        if (ul_RoomTime)
        {
            ul_RoomTime.text = StringUtility.Localize(20000061, "牌局时间:") + " " + curOpts.time.ToString() + StringUtility.Localize(20000059, "分钟");
        }

        if (ul_Ante)
        {
            // Ante is stored in ten-thousandths of the big blind. For example, 500 with a big
            // blind of 200 gives 10; integer division drops any remainder.
            int iAnte = curOpts.ante * tBetSetConf.m_BigBlind / 10000;
            ul_Ante.text = StringUtility.Localize(20000060, "ANTE:") + " " + iAnte.ToString();
        }

        // The blinds shown come from RoomMgr, not from tBetSetConf.
        int bigBlind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();


        if (ul_Bb)
        {
            ul_Bb.text = StringUtility.Localize(50080003, "盲\u3000\u3000注:") + " " + smallBlind.ToString() + "/" + bigBlind.ToString();
        }

        //每次买入
        if (ul_MinCarry)
        {
            // Minimum carry is a multiple of the big blind, while max carry and total carry below
            // scale by m_MinTotalBlind. A value of -1 means no limit.
            ul_MinCarry.text = StringUtility.Localize(11000001, "最小带入:") + " " + StringUtility.ToCurrency(curOpts.small_buy * tBetSetConf.m_BigBlind);
        }
        if (ul_MaxCarry)
        {
            string tMaxCarry = curOpts.max_carry == -1 ? StringUtility.Localize(20000098, "无上限") : StringUtility.ToCurrency(curOpts.max_carry * tBetSetConf.m_MinTotalBlind);
            ul_MaxCarry.text = StringUtility.Localize(11000002, "最大带入:") + " " + tMaxCarry;
        }

        if (ul_TotalCarry)
        {
            string strBuyMax = curOpts.max_buy == -1 ? StringUtility.Localize(20000098, "无上限") : StringUtility.ToCurrency(curOpts.max_buy * tBetSetConf.m_MinTotalBlind);
            ul_TotalCarry.text = StringUtility.Localize(50080004, "累计带入:") + " " + strBuyMax;
        }

        if (uto_Straddle)
        {
            uto_Straddle.value = curOpts.straddle;
        }

        if (uto_IP)
        {
            uto_IP.value = curOpts.ip_limit;
        }

        if (uto_GPS)
        {
            uto_GPS.value = curOpts.gps_limit;
        }

        if (uto_27)
        {
            uto_27.value = curOpts.deuce_seven;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
