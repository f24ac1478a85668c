using UnityEngine;
using System;
using System.Collections.Generic;
using CfgDef;
using GameProtocol;
using System.IO;

public class RoomMgr : Singleton<RoomMgr>
{
    /// <summary>
    /// Running total of all chips in the hand. A value of 0 means not yet computed, and it is
    /// rebuilt from the seat bets on next use.
    /// </summary>
    public int mCurrentAllPotNum = 0;
    public int m_LasetRaiseNum = 0;//保存每轮最后的加注，用来确定runmin 动态变化的值
    public int m_HeightBlind = 0;//每轮最大下注 这个优先级最大
    public int m_ValidBetNum = 0;//每轮最后一个有效加注 
    private Dictionary<int, RoomInfo> mAllRoomInfo = new Dictionary<int, RoomInfo>();
    private Dictionary<int, CfgDef.EveryPotBetAndPosID> mEveryPotPosID = new Dictionary<int, CfgDef.EveryPotBetAndPosID>();//玩家通过什么位置的邊池
    public int CurrentRoomid = -1;//当前房间ID
    public int CurrentShowRoomId = -1;
    public GameProtocol.RoleInfoInRoom mMainRoleInfoInRoom = null;

    /// <summary>
    /// 自动操作相关参数
    /// </summary>
    private int BuyBetMultiple = 50;// 带入倍数
    public bool isShowAudo = false;
    public int m_OperIdx = 0;
    public CfgDef.AduoOper m_OperType = CfgDef.AduoOper.NONE;
    public int m_AudoAddNum = 0;
    private List<CFG_ReView> m_lstAllReView = new List<CFG_ReView>();
    private List<CFG_ReView> m_lstTempReView = new List<CFG_ReView>();
    /// <summary>
    /// Latest voice packet per role id.
    /// </summary>
    private Dictionary<int, byte[]> mAllPeopleLastVoices = new Dictionary<int, byte[]>();
    public System.Collections.Queue mQueuePlayerVolice = new System.Collections.Queue();
    /// <summary>
    /// Seat of the player to act; -1 means no seat is marked.
    /// </summary>
    public int iCurrOperPosIDX = -1;
    /// <summary>
    /// Opening bet level of the preflop round: the big blind doubled once per straddle, or the
    /// largest street total from a seat broadcast. It is -1 until a room is entered.
    /// </summary>
    private int iInitMaxNum = -1;
    public bool isShowAnition = true;
    //2/7
    private Dictionary<int, BCDeuceSeven> mAllDeuceSevenInfo = new Dictionary<int,BCDeuceSeven>();//服务器广播数据
    /// <summary>
    /// Seat ids per room that have shown cards while the hand was running.
    /// </summary>
    private Dictionary<int, List<int>> mShowPokerPos = new Dictionary<int, List<int>>();

    public void AddReViewInfo(CFG_ReView minfo)
    {
        m_lstAllReView.Add(minfo);
    }

    public void AddTempViewInfo(CFG_ReView minfo)
    {
        m_lstTempReView.Add(minfo);
    }

    public CFG_ReView GetRevireInfo(int idx)
    {
        if (m_lstAllReView == null || m_lstAllReView.Count == 0)
        {
            return null;
        }
        if (idx >= 0 && idx < m_lstAllReView.Count)
        {
            return m_lstAllReView[idx];
        }
        return null;
    }

    public int GetReviewCount()
    {
        int ivalue = 0;
        if (m_lstAllReView != null)
        {
            ivalue = m_lstAllReView.Count;
        }
        return ivalue;
    }

    public void CleanVeViewInfo()
    {
        m_lstAllReView.Clear();
    }


    //当前显示房间内信息(重置UI显示)
    public void CleanRoomInfo()
    {
        // Pending replays are written before the pending list is cleared at the end. The removals
        // below use CurrentRoomid, so they must come before it is set to -1. Data of other rooms
        // stays in the dictionaries.
        SaveViewInfoAndWriteFile();
        if (mAllRoomInfo.ContainsKey(CurrentRoomid))
        {
            mAllRoomInfo.Remove(CurrentRoomid);
        }
        if (mAllDeuceSevenInfo.ContainsKey(CurrentRoomid))
        {
            mAllDeuceSevenInfo.Remove(CurrentRoomid);
        }
        if (mShowPokerPos.ContainsKey(CurrentRoomid))
        {
            mShowPokerPos.Remove(CurrentRoomid);
        }
        mEveryPotPosID.Clear();
        CurrentRoomid = -1;
        CurrentShowRoomId = -1;
        m_LasetRaiseNum = 0;
        m_HeightBlind = 0;
        m_ValidBetNum = 0;
        bCheckValid = false;
        mMainRoleInfoInRoom = null;
        isShowAudo = false;
        m_OperIdx = 0;
        m_OperType = CfgDef.AduoOper.NONE;
        m_AudoAddNum = 0;
        m_lstAllReView.Clear();
        mQueuePlayerVolice.Clear();
        mAllPeopleLastVoices.Clear();

        iCurrOperPosIDX = -1;
        iInitMaxNum = -1;
        isUIGameMovePos = false;
        m_lstTempReView.Clear();
    }
    private bool bIsUIGameMovePos = false;
    public bool isUIGameMovePos//不允许接受鱼消息数据
    {
        get
        {
            return bIsUIGameMovePos;
        }
        // Setting this also pauses (true) or resumes (false) packet handling in NetworkManager.
        // Every reset to false, as in CleanRoomInfo, OnCreateRoom and OnEnterGame, therefore
        // resumes incoming messages.
        set
        {
            bIsUIGameMovePos = value;
            Singleton<NetworkManager>.Instance.SetPauseHandlePack(value);
        }
    }
    /// <summary>
    /// Set by a short all-in, meaning an all-in that did not complete a full raise. It is cleared
    /// by the next full raise or a new street, and read by GetMainRoleIsLastTrunRaiseNum.
    /// </summary>
    private bool bCheckValid = false;
    //更新数据通知处理
    public interface Listener
    {
        //当玩家列表查生改变
        void OnPlayerListChange(int ibefore, int iafter, int iMsgTime, bool isStart = true);
        //当桌面内玩家信息发生改变
        void OnRoleDeakInfoChange(GameProtocol.OperType mOper, GameProtocol.RoleInfoInRoom mPlayerDeskInfo, int mposition, bool isEnd, int iMsgTime, bool bBet);
        //当玩家坐下时
        void OnPlayerSitDown(GameProtocol.RoleInfoInRoom mPlayerDeskInfo, GameProtocol.PosInfo mChangePosInfo, int mposition, bool isMainRole, int iMsgTime);
        //当公牌变化时
        void OnPockerChange(GameProtocol.DealEnum mType, List<int> mcards,int iMsgTime);
        //当房主操作时
        void OnCreaterOption(GameProtocol.OperTypeByHouseOwner mOper, bool isCreater);
        //当如果自己为房主有玩家加入游戏
        void OnOtherPlayerEnterGame();
        //pot初始值
        void OnInitPotInfo(GameProtocol.PotInfo mPotInfom,bool bShowRubItem = false);
        //当玩家操作扑克，弃牌，check，跟注加注allin
        void OnRoleOper(GameProtocol.OptionType mtype, bool isMainRole, int mOperRoleid,int mPosID,bool isNote);
        //当每局结束后需要清除下注信息
        void OnClearDeskRaise();
        //被房主移除黑名单
        void OnRushBlackList(int itype,GameProtocol.RoleInfoInRoom mrole,bool isNote);
        //一局游戏结束
        void OnEndCurrentGame(List<GameProtocol.SettltNode> result, int iMsgTime, int insurance_result);
        //当加时管理时
        void OnAddTimesOper(int iTimes, int iTomeOut, int posid);
        //显示手牌
        void OnShowPokerRes(int iWhich, bool isshow);
        //有人magestraddle
        void RushStraddleInfo();
        //修改同桌玩家最大带入
        void RushMainRoleMaxBuy(int iNewMax);
        //通知有玩家亮手牌
        void OnOtherRoleShowHand(int ipos, int ihand1, int ihand2, int ihand3, int ihand4, int iMsgTime);
        //有玩家聊天
        void OnChatInRoom(GameProtocol.ChatInRoom mchat,bool isrecording = false);
        //玩家有上深买入
        void NotePlayerAddJetton(GameProtocol.RoleInfoInRoom mPlayerDeskInfo, int mposition);
        //广播游戏控制不在一个流程中
        void OnGameStatusError(GameProtocol.RoomStatus mGameStatus);
        //改变聊天或是表情状态
        void OnChangeTalkStatus();
        //游戏结束
        void NoteGameOver(GameProtocol.RoomRecord mResult);
        //通知玩家当前房间最大买入修改
        void OnCreaterOperRoleMaxBuy(GameProtocol.RoleInfoInRoom mRole, int iOldMax);
        //清除UIGame内的临时数据
        void CleanUIGameTempDate();

        #region 保险操作
        //开始保险
        void NoteInsuranceBegin(GameProtocol.InsuranceBegin info, bool isFirst);
        //保险结束
        void NoteInsuranceEnd();
        //通知玩家保险补偿
        void ShowInsuranceBuy(int iOuts, int iBuy, int iPay, bool isCancel, bool isMainRole);
        //输出改变
        void RushOuts(List<int> outs);
        //买入改变
        void RushInsurance(int inum);
        //更新时间
        void RushInsuranceTime(int iTime, int iCost);
        //显示保险结果
        void ShowInsuranceResult(int iPlauerID, int iResult, int iMsgTime, GameProtocol.RoleInfoInRoom roleinfo);
        //关闭结算tips
        void CloseITTips();
        #endregion
        //一轮下注动画渲染完毕
        void NoteRendEnd();
        //发牌通知
        void OnPlayerCheckPoker(GameProtocol.DealEnum mType, List<int> mcards, int iMsgTime, int iRoleid);
        //2/7各种动画
        void NoteShowDeuceSevenAni();
        //显示铺牌信息
        void NoteShowRubPoker(GameProtocol.RubBegin RubBeginInfo);
        void NoteHideRubPoker();
        //铺牌选中位置改变
        void NoteChangePokerBGPos(GameProtocol.RubChangeCardPos newpos);
    }

    public List<Listener> lstListener = new List<Listener>();
    public void AddListener(Listener lsn)
    {
        // Adding the same listener again has no effect, so each listener is called once per event.
        if (!lstListener.Contains(lsn)){
            lstListener.Add(lsn);
        }
    }

    public void RemoveListener(Listener lsn)
    {
        lstListener.Remove(lsn);
    }

    //create room----roominfo      
    public void OnCreateRoom(int RoomNum, GameProtocol.RoomInfo mRoomInfo)
    {
        if(mRoomInfo == null) { return; }
        UIGame mUIGame = UIFormManager.GetForm<UIGame>();
        if (mUIGame)
        {
            mUIGame.OnClose();
        }
        LogMgr.Log(128u, "CreateRoom----:" + RoomNum.ToString());
        CurrentRoomid = mRoomInfo.roomid;
        CurrentShowRoomId = RoomNum;
        isUIGameMovePos = false;

        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == AvatarUtility.GetPlayerID())
            {
                mMainRoleInfoInRoom = item;
                break;
            }
        }
        mQueuePlayerVolice.Clear();
        mAllPeopleLastVoices.Clear();
        // Any stored data for the same room id is replaced, so the Add below cannot hit a
        // duplicate key.
        if (mAllRoomInfo.ContainsKey(CurrentRoomid))
        {
            mAllRoomInfo.Remove(CurrentRoomid);
        }
        if (mAllDeuceSevenInfo.ContainsKey(CurrentRoomid))
        {
            mAllDeuceSevenInfo.Remove(CurrentRoomid);
        }
        if (mShowPokerPos.ContainsKey(CurrentRoomid))
        {
            mShowPokerPos.Remove(CurrentRoomid);
        }
        mAllRoomInfo.Add(CurrentRoomid, mRoomInfo);


        UIFastPoker mUIFastPoker = UIFormManager.GetForm<UIFastPoker>();
        if (mUIFastPoker)
        {
            mUIFastPoker.OnClose();
        }

        UIFormManager.OpenForm<UIGame>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER);
        isShowAnition = true;
    }

    //enet room -----roominfo
    public void OnEnterGame(int RoomNum, GameProtocol.RoomInfo mRoomInfo)
    {
        if (mRoomInfo == null) { return; }
        LogMgr.Log(128u, "EnterRoom" + RoomNum.ToString());
        CurrentRoomid = mRoomInfo.roomid;
        CurrentShowRoomId = mRoomInfo.baseinfo.invitation;
        isUIGameMovePos = false;

        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == AvatarUtility.GetPlayerID())
            {
                mMainRoleInfoInRoom = item;
                break;
            }
        }
        mQueuePlayerVolice.Clear();
        if (mAllRoomInfo.ContainsKey(CurrentRoomid))
        {
            mAllRoomInfo.Remove(CurrentRoomid);
        }
        if (mAllDeuceSevenInfo.ContainsKey(CurrentRoomid))
        {
            mAllDeuceSevenInfo.Remove(CurrentRoomid);
        }
        if (mShowPokerPos.ContainsKey(CurrentRoomid))
        {
            mShowPokerPos.Remove(CurrentRoomid);
        }
        mAllRoomInfo.Add(CurrentRoomid, mRoomInfo);
		//根据后面的菜单消息 把大小盲的数据还原成以前的东西
		mCurrentAllPotNum = GetCurrentPlayerTotalBet();
		UIFind.s_nLastRefeash = 0;
		iInitMaxNum = 0;
		m_HeightBlind = 0;
		m_ValidBetNum = 0;
		bCheckValid = false;
		m_LasetRaiseNum = 0;

        
		iCurrOperPosIDX = -1;

		// When joining mid-hand, the round's raise state is rebuilt from the seat data alone.
		// game.position == -1 means nobody is to act, and the values stay at the zeros set above.
		if(mRoomInfo.game != null && mRoomInfo.game.position != -1)
		{

			PosInfo mLastBetPosInfo = null;
			int iMaxBet = 0;
			int iNumBetZero = 0;
			// First pass. m_HeightBlind becomes the largest street total (num) among seats that
			// have or had a role. Among seats that are no longer ACTIVE, the one with the largest
			// total is remembered, because its bet still belongs to the raise sequence.
			for(int i = 0;i < mRoomInfo.pos.Count;i++)
			{
				if(mRoomInfo.pos[i].roleid_cur <= 0 && mRoomInfo.pos[i].roleid_pre <= 0){continue;}
				if(mRoomInfo.pos[i].isallin){iNumBetZero += 1;}
				if(mRoomInfo.pos[i].num <= 0){continue;}
				//获得下注最大的玩家
				if(mRoomInfo.pos[i].num > m_HeightBlind){m_HeightBlind = mRoomInfo.pos[i].num;}
				if(mRoomInfo.pos[i].roleStatus != RoleStatus.ACTIVE && mRoomInfo.pos[i].num > iMaxBet)
				{
					iMaxBet = mRoomInfo.pos[i].num;
					mLastBetPosInfo = mRoomInfo.pos[i];
				}
			}
			// Second pass. It collects ACTIVE seats in seat order, and istart becomes the list
			// index of the seat that is now to act.
			if(m_HeightBlind != 0)
			{
				List<PosInfo> tempLstPos = new List<PosInfo>();
                tempLstPos.Clear();
                int istart = -1;
                for (int j = 0; j < mRoomInfo.pos.Count; j++)
                {
                    if (mRoomInfo.pos[j].roleid_cur <= 0 && mRoomInfo.pos[j].roleid_pre <= 0) { continue; }
                    if (mRoomInfo.pos[j].roleStatus == RoleStatus.ACTIVE)
                    {
                        tempLstPos.Add(mRoomInfo.pos[j]);
                        if (mRoomInfo.pos[j].posid == mRoomInfo.game.position)
                        {
                            istart = tempLstPos.Count - 1;
                        }
                    }
                    else
                    {
                        // A seat that is not ACTIVE joins the list only if it is the largest such
                        // bettor and the nearest ACTIVE seat counter-clockwise from it bet less.
                        // In other words, its bet was still above that neighbour's.
                        if (iMaxBet > 0)
                        {
                            if (mLastBetPosInfo != null && mLastBetPosInfo.posid == mRoomInfo.pos[j].posid)//找到能进去计算最少加注的
                            {
                                for (int k = 1; k < mRoomInfo.pos.Count; k++)
                                {
                                    // Adding Count before the modulo keeps the index non-negative.
                                    // For example, with 9 seats, j = 0 and k = 1 give index 8.
                                    int idx = (j - k + mRoomInfo.pos.Count) % mRoomInfo.pos.Count;
                                    if (mRoomInfo.pos[idx].roleid_cur != 0 && mRoomInfo.pos[idx].roleStatus == RoleStatus.ACTIVE)
                                    {
                                        if (iMaxBet > mRoomInfo.pos[idx].num)
                                        {
                                            tempLstPos.Add(mRoomInfo.pos[j]);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Without the acting seat, or with fewer than two entries, there is no sequence to
                // walk. The list is emptied and the raise values stay at zero.
                if (istart == -1)
                {
                    UnityEngine.Debug.Log("dot find cur action player");
                    tempLstPos.Clear();
                }
                if (tempLstPos.Count < 2)
                {
                    UnityEngine.Debug.Log("player is not enough");
                    tempLstPos.Clear();
                }
                // Walks backwards from the acting seat and treats each step between neighbouring
                // totals as a raise size. The largest step becomes m_LasetRaiseNum, and the total
                // that made it becomes m_ValidBetNum; a tie goes to the step found later. A
                // smaller step made by an all-in sets bCheckValid. Example: totals [10, 20, 60]
                // with istart = 2. The step 60-20 = 40 sets last raise 40 and valid bet 60. The
                // step 20-10 = 10 is smaller, and 10-60 is negative.
                for (int j = 0; j < tempLstPos.Count; j++)
                {
                    // Since j < Count, adding Count once is always enough to bring either index
                    // back into range.
                    int curIdx = istart - j;
                    if (curIdx < 0)
                    {
                        curIdx += tempLstPos.Count;
                    }
                    int preIdx = istart - j - 1;
                    if (preIdx < 0)
                    {
                        preIdx += tempLstPos.Count;
                    }
                    //计算最少加注
                    int inum = tempLstPos[curIdx].num - tempLstPos[preIdx].num;
                    if (inum >= m_LasetRaiseNum)
                    {
                        m_LasetRaiseNum = inum;
                        m_ValidBetNum = tempLstPos[curIdx].num;
                    }
                    else
                    {
                        if (tempLstPos[curIdx].isallin)
                        {
                            bCheckValid = true;
                        }
                    }
                }
				//强制搓码
				int iStraddleNum = 0;
				int iBBID = mRoomInfo.game.bb_pos;
				int istraddleid = mRoomInfo.game.straddle_pos;
				// Before the flop, the opening level includes straddles. Seats after the big blind
				// up to straddle_pos that have a bet are counted. When straddle_pos is not after
				// bb_pos, the range wraps by adding Count. bb_pos and straddle_pos are used
				// directly as indexes into pos here.
				if(mRoomInfo.game.status < GameStatus.DEAL1)
				{
					if(istraddleid != -1)
					{
						int iMaxSraddleIdx = -1;
						if(iBBID < istraddleid)
						{
							iMaxSraddleIdx = istraddleid;
						}
						else
						{
							iMaxSraddleIdx = istraddleid + mRoomInfo.pos.Count;
						}
						for(int j = iBBID + 1;j <= iMaxSraddleIdx;j++)
						{
							if(mRoomInfo.pos[j % mRoomInfo.pos.Count].bet != 0)
							{
								iStraddleNum += 1;
							}
						}
					}
					// Each straddle doubles the level. With big blind 20 and two straddles, the
					// level is 20 * 2^2 = 80. If the highest total still equals that level, nobody
					// has raised, so the minimum raise becomes max(80 / 2, 20) = 40 and the valid
					// bet becomes 80.
					iInitMaxNum = GetRoomBigBlind() * (int)Mathf.Pow(2,iStraddleNum);
					if(iInitMaxNum == m_HeightBlind)
					{
						m_LasetRaiseNum = Mathf.Max(m_HeightBlind / 2, GetRoomBigBlind());
						m_ValidBetNum = m_HeightBlind;
					}
				}
			}
		}



        UIFastPoker mUIFastPoker = UIFormManager.GetForm<UIFastPoker>();
        if (mUIFastPoker)
        {
            mUIFastPoker.OnClose();
        }

        UIGame mUIGame = UIFormManager.GetForm<UIGame>();
        // A pending invitation code means UIGame is already open, so it is refreshed instead of
        // opened. The code is then set back to -1, so the next entry opens the form normally.
        if (LoginMgr.iTempInvitationCode != -1)
        {
            if (mUIGame != null)
            {
                mUIGame.OnRushUI(true);
            }
            LoginMgr.iTempInvitationCode = -1;
        }
        else
        {
            UIFormManager.OpenForm<UIGame>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER);
        }
        isShowAnition = true;
        // This must run after CurrentRoomid and the room info are stored, because GetLocalFileName
        // reads the current room's starttime and id.
        string strFileName = GetLocalFileName();
        ReadRevireFile(strFileName);
    }

    public void OnBuyJettonsRes(int OperRoomID, int AddNum, int postion,int iMsgTime)
    {
        //room info
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        bool bFirstSitDown = false;
        if (OperRoomID == CurrentRoomid)
        {
            isPlayingNow = true;
        }

        //position
        PosInfo mPosInfo = null;
        foreach (var item in mRoomInfo.pos)
        {
            if (item.posid == postion)
            {
                // Only an empty seat is taken. If the seat already has a role, the buy-in is a
                // top-up and the seat data is not changed.
                if (item.roleid_cur <= 0)
                {
                    item.roleid_cur = AvatarUtility.GetPlayerID();
                    item.status = PosStatus.OCCUPIED;
                    item.roleStatus = RoleStatus.IDLE;
                    bFirstSitDown = true;

                    mPosInfo = item;
                }
                else
                {
                    bFirstSitDown = false;
                }
                break;
            }
        }
        // A first sit-down clears all straddle marks and remembers this room in PlayerPrefs,
        // stored as the room id followed by the invitation code.
        if (bFirstSitDown)
        {
            //重置其他位置的强制搓码状态为否
            ReSetStraddleStatus(mRoomInfo);
            PlayerPrefs.SetString("SY_PokerLastRoomID", OperRoomID.ToString() + mRoomInfo.baseinfo.invitation);
            PlayerPrefs.Save();
        }

        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == AvatarUtility.GetPlayerID())
            {
                // A buy-in raises both the current stack (jetton) and the total brought in (total)
                // by AddNum.
                item.jetton = item.jetton + AddNum;
                item.total = item.total + AddNum;
                item.position = postion;
                break;
            }
        }
        RecordMyRoomInfo(OperRoomID, mRoomInfo.baseinfo.invitation);
        if (isPlayingNow)
        {
			if(bFirstSitDown)
			{
				NotePlayerSitDown(iMsgTime,mMainRoleInfoInRoom, mPosInfo, postion);
				PubAudioPlayer.SoundPlay("sitdown",PubAudioPlayer.ePubAudioType.pub);
			}
			else
			{
				// For a top-up, listeners receive a null seat and -1 as the position.
				NotePlayerSitDown(iMsgTime,mMainRoleInfoInRoom, null, -1);
			}
        }
    }

    public void OnBuyJettons(int OperRoomID, GameProtocol.RoomInfo mrooninfo, int mposition,int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        if (OperRoomID == CurrentRoomid)
        {
            isPlayingNow = true;
        }
        RoleInfoInRoom mCurrentInfo = null;

        //find player
        mCurrentInfo = mrooninfo.roleinfo[0];
        // Only the first role in mrooninfo is read, and it replaces the stored entry with the same
        // id as a whole.
        for (int i = 0; i < mRoomInfo.roleinfo.Count; i++)
        {
            if (mRoomInfo.roleinfo[i].id == mCurrentInfo.id)
            {
                mRoomInfo.roleinfo[i] = mrooninfo.roleinfo[0];
                //发送修改消息
                if (mCurrentInfo.id == AvatarUtility.GetPlayerID())
                {
                    mMainRoleInfoInRoom = mrooninfo.roleinfo[0];
                }
                break;
            }
        }

        //postion
        PosInfo mPosInfo = null;
        bool iNewStraddle = false;
        foreach (var item in mRoomInfo.pos)
        {
            if (item.posid == mposition)
            {
                // An empty seat means the role has just sat down. An occupied one means chips were
                // added, which listeners receive as NotePlayerAddJetton.
                if (item.roleid_cur <= 0)
                {
                    iNewStraddle = true;

                    item.roleid_cur = mCurrentInfo.id;
                    item.status = PosStatus.OCCUPIED;
                    item.roleStatus = RoleStatus.IDLE;
                    mPosInfo = item;
                }
                break;
            }
        }
        if (iNewStraddle)
        {
            ReSetStraddleStatus(mRoomInfo);
        }
        if (isPlayingNow)
        {
			if(iNewStraddle)
			{
				NotePlayerSitDown(iMsgTime,mCurrentInfo, mPosInfo, mposition,false);
				PubAudioPlayer.SoundPlay("sitdown",PubAudioPlayer.ePubAudioType.pub);
			}
			else
			{
            	foreach (var item in lstListener)
            	{
            	    item.NotePlayerAddJetton(mCurrentInfo, mposition);
             	}
			}
        }
    }
    public void OnPlayerSitDownRes(int OperRoomID, int postion,int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null)
        {
            return;
        }
        bool isPlayingNow = false;
        if (OperRoomID == CurrentRoomid)
        {
            isPlayingNow = true;
        }
        //position
        PosInfo mPosInfo = null;
        // The seat is given to the main role without checking whether it was empty.
        foreach (var item in mRoomInfo.pos)
        {
            if (item.posid == postion)
            {
                item.roleid_cur = AvatarUtility.GetPlayerID();
                item.status = PosStatus.OCCUPIED;
                item.roleStatus = RoleStatus.IDLE;
                mPosInfo = item;
                break;
            }
        }

        //重置其他位置的强制搓码状态为否
        ReSetStraddleStatus(mRoomInfo);

        //roleinfo
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == AvatarUtility.GetPlayerID())
            {
                item.position = postion;
                break;
            }
        }

        PlayerPrefs.SetString("SY_PokerLastRoomID", OperRoomID.ToString() + mRoomInfo.baseinfo.invitation);
        PlayerPrefs.Save();
        RecordMyRoomInfo(OperRoomID, mRoomInfo.baseinfo.invitation);
        if (isPlayingNow)
        {
            NotePlayerSitDown(iMsgTime,mMainRoleInfoInRoom, mPosInfo, postion);
            PubAudioPlayer.SoundPlay("sitdown", PubAudioPlayer.ePubAudioType.pub);
        }
    }

    public void OnOtherRoleSitDown(int OperRoomID, int posid, int roleID)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) {return;}
        bool isPlayingNow = false;
        if (OperRoomID == CurrentRoomid) { isPlayingNow = true; }
        //重置其他位置的强制搓码状态为否
        ReSetStraddleStatus(mRoomInfo);

        RoleInfoInRoom mCurRoleInfo = null;
        PosInfo mCurPosinfo = null;
        //节点
        for (int i = 0; i < mRoomInfo.roleinfo.Count; i++)
        {
            if (mRoomInfo.roleinfo[i].id == roleID)
            {
                mRoomInfo.roleinfo[i].position = posid;
                mCurRoleInfo = mRoomInfo.roleinfo[i];
                break;
            }
        }
        foreach (var mNode in mRoomInfo.pos)
        {
            if (mNode.posid == posid)
            {
                mNode.status = PosStatus.OCCUPIED;
                mNode.roleid_cur = roleID;
                mNode.roleStatus = RoleStatus.IDLE;
                mCurPosinfo = mNode;
                break;
            }
        }
        if (isPlayingNow)
        {
            NotePlayerSitDown(-1,mCurRoleInfo, mCurPosinfo, posid, false);
            PubAudioPlayer.SoundPlay("sitdown", PubAudioPlayer.ePubAudioType.pub);
        }
    }

    public void OnOperGameRes(int OperRoomID, GameProtocol.OperType mOper, int Num,int iMsgTime)
    {
       //我的筹码
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        if (OperRoomID == CurrentRoomid){isPlayingNow = true;}
        PosInfo mPosInfo = null;
        // Chips leave the role's stack (jetton) and land on the seat twice: in the street total
        // (num) and in the hand total (bet).
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == AvatarUtility.GetPlayerID())
            {
                item.jetton = item.jetton - Num;
                break;
            }
        }
        bool bNeedReEvalMinRaise = false;
        //玩家下注
        foreach (var item in mRoomInfo.pos)
        {
            if (item.roleid_cur == AvatarUtility.GetPlayerID())
            {
                item.num = item.num + Num;
                item.bet = item.bet + Num;
                mPosInfo = item;
                if (mOper == OperType.ALLIN)
                {
                    item.isallin = true;
                }

                // Only a raise or all-in that lifts this seat's street total above m_HeightBlind
                // changes the raise state. The increase over m_ValidBetNum is compared with the
                // last full raise. A full raise clears bCheckValid and becomes the new reference;
                // a short all-in only lifts m_HeightBlind and sets bCheckValid. Example: valid bet
                // 40, last raise 20. A raise to 100 gives 60 >= 20, so the last raise becomes 60
                // and the valid bet 100. A following all-in to 120 gives 20 < 60, so the high
                // becomes 120, the valid bet stays 100, and bCheckValid is set.
                if (mOper == OperType.RAISE || mOper == OperType.ALLIN)
                {
                    if (item.num > m_HeightBlind)//加注 
                    {
                        if(mOper == OperType.RAISE)
                        {
                            // m_HeightBlind is still 0 only on the first raise of a post-flop
                            // street. That case reaches listeners as the bBet flag.
                            GameStatus mGameStatus = GetCurrentGameStatus();
                            if(mGameStatus >= GameStatus.DEAL1 && mGameStatus < GameStatus.ENDED && m_HeightBlind == 0)
                            {
                                bNeedReEvalMinRaise = true;
                            }
                        }
                        
                        //获得最大下注
                        m_HeightBlind = item.num;
                        int inum = item.num - m_ValidBetNum;
                        if (inum >= m_LasetRaiseNum)//加注
                        {
                            bCheckValid = false;
                            m_LasetRaiseNum = inum;
                            m_ValidBetNum = m_HeightBlind;
                        }
                        else//没有完成加注
                        {
                            if (mOper == OperType.ALLIN)
                            {
                                bCheckValid = true;
                            }
                        }
                    }
                }
                break;
            }
        }
        // isEndCurrentTrun has to run before the seat is marked FOLD. For a fold, it still counts
        // the folding seat as ACTIVE and leaves it out by Posid; marking the seat first would
        // count one player too few.
        bool isEndTrun = false;
        //广播
        if (isPlayingNow)
        {
            int iPosID = GetPosIDXByRoleID(AvatarUtility.GetPlayerID());
            isEndTrun = isEndCurrentTrun(iPosID,mOper);
        }
        if (mOper == GameProtocol.OperType.FOLD)
        {
            if(mPosInfo != null)mPosInfo.roleStatus = RoleStatus.FOLD;
        }
        // num and bet were already increased above, so a recompute through
        // GetCurrentPlayerTotalBet already includes Num. Only the incremental path adds Num. A
        // total of 0 is treated as not yet computed.
        if (Num > 0)
        {
            if (mCurrentAllPotNum == 0)
            {
				mCurrentAllPotNum = GetCurrentPlayerTotalBet();
            }
            else
            {
                mCurrentAllPotNum += Num;
            }
        }
        
        if (isPlayingNow)
        {
            NotePalyerDeskInfoChange(mOper,mMainRoleInfoInRoom, -1, isEndTrun, iMsgTime, bNeedReEvalMinRaise);
        }
    }
    public void OnOperGame(int OperRoomID, GameProtocol.OperType mOper, int Num, int position, int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        if (OperRoomID == CurrentRoomid) { isPlayingNow = true; }
        //我的筹码
        RoleInfoInRoom mjetton = null;
        PosInfo mPosInfo = null;
        bool isMainRole = false;
        // The role is matched by its seat position here, not by its id.
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.position == position)
            {
                item.jetton = item.jetton - Num;
                mjetton = item;
                break;
            }
        }
        bool bNeedReEvalMinRaise = false;
        //玩家下注
        foreach (var item in mRoomInfo.pos)
        {
            if (item.posid == position)
            {
                if (item.roleid_cur == AvatarUtility.GetPlayerID())
                {
                    isMainRole = true;
                }
                item.num = item.num + Num;
                item.bet = item.bet + Num;
                mPosInfo = item;
                if (mOper == OperType.ALLIN)
                {
                    item.isallin = true;
                }
                // Same raise bookkeeping as in OnOperGameRes, but applied to the seat found by its
                // position rather than by the main role's id.
                if (mOper == OperType.RAISE || mOper == OperType.ALLIN)
                {
                    if (item.num > m_HeightBlind)//加注 
                    {
                        if (mOper == OperType.RAISE)
                        {
                            GameStatus mGameStatus = GetCurrentGameStatus();
                            if (mGameStatus >= GameStatus.DEAL1 && mGameStatus < GameStatus.ENDED && m_HeightBlind == 0)
                            {
                                bNeedReEvalMinRaise = true;
                            }
                        }
                        //获得最大下注
                        m_HeightBlind = item.num;
                        int inum = item.num - m_ValidBetNum;
                        if (inum >= m_LasetRaiseNum)//加注
                        {
                            bCheckValid = false;
                            m_LasetRaiseNum = inum;
                            m_ValidBetNum = m_HeightBlind;
                        }
                        else//没有完成加注
                        {
                            if (mOper == OperType.ALLIN)
                            {
                                bCheckValid = true;
                            }
                        }
                    }
                }
                break;
            }
        }
        //广播
        bool isEndTrun = false;
        if (isPlayingNow)
        {
            isEndTrun = isEndCurrentTrun(position, mOper);
        }
        // This stays after isEndCurrentTrun for the same reason as in OnOperGameRes.
        if (mOper == GameProtocol.OperType.FOLD)
        {
            if (mPosInfo != null) mPosInfo.roleStatus = RoleStatus.FOLD;
        }
        // Same running-total rule as in OnOperGameRes.
        if (Num > 0)
        {
            if (mCurrentAllPotNum == 0)
            {
                mCurrentAllPotNum = GetCurrentPlayerTotalBet();
            }
            else
            {
                mCurrentAllPotNum += Num;
            }
        }
        if (isPlayingNow)
        {
            // Listeners receive -1 as the position when the main role acted, and the seat id
            // otherwise.
            if (isMainRole)
            {
                NotePalyerDeskInfoChange(mOper, mjetton, -1, isEndTrun, iMsgTime, bNeedReEvalMinRaise);
            }
            else
            {
                NotePalyerDeskInfoChange(mOper, mjetton, position, isEndTrun, iMsgTime, bNeedReEvalMinRaise);
            }
           
        }

    }

    //清除全部房间数据
    public void ClearData()
    {
        // Unlike CleanRoomInfo, this drops every room and every listener.
        SaveViewInfoAndWriteFile();
        CurrentRoomid = -1;
        CurrentShowRoomId = -1;
        mEveryPotPosID.Clear();
        mAllRoomInfo.Clear();
        mAllDeuceSevenInfo.Clear();
        mShowPokerPos.Clear();
        m_LasetRaiseNum = 0;
        m_HeightBlind = 0;
        m_ValidBetNum = 0;
        bCheckValid = false;
        mMainRoleInfoInRoom = null;
        m_lstAllReView.Clear();
        mQueuePlayerVolice.Clear();
        lstListener.Clear();
        m_lstTempReView.Clear();
        mAllPeopleLastVoices.Clear();
    }

    //是否已经发过手牌
    public bool IsShowPocker()
    {
        bool isResult = false;
        GameStatus mGameStatus = GetCurrentGameStatus();
        // True from PREFLOP on. This relies on GameStatus values increasing as the hand
        // progresses.
        if (mGameStatus >= GameStatus.PREFLOP)
        {
            isResult = true;
        }
        return isResult;
    }

    //主角色所在的位置
    public int PlayerMainIsSitDown()
    {
        // Needs mMainRoleInfoInRoom to be set. A result of -1 means the main role has no seat.
        int retIDX = -1;
        retIDX = mMainRoleInfoInRoom.position;
        return retIDX;
    }

    //服务器位置转换成客户端显示位置
    public int GetClientPosIdxByServerPosIdx(int playermainidx, int posid)
    {
        // Rotates seat ids so the main role's seat is shown as 0. Example: 9 seats, main role at
        // 3, seat 1 gives (1 + 9 - 3) % 9 = 7. If the main role is at seat 0 or not seated, ids
        // come back unchanged. Passing -1 reads the main role's seat, so mMainRoleInfoInRoom must
        // be set.
        int retIDX = 0;
        if (playermainidx == -1)
        {
            playermainidx = PlayerMainIsSitDown();
        }
        if (playermainidx == 0 || playermainidx == -1)
        {
            return posid;
        }
        int iSeatNum = GetCurrentRoomOptions().num;
        retIDX = (posid + iSeatNum - playermainidx) % iSeatNum;
        return retIDX;
    }

    public List<PosInfo> GetCurrentPosInfo()
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo != null)
        {
            return mRoomInfo.pos;
        }
        return null;
    }

    public PotInfo GetCurrentPotInfo()
    {
        // An empty PotInfo is returned only when there is no current room. Otherwise the stored
        // object itself is returned, so changes to it change the room.
        PotInfo mPotInfo = new PotInfo();
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return mPotInfo; }
        return mRoomInfo.potinfo;
    }

    public int GetAddRaisePotNum()
    {
        // A value of 0 is treated as not computed and replaced by the sum of all hand bets.
        if (mCurrentAllPotNum == 0)
        {
            mCurrentAllPotNum = GetCurrentPlayerTotalBet();
        }
        return mCurrentAllPotNum;
    }

    public int GetMinCarry()
    {
        return GetCurrentRoomOptions().small_buy;
    }

    //发牌 iRoleid != 0 表示查看牌
    public void OnDeal(int OperRoomID, GameProtocol.DealEnum mType, List<int> mcards, int iMsgTime, int iRoleid)
    {
        // A non-zero iRoleid is a card view. Only board cards of the room on screen are refreshed,
        // and listeners get OnPlayerCheckPoker. No street reset happens, and hand cards are
        // ignored.
        if (iRoleid != 0)
        {
            if (OperRoomID != CurrentRoomid) { return; }
            if (mType == DealEnum.HAND) { return; }
            RoomInfo mCheckRoomInfo = GetRoomInfoByRoomID(OperRoomID);
            if (mCheckRoomInfo == null || mCheckRoomInfo.potinfo == null) { return; }
            if (!RefreshPublicCards(mCheckRoomInfo, mType, mcards)) { return; }
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    item.OnPlayerCheckPoker(mType, mcards, iMsgTime, iRoleid);
                }
            }
            return;
        }

        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        if (CurrentRoomid == OperRoomID) { isPlayingNow = true; }
        if (mRoomInfo.potinfo == null)
        {
            mRoomInfo.potinfo = new PotInfo();
            mRoomInfo.potinfo.card.Clear();
        }
        // Hand cards start the hand: a STARTED room becomes RUNNING and the game moves to PREFLOP.
        // Only the main role's seat receives cards. Two or four are stored; a list of three fills
        // only the first two.
        if (mType == DealEnum.HAND)
        {
            if (mRoomInfo.baseinfo.status == RoomStatus.STARTED)
            {
                mRoomInfo.baseinfo.status = RoomStatus.RUNNING;
            }
            mRoomInfo.game.status = GameStatus.PREFLOP;
            //自己的手牌
            if (mcards.Count >= 2)
            {
                foreach (var item in mRoomInfo.pos)
                {
                    if (item.roleid_cur == AvatarUtility.GetPlayerID())
                    {
                        item.hand1 = mcards[0];
                        item.hand2 = mcards[1];
                        if (mcards.Count == 4)
                        {
                            item.hand3 = mcards[2];
                            item.hand4 = mcards[3];
                        }
                        break;
                    }
                }
            }
            if (isPlayingNow)
            {
                NotePockerInfoChange(mType, mcards, iMsgTime);
            }
            return;
        }

        //新一轮下注 清除本地自动操作
        isShowAudo = false;
        m_OperIdx = 0;
        m_OperType = CfgDef.AduoOper.NONE;
        m_AudoAddNum = 0;
        // Each new street starts from zero street totals. bet keeps the whole-hand total that the
        // pots are built from.
        ClearPosNum(mRoomInfo);
        // Raise tracking is reset and pots are recomputed only for the room on screen.
        if (isPlayingNow)
        {
            m_LasetRaiseNum = 0;
            m_HeightBlind = 0;
            m_ValidBetNum = 0;
            bCheckValid = false;
            ComputePot(mRoomInfo, false);
            foreach (var item in lstListener)
            {
                item.OnClearDeskRaise();
            }
        }
        if (mType == DealEnum.FLOP)
        {
            mRoomInfo.game.status = GameStatus.DEAL1;
        }
        else if (mType == DealEnum.TURN)
        {
            mRoomInfo.game.status = GameStatus.TURN;
        }
        else if (mType == DealEnum.RIVER)
        {
            mRoomInfo.game.status = GameStatus.RIVER;
        }
        // If the board update cannot be applied, processing stops here and listeners are not told.
        // The game status above has already moved on.
        if (!RefreshPublicCards(mRoomInfo, mType, mcards)) { return; }
        if (isPlayingNow)
        {
            NotePockerInfoChange(mType, mcards, iMsgTime);
        }
    }

    //刷新公牌
    private bool RefreshPublicCards(RoomInfo mRoomInfo, DealEnum mType, List<int> mcards)
    {
        // Applies a dealt street to the board. If the board holds fewer cards than the street
        // needs, the new cards are appended. If it already holds that street, the cards overwrite
        // it in place. Example: board [a,b,c] plus TURN [d] gives [a,b,c,d], and a second TURN [e]
        // gives [a,b,c,e]. Returns false when a replacement brings too few cards.
        List<int> lstCard = mRoomInfo.potinfo.card;
        if (mType == DealEnum.FLOP)
        {
            // Three or fewer cards on the board means the flop is laid down from scratch.
            if (lstCard.Count <= 3)
            {
                lstCard.Clear();
                lstCard.AddRange(mcards);
            }
            else if (mcards.Count >= 3)
            {
                lstCard[0] = mcards[0];
                lstCard[1] = mcards[1];
                lstCard[2] = mcards[2];
            }
            else
            {
                UnityEngine.Debug.Log("gong pai cuo wu");
                return false;
            }
        }
        else if (mType == DealEnum.TURN)
        {
            if (lstCard.Count <= 3)
            {
                lstCard.AddRange(mcards);
            }
            else if (mcards.Count != 0)
            {
                lstCard[3] = mcards[0];
            }
            else
            {
                UnityEngine.Debug.Log("trun cuo wu");
                return false;
            }
        }
        else if (mType == DealEnum.RIVER)
        {
            if (lstCard.Count <= 4)
            {
                lstCard.AddRange(mcards);
            }
            else if (mcards.Count != 0)
            {
                lstCard[4] = mcards[0];
            }
            else
            {
                UnityEngine.Debug.Log("river cuo wu");
                return false;
            }
        }
        return true;
    }

    private void ClearPosNum(RoomInfo mRoomInfo)
    {
        foreach (var item in mRoomInfo.pos)
        {
            item.num = 0;
        }
    }

    /// <summary>
    /// Splits the hand's chips into pots. Each seat's bet is its total for the whole hand. Distinct
    /// all-in totals are sorted and turned into layer sizes. Every seat pays into each layer up to
    /// that layer's size, and whatever is left forms the last pot. Example: A is all-in for 100, B
    /// all-in for 300, and C bet 500. The layers are 100 and 200. Pot 0 = 100+100+100 = 300, pot 1
    /// = 0+200+200 = 400, and C's remaining 200 forms the last pot, so potinfo.pot becomes [300,
    /// 400, 200].
    /// </summary>
    private void ComputePot(RoomInfo mRoomInfo,bool isEndGame = false)
    {
        RoomInfo mGameRoomInfo = mRoomInfo;
        if (mGameRoomInfo == null) { return; }
        if (mGameRoomInfo.potinfo == null) { mGameRoomInfo.potinfo = new PotInfo(); }
        // The seat lists per pot (mEveryPotPosID) are rebuilt only when isEndGame is true. Calls
        // made during the hand leave them untouched and only refresh potinfo.pot.
        if (isEndGame)
        {
            mEveryPotPosID.Clear();
        }
        List<CfgDef.PosAndBet> tempLstPosBet = new List<PosAndBet>();
        tempLstPosBet.Clear();
        List<int> tempAllInLsit = new List<int>();//保存过滤后的All in 的数字用作边池分配
        tempAllInLsit.Clear();
        int iTotalBet = 0;
        foreach (var item in mGameRoomInfo.pos)
        {
            // Only distinct values are kept, so two players all-in for the same total share one
            // layer.
            if (item.bet > 0 && item.isallin && !tempAllInLsit.Contains(item.bet))
            {
                tempAllInLsit.Add(item.bet);
            }
            if (item.bet > 0)
            {
                PosAndBet mPosAndBet = new PosAndBet();
                mPosAndBet.m_iPosID = item.posid;
                mPosAndBet.m_iPosBet = item.bet;
                tempLstPosBet.Add(mPosAndBet);
                iTotalBet += item.bet;
            }
        }
        // With no all-in there is a single pot of all bets. At the end of a hand, every seat with
        // chips in is listed for pot 0, folded or not, and m_iBet is not set for it.
        if (tempAllInLsit.Count == 0)
        {
            mGameRoomInfo.potinfo.pot.Clear();
            mGameRoomInfo.potinfo.pot.Add(iTotalBet);
            if (isEndGame)
            {
                if (mEveryPotPosID.ContainsKey(0))
                {
                    mEveryPotPosID[0].ClearDate();
                }
                else
                {
                    mEveryPotPosID[0] = new EveryPotBetAndPosID();
                }
                foreach (var item in tempLstPosBet)
                {
                    mEveryPotPosID[0].lstPosID.Add(item.m_iPosID);
                }
            }
        }
        else
        {
            tempAllInLsit.Sort();
            //需要分配多个边计算每个边池大小
            List<int> tempPotList = new List<int>();
            tempPotList.Clear();
            // Layer sizes are the gaps between consecutive sorted all-in totals. For example,
            // [100, 300, 350] gives [100, 200, 50].
            for (int i = 0; i < tempAllInLsit.Count; i++)
            {
                if (i == 0)
                {
                    //第一个为主池
                    tempPotList.Add(tempAllInLsit[i]);
                }
                else
                {
                    tempPotList.Add(tempAllInLsit[i] - tempAllInLsit[i - 1]);
                }
            }
            //计算每个池子需要的输
            int[] tempPot = new int[tempPotList.Count + 1];
            for (int i = 0; i < tempPotList.Count; i++)
            {
                List<int> tempPosList = null;
                if (isEndGame)
                {
                    if (mEveryPotPosID.ContainsKey(i))
                    {
                        mEveryPotPosID[i].ClearDate();
                        tempPosList = mEveryPotPosID[i].lstPosID;
                        mEveryPotPosID[i].m_iBet = tempPotList[i];
                    }
                    else
                    {
                        EveryPotBetAndPosID mEveryPotBetAndPosID = new EveryPotBetAndPosID();
                        mEveryPotBetAndPosID.m_iBet = tempPotList[i];
                        tempPosList = mEveryPotBetAndPosID.lstPosID;
                        mEveryPotPosID.Add(i, mEveryPotBetAndPosID);
                    }
                }
                // Seats are drained layer by layer, so m_iPosBet holds only what is not yet
                // assigned, and a seat adds at most the layer size. Folded seats still add their
                // chips but are not recorded as members of the pot.
                for (int j = 0; j < tempLstPosBet.Count; j++)
                {
                    //根据顺序依次填补边池数据
                    if (tempLstPosBet[j].m_iPosBet <= tempPotList[i])
                    {
                        if(tempPosList != null && tempLstPosBet[j].m_iPosBet > 0 && GetPosInfoByPosID(tempLstPosBet[j].m_iPosID, mGameRoomInfo.roomid).roleStatus != RoleStatus.FOLD)
                        {
                            tempPosList.Add(tempLstPosBet[j].m_iPosID);
                        }
                        tempPot[i] += tempLstPosBet[j].m_iPosBet;
                        tempLstPosBet[j].m_iPosBet = 0;
                    }
                    else
                    {
                        if(tempPosList != null && tempLstPosBet[j].m_iPosBet > 0 && GetPosInfoByPosID(tempLstPosBet[j].m_iPosID, mGameRoomInfo.roomid).roleStatus != RoleStatus.FOLD)
                        {
                            tempPosList.Add(tempLstPosBet[j].m_iPosID);
                        }
                        tempPot[i] += tempPotList[i];
                        tempLstPosBet[j].m_iPosBet -= tempPotList[i];
                    }
                }
            }
            // tempPot has one slot more than there are layers; that last slot collects the chips
            // above the largest all-in. Its entry in mEveryPotPosID gets no m_iBet and is removed
            // again when no unfolded seat has chips left in it.
            int iIdx = tempPot.Length - 1;
            tempPot[iIdx] = 0;
            List<int> tempIdxPosList = null;
            if (isEndGame)
            {
                if (mEveryPotPosID.ContainsKey(iIdx))
                {
                    mEveryPotPosID[iIdx].ClearDate();
                    tempIdxPosList = mEveryPotPosID[iIdx].lstPosID;
                }
                else
                {
                    EveryPotBetAndPosID mEveryPotBetAndPosID = new EveryPotBetAndPosID();
                    tempIdxPosList = mEveryPotBetAndPosID.lstPosID;
                    mEveryPotPosID.Add(iIdx, mEveryPotBetAndPosID);
                }
            }
            //剩余下的侧池底注做为总池
            for (int i = 0; i < tempLstPosBet.Count; i++)
            {
                if(tempIdxPosList != null && tempLstPosBet[i].m_iPosBet > 0 && GetPosInfoByPosID(tempLstPosBet[i].m_iPosID, mGameRoomInfo.roomid).roleStatus != RoleStatus.FOLD)
                {
                    tempIdxPosList.Add(tempLstPosBet[i].m_iPosID);
                }
                tempPot[tempPot.Length - 1] += tempLstPosBet[i].m_iPosBet;
            }
            if(tempIdxPosList != null && tempIdxPosList.Count == 0)
            {
                if (mEveryPotPosID.ContainsKey(iIdx))
                {
                    mEveryPotPosID.Remove(iIdx);
                }
            }
            // Zero entries are skipped. When nobody bet beyond the largest all-in, potinfo.pot
            // therefore has one entry fewer than tempPot.
            mGameRoomInfo.potinfo.pot.Clear();
            for (int i = 0; i < tempPot.Length; i++)
            {
                //最后一个会空
                if (tempPot[i] > 0)
                {
                    mGameRoomInfo.potinfo.pot.Add(tempPot[i]);
                }
            }
        }


    }

    //通知玩家位置改变
    private void NotePlayerListChange(int ibefore, int iafter,int iMsgTime)
    {
        foreach (var info1 in lstListener)
        {
            info1.OnPlayerListChange(ibefore, iafter, iMsgTime);
        }
    }
    private void NotePalyerDeskInfoChange(OperType mOper, RoleInfoInRoom mPlayerDeskInfo, int mposition,bool isEnd, int iMsgTime, bool bBet = false)
    {
        // At the end of a round nobody is to act. iCurrOperPosIDX is therefore cleared before
        // listeners run, and isMainRoleOper reads false during their callbacks.
        if (isEnd)
        {
            iCurrOperPosIDX = -1;
        }
        foreach (var info1 in lstListener)
        {
            info1.OnRoleDeakInfoChange(mOper, mPlayerDeskInfo, mposition, isEnd, iMsgTime, bBet);
        }
    }

    private void NotePlayerSitDown(int iMsgTime, RoleInfoInRoom mPlayerDeskInfo, PosInfo mChangePosInfo,int mposition = -1,bool isMainRole = true)
    {
        foreach (var info1 in lstListener)
        {
            info1.OnPlayerSitDown(mPlayerDeskInfo, mChangePosInfo, mposition, isMainRole, iMsgTime);
        }
    }

    private void NotePockerInfoChange(DealEnum mType, List<int> mcards,int iMsgTime)
    {
        foreach (var info1 in lstListener)
        {
            if (info1 != null)
            {
                info1.OnPockerChange(mType, mcards, iMsgTime);
            }
        }
    }

    public void NoteCreaterOption(int OperRoomID,OperTypeByHouseOwner mOper,bool isCreater = false)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        if (OperRoomID == CurrentRoomid) { isPlayingNow = true; }
        switch (mOper)
        {
            case OperTypeByHouseOwner.START:
                {
                    mRoomInfo.baseinfo.status = RoomStatus.STARTED;
                    mRoomInfo.baseinfo.starttime = Singleton<ServerTime>.Instance.CurServerTime;
                }
                break;
            case OperTypeByHouseOwner.END:
                //当前显示进入游戏(待用保存干掉房间)
                mRoomInfo.baseinfo.status = RoomStatus.ENDED;
                // The room has ended, so pending replays are written to disk now.
                SaveViewInfoAndWriteFile();
                break;
            case OperTypeByHouseOwner.STOP:
                mRoomInfo.baseinfo.status = RoomStatus.CLOSED;
                break;
            case OperTypeByHouseOwner.RESUME:
                mRoomInfo.baseinfo.status = RoomStatus.RUNNING;
                break;
            case OperTypeByHouseOwner.DISBAND://房主解散房间直接把房间信息删掉
                //1 任务室内清除 2 房间邀请列表清除 退出当前界面 
                Singleton<PlayerMain>.Instance.RemoveRoomTask(OperRoomID);
                Singleton<FriendMgr>.Instance.RemoveRoomListenList(OperRoomID);
                // Disbanding the room on screen resets the whole current-room state. For other
                // rooms, only their stored entries are removed.
                if (OperRoomID == CurrentRoomid)
                {
                    CleanRoomInfo();
                }
                else
                {
                    if (mAllRoomInfo.ContainsKey(OperRoomID)){
                        mAllRoomInfo.Remove(OperRoomID);
                    }
                    if (mAllDeuceSevenInfo.ContainsKey(OperRoomID))
                    {
                        mAllDeuceSevenInfo.Remove(OperRoomID);
                    }
                    if (mShowPokerPos.ContainsKey(CurrentRoomid))
                    {
                        mShowPokerPos.Remove(CurrentRoomid);
                    }
                }
                break;
            case OperTypeByHouseOwner.VOICE_OFF:
                mRoomInfo.option.voice = false;
                break;
            case OperTypeByHouseOwner.VOICE_ON:
                mRoomInfo.option.voice = true;
                break;
            case OperTypeByHouseOwner.STRANGER_OFF:
                mRoomInfo.option.stranger = true;
                break;
            case OperTypeByHouseOwner.STRANGER_ON:
                mRoomInfo.option.stranger = false;
                break;
            default:
                break;
        }

        if (isPlayingNow)
        {
            for (int i = 0; i < lstListener.Count;i++ )
            {
                if (lstListener[i] != null)
                {
                    lstListener[i].OnCreaterOption(mOper,isCreater);
                }
            }
        }
    }

    //其他玩家或是自己进入游戏
    public void OnEnterRoom(int OperRoomID, GameProtocol.RoomInfo minfo)
    {
        // Only the first role in minfo is used. An existing entry with the same id is removed
        // first, so no second entry for that id is added.
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        if (minfo.roleinfo == null || minfo.roleinfo.Count < 1) { return; }
        RoleInfoInRoom oldInfo = null;
        //找到盘内已存在玩家数据;
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == minfo.roleinfo[0].id)
            {
                oldInfo = item;
                break;
            }
        }
        if (oldInfo != null)
        {
            mRoomInfo.roleinfo.Remove(oldInfo);
        }
        mRoomInfo.roleinfo.Add(minfo.roleinfo[0]);
        if (OperRoomID == CurrentRoomid)
        {
            foreach (var item1 in lstListener)
            {
                item1.OnOtherPlayerEnterGame();
            }
        }
    }

    /// <summary>
    /// 通知当前请求房间信息
    /// </summary>
    public void OnBroadcastRoomInfo(int OperRoomID,int mtype, GameProtocol.RoomInfo minfo, GameProtocol.WhyBroadcast why, int iMsgTime)
    {
        //清除本地自动操作
        isShowAudo = false;
        m_OperIdx = 0;
        m_OperType = CfgDef.AduoOper.NONE;
        m_AudoAddNum = 0;

        //清除边池分配信息(可能出现最后广播)
        mEveryPotPosID.Clear();
        // Pending replays are written out before the broadcast replaces the room state.
        SaveViewInfoAndWriteFile();

        iCurrOperPosIDX = -1;
        if (mAllDeuceSevenInfo.ContainsKey(OperRoomID))
        {
            mAllDeuceSevenInfo.Remove(OperRoomID);
        }
        if (mShowPokerPos.ContainsKey(CurrentRoomid))
        {
            mShowPokerPos.Remove(CurrentRoomid);
        }
        // mtype is a bit mask that selects which parts of minfo to apply: bit 0 is baseinfo, bit 1
        // potinfo, bit 2 option, bit 3 roleinfo, bit 4 pos and bit 5 game. For example, mtype 48
        // (bits 4 and 5) replaces only the seats and the game state.
        int[] arri = new int[6];
        int ibit = 1;
        arri[0] = ibit & mtype;
        arri[1] = (ibit << 1) & mtype;
        arri[2] = (ibit << 2) & mtype;
        arri[3] = (ibit << 3) & mtype;
        arri[4] = (ibit << 4) & mtype;
        arri[5] = (ibit << 5) & mtype;
        if(arri.Length < 6)
        {
            return;
        }
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isPlayingNow = false;
        // For the room on screen, the valid-bet reference and the short all-in flag are reset, and
        // running game animations are stopped, before the new state is applied.
        if (OperRoomID == CurrentRoomid) { isPlayingNow = true; m_ValidBetNum = 0; bCheckValid = false; AvatarUtility.StopGameAnmi();}
        bool isNeedRushInfo = false;

        mRoomInfo.baseinfo.status = RoomStatus.RUNNING;//主要手动广播必须是正在游戏中
        if (arri[1] > 0)
        {
            mRoomInfo.potinfo = minfo.potinfo;
            if (isPlayingNow)
            {
                foreach (Listener iter in lstListener)
                {
                    iter.OnInitPotInfo(minfo.potinfo);
                }
            }
        }
        if(mRoomInfo.potinfo == null)
        {
            mRoomInfo.potinfo = new PotInfo();
            mRoomInfo.potinfo.card.Clear();
            mRoomInfo.potinfo.pot.Clear();
        }
        if (arri[2] > 0)
        {
            mRoomInfo.option = minfo.option;
        }
        if (arri[3] > 0)
        {
            // Roles are merged by id. A known role is removed and the new entry appended; an
            // unknown one is simply appended. Roles missing from the broadcast are kept.
            foreach(var item in minfo.roleinfo)
            {
                RoleInfoInRoom tempMyDelet = null;
                foreach (var tempitem in mRoomInfo.roleinfo)
                {
                    if (tempitem.id == item.id)
                    {
                        tempMyDelet = tempitem;
                        break;
                    }
                }
                if (tempMyDelet == null)
                {
                    mRoomInfo.roleinfo.Add(item);
                }
                else
                {
                    mRoomInfo.roleinfo.Remove(tempMyDelet);
                    mRoomInfo.roleinfo.Add(item);
                }
                if (item.id == AvatarUtility.GetPlayerID())
                {
                    mMainRoleInfoInRoom = item;
                }
            }
            if (isPlayingNow)
            {
                isNeedRushInfo = true;
            }
        }
        // The dealer seat before the update is captured, so listeners can be told where it moved
        // from.
        int iOldDeler = GetDelerPosID();
        int iDelerID = -1;
        if (arri[4] > 0)
        {
            // A new seat list resets the opening level to the largest street total in it. The
            // minimum raise is one big blind, or half the opening level once that level is at
            // least two big blinds. Example with big blind 20: a top bet of 80 gives 80 / 20 = 4,
            // so the minimum raise is 40. A top bet of 30 gives 1, so it stays 20.
            mRoomInfo.pos.Clear();
            iInitMaxNum = 0;//初始化最大底注为0
            foreach (var item in minfo.pos)
            {
                mRoomInfo.pos.Add(item);
                if(item.num > iInitMaxNum)
                {
                    iInitMaxNum = item.num;
                }
            }
            m_HeightBlind = iInitMaxNum;
            m_ValidBetNum = iInitMaxNum;
			int ibbnum = m_LasetRaiseNum = GetRoomBigBlind();
            int iBetNum = iInitMaxNum / ibbnum;
            if(iBetNum > 1)
            {
                m_LasetRaiseNum = iInitMaxNum / 2;
            }
			if (isPlayingNow)
			{
				isNeedRushInfo = true;
			}
        }
        if (arri[5] > 0)
        {
            mRoomInfo.game = minfo.game;
			if (isPlayingNow)
			{
				isNeedRushInfo = true;
			}
        }
        // baseinfo is applied after every other part. A NOT_IN_FLOW broadcast therefore leaves the
        // new pot, options, roles, seats and game in place before it returns early. That early
        // return also skips the pot-total refresh and the player-list notification.
        if (arri[0] > 0)//主要广播
        {
            mRoomInfo.baseinfo = minfo.baseinfo;
            if (isPlayingNow)
            {
                if(mRoomInfo.potinfo != null)
                {
                    mRoomInfo.potinfo.card.Clear();
                    mRoomInfo.potinfo.pot.Clear();
                }
                //流程不对时 重置,主要防止盲注位置比服务器慢一步
                if(why == GameProtocol.WhyBroadcast.NOT_IN_FLOW)
                {
                    foreach (var item in mRoomInfo.pos)
                    {
                        item.isallin = false;
                        item.hand1 = -1;
                        item.hand2 = -1;
                    }
                    foreach (Listener iter in lstListener)
                    {
                        iter.OnGameStatusError(mRoomInfo.baseinfo.status);
                    }
                    return;
                }
             
            }
        }
        mCurrentAllPotNum = GetCurrentPlayerTotalBet();

        // Listeners are told only when roles, seats or the game changed for the room on screen. If
        // there is no dealer seat, nobody is notified.
        if (isNeedRushInfo)
        {
            iDelerID = GetDelerPosID();
            if (iDelerID == -1)
            {
                LogMgr.Log(128u, "Not Find Dealer---------");
                return;
            }
            NotePlayerListChange(iOldDeler, iDelerID, iMsgTime);
        }
    }

    /// <summary>
    /// 通知房间玩家操作
    /// </summary>
    /// <param name="OperRoomID"></param>
    /// <param name="OperRoleID"></param>
    /// <param name="mtype"></param>
    public void OnOperOption(int OperRoomID,int OperRoleID, GameProtocol.OptionType mtype, int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        bool isMainRole = false;
        bool isPlayingNow = false; ;
        int iTempRoleiID = -1;
        // An OperRoleID of -1 stands for the main role.
        if (OperRoleID == -1)
        {
            isMainRole = true;
            iTempRoleiID = AvatarUtility.GetPlayerID();
        }
        else
        {
            if (OperRoleID == AvatarUtility.GetPlayerID())
            {
                isMainRole = true;
            }
            else
            {
                isMainRole = false;
            }
            iTempRoleiID = OperRoleID;
        }
        if (OperRoomID == CurrentRoomid) { isPlayingNow = true; }
        //非我操作且游戏出于洗牌阶段，不处理，服务器会广播房间数据
        //玩家是否发过牌
        bool IsPlayerHandPoker = false;
        int iOperPosID = -1;
        // IsPlayerHandPoker is set only for an ACTIVE seat while the room is RUNNING or CLOSED and
        // the numeric game status is at least 2 and not ENDED. Only then does leaving affect the
        // betting round.
        PosInfo curPosinfo = GetPosInfoByRoleID(mRoomInfo, iTempRoleiID);
        if (curPosinfo != null)
        {
            if (curPosinfo.roleStatus == RoleStatus.ACTIVE)
            {
                if (GetCurrentRoomStatus() == RoomStatus.RUNNING || GetCurrentRoomStatus() == RoomStatus.CLOSED)
                {
                    if ((int)GetCurrentGameStatus() >= 2 && GetCurrentGameStatus() != GameStatus.ENDED)
                    {
                        IsPlayerHandPoker = true;
                    }
                }
            }
            iOperPosID = curPosinfo.posid;
        }
        bool isEndTrun = false;
        //玩家自己站起走出房间，自己不处理
        switch (mtype)
        {
            case OptionType.LEAVE:
                {
                    //我主动退出游戏
                    if (isMainRole)
                    {
                        // Leaving clears the remembered last-sat-down room if it is this one.
                        ReCordCurSitDownRoomID(OperRoomID, mRoomInfo.baseinfo.invitation);
                    }
                    // This is evaluated before the seat is cleared below, so the leaving seat
                    // still counts as ACTIVE. If it was the seat to act, the round is checked as a
                    // fold at that seat. Otherwise the check is only whether enough players
                    // remain.
                    if (isPlayingNow && IsPlayerHandPoker)
                    {
                        if (iOperPosID == iCurrOperPosIDX)
                        {
                            isEndTrun = isEndCurrentTrun(iOperPosID, OperType.FOLD);
                        }
                        else
                        {
                            isEndTrun = isEnoughPlayer(OperType.FOLD);
                        }
                        
                    }
                    if (iOperPosID != -1)
                    {
                        ReSetStraddleStatus(mRoomInfo);
                    }
                    //清除某个角色盘外信息(可能没有该角色)
                    RoleInfoInRoom mRoleInfo = UpdateRoleInfo(OperRoomID, iTempRoleiID, RoleWhere.OUTSIDE);
                    //站起
                    CleanPosInfo(curPosinfo, iTempRoleiID);
                    if (isPlayingNow)
                    {
                        if (IsPlayerHandPoker)
                        {
                            int istart = iOperPosID;
                            // A position of -1 tells listeners it is the main role, the same
                            // convention as in OnOperGame.
                            if (isMainRole) { istart = -1; }
                            if (mRoleInfo != null)
                            {
								NotePalyerDeskInfoChange(OperType.FOLD, mRoleInfo, istart, isEndTrun, iMsgTime);
							}
						}
						NotePlayerStautusChange(mtype, isMainRole, OperRoleID, iOperPosID);
					}
					
				}
				break;
			case OptionType.SIT_OUT:
				{
					if (curPosinfo != null)
					{
						RoleStatus mCurRoleStatus = curPosinfo.roleStatus;
						if (mCurRoleStatus != RoleStatus.ACTIVE || mCurRoleStatus != RoleStatus.FOLD)
						{
							//更新盘内玩家信息
							UpdatePosStatus(curPosinfo, iTempRoleiID, PosStatus.WAITING);
                            // kp_time records when the seat went to WAITING; WAIT sets it back to
                            // 0.
                            curPosinfo.kp_time = Singleton<ServerTime>.Instance.CurServerTime;
							if (isPlayingNow)
							{
								NotePlayerStautusChange(mtype, isMainRole, OperRoleID, iOperPosID);
							}
							if (iOperPosID != -1)
							{
								ReSetStraddleStatus(mRoomInfo);
							}
						}
					}
				}
				break;
			case OptionType.BACK:
				{
					//我主动退出游戏
					if (isMainRole)
					{
						ReCordCurSitDownRoomID(OperRoomID, mRoomInfo.baseinfo.invitation);
					}
					if (isPlayingNow && IsPlayerHandPoker)
					{
						if (iOperPosID == iCurrOperPosIDX)
						{
							isEndTrun = isEndCurrentTrun(iOperPosID, OperType.FOLD);
						}
						else
						{
							isEndTrun = isEnoughPlayer(OperType.FOLD);
						}
					}
					if (iOperPosID != -1)
					{
						ReSetStraddleStatus(mRoomInfo);
					}
                    //清除某个角色盘外信息(可能没有该角色)
                    UpdatePosStatus(curPosinfo, iTempRoleiID, PosStatus.IDLE);
                    // BACK frees the seat but keeps the role listed as INGAME, whereas LEAVE marks
                    // it OUTSIDE.
                    RoleInfoInRoom mRoleInfo = UpdateRoleInfo(OperRoomID, iTempRoleiID, RoleWhere.INGAME);

                    if (isPlayingNow)
                    {
                        if (IsPlayerHandPoker)
                        {
                            int istart = iOperPosID;
                            if (isMainRole) { istart = -1; }
                            if (mRoleInfo != null)
                            {
								NotePalyerDeskInfoChange(OperType.FOLD, mRoleInfo, istart, isEndTrun, iMsgTime);
							}
						}
						NotePlayerStautusChange(mtype, isMainRole, OperRoleID, iOperPosID);
					}
					
				}
				break;
			case OptionType.WAIT:
				{
					UpdatePosStatus(curPosinfo, iTempRoleiID, PosStatus.OCCUPIED);
                    if (isMainRole)
                    {
                        PlayerPrefs.SetString("SY_PokerLastRoomID", OperRoomID.ToString() + mRoomInfo.baseinfo.invitation);
                        PlayerPrefs.Save();
                    }
                    curPosinfo.kp_time = 0;
                    if (iOperPosID != -1)
                    {
                        ReSetStraddleStatus(mRoomInfo);
                    }
                    if (isPlayingNow)
                    {
                        NotePlayerStautusChange(mtype, isMainRole, OperRoleID, iOperPosID);
                    }
                }
				break;
			default:
				break;
        }
    }

    //清除盘内角色信息
    private void CleanPosInfo(PosInfo temp,int moperroleid)
    {
        // roleid_pre is filled only once, and only while the seat has chips in the hand. The pot
        // thus keeps pointing at the player who put those chips in, even after the seat is
        // vacated.
        if (temp == null) { return; }
        temp.roleid_cur = 0;
        if (temp.roleid_pre == 0 && temp.bet != 0)
        {
            temp.roleid_pre = moperroleid;
        }
        temp.status = PosStatus.IDLE;
        temp.roleStatus = RoleStatus.NONE;
        temp.hand1 = -1;
        temp.hand2 = -1;
        temp.kp_time = 0;
    }

    //更新残局角色信息
    private RoleInfoInRoom UpdateRoleInfo(int OperRoomId, int roleid, RoleWhere mWhere)
    {
        RoleInfoInRoom mrolinfo = null;

        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomId);
        if (mRoomInfo == null) { return mrolinfo; }
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == roleid)
            {
                mrolinfo = item;
                break;
            }
        }
        if (mrolinfo != null)
        {
            mrolinfo.role_where = mWhere;
            mrolinfo.position = -1;
        }
        return mrolinfo;
    }

    //更新座位信息
    private void UpdatePosStatus(PosInfo mpos, int roleid, PosStatus mposstatus)
    {
        if (mpos == null) { return; }
        mpos.status = mposstatus;
        // Only IDLE frees the seat. WAITING and OCCUPIED change the status but keep the role and
        // the cards.
        if (mposstatus == PosStatus.IDLE)
        {
            mpos.roleStatus = RoleStatus.NONE;
            mpos.roleid_cur = 0;
            if (mpos.roleid_pre == 0 && mpos.bet != 0)
            {
                mpos.roleid_pre = roleid;
            }
            mpos.hand2 = -1;
            mpos.hand1 = -1;
            mpos.kp_time = 0;
        }
    }

    private void NotePlayerStautusChange(GameProtocol.OptionType mtype, bool isMainRole, int mOperRoleid, int mPosID,bool isNote = false)
    {
        for (int i = 0; i < lstListener.Count; i++)
        {
            if (lstListener[i] != null)
            {
                lstListener[i].OnRoleOper(mtype, isMainRole, mOperRoleid, mPosID, isNote);
            }
        }
    }

    //获得游戏空位最前面一个的 posid
    public int GetCurrentOpertionPos()
    {
        // Returns the first ACTIVE, not all-in seat after the last straddle, or after the big
        // blind when there is no straddle. If no seat qualifies, the straddle or big blind seat
        // itself is returned. Seat ids are used as indexes into pos and converted back to posid at
        // the end.
        int posid = -1;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null){return posid;}
        //找到第一个操作者之前
        int startPosID = GetLastStraddlePosID();
        if (startPosID == -1)
        {
            startPosID = GetBigBlindPostion();
        }
        posid = startPosID;
        for (int i = startPosID + 1; i <= mRoomInfo.pos.Count + startPosID; i++)
        {
            int tempi = i % mRoomInfo.pos.Count;
            if (mRoomInfo.pos[tempi].roleid_cur != 0 && mRoomInfo.pos[tempi].roleStatus == GameProtocol.RoleStatus.ACTIVE)
            {
                if (!mRoomInfo.pos[tempi].isallin)
                {
                    //获得第一个操作玩家
                    posid = tempi;
                    break;
                }
            }
        }
        posid = mRoomInfo.pos[posid].posid;

        return posid;
    }

    //获得下一个可操作玩家
    public int GetNextOperPos(int mCurentID)
    {
        // Returns the pos index of the next ACTIVE seat with a role that is not all-in. The search
        // runs clockwise from mCurentID and ends at mCurentID itself. Returns -1 when there is
        // none.
        int posid = -1;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return posid; }
        for (int i = 1; i <= mRoomInfo.pos.Count; i++)
        {
            int tempi = (mCurentID + i) % mRoomInfo.pos.Count;
            if (mRoomInfo.pos[tempi].roleid_cur != 0 && mRoomInfo.pos[tempi].roleStatus == GameProtocol.RoleStatus.ACTIVE)
            {
                if (!mRoomInfo.pos[tempi].isallin)
                {
                    posid = tempi;
                    break;
                }
            }
        }
        return posid;
    }
    /// <summary>
    /// Returns the first ACTIVE, not all-in seat with a role, clockwise after the dealer.
    /// </summary>
    public int GetBankNextOper()
    {
        //end game 
        int posid = -1;
        RoomInfo mRoomInfo = mAllRoomInfo[CurrentRoomid];
        if (mRoomInfo == null) { return posid; }
        int idealerid = GetDelerPosID();
        for (int i = 1; i <= mRoomInfo.pos.Count; i++)
        {
            int tempi = (idealerid + i) % mRoomInfo.pos.Count;
            if (mRoomInfo.pos[tempi].roleStatus == GameProtocol.RoleStatus.ACTIVE && !mRoomInfo.pos[tempi].isallin && mRoomInfo.pos[tempi].roleid_cur != 0)
            {
                posid = tempi;
                break;
            }
        }
        return posid;
    }
    /// <summary>
    /// Finds the last seat to act after the flop. This is the first ACTIVE, not all-in seat
    /// counter-clockwise from the dealer, starting with the dealer's own seat. Seats without a
    /// current role are not excluded here.
    /// </summary>
    public int GetLasePosID()
    {
        //end game 
        int posid = -1;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return posid; }
        int idealerid = GetDelerPosID();
        for (int i = 0; i < mRoomInfo.pos.Count; i++)
        {
            int tempi = (idealerid + mRoomInfo.pos.Count - i) % mRoomInfo.pos.Count;
            if (mRoomInfo.pos[tempi].roleStatus == GameProtocol.RoleStatus.ACTIVE && !mRoomInfo.pos[tempi].isallin)
            {
                posid = tempi;
                break;
            }
        }
        return posid;
    }
    /// <summary>
    /// Finds the last seat to act before the flop. This is the last straddle seat (else the big
    /// blind) or the nearest ACTIVE, not all-in seat counter-clockwise from it. If none qualifies,
    /// that straddle or big blind id is returned.
    /// </summary>
    public int GetFirstTrunLastPosID()
    {
        //end game 
        int posid = -1;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return posid; }
        posid = GetLastStraddlePosID();
        if (posid == -1)
        {
            posid = GetBigBlindPostion();
        }
        for (int i = 0; i < mRoomInfo.pos.Count; i++)
        {
            int tempi = (posid + mRoomInfo.pos.Count - i) % mRoomInfo.pos.Count;
            if (mRoomInfo.pos[tempi].roleid_cur != 0 && mRoomInfo.pos[tempi].roleStatus == GameProtocol.RoleStatus.ACTIVE && !mRoomInfo.pos[tempi].isallin)
            {
                posid = tempi;
                break;
            }
        }
        return posid;
    }

    //是否结束本轮活跃玩家的下一次操作
    public bool isEndCurrentTrun(int Posid, OperType mOper)
    {
        // Decides whether the betting round ends after seat Posid acts with mOper. A Posid of -1,
        // a missing room or an ended game all count as ended. Candidates are ACTIVE seats that are
        // not all-in, plus all-in seats that have matched m_HeightBlind. A folding seat is left
        // out of the candidates.
        if(Posid == -1)
        {
            return true;
        }
        bool retResult = false;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return true; }
        if(mRoomInfo.game.status == GameStatus.ENDED)
        {
            return true;
        }
        List<PosInfo> tempListPos = new List<PosInfo>();
        tempListPos.Clear();
        int iRunPlayerNum = 0;//活跃玩家数量
        int iNoAllInPLayerNum = 0;
        foreach (var item in mRoomInfo.pos)
        {
            if ((item.roleStatus == RoleStatus.ACTIVE && !item.isallin) || (item.roleStatus == RoleStatus.ACTIVE && item.isallin && item.num >= m_HeightBlind))
            {
                if (mOper != OperType.FOLD)
                {
                    tempListPos.Add(item);
                }
                else
                {
                    if (item.posid != Posid)
                    {
                        tempListPos.Add(item);
                    }
                }
            }
            if (item.roleStatus == RoleStatus.ACTIVE)
            {
                iRunPlayerNum += 1;
                if (!item.isallin)
                {
                    iNoAllInPLayerNum += 1;
                }
            }
        }
        // For a fold, the folder is still counted as ACTIVE, so two or fewer means at most one
        // player is left. The folder is also taken out of the count of players who are not all-in.
        if (mOper == OperType.FOLD)
        {

            if (iRunPlayerNum <= 2)
            {
                return true;
            }
            else
            {
                iNoAllInPLayerNum -= 1;
            }
        }
        else
        {
            if (iRunPlayerNum <= 1)
            {
                return true;
            }
        }
        
        if(tempListPos.Count == 0)
        {
            return true;
        }
        else if(tempListPos.Count == 1)
        {

            // A single remaining candidate ends the round only once its street total has reached
            // the highest bet.
            if (tempListPos[0].num < m_HeightBlind)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        bool isSameNum = true;
        for (int i = 1; i < tempListPos.Count; i++)
        {
            if (tempListPos[i].num != tempListPos[i - 1].num)
            {
                isSameNum = false;
            }
        }
        if (!isSameNum) { return false; }
        // Equal totals with at most one player still able to act end the round early, because
        // nobody is left to respond.
        if (isSameNum && iNoAllInPLayerNum <= 1)//如果相同数字，但不大于1个人可以继续操作，则该轮提前结束
        {
            return true;
        }
        // After the flop, equal non-zero totals end the round. Equal zero totals (all checks) end
        // it only when Posid is the last seat to act, found counter-clockwise from the dealer.
        if (GetCurrentGameStatus() >= GameStatus.DEAL1)
        {
            if(isSameNum && tempListPos[0].num != 0)
            {
                retResult = true;
            }
            else if(isSameNum && tempListPos[0].num == 0 && GetLasePosID() == Posid )
            {
                retResult = true;
            }
        }
        else
        {
            // Before the flop, equal totals end the round only if someone went above the opening
            // level iInitMaxNum. Otherwise the big blind or last straddle seat (from
            // GetFirstTrunLastPosID) still has its turn, and the round ends only when that seat
            // acts.
            if(isSameNum && tempListPos[0].num != iInitMaxNum)
            {
                retResult = true;
            }
            else if (isSameNum && tempListPos[0].num == iInitMaxNum && GetFirstTrunLastPosID() == Posid)
            {
                retResult = true;
            }
        }
        return retResult;
    }

    public bool isShowCd()
    {
        bool retResult = false;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return retResult; }
        int iRunPlayerNum = 0;//活跃玩家数量
        bool isSamezeroNum = true;
        int ilastZeroNum = 0;
        foreach (var item in mRoomInfo.pos)
        {
            if (item.roleid_cur != 0 && item.roleStatus == RoleStatus.ACTIVE)
            {
                if (!item.isallin)
                {
                    iRunPlayerNum += 1;
                }
                if (item.num > 0)
                {
                    if (isSamezeroNum)
                    {
                        //非空位有底池值
                        if (ilastZeroNum == 0)
                        {
                            ilastZeroNum = item.num;
                        }
                        else
                        {
                            if (item.num != ilastZeroNum)
                            {
                                isSamezeroNum = false;
                            }
                        }
                    }
                }
            }
        }
        if (iRunPlayerNum > 1)
        {
            retResult = true;
        }
        if (iRunPlayerNum == 1)
        {
            if (isSamezeroNum)
            {
                retResult = false;
            }
            else
            {
                //只有一个玩家但是比别人下注要大
                retResult = true;
            }
        }
        return retResult;
    }

    public bool isEnoughPlayer(OperType mOper)
    {
        bool retResult = true;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return retResult; }
        int iRunPlayerNum = 0;//活跃玩家数量
        foreach (var item in mRoomInfo.pos)
        {
            if (item.roleid_cur != 0 && item.roleStatus == RoleStatus.ACTIVE)
            {
                if (!item.isallin)
                {
                    iRunPlayerNum += 1;
                }
                else
                {
                    //没输完
                    if(item.num >= m_HeightBlind)
                    {
                        iRunPlayerNum += 1;
                    }
                }
            }
        }
        int iBigNum = 1;
        if (mOper == OperType.FOLD)
        {
            iBigNum = 2;
        }
        if (iRunPlayerNum > iBigNum)
        {
            retResult = false;
        }
        return retResult;
    }

    //游戏一局结束，广播获胜玩家
    public void OnBroadcastSettle(int operRoomid, List<GameProtocol.SettltNode> result, int iMsgTime, int insurance_result)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(operRoomid);
        if (mRoomInfo == null) { return; }
        mRoomInfo.game.status = GameStatus.ENDED;
        // Passing true also fills the per-pot seat lists read by GetInPotRolePosidByPotID.
        ComputePot(mRoomInfo, true);
        //分数

        foreach (var item in mRoomInfo.roleinfo)
        {
            // Only roles that bought in and hold a seat are settled, matched to results by seat
            // number. Each gets its grade minus the insurance it bought. Example: jetton 1000,
            // grade 300 and insurance_buy 40 give 1260.
            if (item.total == 0 || item.position == -1) { continue; }
            GameProtocol.SettltNode node = new SettltNode();
            bool isfind = false;
            for (int i = 0; i < result.Count; i++)
            {
                if (item.position == result[i].posnum)
                {
                    node = result[i];
                    isfind = true;
                    break;
                }
            }
            if (isfind)
            {
                item.jetton += node.grade;
                item.jetton -= node.insurance_buy;
            }
        }
        mRoomInfo.baseinfo.insurance_score += insurance_result;
        iCurrOperPosIDX = -1;
        //玩牌在这个界面直接通知
        if (operRoomid == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                item.OnEndCurrentGame(result, iMsgTime, insurance_result);
            }
        }
    }

    public string GetCurRoomCreateName()
    {
        string strname = string.Empty;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return strname; }
        int iroleID = GetCreateID();
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iroleID)
            {
                strname = item.name;
                break;
            }
        }
        return strname;
    }

    public int GetCurRoomCreateIcon()
    {
        int idx = 0;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return idx; }
        int iroleID = GetCreateID();
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iroleID)
            {
                idx = item.icon;
                break;
            }
        }
        return idx;
    }

    //获得弃牌之前的玩家(即：有投注行为的玩家)
    public List<PosInfo> GetAllPlayerWhoHaveBet()
    {
        // Includes seats left mid-hand (roleid_pre set), seats with chips in the hand, and folded
        // seats that put no chips in.
        List<PosInfo> templst = new List<PosInfo>();
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return templst; }
        foreach (var item in mRoomInfo.pos)
        {
            if (item.roleid_pre != 0)
            {
                templst.Add(item);
            }
            else
            {
                if (item.bet == 0)
                {
                    if (item.roleStatus == RoleStatus.FOLD)
                    {
                        templst.Add(item);
                    }
                }
                else
                {
                    templst.Add(item);
                }
            }
        }
        return templst;
    }
    //获得本地存储路径
    public string GetLocalFileName()
    {
        // Replay files are named playerId_starttime_roomId under the persist path. An existing
        // file whose time part is within 2 of baseinfo.starttime is reused. Otherwise the exact
        // starttime is used for a new name. Returns an empty string without a current room.
        string retResult = string.Empty;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return retResult; }
        int ireview = 0;
        string strTemp = string.Empty;
        bool isHas = false;
        //找到附近新的
        for (int i = -2; i <= 2; i++)
        {
            ireview = mRoomInfo.baseinfo.starttime + i;
            strTemp = AvatarUtility.GetPlayerID() + "_" + ireview.ToString() + "_" + CurrentRoomid.ToString();
            string strTemp2 = UnityPlatformUtils.GetPersistPath() + TagDef.m_LocalFoldName + "/" + strTemp;
            if (System.IO.File.Exists(strTemp2))
            {
                isHas = true;
                retResult = strTemp2;
                break;
            }
        }
        if (isHas){return retResult;}
        retResult = UnityPlatformUtils.GetPersistPath() + TagDef.m_LocalFoldName + "/" + AvatarUtility.GetPlayerID() + "_" + mRoomInfo.baseinfo.starttime.ToString() + "_" + CurrentRoomid.ToString();
        return retResult;
    }

    //获得被拉到黑名单的玩家进入游戏
    public List<RoleInfoInRoom> GetEnterBlackList()
    {
        List<RoleInfoInRoom> templst = new List<RoleInfoInRoom>();
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return templst; }
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.ban == 0)
            {
                continue;
            }
            if ((item.ban & 1) > 0)
            {
                templst.Add(item);
            }
        }
        return templst;
    }

    //获得被拉到黑名单的玩家入座
    public List<RoleInfoInRoom> GetSitDownBlackList()
    {
        List<RoleInfoInRoom> templst = new List<RoleInfoInRoom>();
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return templst; }
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.ban == 0)
            {
                continue;
            }
            if ((item.ban & 2) > 0)
            {
                templst.Add(item);
            }
        }
        return templst;
    }

    //获得被拉到黑名单的玩家聊天
    public List<RoleInfoInRoom> GetTalkBlackList()
    {
        List<RoleInfoInRoom> templst = new List<RoleInfoInRoom>();
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return templst; }
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.ban == 0)
            {
                continue;
            }
            if ((item.ban & 4) > 0)
            {
                templst.Add(item);
            }
        }
        return templst;
    }

    //获得在游戏中玩 或是带入中有钱的玩
    public List<RoleInfoInRoom> GetAllPlayerWhoHaveTotal()
    {
        List<RoleInfoInRoom> templst = new List<RoleInfoInRoom>();
        RoomInfo mtemp = GetRoomInfoByRoomID();
        if (mtemp == null) { return templst; }
        foreach (var item in mtemp.roleinfo)
        {
            if (item.total > 0)
            {
                templst.Add(item);
            }
        }
        // Sorts by net result, best first: jetton minus total. During a hand, the chips the role
        // has bet are added back, so a bet in play is not counted as a loss. Example: jetton 80,
        // bet 20, total 100 ranks at 0, above jetton 90, total 100 at -10.
        templst.Sort(
            delegate(GameProtocol.RoleInfoInRoom a, GameProtocol.RoleInfoInRoom b)
            {
                //结算时，凉了的玩家排到最后
                if (Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.ENDED)
                {
                    return (b.jetton - b.total) - (a.jetton - a.total);
                }
                else
                {
                    int DB = GetRoleBetByRoleID(mtemp, b.id);
                    int DA = GetRoleBetByRoleID(mtemp, a.id);
                    //游戏过程中 凉了的玩家排在筹码相同的玩家前面
                    return (b.jetton + DB - b.total) - (a.jetton + DA - a.total);
                }
             }
            );
        return templst;
    }

    public int GetRoleBetByRoleID(RoomInfo mtemp,int Roleid)
    {
        // Seats a role has left (roleid_pre) are searched first, so chips a departed player left
        // in the pot are still credited. After that, the seat the role sits in is searched.
        // Returns 0 when neither is found.
        int idx = 0;
        if (mtemp == null) { return idx; }
        foreach (var item in mtemp.pos)
        {
            if (item.roleid_pre == 0) { continue; }
            if (item.roleid_pre == Roleid)
            {
                idx = item.bet;
                return idx;
            }
        }

        foreach (var item in mtemp.pos)
        {
            if (item.roleid_cur == 0) { continue; }
            if (item.roleid_cur == Roleid)
            {
                idx = item.bet;
                return idx;
            }
        }
        return idx;
    }

    public List<RoleInfoInRoom> GetAllPlayerWhoNotTotal(out int iNum)
    {
        List<RoleInfoInRoom> templst = new List<RoleInfoInRoom>();
        // iNum counts only those returned roles that are still INGAME.
        iNum = 0;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return templst; }
        foreach (var item in mRoomInfo.roleinfo)
        {
            //位置-1 或是带入筹码 0 属于想玩家
            if (item.total == 0 || item.position == -1)
            {
                templst.Add(item);
                if (item.role_where == RoleWhere.INGAME)
                {
                    iNum = iNum + 1;
                }
            }
        }
        return templst;
    }

    /// <summary>
    /// Applies a new ban mask to a role. Bit 1 blocks entering, bit 2 sitting down, and bit 4
    /// chatting, matching the Get...BlackList methods. The kind of change is taken from the bits
    /// that flipped.
    /// </summary>
    public void OnRoleInBlackList(int iOperRoomID, int iPlayerID, int iBan, bool isNote, int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomID);
        if (mRoomInfo == null) { return; }
        bool bSucceed = false;
        bool isPlayingNow = false;
        if (iOperRoomID == CurrentRoomid) { isPlayingNow = true; }
        int iOldBan = 0;
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iPlayerID)
            {
                iOldBan = item.ban;
                item.ban = iBan;
                break;
            }
        }
        // Only the changed bits decide the kind of change. Entry takes precedence over sitting,
        // and sitting over chat. 0x04 is a chat change, 0x02 or 0x06 a seat change, and any
        // pattern containing 0x01 an entry change. No change (0) leaves eType at NONE.
        int ixor = iBan ^ iOldBan;
        CfgDef.Enum_BlackListOper eType = CfgDef.Enum_BlackListOper.NONE;
        switch (ixor)
        {
            case 0x04:
                if ((iBan & 4) > 0)
                {
                    eType = CfgDef.Enum_BlackListOper.JZLT;
                }
                else
                {
                    eType = CfgDef.Enum_BlackListOper.HFLT;
                }
                break;
            case 0x02:
            case 0x06:
                if ((iBan & 2) > 0)
                {
                    eType = CfgDef.Enum_BlackListOper.JZRZ;
                }
                else
                {
                    eType = CfgDef.Enum_BlackListOper.HFRZ;
                }
                break;
            case 0x01:
            case 0x03:
            case 0x05:
            case 0x07:
                if ((iBan & 1) > 0)
                {
                    eType = CfgDef.Enum_BlackListOper.JZJR;
                }
                else
                {
                    eType = CfgDef.Enum_BlackListOper.HFRZ;
                }
                break;
        }

        // For the main role, an entry ban ends here with the room removed locally. For the room on
        // screen, chat and sit-permission notices only show a message and return.
        if (isNote && iPlayerID == AvatarUtility.GetPlayerID())
        {
            bSucceed = true;
            if (eType == CfgDef.Enum_BlackListOper.JZJR)
            {
                ReCordCurSitDownRoomID(iOperRoomID, mRoomInfo.baseinfo.invitation);
                if (isPlayingNow)
                {
                    CleanRoomInfo();
                    //提示
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000105, "您已经被房主请离房间"));
                    UIGame mUIGame = UIFormManager.GetForm<UIGame>();
                    if (mUIGame)
                    {
                        mUIGame.OnCloseUi();
                    }
                    return;
                }
                else
                {
                    //玩牌后台直接清掉房间数据
                    if (mAllRoomInfo.ContainsKey(iOperRoomID))
                    {
                        mAllRoomInfo.Remove(iOperRoomID);
                    }
                    if (mAllDeuceSevenInfo.ContainsKey(iOperRoomID))
                    {
                        mAllDeuceSevenInfo.Remove(iOperRoomID);
                    }
                    if (mShowPokerPos.ContainsKey(CurrentRoomid))
                    {
                        mShowPokerPos.Remove(CurrentRoomid);
                    }
                    return;
                }
            }
            else if (eType == CfgDef.Enum_BlackListOper.JZLT && isPlayingNow)
            {
                HUDInfo.ShowErrorMsg(StringUtility.Localize(20000130, "你已经被房主禁止聊天"));
                foreach (var item in lstListener)
                {
                    if (item != null)
                    {
                        item.OnChangeTalkStatus();
                    }
                }
                return;
            }
            else if (eType == CfgDef.Enum_BlackListOper.HFLT && isPlayingNow)
            {
                HUDInfo.ShowErrorMsg(StringUtility.Localize(20000131, "你已经可以聊天了"));
                foreach (var item in lstListener)
                {
                    if (item != null)
                    {
                        item.OnChangeTalkStatus();
                    }
                }
                return;
            }
            else if (eType == CfgDef.Enum_BlackListOper.HFRZ && isPlayingNow)
            {
                HUDInfo.ShowErrorMsg(StringUtility.Localize(20000132, "你已经可以入座了"));
                return;
            }
            else if (eType == CfgDef.Enum_BlackListOper.JZRZ)
            {
                ReCordCurSitDownRoomID(iOperRoomID, mRoomInfo.baseinfo.invitation);
            }
        }
        bool isneedrefreash = false;
        int iOperPosID = -1;
        // Before the seat is cleared, this decides whether removing the player ends the round. The
        // rule is the same as for a leave in OnOperOption.
        PosInfo curPosinfo = GetPosInfoByRoleID(mRoomInfo, iPlayerID);
        if (curPosinfo != null)
        {
            if (curPosinfo.roleStatus == RoleStatus.ACTIVE)
            {
                if (GetCurrentRoomStatus() == RoomStatus.RUNNING || GetCurrentRoomStatus() == RoomStatus.CLOSED)
                {
                    if ((int)GetCurrentGameStatus() >= 2 && GetCurrentGameStatus() != GameStatus.ENDED)
                    {
                        isneedrefreash = true;
                    }
                }
            }
            iOperPosID = curPosinfo.posid;
        }
        bool isEndTrun = false;
        if (isPlayingNow)
        {
            if (eType == CfgDef.Enum_BlackListOper.JZJR || eType == CfgDef.Enum_BlackListOper.JZRZ)
            {
                if (isneedrefreash)
                {
                    if (iOperPosID == iCurrOperPosIDX)
                    {
                        isEndTrun = isEndCurrentTrun(iOperPosID, OperType.FOLD);
                    }
                    else
                    {
                        isEndTrun = isEnoughPlayer(OperType.FOLD);
                    }
                }
            }
        }
        RoleInfoInRoom rolinfo = null;
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iPlayerID)
            {
                item.ban = iBan;
                if (eType == CfgDef.Enum_BlackListOper.JZJR)
                {
                    item.position = -1;
                    item.role_where = RoleWhere.OUTSIDE;
                }
                else if (eType == CfgDef.Enum_BlackListOper.JZRZ)
                {
                    item.position = -1;
                }
                rolinfo = item;
                break;
            }
        }
        // Frees the seat the same way as CleanPosInfo does. roleid_pre keeps chips already in the
        // pot attributed to the removed player.
        if(curPosinfo != null)
        {
            if (eType == CfgDef.Enum_BlackListOper.JZJR || eType == CfgDef.Enum_BlackListOper.JZRZ)
            {
                curPosinfo.roleid_cur = 0;
                if (curPosinfo.roleid_pre == 0 && curPosinfo.bet != 0)
                {
                    curPosinfo.roleid_pre = iPlayerID;
                }

                curPosinfo.status = PosStatus.IDLE;
                curPosinfo.roleStatus = RoleStatus.NONE;
                curPosinfo.kp_time = 0;
            }
        }
        
        if (iOperPosID != -1)
        {
            if (eType == CfgDef.Enum_BlackListOper.JZJR || eType == CfgDef.Enum_BlackListOper.JZRZ)
            {
                ReSetStraddleStatus(mRoomInfo);
            }
        }
        if (isPlayingNow)
        {
            if (!isNote)
            {
                foreach (Listener iter in lstListener)
                {
                    if (iter != null)
                    {
                        if (eType == CfgDef.Enum_BlackListOper.JZJR || eType == CfgDef.Enum_BlackListOper.JZRZ)
                        {
                            iter.OnRushBlackList(1, rolinfo, isNote);
                        }
                        else
                        {
                            iter.OnRushBlackList(2, rolinfo, isNote);
                        }
                        
                    }
                }
            }
            // While cards are in play, listeners see the ban as a fold on that seat first. They
            // then see it as a LEAVE (entry ban) or a BACK (sit ban).
            if (eType == CfgDef.Enum_BlackListOper.JZJR)
            {
                if (isneedrefreash)
                {
					NotePalyerDeskInfoChange(OperType.FOLD, rolinfo, iOperPosID, isEndTrun, iMsgTime);
				}
                NotePlayerStautusChange(OptionType.LEAVE,bSucceed, iPlayerID, iOperPosID, isNote);
            }
            else if (eType == CfgDef.Enum_BlackListOper.JZRZ)
            {
                if (isneedrefreash)
                {
					NotePalyerDeskInfoChange(OperType.FOLD, rolinfo, iOperPosID, isEndTrun, iMsgTime);
				}
                NotePlayerStautusChange(OptionType.BACK,bSucceed, iPlayerID, iOperPosID, isNote);
            }
        }
    }

    //加时  posid == -1 手动加时重置动画 posit != -1 表示自动加时不需要重置动画
    public void OnAddTimes(int iOperRoomid, int itimes,int posid = -1)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomid);
        if (mRoomInfo == null) {return;}
        // Only a manual extension (posid -1) increases the main role's delayednum. Automatic
        // extensions reach listeners with -1 as the count.
        if (posid == -1)
        {
            foreach (var item in mRoomInfo.roleinfo)
            {
                if (item.id == AvatarUtility.GetPlayerID())
                {
                    item.delayednum+=1;
                    break;
                }
            }
        }
        if (iOperRoomid == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    if (posid == -1)
                    {
                        item.OnAddTimesOper(mMainRoleInfoInRoom.delayednum, itimes, posid);
                    }
                    else
                    {
                        item.OnAddTimesOper(-1, itimes, posid);
                    }
                }
            }
        }
    }

    //显示手牌
    public void OnShowPoker(int iOperRoomid, int iWhich, bool isshow)
    {
        if (iOperRoomid == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    item.OnShowPokerRes(iWhich,isshow);
                }
            }
        }
    }

    //连续打断强制搓码
    public int isShowStarddle(out int iStraddleNumTemp)
    {
        // Returns 1, 2 or 3, and every early exit below gives 1. The exits are: fewer than 4
        // seats, main role not seated or WAITING, room not yet RUNNING, no hand dealt, or no next
        // straddle seat. iStraddleNumTemp starts at 1 and grows by one for each occupied seat from
        // the next straddle seat up to, but not including, the main role's seat.
        iStraddleNumTemp = 1;
        //没有打开straddle 不显示
        RoomOptions mOption = GetCurrentRoomOptions();
        if (mOption == null) { return 1; }
        if (mOption.num < 4) { return 1; }
        if (mMainRoleInfoInRoom == null) { return 1; }
        //观战中不需要提示
        if (mMainRoleInfoInRoom.position == -1) { return 1; }
        RoomStatus mRoomStatus = GetCurrentRoomStatus();
        if (mRoomStatus < RoomStatus.RUNNING) { return 1; }
        if (GetCurrentGameStatus() < GameStatus.PREFLOP) { return 1; }
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return 1; }
        PosInfo myPosInfo = GetPosInfoByPosID(mMainRoleInfoInRoom.position);
        if (myPosInfo == null) { return 1; }
        //等待状态无需提示
        if(myPosInfo.status == PosStatus.WAITING)
        {
            return 1;
        }
        //庄家
        int iDealerID = GetDelerPosID();

        //下一个强制搓码成员
        int iNetStraddleID = GetNextFirstPos();
        // Example: next straddle seat 4, main role at 7, and roles at 4, 5 and 7 give 1 + 2 = 3.
        if (iNetStraddleID == -1) { return 1; }
        //计算当前玩家选发牌队时间
        for (int i = iNetStraddleID; i < iDealerID + mRoomInfo.pos.Count; i++)
        {
            int tempi = i % mRoomInfo.pos.Count;
            if (mRoomInfo.pos[tempi].roleid_cur == AvatarUtility.GetPlayerID())
            {
                 break;
            }
            if (mRoomInfo.pos[tempi].roleid_cur != 0)
            {
                iStraddleNumTemp += 1;
            }
        }
        //如果当前选手已经强制搓码
        if (myPosInfo.isstraddle)
        {
            return 2;
        }
        //获得有多少玩家强制搓码
        int iStraddleNum = 0;
        List<PosInfo> tempLstPos = new List<PosInfo>();
        tempLstPos.Clear();
        //做多有几个强制搓码的玩家
        bool isMustStraddle = GetCurrentRoomOptions().straddle;
        // Counts seated players (not WAITING or IDLE) and the straddles so far. Under forced
        // straddle, the next straddle seat already counts as straddling. If the dealer has
        // straddled, only the forced next straddle seat gets 2.
        foreach(var item in mRoomInfo.pos)
        {
            if (item.status != PosStatus.WAITING && item.status != PosStatus.IDLE && item.roleid_cur != 0)
            {
                //找到dealer
                if(item.posid == iDealerID)
                {
                    if(item.isstraddle)
                    {
                        //dealer 是straddle
                        if (isMustStraddle && myPosInfo.posid == iNetStraddleID)
                        {
                            return 2;
                        }
                        return 1;
                    }
                }
                tempLstPos.Add(item);
                if (item.isstraddle)
                {
                    iStraddleNum += 1;
                }
                else
                {
                    if (isMustStraddle && item.posid == iNetStraddleID)
                    {
                        iStraddleNum += 1;
                    }
                }
            }
        }
        if (tempLstPos.Count < 4)
        {
            return 1;
        }
        // At most the seated count minus three straddles is allowed. With 6 seated players, once 3
        // are counted only the next straddle seat may still get 2.
        if (iStraddleNum >= (tempLstPos.Count - 3))
        {
            //满足全部强制
            if (myPosInfo.posid == iNetStraddleID)
            {
                return 2;
            }
            return 1;
        }
        //找到有几个玩家
        if (isMustStraddle)
        {
            if (myPosInfo.posid == iNetStraddleID)
            {
                return 2;
            }
        }
        //  在确定的范围内找到最近的
        else if (myPosInfo.posid == iNetStraddleID)
        {
            //第一个位置必须是straddle;
            return 3;
        }

        
        // Otherwise the nearest occupied, not WAITING seat counter-clockwise decides. The result
        // is 3 when that seat has straddled, or under forced straddle is the next straddle seat;
        // otherwise it is 1.
        for (int j = 1; j <= mRoomInfo.pos.Count; j++)
        {
            int iTempID = (myPosInfo.posid - j + mRoomInfo.pos.Count) % mRoomInfo.pos.Count;
            if (iTempID >= 0 && iTempID < mRoomInfo.pos.Count && mRoomInfo.pos[iTempID] != null && mRoomInfo.pos[iTempID].roleid_cur != 0 && mRoomInfo.pos[iTempID].status != PosStatus.WAITING)
            {
                if (isMustStraddle)
                {
                    if (iNetStraddleID == mRoomInfo.pos[iTempID].posid)
                    {
                        return 3;
                    }
                    else
                    {
                        if (mRoomInfo.pos[iTempID].isstraddle)
                        {
                            return 3;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
                else
                {
                    if (mRoomInfo.pos[iTempID].isstraddle)
                    {
                        return 3;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
        }
        return 1;
    }

    //强制搓码
    public void OnStraddle(int iOperRoomid,int iPosid)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomid);
        if (mRoomInfo == null) { return; }

        foreach (var item in mRoomInfo.pos)
        {
            if (iPosid == -1)
            {
                if (item.roleid_cur == AvatarUtility.GetPlayerID())
                {
                    item.isstraddle = true;
                    break;
                }
            }
            else
            {
                if (item.posid == iPosid)
                {
                    item.isstraddle = true;
                    break;
                }
            }
        }
        if (iOperRoomid == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                   item.RushStraddleInfo();
                }
            }
        }
    }

    //主房间玩家最大带入发生改变
    public void OnMainRoleMaxBuyChange(int iOperRoomID, int iNewMax)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomID);
        int iOldMax = 0;
        if (mRoomInfo == null) {return;}
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == AvatarUtility.GetPlayerID())
            {
                iOldMax = item.maxbuy;
                item.maxbuy = iNewMax;
                break;
            }
        }
        //MessageBox
        CfgDef.RoomNoteMessage mTast = new RoomNoteMessage();
        mTast.m_iMessageType = 3;
        mTast.m_iRommid = iOperRoomID;
        mTast.m_iNewMax = iNewMax;
        mTast.m_strRoomName = mRoomInfo.option.name;
        mTast.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
        
        Singleton<PlayerMain>.Instance.AddNotMessage(mTast);
        //任务通知提示
        if (iOperRoomID == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    item.RushMainRoleMaxBuy(iNewMax);
                }
				if(iOldMax != iNewMax)
				{
					HUDInfo.ShowErrorMsg(StringUtility.Localize(20000143, "房主已修改了你的总带入，赶快游戏吧！"));
				}
            }
        }
    }

    //获得有几名玩家玩牌
    public int GetOnGameIngPlayerNum()
    {
        int retIDX = 0;
        RoomInfo mRoomInfo = mAllRoomInfo[CurrentRoomid];
        if (mRoomInfo == null) { return retIDX; }
        foreach (var item in mRoomInfo.pos)
        {
            if (item.roleid_cur != 0 && item.roleStatus == RoleStatus.ACTIVE)
            {
                retIDX += 1;
            }
        }
        return retIDX;
    }

    public void OnOtherRoleShowPoker(int iOperRoomID, int ipos, int ihand1, int ihand2, int ihand3, int ihand4 ,int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomID);
        if (mRoomInfo == null) { return; }
        PosInfo mCurrentInfo = null;
        foreach (var  item in mRoomInfo.pos)
        {
            if (ipos == item.posid)
            {
                // Only positive card values overwrite what is stored, so a partial reveal keeps
                // cards already known.
                if (ihand1 > 0)
                {
                    item.hand1 = ihand1;
                }
                if (ihand2 > 0)
                {
                    item.hand2 = ihand2;
                }
                if (ihand3 > 0)
                {
                    item.hand3 = ihand3;
                }
                if (ihand4 > 0)
                {
                    item.hand4 = ihand4;
                }
                mCurrentInfo = item;
                break;
            }
        }
        //添加牌塞
        if ((int)mRoomInfo.game.status < (int)GameStatus.ENDED)
        {
            // While the hand is running, the seat is added to the list that PosIsShowPoker reads.
            if (mShowPokerPos.ContainsKey(iOperRoomID))
            {
                mShowPokerPos[iOperRoomID].Add(ipos);
            }
            else
            {
                List<int> mlstRoles = new List<int>();
                mlstRoles.Clear();
                mlstRoles.Add(ipos);
                mShowPokerPos.Add(iOperRoomID, mlstRoles);
            }
        }


        // After the hand has ended, the last pending replay record is updated with the shown
        // cards.
        if (mRoomInfo.game.status == GameStatus.ENDED && mCurrentInfo != null)
        {
            if (m_lstTempReView != null && m_lstTempReView.Count > 0)
            {
                CFG_ReView mReViewInfo = m_lstTempReView[m_lstTempReView.Count - 1];
                if (mReViewInfo != null)
                {
                    foreach (var item in mReViewInfo.m_lstAllRoleInfo)
                    {
                        if (mCurrentInfo.roleid_cur == item.m_RoleId)
                        {
                            int num = item.m_lstCard.Count;
                            int iHandNum = 2;
                            if (mReViewInfo.m_IsOmhaGame == 1)
                            {
                                iHandNum = 4;
                            }
                            // A stored list longer than the hand size holds the hand followed by
                            // other cards, and it is rebuilt. It becomes the hand cards plus
                            // either the best cards chosen by CardUtility.GetPokerType or the
                            // board cards. The best cards are used when at least two hand cards
                            // are known and the board has three or more; otherwise the board cards
                            // are used. An m_IsOmhaGame of 1 means four hand cards instead of two.
                            if (num > iHandNum)
                            {
                                item.m_lstCard.Clear();
                                item.m_lstCard.Add(mCurrentInfo.hand1);
                                item.m_lstCard.Add(mCurrentInfo.hand2);
                                int iSelfPokerNum = 0;
                                if (mCurrentInfo.hand1 > 0)
                                {
                                    iSelfPokerNum += 1;
                                }
                                if (mCurrentInfo.hand2 > 0)
                                {
                                    iSelfPokerNum += 1;
                                }
                                if (mReViewInfo.m_IsOmhaGame == 1)
                                {
                                    item.m_lstCard.Add(mCurrentInfo.hand3);
                                    item.m_lstCard.Add(mCurrentInfo.hand4);

                                    if (mCurrentInfo.hand3 > 0)
                                    {
                                        iSelfPokerNum += 1;
                                    }
                                    if (mCurrentInfo.hand4 > 0)
                                    {
                                        iSelfPokerNum += 1;
                                    }
                                }

                                if (iSelfPokerNum >= 2 && mReViewInfo.m_CommunityPockers.Count >= 3)
                                {
                                    List<int> mlsttemp = new List<int>();
                                    mlsttemp.Clear();
                                    mlsttemp.Add(mCurrentInfo.hand1);
                                    mlsttemp.Add(mCurrentInfo.hand2);
                                    if (mReViewInfo.m_IsOmhaGame == 1)
                                    {
                                        mlsttemp.Add(mCurrentInfo.hand3);
                                        mlsttemp.Add(mCurrentInfo.hand4);
                                    }
                                    foreach (var idx in mReViewInfo.m_CommunityPockers)
                                    {
                                        mlsttemp.Add(idx);
                                    }
                                    List<Poker> lstShowPos = new List<Poker>();
                                    lstShowPos.Clear();
                                    CfgDef.CardTypeTips mtips = CardUtility.GetPokerType(mlsttemp, mReViewInfo.m_IsOmhaGame == 1);
                                    if (mtips != null)
                                    {
                                        item.m_CardType = mtips.m_strTypeName;
                                        lstShowPos = mtips.m_lstChooseCard;
                                    }
                                    if (lstShowPos != null && lstShowPos.Count != 0)
                                    {
                                        foreach (Poker mCard in lstShowPos)
                                        {
                                            // Chosen cards are stored as number * 10 + tag. For
                                            // example, getNum 12 with tag "3" is stored as 123.
                                            int iPokerdx = mCard.getNum() * 10 + int.Parse(mCard.getTag());
                                            item.m_lstCard.Add(iPokerdx);
                                        }
                                    }
                                }
                                else if (mReViewInfo.m_CommunityPockers.Count >= 3)
                                {
                                    foreach (var idx in mReViewInfo.m_CommunityPockers)
                                    {
                                        item.m_lstCard.Add(idx);
                                    }
                                }
                            }
                            else if (num == 2)
                            {
                                // A list of exactly the hand size is overwritten in place.
                                item.m_lstCard[0] = mCurrentInfo.hand1;
                                item.m_lstCard[1] = mCurrentInfo.hand2;
                            }
                            else if (num == 4)
                            {
                                item.m_lstCard[0] = mCurrentInfo.hand1;
                                item.m_lstCard[1] = mCurrentInfo.hand2;

                                item.m_lstCard[2] = mCurrentInfo.hand3;
                                item.m_lstCard[3] = mCurrentInfo.hand4;
                            }
                            item.m_isShowPoker = 1;
                            break;
                        }
                    }
                }
            }
           
        }
        if (iOperRoomID == CurrentRoomid)
        {

            foreach (var item in lstListener)
            {
                if (item != null && mCurrentInfo != null)
                {
                     item.OnOtherRoleShowHand(ipos, ihand1, ihand2,ihand3, ihand4, iMsgTime);
                }
            }
        }
    }

    public void OnChatInRoom(GameProtocol.ChatInRoom mchat)
    {
        // Type 2 messages go into mQueuePlayerVolice instead of to listeners. Messages for which
        // StringUtility.isShowAnimtion is false are dropped either way.
        if (mchat.type == 2)
        {
            if (StringUtility.isShowAnimtion(mchat.time))
            {
                mQueuePlayerVolice.Enqueue(mchat);
            }
        }
        else
        {
            if (StringUtility.isShowAnimtion(mchat.time))
            {
                foreach (var item in lstListener)
                {
                    if (item != null)
                    {
                        item.OnChatInRoom(mchat);
                    }
                }
            }
        }
    }

    public GameProtocol.PosInfo GetPosInfoByRoleID(GameProtocol.RoomInfo mtemp, int iRoleID)
    {
        PosInfo retPosInfo = null;
        if (mtemp == null) { return retPosInfo; }
        foreach (var item in mtemp.pos)
        {
            if (item.roleid_cur == iRoleID)
            {
                retPosInfo = item;
                break;
            }
        }
        return retPosInfo;
    }
    //获得角色预测数据
    public PosInfo GetPosInfoByRoleIDNoRoomInfo(int iRoleID)
    {
        PosInfo retPosInfo = null;
        RoomInfo mtemp = GetRoomInfoByRoomID();
        if (mtemp == null) { return retPosInfo; }
        foreach (var item in mtemp.pos)
        {
            if (item.roleid_cur == iRoleID)
            {
                retPosInfo = item;
                break;
            }
        }
        return retPosInfo;
    }
    //获得角色内盘数据
    public RoleInfoInRoom GetRoleInfoByRoleID(int iRoleID)
    {
        RoleInfoInRoom retRoleInfo = null;
        if (CurrentRoomid == -1) { return retRoleInfo; }
        if (!mAllRoomInfo.ContainsKey(CurrentRoomid)) { return retRoleInfo; }
        RoomInfo mRoomInfo = mAllRoomInfo[CurrentRoomid];
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iRoleID)
            {
                retRoleInfo = item;
                break;
            }
        }
        return retRoleInfo;
    }


    /// <summary>
    /// 联盟相关的接口
    /// </summary>
    /// <returns></returns>
    public int GetClubIDInRoom()
    {
        int i = 0 ;
        if (!mAllRoomInfo.ContainsKey(CurrentRoomid)) { return i; }
        RoomInfo mRoomInfo = mAllRoomInfo[CurrentRoomid];
        return mRoomInfo.baseinfo.club_id;
    }

 
    #region public funtion
    //获取房间信息
    public GameProtocol.RoomInfo GetRoomInfoByRoomID(int OperRoomID = -1)
    {
        // -1 selects the current room, and unknown ids give null.
        RoomInfo mrominfotemp = null;
        if (OperRoomID == -1)
        {
            mAllRoomInfo.TryGetValue(CurrentRoomid, out mrominfotemp);
        }
        else
        {
            mAllRoomInfo.TryGetValue(OperRoomID, out mrominfotemp);
        }
        return mrominfotemp;
    }
    
    //获得当前可以提前结算的数值
    public int GetCurrentPlayerTotalBet()
    {
        int retNum = 0;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return retNum; }
        for (int i = 0; i < mRoomInfo.pos.Count; i++)
        {
            retNum += mRoomInfo.pos[i].bet;
        }
        return retNum;
    }

    //获得本人的posid
    public int GetPosIDXByRoleID(int iRoleID)
    {
        int retIDX = -1;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return retIDX; }
        foreach (var item in mRoomInfo.pos)
        {
            if (item.roleid_cur == iRoleID)
            {
                retIDX = item.posid;
                break;
            }
        }
        return retIDX;
    }

    //获取当前房间游戏状态
    public GameStatus GetCurrentGameStatus()
    {
        // Returns SHUFFLE when there is no room or no game.
        GameStatus retResult = GameStatus.SHUFFLE;
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.game != null))
        {
            retResult = mrominfotemp.game.status;
        }
        return retResult;
    }

    //获取庄家ID
    public int GetDelerPosID()
    {
        int retResult = -1;
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.game != null))
        {
            retResult = mrominfotemp.game.deler_pos;
        }
        return retResult;
    }
    //获取大盲位置
    public int GetBigBlindPostion()
    {
        int retResult = -1;
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.game != null))
        {
            retResult = mrominfotemp.game.bb_pos;
        }
        return retResult;
    }

    public int GetRoomBigBlind()
    {
        // Returns -1 when the room options or the blind config for para_id are missing, so callers
        // that multiply by it get negative amounts.
        int retResult = -1;
        GameProtocol.RoomOptions mOption = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (mOption == null) { return retResult; }
        CfgDef.CFG_BetSet mCfg = Singleton<ConfBlindSet>.Instance.GetConfByIDX(mOption.para_id);
        if(mCfg == null) { return retResult;}
        retResult = mCfg.m_BigBlind;
        return retResult;
    }

    public int GetSmallBlind()
    {
        int retResult = -1;
        GameProtocol.RoomOptions mOption = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (mOption == null) { return retResult; }
        CfgDef.CFG_BetSet mCfg = Singleton<ConfBlindSet>.Instance.GetConfByIDX(mOption.para_id);
        if (mCfg == null) { return retResult; }
        retResult = mCfg.m_SmallBlind;
        return retResult;
    }

    public int GetRoomMaxTake()
    {
        int retResult = -1;
        GameProtocol.RoomOptions mOption = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (mOption != null)
        {
            retResult = mOption.max_carry ;
        }
        return retResult;
    }

    public int GetMinBuyBlind()
    {
        // BuyBetMultiple big blinds, e.g. 50 * 20 = 1000 with big blind 20.
        return BuyBetMultiple * GetRoomBigBlind();
    }
        
    public int GetCreateID()
    {
        int retResult = -1;
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.baseinfo != null))
        {
            retResult = mrominfotemp.baseinfo.houseownerid;
        }
        return retResult;
    }

    //获取当前房间状态
    public RoomStatus GetCurrentRoomStatus()
    {
        RoomStatus mCurrentStatus = RoomStatus.NONE;
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.baseinfo != null))
        {
            mCurrentStatus = mrominfotemp.baseinfo.status;
        }
        return mCurrentStatus;
    }

    //获取当前房间的option
    public RoomOptions GetCurrentRoomOptions()
    {
        // Never returns null. Without a current room a fresh RoomOptions is returned, and changes
        // made to it are not stored anywhere.
        RoomOptions mRoomOptions = new GameProtocol.RoomOptions();
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.option != null))
        {
            mRoomOptions = mrominfotemp.option;
        }
        return mRoomOptions;
    }

    //获取游戏位置上人数
    public int GetOnDeskPlayerNum()
    {
        // Counts occupied ACTIVE seats plus FOLD seats, whatever their status.
        int retResult = 0;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        List<PosInfo> mCurrentPosInfo = new List<PosInfo>();
        if (mRoomInfo != null) { mCurrentPosInfo = mRoomInfo.pos; }
        foreach (var item in mCurrentPosInfo)
        {
            if ((item.status == PosStatus.OCCUPIED && item.roleStatus == RoleStatus.ACTIVE) || (item.roleStatus == RoleStatus.FOLD))
            {
                retResult += 1;
            }
        }
        return retResult;
    }

    public RoleInfoInRoom GetRoleInfoByPos(int posidx, int roomid = -1)
    {
        RoleInfoInRoom mRoleInfo = null;
        RoomInfo mRoominfo = GetRoomInfoByRoomID(roomid);
        if (mRoominfo != null)
        {
            foreach (var item in mRoominfo.roleinfo)
            {
                if (item.position == posidx)
                {
                    mRoleInfo = item;
                    break;
                }
            }
        }
        return mRoleInfo;
    }

    public PosInfo GetPosInfoByPosID(int posidx, int roomid = -1)
    {
        PosInfo mPosInfo = null;
        RoomInfo mRoominfo = GetRoomInfoByRoomID(roomid);
        if (mRoominfo != null)
        {
            foreach (var item in mRoominfo.pos)
            {
                if (item.posid == posidx)
                {
                    mPosInfo = item;
                    break;
                }
            }
        }
        return mPosInfo;
    }

    //获取最后一个强制抓码的位置
    public int GetLastStraddlePosID()
    {
        int retResult = -1;
        RoomInfo mrominfotemp = GetRoomInfoByRoomID();
        if ((mrominfotemp != null && mrominfotemp.game != null))
        {
            retResult = mrominfotemp.game.straddle_pos;
        }
        return retResult;
    }

    //要求wherepre 为sob 或是bob
    public PosInfo GetPosInfoWherePre(int iPlayerID)
    {
        PosInfo mPosInfo = null;
        RoomInfo mRoominfo = GetRoomInfoByRoomID();
        if (mRoominfo == null) { return mPosInfo; }
        foreach (var item in mRoominfo.pos)
        {
            if (item.roleid_pre == iPlayerID)
            {
                mPosInfo = item;
                break;
            }
        }
        return mPosInfo;
    }
    #endregion
    
    #region interface
    //游戏结束
    public void OnGameEnd(int iOperRoomID,GameProtocol.RoomRecord mResult)
    {
        //1 任务室内清除 2 房间邀请列表清除 退出当前界面 
        Singleton<PlayerMain>.Instance.RemoveRoomTask(iOperRoomID);
        Singleton<FriendMgr>.Instance.RemoveRoomListenList(iOperRoomID);
        // The current room's data is kept so the result can still be shown. Other rooms are
        // dropped at once.
        if (iOperRoomID == CurrentRoomid)
        {
           foreach(var item in lstListener)
           {
               item.NoteGameOver(mResult);
           }
        }
        else
        {
            if (mAllRoomInfo.ContainsKey(iOperRoomID))
            {
                mAllRoomInfo.Remove(iOperRoomID);
            }

            if (mAllDeuceSevenInfo.ContainsKey(iOperRoomID))
            {
                mAllDeuceSevenInfo.Remove(iOperRoomID);
            }
            if (mShowPokerPos.ContainsKey(CurrentRoomid))
            {
                mShowPokerPos.Remove(CurrentRoomid);
            }
        }
    }
    #endregion
    #region helper function
    //获得下次强制搓码的第一个位置
    public int GetNextFirstPos()
    {
        // Returns the second occupied, not WAITING seat clockwise after the big blind. Example:
        // big blind at 2 with roles at 3, 5 and 6 gives 5. Returns -1 without a big blind or with
        // fewer than two such seats.
        int retIDx = -1;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null) { return retIDx; ; }
        //找到强抓后第一个活跃玩家
        int bbposID = GetBigBlindPostion();
        if (bbposID == -1) { return retIDx; }
        int iRoleNum = 0;
        for (int i = bbposID + 1; i < bbposID + 1 + mRoomInfo.pos.Count; i++)
        {
            int tempIDx = i % mRoomInfo.pos.Count;
            PosInfo curPosInfo = mRoomInfo.pos[tempIDx];
            if (curPosInfo != null)
            {
                if (curPosInfo.roleid_cur != 0 && curPosInfo.status != PosStatus.WAITING)
                {
                    iRoleNum += 1;
                    if (iRoleNum == 2)
                    {
                        retIDx = curPosInfo.posid;
                        break;
                    }
                }
            }
        }
        return retIDx;
    }

    //重置其他强制搓码状态为否
    private void ReSetStraddleStatus(RoomInfo temp)
    {
        // Clears isstraddle on every seat. It is called on each seat change here and when the
        // straddle option changes, so any such change removes all straddle marks.
        if (temp == null) { return; }
        foreach (var item in temp.pos)
        {
            item.isstraddle = false;
        }
    }
    #endregion
    //修改当前房间参数
    public void OnChangeRoomSetup_Boardcast(int iCurRoomID,GameProtocol.ChangeRoomSetup res)
    {
        RoomInfo mRoominfo = GetRoomInfoByRoomID(iCurRoomID);
        if (mRoominfo == null){return;}
        string strMsg = string.Empty;
        foreach (var item in res.node)
        {
            if (item.type == ChangRoomSetupType.MAX_BUY)
            {
                // A MAX_BUY of -1 means no limit. Any other value counts in units of 100 big
                // blinds, so 2 with big blind 20 gives 2 * 100 * 20 = 4000. The broadcast updates
                // only the main role's maxbuy.
                int iRes = item.value;
                if (iRes == -1)
                {
                    strMsg = StringUtility.Localize(20000158, "房主已修改总带入为：无上限");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000159, "房主已修改总带入为：") + StringUtility.ToCurrency(iRes * 100 * GetRoomBigBlind());
                }
                HUDInfo.ShowErrorMsg(strMsg);
                mRoominfo.option.max_buy = iRes;
                if (iRes == -1)
                {
                    mMainRoleInfoInRoom.maxbuy = -1;
                }
                else
                {
                    mMainRoleInfoInRoom.maxbuy = (iRes * 100 * GetRoomBigBlind());
                }
                //MessageBox
                CfgDef.RoomNoteMessage mTast = new RoomNoteMessage();
                mTast.m_iMessageType = 5;
                mTast.m_iNewMax = mMainRoleInfoInRoom.maxbuy;
                mTast.m_strRoomName = mRoominfo.option.name;
                mTast.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
                mTast.m_iRommid = iCurRoomID;
                Singleton<PlayerMain>.Instance.AddNotMessage(mTast);
            }
            else if (item.type == ChangRoomSetupType.ANTE)
            {
                // The ante is shown as value * big blind / 10000 in integer arithmetic, so 500
                // with big blind 20 gives 1.
                mRoominfo.option.ante = item.value;
                if (item.value == 0)
                {
                    strMsg = StringUtility.Localize(20000298, "房主已关闭Ante");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000299, "房主已修改Ante为：") + StringUtility.ToCurrency(item.value * GetRoomBigBlind() / 10000);
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.IP_SWITCH)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.ip_limit = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000300, "房主已开启IP限制");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000301, "房主已关闭IP限制");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.GPS_SWITCH)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.gps_limit = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000302, "房主已开启GPS限制");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000303, "房主已关闭GPS限制");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.STRADDLE)
            {
                //重置其他位置的强制搓码状态为否
                ReSetStraddleStatus(mRoominfo);
                bool isOpen = item.value == 1;
                mRoominfo.option.straddle = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000304, "房主已开启强制Straddle");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000305, "房主已关闭强制Straddle");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.DEUCE_SEVEN)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.deuce_seven = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000306, "房主已开启2/7玩法");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000307, "房主已关闭2/7玩法");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.AUTO_MUCK)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.auto_muck = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000334, "房主已开启自动埋牌");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000335, "房主已关闭自动埋牌");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
        }
        if (iCurRoomID == CurrentRoomid)
        {
            UIGame mUIGame = UIFormManager.GetForm<UIGame>();
            if (mUIGame)
            {
                mUIGame.SetOption(mRoominfo.option);
            }
            if(mUIGame && mUIGame.mRoomInfoItem &&  mUIGame.mRoomInfoItem.gameObject.activeInHierarchy && mUIGame.mRoomInfoItem.mRoomInfo.activeInHierarchy)
            {
	            mUIGame.mRoomInfoItem.ShowInfo();
            }
        }
    }

    public void OnChangeRoomSetup(int iCurRoomID, GameProtocol.ChangeRoomSetup_Res res)
    {
        RoomInfo mRoominfo = GetRoomInfoByRoomID(iCurRoomID);
        if (mRoominfo == null){return;}
        string strMsg = string.Empty;
        foreach (var item in res.node)
        {
            if (item.type == ChangRoomSetupType.MAX_BUY)
            {
                int iRes = item.value;
                if (iRes == -1)
                {
                    strMsg = StringUtility.Localize(20000158, "房主已修改总带入为：无上限");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000159, "房主已修改总带入为：") + StringUtility.ToCurrency(iRes * 100 * GetRoomBigBlind());
                }
                HUDInfo.ShowErrorMsg(strMsg);
                mRoominfo.option.max_buy = iRes;
                // The response sets maxbuy for every role in the room, while the broadcast handler
                // sets only the main role's.
                foreach (var ite1 in mRoominfo.roleinfo)
                {
                    if (iRes == -1)
                    {
                        ite1.maxbuy = -1;
                    }
                    else
                    {
                        ite1.maxbuy = (iRes * 100 * GetRoomBigBlind());
                    }
                }

                //MessageBox
                CfgDef.RoomNoteMessage mTast = new RoomNoteMessage();
                mTast.m_iMessageType = 5;
                mTast.m_iNewMax = mMainRoleInfoInRoom.maxbuy;
                mTast.m_strRoomName = mRoominfo.option.name;
                mTast.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
                mTast.m_iRommid = iCurRoomID;
                Singleton<PlayerMain>.Instance.AddNotMessage(mTast);

            }
            else if (item.type == ChangRoomSetupType.ANTE)
            {
                mRoominfo.option.ante = item.value;
                if (item.value == 0)
                {
                    strMsg = StringUtility.Localize(20000298, "房主已关闭Ante");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000299, "房主已修改Ante为：") + StringUtility.ToCurrency(item.value * GetRoomBigBlind() / 10000);
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.IP_SWITCH)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.ip_limit = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000300, "房主已开启IP限制");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000301, "房主已关闭IP限制");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.GPS_SWITCH)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.gps_limit = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000302, "房主已开启GPS限制");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000303, "房主已关闭GPS限制");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.STRADDLE)
            {
                //重置其他位置的强制搓码状态为否
                ReSetStraddleStatus(mRoominfo);
                bool isOpen = item.value == 1;
                mRoominfo.option.straddle = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000304, "房主已开启强制Straddle");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000305, "房主已关闭强制Straddle");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.DEUCE_SEVEN)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.deuce_seven = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000306, "房主已开启2/7玩法");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000307, "房主已关闭2/7玩法");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
            else if (item.type == ChangRoomSetupType.AUTO_MUCK)
            {
                bool isOpen = item.value == 1;
                mRoominfo.option.auto_muck = isOpen;
                if (isOpen)
                {
                    strMsg = StringUtility.Localize(20000334, "房主已开启自动埋牌");
                }
                else
                {
                    strMsg = StringUtility.Localize(20000335, "房主已关闭自动埋牌");
                }
                HUDInfo.ShowErrorMsg(strMsg);
            }
        }
        if (iCurRoomID == CurrentRoomid)
        {
            UIGame mUIGame = UIFormManager.GetForm<UIGame>();
            if (mUIGame)
            {
                mUIGame.SetOption(mRoominfo.option);
            }
            if(mUIGame && mUIGame.mRoomInfoItem &&  mUIGame.mRoomInfoItem.gameObject.activeInHierarchy && mUIGame.mRoomInfoItem.mRoomInfo.activeInHierarchy)
            {
	            mUIGame.mRoomInfoItem.ShowInfo();
            }
        }
    }

    public void OnHODelayGame(int iOperRoomid, int iDelayGameNum,int new_timeout)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomid);
        // Rooms not on screen are ignored, so their option.time is not extended.
        if (mRoomInfo == null || iOperRoomid != CurrentRoomid){return;}
        if(iDelayGameNum > 0)
        {
            string strMsg = StringUtility.Localize(20000161, "房主已延长牌局时间：") + iDelayGameNum.ToString() + StringUtility.Localize(20000082, "分钟");
            HUDInfo.ShowErrorMsg(strMsg);
            // The message shows the value in minutes, and option.time grows by the same amount.
            mRoomInfo.option.time += iDelayGameNum;
        }
        UIGame mUIGame = UIFormManager.GetForm<UIGame>();
        if (mUIGame)
        {
            mUIGame.SetOption(mRoomInfo.option);
        }

        if(mUIGame && mUIGame.mRoomInfoItem &&  mUIGame.mRoomInfoItem.gameObject.activeInHierarchy && mUIGame.mRoomInfoItem.mRoomInfo.activeInHierarchy)
        {
	        mUIGame.mRoomInfoItem.ShowInfo();
        }

        //主要角色体现游戏时间才刷新UI
        if (mUIGame && mUIGame.mRecordView && mUIGame.mRecordView.gameObject.activeInHierarchy)
        {
            mUIGame.mRecordView.RushTime();
        }
    }

    public void OnHOSetRoleMaxBuyRes(int iOperRoomid, int iRoleid, int iNewMax)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomid);
        if (mRoomInfo == null){return;}
        int iOldMax = 0;
        RoleInfoInRoom mRoentemp = null;
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iRoleid)
            {
                iOldMax = item.maxbuy;
                item.maxbuy = iNewMax;
                mRoentemp = item;
                break;
            }
        }
        if (iOperRoomid == CurrentRoomid)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000104, "操作成功"));
            foreach(var item in lstListener)
            {
                if (item != null)
                {
                    item.OnCreaterOperRoleMaxBuy(mRoentemp, iOldMax);
                }
            }
        }
    }

    public bool isMainRoleOper()
    {
        // Needs mMainRoleInfoInRoom to be set. A role without a seat is never the one to act.
        if (mMainRoleInfoInRoom.position == -1) { return false; }
        return mMainRoleInfoInRoom.position == iCurrOperPosIDX;
    }

    //房间被关闭(由房主关闭和系统关闭长时间未开始后系统广播关闭房间)
    public void OnRoomClose(int iOperRoomid)
    {
        Singleton<PlayerMain>.Instance.RemoveRoomTask(iOperRoomid);//1 任务室内清除 
        Singleton<FriendMgr>.Instance.RemoveRoomListenList(iOperRoomid);//2 房间邀请列表清除 退出当前界面 
        // Closing the room on screen resets the whole current-room state and closes the game form.
        // For other rooms, only their stored entries are removed.
        if (iOperRoomid == CurrentRoomid)
        {
            CleanRoomInfo();
            UIGame mUIGame = UIFormManager.GetForm<UIGame>();
            if (mUIGame)
            {
                mUIGame.OnCloseUi();
            }
            string strMsg = StringUtility.Localize(20000188, "长时间未开始，房间强制解散");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strMsg);
        }
        else
        {
            //由于2/7现在没房主也要筛选一次，不隔离玩牌界面
            if (mAllRoomInfo.ContainsKey(iOperRoomid))
            {
                mAllRoomInfo.Remove(iOperRoomid);
            }
            if (mAllDeuceSevenInfo.ContainsKey(iOperRoomid))
            {
                mAllDeuceSevenInfo.Remove(iOperRoomid);
            }
            if (mShowPokerPos.ContainsKey(CurrentRoomid))
            {
                mShowPokerPos.Remove(CurrentRoomid);
            }
        }
    }

    //修改数据内盘角色数据
    public void SetRoleBuyMax(int iRoomid, int iRoleid,int iNewMax)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iRoomid);
        if (mRoomInfo == null){return;}
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iRoleid)
            {
                item.maxbuy = iNewMax;
                break;
            }
        }
    }

    //退出的时候--刷新内存日志 --保存上次录像
    public void SaveViewInfoAndWriteFile()
    {
        // Moves every pending replay into the in-memory list and writes each one to disk. The
        // pending list is then emptied, so each record is written once.
        if (m_lstTempReView.Count > 0)
        {
            foreach (var item in m_lstTempReView)
            {
                AddReViewInfo(item);
                ReView.WiteFile(item);
            }
            m_lstTempReView.Clear();
            UIGame mUIGame = UIFormManager.GetForm<UIGame>();
            if (mUIGame != null)
            {
                mUIGame.OnDateSuccess();
            }
        }
    }

    /// <summary>
    /// Reads replay blocks framed by '///start' and '///end' lines. The first line of a block holds
    /// four or five tab-separated header fields, and the second holds board cards from its second
    /// field on. Each further line is one role with ten or eleven fields, whose last field lists
    /// cards separated by '&amp;'. A role line with any other field count still adds an empty
    /// CFG_ReRoleInfo. Lines outside a block are skipped. A missing file leaves m_lstAllReView
    /// untouched, and a non-numeric field makes int.Parse throw.
    /// </summary>
    public void ReadRevireFile(string strFileName)
    {
        string path = strFileName;
        bool isTrue = File.Exists(path);
        if (!isTrue)
        {
            return;
        }
        m_lstAllReView.Clear();
        string resourceText = System.IO.File.ReadAllText(path, System.Text.Encoding.UTF8);
        StringReader sr = new StringReader(resourceText);
        string strLine = string.Empty;
        int iLine = 0;
        bool isGetDate = false;
        while ((strLine = sr.ReadLine()) != null)
        {
            if (strLine == "///start")
            {
                CFG_ReView mInfo = new CFG_ReView();
                m_lstAllReView.Add(mInfo);
                isGetDate = true;
                // iLine counts lines within the current block, with 1 being the header line.
                iLine++;
            }
            else if (strLine == "///end")
            {
                iLine = 0;
                isGetDate = false;
            }
            else if (isGetDate)
            {
                if (iLine == 1)
                {
                    string[] abcd = strLine.Split('\t');
                    if (abcd.Length == 4)
                    {
                        m_lstAllReView[m_lstAllReView.Count - 1].m_ServerTime = int.Parse(abcd[0]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_TotalBet = int.Parse(abcd[1]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_Insurance = int.Parse(abcd[2]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_IsOmhaGame = int.Parse(abcd[3]);
                    }
                    else if(abcd.Length >= 5)
                    {
                        m_lstAllReView[m_lstAllReView.Count - 1].m_ServerTime = int.Parse(abcd[0]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_TotalBet = int.Parse(abcd[1]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_Insurance = int.Parse(abcd[2]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_IsOmhaGame = int.Parse(abcd[3]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_JackPot = int.Parse(abcd[4]);
                    }
                }
                else if (iLine == 2)
                {
                    m_lstAllReView[m_lstAllReView.Count - 1].m_CommunityPockers.Clear();
                    string[] abcd = strLine.Split('\t');
                    if (abcd.Length >= 1)
                    {
                        for (int i = 1; i < abcd.Length; i++)
                        {
                            if (abcd[i] != string.Empty)
                            {
                                m_lstAllReView[m_lstAllReView.Count - 1].m_CommunityPockers.Add(int.Parse(abcd[i]));
                            }
                        }

                    }
                }
                else
                {
                    CFG_ReRoleInfo item = new CFG_ReRoleInfo();
                    string[] abcd = strLine.Split('\t');
                    if (abcd.Length == 10)
                    {
                        item.m_RoleName = abcd[0];
                        item.m_CardType = abcd[1];
                        item.m_WinNum = int.Parse(abcd[2]);
                        item.m_RoleId = int.Parse(abcd[3]);
                        item.m_Head = int.Parse(abcd[4]);
                        item.m_isFold = int.Parse(abcd[5]);
                        item.m_isShowPoker = int.Parse(abcd[6]);
                        item.m_iBuyInsurance = int.Parse(abcd[7]);
                        item.m_iPayNum= int.Parse(abcd[8]);


                        string pockers = abcd[9];
                        string[] Ediapos = pockers.Split('&');
                        item.m_lstCard.Clear();
                        for (int i = 0; i < Ediapos.Length;i++)
                        {
                            if (Ediapos[i] != string.Empty)
                            {
                                item.m_lstCard.Add(int.Parse(Ediapos[i]));
                            }
                        }
                    }
                    else if(abcd.Length >= 11)
                    {
                        item.m_RoleName = abcd[0];
                        item.m_CardType = abcd[1];
                        item.m_WinNum = int.Parse(abcd[2]);
                        item.m_RoleId = int.Parse(abcd[3]);
                        item.m_Head = int.Parse(abcd[4]);
                        item.m_isFold = int.Parse(abcd[5]);
                        item.m_isShowPoker = int.Parse(abcd[6]);
                        item.m_iBuyInsurance = int.Parse(abcd[7]);
                        item.m_iPayNum= int.Parse(abcd[8]);
                        item.m_iDeuceSevenNum = int.Parse(abcd[9]);


                        string pockers = abcd[10];
                        string[] Ediapos = pockers.Split('&');
                        item.m_lstCard.Clear();
                        for (int i = 0; i < Ediapos.Length;i++)
                        {
                            if (Ediapos[i] != string.Empty)
                            {
                                item.m_lstCard.Add(int.Parse(Ediapos[i]));
                            }
                        }
                    }
                   
                    m_lstAllReView[m_lstAllReView.Count - 1].m_lstAllRoleInfo.Add(item);
                }
                iLine++;
            }
        }
        sr.Close();
        sr.Dispose();
        sr = null;
    }

    public void CleanUIGameTempDate(int iOperRoomid)
    {
        if (iOperRoomid != CurrentRoomid) { return; }
        foreach(var item in lstListener)
        {
            if(item != null)
            {
                item.CleanUIGameTempDate();
            }
        }
    }

    public List<int> GetInPotRolePosidByPotID(int iPotID)
    {
        if (mEveryPotPosID.ContainsKey(iPotID))
        {
            return mEveryPotPosID[iPotID].lstPosID;
        }
        return null;
    }

    public int PotAllInNumByPotID(int iPotID)
    {
        if (mEveryPotPosID.ContainsKey(iPotID))
        {
            return mEveryPotPosID[iPotID].m_iBet;
        }
        return 0;
    }

    #region 保险相关
    public void OnInsuranceBegin(int OperRoomID, GameProtocol.InsuranceBegin info)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(OperRoomID);
        if (mRoomInfo == null) { return; }
        // Pots and their seat lists are computed from hand totals (bet). Clearing the street
        // totals afterwards does not change them.
        ComputePot(mRoomInfo, true);
        bool isPlayingNow = OperRoomID == CurrentRoomid;
        ClearPosNum(mRoomInfo);
        if (isPlayingNow)
        {
            foreach (var item in lstListener)
            {
                item.OnClearDeskRaise();
            }
        }
        //保险发生在 turn GameStatus.TURN < 　< GameStatus.RIVER
        bool isFirst = false;
        GameStatus eType = GetCurrentGameStatus();
        // Insurance before the turn is the first one and sets the status to FLOP; a later one sets
        // TURN_INSURANCE.
        if (eType < GameStatus.TURN)
        {
            mRoomInfo.game.status = GameStatus.FLOP;
            isFirst = true;
        }
        else
        {
            mRoomInfo.game.status = GameStatus.TURN_INSURANCE;
            isFirst = false;
        }
        
        if (!isPlayingNow) { return; }
        
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.NoteInsuranceBegin(info,isFirst);
            }
        }
    }

    public void OnInsuranceEnd(int OperRoomID)
    {
        if (OperRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.NoteInsuranceEnd();
            }
        }
    }

    public void ShowInsuranceBuy(int iOperRoomID, int iOuts, int iBuy, int iPay,bool isCancel,bool isMainRole)
    {
        if (iOperRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.ShowInsuranceBuy(iOuts, iBuy, iPay,isCancel,isMainRole);
            }
        }
    }

    public void OnInsuranceChangeOuts(int iOperRoomID,List<int> outs)
    {
        if (iOperRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.RushOuts(outs);
            }
        }
    }

    public void OnInsuranceChangeBuyValue(int iOperRoomID,int iNum)
    {
        if (iOperRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.RushInsurance(iNum);
            }
        }
    }

    public void NoteAddInsuranceTime(int iOperRoomID,int itime,int iNextCost = -1)
    {
        if (iOperRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.RushInsuranceTime(itime, iNextCost);
            }
        }
    }

    public void NoteInsuranceSettle(int iOpeerRoomID,int iPlayerID,int iResult,int iMsgTime)
    {
        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOpeerRoomID);
        if (mRoomInfo == null) { return; }
        //刷新本地数据
        RoleInfoInRoom tempInfo = null;
        foreach (var item in mRoomInfo.roleinfo)
        {
            if (item.id == iPlayerID)
            {
                // The insurance result is added to the stack even for a room that is not on
                // screen.
                item.jetton += iResult;
                tempInfo = item;
                break;
            }
        }

        if (iOpeerRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.ShowInsuranceResult(iPlayerID, iResult,iMsgTime, tempInfo);
            }
        }
    }

    public void NoteCloseITTips(int iOpeerRoomID)
    {
        if (iOpeerRoomID != CurrentRoomid) { return; }
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.CloseITTips();
            }
        }
    }
    #endregion

    //弃牌按钮----
    public bool isCanOut()
    {
        // Returns false when the main role is all-in. It also returns false when some all-in seat
        // has both hand cards known and the main role is ACTIVE with chips in the hand. Otherwise
        // it returns true, and it always does once the game has ENDED. A current room must exist.
        bool isResult = true;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo.game.status == GameStatus.ENDED)
        {
            return isResult;
        }
        bool isFind = false;
        bool isMainFind = false;
        PosInfo mPosinfo = null;
        for (int i = 0; i < mRoomInfo.pos.Count; i++)
        {
            if (mRoomInfo.pos[i].isallin && mRoomInfo.pos[i].hand1 > 0 && mRoomInfo.pos[i].hand2 > 0)
            {
                isFind = true;
                if (isMainFind)
                {
                    break;
                }
            }
            if (mRoomInfo.pos[i].roleid_cur == AvatarUtility.GetPlayerID())
            {
                mPosinfo = mRoomInfo.pos[i];
                isMainFind = true;
                if (mRoomInfo.pos[i].isallin)
                {
                    return false;
                }
                if (isFind)
                {
                    break;
                }
            }
        }
        if (isFind && mPosinfo != null)
        {
            if (mPosinfo.roleStatus == RoleStatus.ACTIVE)
            {
                if (mPosinfo.bet > 0)
                {
                    isResult = false;
                }
            }
        }
        return isResult;
    }

    public void OnRenderEnd()
    {
        foreach (var item in lstListener)
        {
            if (item != null)
            {
                item.NoteRendEnd();
            }
        }
    }

    #region 语音管理（保存所有人的接听过的语音）
    /// <summary>
    /// 收到玩家最新的语音包
    /// </summary>
    /// <param name="mChatInfo"></param>
    public void AddPeopleVoices(GameProtocol.ChatInRoom mChatInfo)
    {
        // Only the latest voice packet per role is kept.
        if (mAllPeopleLastVoices.ContainsKey(mChatInfo.roleid))
        {
            mAllPeopleLastVoices.Remove(mChatInfo.roleid);
        }
        mAllPeopleLastVoices.Add(mChatInfo.roleid, mChatInfo.voice);
    }

    /// <summary>
    /// 获取玩家最后一次语音包
    /// </summary>
    /// <param name="iPlayerId"></param>
    /// <returns></returns>
    public byte[] GetPeopleLastVoicse(int iPlayerId)
    {
        if (mAllPeopleLastVoices == null) { return null; }
        if (mAllPeopleLastVoices.ContainsKey(iPlayerId))
        {
            return mAllPeopleLastVoices[iPlayerId];
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region 2/7策略相关
    /// <summary>
    /// The broadcast is stored per room even when the room is unknown, and only the latest one is
    /// kept.
    /// </summary>
    public void OnGetBCDeuceSevenMsg(int iOperRoomId,GameProtocol.BCDeuceSeven res)
    {
        if (mAllDeuceSevenInfo.ContainsKey(iOperRoomId))
        {
            mAllDeuceSevenInfo.Remove(iOperRoomId);
        }
        mAllDeuceSevenInfo.Add(iOperRoomId, res);

        RoomInfo mRoomInfo = GetRoomInfoByRoomID(iOperRoomId);
        if (mRoomInfo == null) { return; }
        if (mRoomInfo.game.status == GameStatus.ENDED)
        {
            //增加回放
            if (m_lstTempReView != null && m_lstTempReView.Count > 0)
            {
                // A record with an m_JackPot of 0 has not had the payout applied yet, so a
                // repeated broadcast does not apply it twice. The winner gains player_pay once per
                // listed player plus jackpot_pay, e.g. 3 * 10 + 50 = 80. Each listed player loses
                // player_pay, and m_JackPot stores the jackpot share negated.
                CFG_ReView mReViewInfo = m_lstTempReView[m_lstTempReView.Count - 1];
                //没有收到2/7广播之前
                if (mReViewInfo != null && mReViewInfo.m_JackPot == 0)
                {
                    mReViewInfo.m_JackPot = 0 - res.jackpot_pay;
                    foreach (var item in mReViewInfo.m_lstAllRoleInfo)
                    {
                        if (item.m_RoleId == res.winer_id)
                        {
                            item.m_iDeuceSevenNum = res.lst_player_id.Count * res.player_pay + res.jackpot_pay;
                            item.m_WinNum += item.m_iDeuceSevenNum;
                        }
                        else
                        {
                            foreach(var iter in res.lst_player_id)
                            {
                                if(iter == item.m_RoleId)
                                {
                                    item.m_WinNum -= res.player_pay;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            
            if (iOperRoomId == CurrentRoomid)
            {
                foreach(var item in lstListener)
                {
                    if (item != null)
                    {
                        item.NoteShowDeuceSevenAni();
                    }
                }
            }
        }
    }

    public GameProtocol.BCDeuceSeven GetCurDeuceSevenInfo()
    {
        if (mAllDeuceSevenInfo.ContainsKey(CurrentRoomid))
        {
            return mAllDeuceSevenInfo[CurrentRoomid];
        }
        return null;
    }

    public void InPutDeuceSevenInfo()
    {
        // Applies the stored payout to live stacks and to the room jackpot, then removes it so it
        // is applied only once. Roles without a buy-in or a seat are skipped, as in settlement.
        if (mAllDeuceSevenInfo.ContainsKey(CurrentRoomid))
        {
            BCDeuceSeven retInfo = mAllDeuceSevenInfo[CurrentRoomid];
            RoomInfo mRoomInfo = GetRoomInfoByRoomID();
            if (mRoomInfo == null) { return; }
            //更改分数
            foreach ( var item in mRoomInfo.roleinfo)
            {
                if(item.total == 0 || item.position == -1)
                {
                    continue;
                }
                //压人赢得筹码
                if(item.id == retInfo.winer_id)
                {
                    item.jetton += (retInfo.lst_player_id.Count * retInfo.player_pay + retInfo.jackpot_pay);
                }
                //被系统扣除筹码
                else
                {
                    for (int i = 0; i < retInfo.lst_player_id.Count; i++)
                    {
                        if (item.id == retInfo.lst_player_id[i])
                        {
                            item.jetton -= retInfo.player_pay;
                            break;
                        }
                    }
                }
            }
            //更改奖池数
            mRoomInfo.baseinfo.jack_pot -= retInfo.jackpot_pay;
            mAllDeuceSevenInfo.Remove(CurrentRoomid);
        }
    }
    #endregion

    #region 铺牌相关
    public void OnGetShowRubInfo(int iOperRoomId,GameProtocol.RubBegin res)
    {
        if (iOperRoomId == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    item.NoteShowRubPoker(res);
                }
            }
        }
    }

    public void OnRubTimeOut(int iOperRoomId)
    {
        if (iOperRoomId == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    item.NoteHideRubPoker();
                }
            }
        }
    }

    public void OnGetNewRubPos(int iOperRoomId,GameProtocol.RubChangeCardPos res)
    {
        if (iOperRoomId == CurrentRoomid)
        {
            foreach (var item in lstListener)
            {
                if (item != null)
                {
                    item.NoteChangePokerBGPos(res);
                }
            }
        }
    }
    #endregion

    #region 非HostRoomInfo数据只对主角色有用
    /// <summary>
    /// True only after a short all-in (bCheckValid), and only when the main role's street total has
    /// already reached the last full raise level m_ValidBetNum. Example: valid bet 100, a short
    /// all-in to 120, and the main role has 100 in gives true.
    /// </summary>
    public bool GetMainRoleIsLastTrunRaiseNum
    {
        get
        {
            if (mMainRoleInfoInRoom != null)
            {
                PosInfo mInfo = GetPosInfoByPosID(mMainRoleInfoInRoom.position);
                if (mInfo != null)
                {
                    if (bCheckValid)
                    {
                        return mInfo.num >= m_ValidBetNum;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
    }

    #endregion

    /// <summary>
    /// 人数最多时，不连续的强制搓码格子显示的特殊处理
    /// </summary>
    /// <param name="iPosID"></param>
    /// <returns></returns>
    public bool PosIsSBOrBB(int iPosID)
    {
        // True for every seat except the small and big blind seats. Returns false without a
        // current room.
        bool retResult = false;
        RoomInfo mRoomInfo = GetRoomInfoByRoomID();
        if (mRoomInfo == null){return retResult;}

        if(iPosID != mRoomInfo.game.bb_pos && iPosID != mRoomInfo.game.sb_pos)
        {
            retResult = true;
        }
        return retResult;
    }

    /// <summary>
    /// 用来判断是否亮手牌（顺便兼容了服务器广播数据）
    /// </summary>
    /// <param name="iPosID"></param>
    /// <returns></returns>
    public bool PosIsShowPoker(int iPosID)
    {
        bool retresult = false;
        if (!mShowPokerPos.ContainsKey(CurrentRoomid)){return retresult;}
        foreach (var item in mShowPokerPos[CurrentRoomid])
        {
            if (item == iPosID)
            {
                retresult = true;
                break;
            }
        }
        return retresult;
    }


    /// <summary>
    /// 游戏记录本地化
    /// </summary>
    private List<string> lstByInRoomID;
    /// <summary>
    /// Records rooms the player sat down in. The key is the room id followed directly by the
    /// invitation code, so room 12 with invitation 345 gives 12345. Each key is appended to the
    /// file at most once while it is held in lstByInRoomID, which ReadRoomInfoFile loads.
    /// </summary>
    private void RecordMyRoomInfo(int iRoomID,int invitation)
    {
        if (lstByInRoomID == null)
        {
            lstByInRoomID = new List<string>();
            lstByInRoomID.Clear();
        }
        string copyStr = iRoomID.ToString() + invitation.ToString();
        if (copyStr == string.Empty) { return; }
        if(!lstByInRoomID.Contains(copyStr))
        {
            lstByInRoomID.Add(copyStr);

            if (!Directory.Exists(AvatarUtility.GetSettingRootPath()))
            {
                Directory.CreateDirectory(AvatarUtility.GetSettingRootPath());
            }
            FileStream fs = new FileStream(AvatarUtility.GetSettingRootPath() + TagDef.strRoomInfoFlieName, FileMode.Append, FileAccess.Write); //可追加
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(copyStr);
            //清空缓冲区
            sw.Flush();
            //关闭流
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();
            sw = null;
            fs = null;
        }
    }

    //读取本地坐下玩家缓存数据
    public void ReadRoomInfoFile()
    {
        if (lstByInRoomID == null)
        {
            lstByInRoomID = new List<string>();
        }
        lstByInRoomID.Clear();

        if (!Directory.Exists(AvatarUtility.GetSettingRootPath()))
        {
            Directory.CreateDirectory(AvatarUtility.GetSettingRootPath());
        }
        string path = AvatarUtility.GetSettingRootPath() + TagDef.strRoomInfoFlieName;
        bool isTrue = File.Exists(path);
        if (!isTrue)
        {
            return;
        }
        string resourceText = System.IO.File.ReadAllText(path, System.Text.Encoding.UTF8);
        StringReader sr = new StringReader(resourceText);
        string strLine = string.Empty;
        if (sr == null){return;}
        while ((strLine = sr.ReadLine()) != null)
        {
            if (strLine != string.Empty)
            {
                lstByInRoomID.Add(strLine);
            }
        }
        sr.Close();
        sr.Dispose();
        sr = null;
    }

    /// <summary>
    /// Uses the same room id plus invitation key as RecordMyRoomInfo.
    /// </summary>
    public bool IsSitDownByRoomID(int iRoomId,int invitation)
    {
        bool isResult = false;
        if (lstByInRoomID != null && lstByInRoomID.Count != 0)
        {
            isResult = lstByInRoomID.Contains(iRoomId.ToString() + invitation.ToString());
        }
        return isResult;
    }

    //我如果由s坐下状态变成 留座状态那么清除记录
    private void ReCordCurSitDownRoomID(int iRoomID,int invitation)
    {
        // Clears the remembered last-sat-down room only when it is this room. That value is
        // written in OnBuyJettonsRes, OnPlayerSitDownRes and on WAIT.
        string CurPlayerLastSitDownRoom = PlayerPrefs.GetString("SY_PokerLastRoomID", string.Empty);
        if (CurPlayerLastSitDownRoom == string.Empty) { return; }
        if (iRoomID.ToString() + invitation.ToString() == CurPlayerLastSitDownRoom)
        {
            PlayerPrefs.SetString("SY_PokerLastRoomID",string.Empty);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 清除本地过期数据记录
    /// </summary>
    /// <param name="lstDate"></param>
    public void ClearLostDate(List<string> lstDate)
    {
        // Keeps only recorded keys that also appear in lstDate and rewrites the file with them. A
        // null or empty lstDate changes nothing. When no key survives, the file is deleted and not
        // recreated.
        if (lstDate == null || lstDate.Count == 0) { return; }
        List<string> lstDateVaild = new List<string>();
        lstDateVaild.Clear();
        if (lstByInRoomID != null && lstByInRoomID.Count != 0)
        {
            foreach (var item in lstByInRoomID)
            {
                if (lstDate.Contains(item))
                {
                    lstDateVaild.Add(item);
                }
            }
        }

        if(lstByInRoomID == null)
        {
            lstByInRoomID = new List<string>();
        }
        lstByInRoomID.Clear();
        string strPath = AvatarUtility.GetSettingRootPath() + TagDef.strRoomInfoFlieName;
        File.Delete(strPath);
        if (lstDateVaild.Count != 0)
        {
            if (!Directory.Exists(AvatarUtility.GetSettingRootPath()))
            {
                Directory.CreateDirectory(AvatarUtility.GetSettingRootPath());
            }
            FileStream fs = new FileStream(strPath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            foreach (var item in lstDateVaild)
            {
                lstByInRoomID.Add(item);
                sw.WriteLine(item);
            }
            //清空缓冲区
            sw.Flush();
            //关闭流
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();
            sw = null;
            fs = null;
        }
    }
}
