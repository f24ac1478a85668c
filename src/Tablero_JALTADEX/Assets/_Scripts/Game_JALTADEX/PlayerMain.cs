using System;
using System.Collections;
using System.Collections.Generic;
using GameProtocol;
using CfgDef;
using UnityEngine;

/// <summary>
/// Holds the main role, pending approval tasks and note messages. Listeners hear about task, money
/// and room option changes.
/// </summary>
public class PlayerMain : Singleton<PlayerMain>
{
    public interface Listener
    {
        //创建房间界面监听获取房间信息的接口
        void OnGetRoomOption(int iSmallBuy);

        void OnTaskChange();

		void OnMoneyChange();
    }
    private RoleInfo mMainRole = null;
    private List<CreaterTask> mlstDoingTask = new List<CreaterTask>();
    private int iHaveNewNoteNum = 0;
    private List<RoomNoteMessage> mNoteMessage = new List<RoomNoteMessage>();
    Hashtable m_MappingRoomIdMinBuy = new Hashtable();
    Hashtable m_MappingRoomIdRoomName = new Hashtable();
    public List<Listener> lstListener = new List<Listener>();
	List<RoomNoteMessage> mTempMessage = new List<RoomNoteMessage>();
	Dictionary<int, int> mAllRoomTask = new Dictionary<int, int>();

    public void AddListener(Listener lsn)
    {
        if (!lstListener.Contains(lsn))
        {
            lstListener.Add(lsn);
        }
    }
    public void RemoveListener(Listener lsn)
    {
        lstListener.Remove(lsn);
    }

    public RoleInfo MainRole
    {
        get { return mMainRole; }
        set { mMainRole = value; }
    }

    public List<CreaterTask> GetDoingTask
    {
        get { return mlstDoingTask; }
    }

    public int GetDoingTaskNum
    {
        get { return mlstDoingTask.Count; }
    }
    public int GetNoteMessageNum
    {
        get { return mNoteMessage.Count; }
    }

    public List<RoomNoteMessage> GetNotMessage
    {
        get { return mNoteMessage; }
    }

	/// <summary>
	/// Resets all per-role state, including listeners, so UI must register again after a role is
	/// created.
	/// </summary>
	public void CreateMainRole(RoleInfo mMainRole)
    {
        MainRole = mMainRole;
        mlstDoingTask.Clear();
		mAllRoomTask.Clear();
        m_MappingRoomIdMinBuy.Clear();
        m_MappingRoomIdRoomName.Clear();
        mNoteMessage.Clear();
	    mTempMessage.Clear();
		lstListener.Clear();
		iHaveNewNoteNum = 0;
    }
    public void ClearData()
    {
        mMainRole = null;
        mlstDoingTask.Clear();
		mAllRoomTask.Clear();
        m_MappingRoomIdMinBuy.Clear();
        m_MappingRoomIdRoomName.Clear();
        mNoteMessage.Clear();
	    mTempMessage.Clear();
		lstListener.Clear();
		iHaveNewNoteNum = 0;
    }

    /// <summary>
    /// Only tasks of type 3 match, by applicant id and club id (the club id is kept in m_iRoomID).
    /// </summary>
    public void RemoveClubTask(int iClubID, int iPlayerID, int iResult)
    {
        CreaterTask mCreaterTask = null;
        foreach (var value in mlstDoingTask)
        {
            if (value.m_iTaskType != 3)
            {
                continue;
            }
            if (value.m_iRoleID == iPlayerID && value.m_iRoomID == iClubID)
            {
                mCreaterTask = value;
                break;
            }
        }
        if (mCreaterTask == null)
        {
            return;
        }
        mlstDoingTask.Remove(mCreaterTask);
        RoomNoteMessage mMessage = new RoomNoteMessage();
        mMessage.m_iMessageType = 8;
        string strRoleName = mCreaterTask.m_strRoleName;
        string strRemarkName = FriendMgr.Instance.GetRemarkNameByPlayerID(mCreaterTask.m_iRoleID);
        if (strRemarkName != null)
        {
            strRoleName = strRemarkName;
        }
        mMessage.m_strInfo = string.Format(StringUtility.Localize(20000233, "[6b8bb2]俱乐部：[-][4bb9cc]{0}[-]\n[6b8bb2]玩家：[-][4bb9cc]{1}[-][6b8bb2]请求加入\n附加消息{2}[-]"), mCreaterTask.m_strRoomName, strRoleName, mCreaterTask.m_strApplyMsg);
        if (iResult == 1)
        {
            mMessage.m_strResult = StringUtility.Localize(20000194, "已同意");
        }
        else if (iResult == 2)
        {
            mMessage.m_strResult = StringUtility.Localize(20000091, "已拒绝");
        }
        else
        {
            // For any result other than 1 or 2, the task is already gone but no note is added and
            // no listener is told.
            return;
        }
        mMessage.m_iMsgTime = ServerTime.Instance.CurServerTime;
        mNoteMessage.Add(mMessage);

        foreach (Listener lsn in lstListener)
        {
            if (lsn != null)
            {
                lsn.OnTaskChange();
            }
        }

    }
    /// <summary>
    /// Club tasks (type 3) match on role and club; other tasks also match on task type. A match is
    /// replaced, and anything else counts as new and shows a prompt.
    /// </summary>
    public void AddTask(CreaterTask task, bool isClubMsg = false)
    {
        if (task == null)
        {
            return;
        }
        if (isClubMsg)
        {
            ClubBaseInfo mClubBaseInfo = ClubManager.Instance.GetCurClubInfo(task.m_iRoomID);
			// Without club info, the club task is dropped.
			if (mClubBaseInfo == null)
            {
                return;
            }
            string strName = mClubBaseInfo.club_name;
			task.m_strRoomName = strName;
			CreaterTask HaveTask = null;
            foreach (var value in mlstDoingTask)
            {
                if (value.m_iTaskType != 3)
                {
                    continue;
                }
                if (value.m_iRoleID == task.m_iRoleID && value.m_iRoomID == task.m_iRoomID)
                {
                    HaveTask = value;
                    // The replacement keeps the first application's time.
                    task.m_iMsgTime = value.m_iMsgTime;
                    break;
                }
            }
            if (HaveTask != null)
            {
                mlstDoingTask.Remove(HaveTask);
            }
            else
            {
                UIMessagrNote.ShowNote(string.Format(StringUtility.Localize(20000232, "俱乐部:[00ccff]{0}[-]有新的申请。"), strName));
            }
        }
        else
        {
            CreaterTask HaveTask = null;
            foreach (var value in mlstDoingTask)
            {
                if (value.m_iTaskType == 3)
                {                    
                    continue;
                }
                else if (value.m_iRoleID == task.m_iRoleID && value.m_iRoomID == task.m_iRoomID && value.m_iTaskType == task.m_iTaskType)
                {                    
                    HaveTask = value;
                    break;
                }
            }
			if (HaveTask != null)
			{
				mlstDoingTask.Remove(HaveTask);
			}
			else
			{
				UIMessagrNote.ShowNote(string.Format(StringUtility.Localize(20000136, "房间:[00ccff]{0}[-]有新的申请。"), task.m_strRoomName));
			}
        }
        if (mlstDoingTask != null)
        {
            mlstDoingTask.Add(task);
        }
        foreach (Listener lsn in lstListener)
        {
            if (lsn != null)
            {
                lsn.OnTaskChange();
            } 
            
        }
    }
    public void UpateTask(CreaterTask iplayerTask, int iArgee, int iNewMax = 0)
    {
        // Removed before the result is checked, so an unknown iArgee drops the task with no note
        // or notification.
        if (mlstDoingTask.Contains(iplayerTask))
        {
            mlstDoingTask.Remove(iplayerTask);
        }
        RoomNoteMessage mNote = new RoomNoteMessage();
        if (iplayerTask.m_iTaskType == 1)
        {
            mNote.m_iMessageType = 7;
            // The extra amount is the new limit minus what was already bought in. m_iApplyMax 2000
            // with m_iCurBuy 1500 shows 500, with a total of 2000.
            int chongxu=iplayerTask.m_iApplyMax-iplayerTask.m_iCurBuy;
            string strRoleName = iplayerTask.m_strRoleName;
            string strRemarkName = FriendMgr.Instance.GetRemarkNameByPlayerID(iplayerTask.m_iRoleID);
            if (strRemarkName != null)
            {
                strRoleName = strRemarkName;
            }            
            mNote.m_strInfo = string.Format(StringUtility.Localize(20000092, "房间:[00ccff]{0}[-]\n 玩家:[00ccff]{1}[-]\n申请再次带入[00ccff]{2}[-]记分牌，总带入提升为:[00ccff]{3}[-]"),
                            iplayerTask.m_strRoomName, strRoleName, StringUtility.ToCurrency(chongxu), StringUtility.ToCurrency(iplayerTask.m_iApplyMax));
			if (iArgee == 1)
			{
				mNote.m_strResult = StringUtility.Localize(20000194, "已同意"); 
			}
			else if (iArgee == 2)
			{
				mNote.m_strResult = StringUtility.Localize(20000091, "已拒绝");
			}
			else if (iArgee == 3)
			{
                mNote.m_strResult = StringUtility.Localize(20000090, "已修改");                      
				// Only result 3 carries a new limit.
				mNote.m_iNewMax = iNewMax;
			}
			else
			{
				return;
			}
        }
        else if (iplayerTask.m_iTaskType == 2)
        {
            mNote.m_iMessageType = 7;
            string strRoleName = iplayerTask.m_strRoleName;
            string strRemarkName = FriendMgr.Instance.GetRemarkNameByPlayerID(iplayerTask.m_iRoleID);
            if (strRemarkName != null)
            {
                strRoleName = strRemarkName;
            }            
            mNote.m_strInfo = string.Format(StringUtility.Localize(20000193, "[6b8bb2]房间：[-][4bb9cc]{0}[-]\n[6b8bb2]玩家：[-][4bb9cc]{1}[-]\n[6b8bb2]请求进入房间。[-]"),
                            iplayerTask.m_strRoomName, strRoleName);
			if (iArgee == 1)
			{
                mNote.m_strResult = StringUtility.Localize(20000194, "已同意"); 
			}
			else if (iArgee == 2)
			{
                mNote.m_strResult = StringUtility.Localize(20000091, "已拒绝"); 
			}
			else
			{
				return;
			}
        }
        else if (iplayerTask.m_iTaskType == 3)
        {
            mNote.m_iMessageType = 8;
            string strRoleName = iplayerTask.m_strRoleName;
            string strRemarkName = FriendMgr.Instance.GetRemarkNameByPlayerID(iplayerTask.m_iRoleID);
            if (strRemarkName != null)
            {
                strRoleName = strRemarkName;
            }
            mNote.m_strInfo = string.Format(StringUtility.Localize(20000233, "[6b8bb2]俱乐部：[-][4bb9cc]{0}[-]\n[6b8bb2]玩家：[-][4bb9cc]{1}[-][6b8bb2]请求加入\n附加消息{2}[-]"),
                            iplayerTask.m_strRoomName, strRoleName, iplayerTask.m_strApplyMsg);
            if (iArgee == 1)
            {
                mNote.m_strResult = StringUtility.Localize(20000194, "已同意"); 
            }
            else if (iArgee == 2)
            {
                mNote.m_strResult = StringUtility.Localize(20000091, "已拒绝"); 
            }
            else
            {
                return;
            }
            // Only answered club tasks are removed from ClubManager's applicant list.
            ClubManager.Instance.DelApplyerInfo(iplayerTask.m_iRoomID, iplayerTask.m_iRoleID);
        }
        // A task of any other type still adds a note, with message type 0 and no text.
        mNote.m_iMsgTime = ServerTime.Instance.CurServerTime;
        mNoteMessage.Add(mNote);
        foreach (Listener lsn in lstListener)
        {
			if (lsn != null)
			{
				lsn.OnTaskChange();
			}
        }
    }

    /// <summary>
    /// iNum is the new absolute amount, not a change. MainRole must already be set.
    /// </summary>
    public void UpDatePlayerMianInfo(GameProtocol.PropsType type, int iNum, GameProtocol.PropsChangeCause mType)
	{
        if (type == GameProtocol.PropsType.GOLD)
        {
            MainRole.roletreasure.gold = iNum;
        }
        else if (type == GameProtocol.PropsType.DIAMOND)
        {
            if (mType == PropsChangeCause.RMB_RECHARGE)
            {
                // Read before the diamond total is overwritten: 100 before and 600 now shows 500.
                // A zero or negative difference shows nothing.
                int iAll = iNum - MainRole.roletreasure.diamond;
                if (iAll > 0)
                {
                    string strInfo = string.Format(StringUtility.Localize(20000234, "恭喜，[00ccff]{0}[-]钻石充值成功。"), iAll);
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strInfo, null, null);
                }
            }
            MainRole.roletreasure.diamond = iNum;
        }

        foreach (Listener lsn in lstListener)
		{
			if (lsn != null)
			{
				lsn.OnMoneyChange();
			}
        }
        
    }
    /// <summary>
    /// Returns -1 when unknown. The minimum buy-in is 50 big blinds, so a big blind of 4 gives 200.
    /// </summary>
    public int GetRoomMinBuyByRoomid(int iRoomID)
    {
        if (iRoomID <= 0)
        {
            return -1;
        }
        int iSmallBuy = -1;
        int iIntSamllBuy = GetSmallBuyByRoomid(iRoomID);
        if (iIntSamllBuy == -1)
        {
            RoomInfo roomInfo = RoomMgr.Instance.GetRoomInfoByRoomID(iRoomID);
            if (roomInfo != null)
            {
                CFG_BetSet betSet = ConfBlindSet.Instance.GetConfByIDX(roomInfo.option.para_id);
                if (betSet != null)
                {
                    iSmallBuy = 50 * betSet.m_BigBlind;
                    AddMinBuyMapping(iRoomID, iSmallBuy);
                }
            }
            else
            {
                // The room is not known locally, so the request is sent and -1 returned. The reply
                // arrives through OnGetRoomOption, which fills the cache and tells listeners.
                GetRoomInfo_Req mReq = new GetRoomInfo_Req();
                mReq.roomid = iRoomID;
                mReq.type = (int)GameProtocol.RoomInfoDetailType.BaseInfo;
                UIWaitBlock.ShowUI(StringUtility.Localize(20000137, "获取房间数据..."), 8f, true);
                NetUtility.Send(mReq, iRoomID);
                return iSmallBuy;
            }
        }
        else
        {
            iSmallBuy = iIntSamllBuy;
        }
        return iSmallBuy;
    }
    int GetSmallBuyByRoomid(int iRoomid)
    {
        int iSmallBuy = -1;
        // A missing id gives null here, which becomes -1.
        object iSmallBuyId = m_MappingRoomIdMinBuy[iRoomid];
        if (iSmallBuyId != null)
        {
            iSmallBuy = (int)iSmallBuyId;
        }
        return iSmallBuy;
    }
    void AddMinBuyMapping(int Roomid, int iSmallBuy)
    {
        if (m_MappingRoomIdMinBuy.ContainsKey(Roomid))
        {
            m_MappingRoomIdMinBuy.Remove(Roomid);
        }
        m_MappingRoomIdMinBuy.Add(Roomid, iSmallBuy);
    }
    /// <summary>
    /// 根据房间ID请求详细信息后，反馈返回
    /// </summary>
    /// <param name="mroominfo"></param>
    public void OnGetRoomOption(RoomInfo mroominfo)
    {
        if (mroominfo == null)
        {
            return;
        }
        if (mroominfo.option == null)
        {
            return;
        }
        AddRoomNameMapping(mroominfo.roomid, mroominfo.option.name);        
        // Queued messages for this room get its name and move to the note list. The i-- keeps the
        // index on the element that slid into the removed slot.
        for (int i = 0; i < mTempMessage.Count; i++)
        {
            if (mroominfo.roomid == mTempMessage[i].m_iRommid)
            {
                mTempMessage[i].m_strRoomName = mroominfo.option.name;
                AddNotMessage(mTempMessage[i]);
                mTempMessage.Remove(mTempMessage[i]);
                i--;
            }
        }

        // Without a bet config, the name and queued messages are still updated, but no minimum
        // buy-in is cached and listeners are not told.
        CFG_BetSet betSet = ConfBlindSet.Instance.GetConfByIDX(mroominfo.option.para_id);
        if (betSet == null)
        {
            return;
        }
        int iSmallBuy = 50 * betSet.m_BigBlind;
        AddMinBuyMapping(mroominfo.roomid, iSmallBuy);
        foreach (Listener lsn in lstListener)
        {
            if (lsn != null)
            {
                lsn.OnGetRoomOption(iSmallBuy);
            }
        }
    }

    /// <summary>
    /// Counts this room's pending non-club tasks plus the notes received for it since the last
    /// OnOpenUi.
    /// </summary>
    public int GetDoingTaskNumByRoomID(int iRoomid)
    {
        int num = 0;
        if (mlstDoingTask != null && mlstDoingTask.Count > 0)
        {
            foreach (var temp in mlstDoingTask)
            {
                if (temp.m_iTaskType == 3)
                {
                    continue;
                }
                else if (temp.m_iRoomID == iRoomid)
                {
                    num++;
                }
            }
        }
	    if (mAllRoomTask.ContainsKey(iRoomid))
	    {
            num += mAllRoomTask[iRoomid];
		}
        return num;
    }

	/// <summary>
	/// Types 1 and 2 also show a HUD line. Every message raises both unread counters.
	/// </summary>
	public void AddNotMessage(RoomNoteMessage mMessage)
    {
		if (mMessage.m_iMessageType == 1)
		{			
            string strNote = StringUtility.Localize(20000201, "[6b8bb2]房间：[-][4bb9cc]{0}[-][6b8bb2]房主已允许你进入房间。[-]");
            HUDInfo.ShowErrorMsg(string.Format(strNote, mMessage.m_strRoomName));
		}
        else if (mMessage.m_iMessageType == 2)
		{
			HUDInfo.ShowErrorMsg(string.Format(StringUtility.Localize(20000202, "[6b8bb2]房间：[-][4bb9cc]{0}[-][6b8bb2]房主已拒绝你进入房间。[-]"), mMessage.m_strRoomName));
		}
		iHaveNewNoteNum++;
		if (mAllRoomTask.ContainsKey(mMessage.m_iRommid))
		{
			mAllRoomTask[mMessage.m_iRommid]++;
		}
		else
		{
            mAllRoomTask.Add(mMessage.m_iRommid, 1);
		}
        mNoteMessage.Add(mMessage);
        foreach (Listener lsn in lstListener)
        {
			if (lsn != null)
			{
				lsn.OnTaskChange();
			}
        }
    }
    /// <summary>
    /// Resets the unread counters only; the note list is kept.
    /// </summary>
    public void OnOpenUi()
    {
        iHaveNewNoteNum = 0;
		mAllRoomTask.Clear();
        foreach (Listener lsn in lstListener)
        {
			if (lsn != null)
			{
				lsn.OnTaskChange();
			}
        }
    }
    public int GetisHaveNewNote()
    {
        return iHaveNewNoteNum;
    }
	public string GetRoomNameByRoomid(int iRoomid)
	{
		string strRoomName = string.Empty;
		if (iRoomid <= 0)
		{
			return strRoomName;
		}
		string strIntRoomName = GetRoomNameByRoomidFoHash(iRoomid);
		// An empty cached name counts as missing and triggers another lookup.
		if (strIntRoomName == string.Empty)
		{
			RoomInfo roomInfo = RoomMgr.Instance.GetRoomInfoByRoomID(iRoomid);
			if (roomInfo != null)
			{
				strRoomName = roomInfo.option.name;
				AddRoomNameMapping(iRoomid, strRoomName);
			}
			else
			{
				// Returns empty while the request is outstanding. OnGetRoomOption caches the name
				// when the reply arrives.
				GetRoomInfo_Req mReq = new GetRoomInfo_Req();
				mReq.roomid = iRoomid;
                mReq.type = (int)GameProtocol.RoomInfoDetailType.BaseInfo;
				NetUtility.Send(mReq, iRoomid);
				return strRoomName;
			}
		}
		else
		{
			strRoomName = strIntRoomName;
		}
		return strRoomName;
	}
    string GetRoomNameByRoomidFoHash(int iRoomid)
    {
        string strRoomName = string.Empty;
        object strhRoomRame = m_MappingRoomIdRoomName[iRoomid];
        if (strhRoomRame != null)
        {
            strRoomName = (string)strhRoomRame;
        }
        return strRoomName;
    }
    void AddRoomNameMapping(int iRoomid, string strName)
    {
        if (m_MappingRoomIdRoomName.ContainsKey(iRoomid))
        {
            m_MappingRoomIdRoomName.Remove(iRoomid);
        }
        m_MappingRoomIdRoomName.Add(iRoomid, strName);
    }
    /// <summary>
    /// Held until OnGetRoomOption supplies the room's name.
    /// </summary>
    public void AddTempMessage(RoomNoteMessage mMessage)
    {
        mTempMessage.Add(mMessage);
    }

	public void RemoveRoomTask(int iRoomid)
    {
        // Matches are collected first because removing from mlstDoingTask inside its own foreach
        // throws.
        List<CreaterTask> mTempTask = new List<CreaterTask>();
        mTempTask.Clear();
        foreach (var temp in mlstDoingTask)
        {
            if (temp.m_iTaskType == 3)
            {
                continue;
            }
            else if (temp.m_iRoomID == iRoomid)
            {
                mTempTask.Add(temp);
            }
        }
        if (mTempTask.Count != 0)
        {
            foreach (CreaterTask temp in mTempTask)
            {
                if (mTempTask != null)
                {
                    if (mlstDoingTask.Contains(temp))
                    {
                        mlstDoingTask.Remove(temp);
                    }
                }
            }
        }
        // Listeners are told even when nothing was removed.
        foreach (Listener lsn in lstListener)
        {
			if (lsn != null)
			{
				lsn.OnTaskChange();
			}
        }
    }
    /// <summary>
    /// Same as RemoveRoomTask, but for club tasks (type 3) of the given club.
    /// </summary>
    public void RemoveClubTask(int iClubID)
    {
        List<CreaterTask> mTempTask = new List<CreaterTask>();
        mTempTask.Clear();
        foreach (var temp in mlstDoingTask)
        {
            if (temp.m_iTaskType != 3)
            {
                continue;
            }
            else if (temp.m_iRoomID == iClubID)
            {
                mTempTask.Add(temp);
            }
        }
        if (mTempTask.Count != 0)
        {
            foreach (CreaterTask temp in mTempTask)
            {
                if (mTempTask != null)
                {
                    if (mlstDoingTask.Contains(temp))
                    {
                        mlstDoingTask.Remove(temp);
                    }
                }
            }
        }
        foreach (Listener lsn in lstListener)
        {
            if (lsn != null)
            {
                lsn.OnTaskChange();
            }
        }
    }
}
