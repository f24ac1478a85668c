using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UIGame : UIForm, FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{
    public void SetRoomInfo()
    {
        // Returns before touching any label when the room number label is missing.
        if (lbRoomNum == null)
        {
            return;
        }

        // 加社团信息
        if (Singleton<RoomMgr>.Instance.GetClubIDInRoom() != 0)
        {
            // A nonzero club id replaces the room number with the club name. If the club info is
            // null, the label keeps its previous text.
            GameProtocol.ClubBaseInfo clubInfo = ClubManager.Instance.GetCurClubInfo(Singleton<RoomMgr>.Instance.GetClubIDInRoom());
            if (clubInfo != null)
            {

                lbRoomNum.text = "- " + clubInfo.club_name + " -";
            }
        }
        else
        {
            lbRoomNum.text = StringUtility.Localize(20000039, "房间号：") + Singleton<RoomMgr>.Instance.CurrentShowRoomId;
        }
        lbRoomSet.text = StringUtility.Localize(20000100, "盲注：") + mconf.m_SmallBlind + "/" + mconf.m_BigBlind;
        int iAnte = 0;
        GameProtocol.RoomOptions mRoomoption = mRoomOption;
        // The logo stays hidden, and the room name is left as it was, until room options are
        // present.
        goLogo.gameObject.SetActive(false);
        if (mRoomoption != null)
        {
            lbRoomName.text = mRoomoption.name;
            lbRoomName.gameObject.SetActive(true);
            if (mRoomoption.straddle)
            {
                // A straddle adds twice the big blind as a third level, for example 1/2/4.
                lbRoomSet.text += "/" + mconf.m_BigBlind * 2;
            }
            // ante is stored in ten-thousandths of the big blind, and multiplying before dividing
            // keeps the fraction. For example, ante 2500 with big blind 200 gives 2500 * 200 /
            // 10000 = 50. The integer division truncates, so anything under one chip shows no
            // ante.
            iAnte = mRoomoption.ante * mconf.m_BigBlind / 10000;
            if (iAnte > 0)
            {
                lbRoomSet.text += "(" + iAnte + ")";
            }
            if (mRoomoption.game_type == GameProtocol.GameType.HOLDEM)
            {
                lbInsurance.text = StringUtility.Localize(10000133, "保险开启");
                lbInsurance.gameObject.SetActive(mRoomoption.insurance);
                goLogo.spriteName = "logo_table_1";
            }
            else if (mRoomoption.game_type == GameProtocol.GameType.OMAHA_4)
            {
                // Omaha-4 always shows the pot-limit label, with insurance appended when it is on.
                lbInsurance.gameObject.SetActive(true);
                lbInsurance.text = StringUtility.Localize(10000140, "限注1倍底池");
                if(mRoomoption.insurance )
                {
                    lbInsurance.text += "(" + StringUtility.Localize(10000133, "保险开启") + ")";  
                }
                goLogo.spriteName = "omaha_logo";
            }
            else if (mRoomoption.game_type == GameProtocol.GameType.OMAHA_5)
            {
                lbInsurance.text = StringUtility.Localize(10000133, "保险开启");
                lbInsurance.gameObject.SetActive(mRoomoption.insurance);
                goLogo.spriteName = "omaha_logo";
            }
            else
            {
                lbInsurance.gameObject.SetActive(false);
                goLogo.spriteName = "omaha_logo";
            }
            goLogo.gameObject.SetActive(true);
        }
    }


    //发牌前播放
    public void OnPlayerListChange(int ibefore ,int iafter ,int iMsgTime,bool isStart = true)
    {
        // These are stopped by name, so they must have been started with the string form of
        // StartCoroutine.
        base.StopCoroutine("OnGameEnd");
        base.StopCoroutine("OnEndFlop");
        base.StopCoroutine("OnCollectBetEnd");
        base.StopCoroutine("OnGetAnteEnd");
        
        base.StopCoroutine("ShowSBBlind");
        base.StopCoroutine("ShowIsRes");
        AvatarUtility.StopGameAnmi();
        CloseITTips();


        if (goDeuceSevenAni)
        {
            goDeuceSevenAni.SetActive(false);
        }

        if (mRuPokerItem)
        {
            mRuPokerItem.HidePokerInfo();
            mRuPokerItem.gameObject.SetActive(false);
            // Re-applies the saved screen-lock state after hiding the poker item.
            SetScreenLocked(s_bScreenLocked);
        }
        goCheckNextPokers.SetActive(false);
        goWhoWangCheck.SetActive(false);
        goWho1.SetActive(false);
        goWho2.SetActive(false);
        goWho3.SetActive(false);
        isEndAniDoind = false;
        mISInfo = null;
        mCommunityPockers.SetAllPokersEnable();
        mCommunityPockers.HideAllPokers();


        // 重置输光变灰色
        foreach(PlayerItem p in arrPlayerItem) {
            // Clears the grey tint left on busted players' cards from the previous hand. The main
            // role item is reset separately below.
            p.mPlayerInfo.mShowPockers.spPoker1.color = Color.white;
            p.mPlayerInfo.mShowPockers.spPoker2.color = Color.white;
            p.mPlayerInfo.mShowPockers.spOmahaPoker1.color = Color.white;
            p.mPlayerInfo.mShowPockers.spOmahaPoker2.color = Color.white;
            p.mPlayerInfo.mShowPockers.spOmahaPoker3.color = Color.white;
            p.mPlayerInfo.mShowPockers.spOmahaPoker4.color = Color.white;
        }
        mMainRoleItem.mPlayerInfo.mShowPockers.spPoker1.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spPoker2.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker1.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker2.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker3.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker4.color = Color.white;

        mTempWinTips = null;
        UpdateStraddleInfo();
        // If the message time does not allow animation, the seats are refreshed directly instead
        // of playing the ante animation.
        bool isShowAnition = StringUtility.isShowAnimtion(iMsgTime);
        if (isStart && isShowAnition) 
        {
            ShowAnteAnimtion(ibefore,iafter);
            btnBegin.gameObject.SetActive(false);
            spBtnBegin.gameObject.SetActive(false);
        }
        else
        {
            // During a rush, or while a game is running or ending, the seats are shown with their
            // in-game state.
            if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == GameProtocol.RoomStatus.RS_RUSH)
            {
                ShowAllRoleInfo(true);
            }
            else if(Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.Running || Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.Ending)
            {
                ShowAllRoleInfo(true);
            }
            else
            {
                ShowAllRoleInfo(false);
            }
            UpdateBasePot(false);
            mPotItem.gameObject.SetActive(false);
            mCommunityPockers.gameObject.SetActive(false);
        }
    }

    private void ShowPlayerOperCD(int CurrentPosID,int itime ,int iMsgTime = -1,bool isDelay = false) {
        int iTimes = itime;
        if (iMsgTime != -1)
        {
            // Subtracts the time already elapsed since the message was stamped, so a late message
            // starts the countdown part-way. For example, itime 15 with a message 4 seconds old
            // gives 11. A negative elapsed time falls back to the full itime. An elapsed time
            // larger than itime leaves a negative value, which goes to ShowCD unchanged.
            iTimes = Singleton<ServerTime>.Instance.CurServerTime - iMsgTime;
            if(iTimes >= 0)
            {
                iTimes = itime - iTimes;
            }
            else {
                iTimes = itime;
            }
        }
        // The time is computed first, but a position of -1 returns before any countdown is ended
        // or started.
        if (CurrentPosID == -1)
        {
            return;
        }
        // Only one seat runs a countdown at a time, so the previous operator's countdown is ended
        // before a new one starts. Client slot 0 belongs to mMainRoleItem only while the main role
        // is seated; otherwise it is arrPlayerItem[0].
        if (mCurrentOperPosIDX != -1)
        {

            if (mCurrentOperPosIDX == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
            {
                mMainRoleItem.mPlayerInfo.EndCd();
                
            }
            else
            {
                arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.EndCd();
            }
        }
        // Server positions are converted to client slots relative to the server index shown in
        // slot 0.
        int iIdx = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx,CurrentPosID);
        mCurrentOperPosIDX = iIdx;
        if (iIdx == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
        {
            mMainRoleItem.mPlayerInfo.ShowCD(true, iTimes,isDelay);
            PubAudioPlayer.SoundPlay("hint",PubAudioPlayer.ePubAudioType.pub);
        }
        else
        {
            arrPlayerItem[iIdx].mPlayerInfo.ShowCD(false, iTimes,isDelay);
        }
    }
    //处理RolesInfo(OnPlayerListChanged会提前到洗牌后执行，改变oper次序)的次序
    //刷新非发牌结束信息
    public void OnRoleDeakInfoChange(
        GameProtocol.OperType mOper,
        GameProtocol.RoleInfoInRoom mPlayerDeskInfo ,
        int mposition,
        bool isEnd ,
        int iMsgTime ,
        bool bBet)
    {
        UpdateBasePot(false);

        //关闭操作时通知
        if (mOtherRoleInfo.gameObject.activeInHierarchy && mOtherRoleInfo.mposinfo != null && mOtherRoleInfo.mposinfo.posid == mposition)
        {
            // The open info panel is closed when the seat has no position info left; otherwise its
            // all-in state and buttons are refreshed.
            GameProtocol.PosInfo posinfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mPlayerDeskInfo.position);
            if(posinfo == null) 
            {
                OnCloseOtherRoleInfo();
            }else {
                mOtherRoleInfo.isAllIn = posinfo.isallin;
                mOtherRoleInfo.RushBtnsStatus(posinfo);
            }
        }
        bool isShowAnima = StringUtility.isShowAnimtion(iMsgTime);
        // A position of -1 identifies the main role.
        if (mposition == -1)//main role info
        {
            // Any open message box is closed when the main role's seat changes.
            if (UIFormManager.IsActive<UIMessageBox>())
            {
                UIFormManager.CloseForm<UIMessageBox>();
            }
            // Cancels a pending ShowRaiseInfo scheduled with Invoke.
            CancelInvoke("ShowRaiseInfo");
            GameProtocol.PosInfo pPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mPlayerDeskInfo.position);
            mMainRoleItem.UpdatePlayerDeskInfo(mOper, mPlayerDeskInfo, pPosInfo, isShowAnima, bBet);
            if (mOper == GameProtocol.OperType.OPER_FOLD && isShowAnima)//owner fold
            {
                MainRoleFlopAnimtion(pPosInfo);
            }
            // isEnd closes the betting round: the countdown is ended and mCurrentOperPosIDX is
            // reset to -1, meaning no seat is counting down.
            if (isEnd)
            {
                HiedeRaiseInfo(); 
                if (mCurrentOperPosIDX != -1)
                {
                    if (mCurrentOperPosIDX == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
                    {
                        mMainRoleItem.mPlayerInfo.EndCd();
                
                    }
                    else
                    {
                        arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.EndCd();
                    }
                    mCurrentOperPosIDX = -1;
                }
            }
            else
            {
                int iMainRolePosIdx = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
                // If the main role was the current operator, the turn passes to the next seat
                // after slot 0's server index.
                if (Singleton<RoomMgr>.Instance.iCurrOperPosIDX == iMainRolePosIdx)
                {
                    // The current operator is advanced in RoomMgr before its countdown is shown.
                    Singleton<RoomMgr>.Instance.iCurrOperPosIDX = Singleton<RoomMgr>.Instance.GetNextOperPos(
                        arrPlayerItem[0].mPlayerInfo.mIdx);
                    ShowPlayerOperCD(Singleton<RoomMgr>.Instance.iCurrOperPosIDX,15,iMsgTime);
                }
                
            }
        }
        else
        {
            GameProtocol.PosInfo pPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mposition);
            int iClientPosInfo = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mposition);
            // Client slots outside arrPlayerItem are ignored.
            if (iClientPosInfo >= 0 && iClientPosInfo < arrPlayerItem.Length)
            {
                arrPlayerItem[iClientPosInfo].UpdatePlayerDeskInfo(
                    mOper,
                    mPlayerDeskInfo,
                    pPosInfo,
                    isShowAnima,
                    bBet);
                if (isEnd)
                {
                    HiedeRaiseInfo();
                    if(mCurrentOperPosIDX != -1)
                    {
                        if (mCurrentOperPosIDX == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
                        {
                            mMainRoleItem.mPlayerInfo.EndCd();
                
                        }
                        else
                        {
                            arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.EndCd();
                        }
                        mCurrentOperPosIDX = -1;
                    }
                }else
                {
                    if (Singleton<RoomMgr>.Instance.iCurrOperPosIDX == mposition)
                    {
                        Singleton<RoomMgr>.Instance.iCurrOperPosIDX = Singleton<RoomMgr>.Instance.GetNextOperPos(mposition);
                        // Ante and option operations start the next countdown with the delay flag
                        // set.
                        ShowPlayerOperCD(Singleton<RoomMgr>.Instance.iCurrOperPosIDX,15,iMsgTime,mOper == GameProtocol.OperType.OPER_ANTE || mOper == GameProtocol.OperType.OPER_OPTION);
                        
                    }
                    
                }
            }
        }
        
        
    }

    public void NotePlayerAddJetton(GameProtocol.RoleInfoInRoom mPlayerDeskInfo, int mposition)
    {
        // Slot 0 is the main role's item only while the main role is seated.
        int iClientPosInfo = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mposition);
        if (iClientPosInfo == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
        {
            mMainRoleItem.mPlayerInfo.mPlayer = mPlayerDeskInfo;
            mMainRoleItem.mPlayerInfo.RushSelfBet(-1);
            mMainRoleItem.mPlayerInfo.ShowBuyBetStatus();
        }
        else
        {
            arrPlayerItem[iClientPosInfo].mPlayerInfo.mPlayer = mPlayerDeskInfo;
            arrPlayerItem[iClientPosInfo].mPlayerInfo.RushSelfBet(-1);
            arrPlayerItem[iClientPosInfo].mPlayerInfo.ShowBuyBetStatus();
        }
    }
    //刷新有人 sit down or stand up
    //刷新发牌前时把原来在座上的先刷
    public void OnPlayerSitDown(
        GameProtocol.RoleInfoInRoom mPlayerDeskInfo ,
        GameProtocol.PosInfo mChangePosInfo,
        int mposition,
        bool isMainRole ,
        int iMsgTime)
    {
        // For the main role, a position of -1 means standing up; any other position means sitting
        // down.
        if (isMainRole)
        {
            if (mposition == -1)//起来
            {
                if (mMainRoleItem != null)
                {
                    mMainRoleItem.mPlayerInfo.mPlayer = mPlayerDeskInfo;
                    mMainRoleItem.mPlayerInfo.RushSelfBet(-1);
                    mMainRoleItem.mPlayerInfo.ShowBuyBetStatus();
                }

                // 休息回来
                if (isSendBackMsg)
                {
                    // With the GPS limit on, a longitude or latitude of exactly 0 is treated as no
                    // fix. GPS is restarted and the method returns with isSendBackMsg still set,
                    // so the back request is tried again on the next stand-up event.
                    if (mRoomOption.gps_limit)
                    {
                        LocationInfo pGpsInfo = Singleton<GPSManager>.Instance.GetData();
                        if (pGpsInfo.longitude == 0 || pGpsInfo.latitude == 0)
                        {
                            Singleton<GPSManager>.Instance.Start();
                            string strTips = StringUtility.Localize(20000214, "GPS信息获取失败，请稍后再试。");   
                            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strTips);
                            return;
                        }
                        // Blocks input for up to 8 seconds while the back request is pending.
                        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
                        GameProtocol.OperOption_Req pOper = new GameProtocol.OperOption_Req();
                        pOper.type = GameProtocol.OptionType.BACK;
                        pOper.gps = new GameProtocol.PositionCoord();
                        pOper.gps.height = pGpsInfo.altitude;
                        pOper.gps.longitude = pGpsInfo.longitude;
                        pOper.gps.latitude = pGpsInfo.latitude;
                        NetUtility.Send<GameProtocol.OperOption_Req>(pOper, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
                        return;
                    }
                    else
                    {
                        GameProtocol.OperOption_Req pOper = new GameProtocol.OperOption_Req();
                        pOper.type = GameProtocol.OptionType.BACK;
                        NetUtility.Send<GameProtocol.OperOption_Req>(pOper, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);  
                    }
                    isSendBackMsg = false;
                }
            }
            else //坐下了
            {
                // Before the seats move, the remaining countdown end time and the operator's
                // server index are saved in mEndTimes and currentposid. Then the countdown is
                // ended.
                if (mCurrentOperPosIDX != -1 && arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.GetTimesToEnd() > 0)
                {
                    mEndTimes = arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.GetCdEndTime();
                    currentposid = arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.mIdx;
                    arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.EndCd();
                    mCurrentOperPosIDX = -1;
                }
                
                if (mposition != arrPlayerItem[0].mPlayerInfo.mIdx)
                {
                    //需要移动
                    if (StringUtility.isShowAnimtion(iMsgTime))
                    {
                        // Rotates the seats by the server-position difference so the main role
                        // lands in slot 0. For example, seat 5 with slot 0 at index 2 gives
                        // MovePlace(3). The method returns here and leaves the refresh to the
                        // move.
                        MovePlace(mposition - arrPlayerItem[0].mPlayerInfo.mIdx);
                        return;
                    }
                    else
                    {
                        OnMovePosEndRushUI();  
                    }
                    
                }else
                {
                    OnMovePosEndRushUI();
                }
                
            }
        }
        else
        {
            // Other players' seats are placed by their position relative to slot 0.
            int iClientPosInfo = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mposition);
            // Client slots outside arrPlayerItem are ignored.
            if (iClientPosInfo >= 0 && iClientPosInfo < arrPlayerItem.Length)
            {
                GameProtocol.PosInfo pPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mposition);
                if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == GameProtocol.RoomStatus.RS_RUSH)
                {
                    arrPlayerItem[iClientPosInfo].PlayerSitDown(mPlayerDeskInfo, true ,pPosInfo);
                }
                else if (Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.Running ||
                   Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.Ending)
                {
                    arrPlayerItem[iClientPosInfo].PlayerSitDown(mPlayerDeskInfo, true,pPosInfo);
                }
                else
                {
                    arrPlayerItem[iClientPosInfo].PlayerSitDown(mPlayerDeskInfo, false,pPosInfo);
                }
            }
            if (mRecordView && mRecordView.isOpen)
            {
                mRecordView.UpdateRecordViewInfo();
            }

            UpdateStraddleInfo();
        }
        
    }
    #region 发牌结束动画
    //发牌结束
    //情况1：一轮发牌结束
    public void OnPockerChange(
        GameProtocol.DealEnum mType, 
        List<int> mcards,
        int iMsgTime)
    {
        CfgDef.DateEndPreFlop mDateEndPreFlop;
        float waitTime = 0;
        bool isShowAnimtion = StringUtility.isShowAnimtion(iMsgTime);
        if (mRuPokerItem)
        {
            mRuPokerItem.HidePokerInfo();
            mRuPokerItem.gameObject.SetActive(false);
        }
        if (mType == GameProtocol.DealEnum.PREFLOP)
        {
            #region 用于处理发牌的恢复
            // -1 means there is no seat to deal from. Nothing is dealt and OnEndFlop is not
            // started.
            int iBankPosID = Singleton<RoomMgr>.Instance.GetBankNextOper();
            if (iBankPosID == -1) 
            {
                return;
            }
            Singleton<RoomMgr>.Instance.iCurrOperPosIDX = Singleton<RoomMgr>.Instance.GetCurrentOpertionPos();
            int iMainRolePosIdx = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
            // Dealing starts at the banker's client slot and wraps with the modulo below. For
            // example, with 9 slots and BankIdx 7, the order is 7, 8, 0, 1 … 6 for each card
            // round.
            int BankIdx = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(iMainRolePosIdx, iBankPosID);
            
            float fWtimes = 0f;
            // Hold'em deals two rounds of hole cards; every other game type deals four rounds
            // here.
            int icount = 2;
            if(mRoomOption.game_type != GameProtocol.GameType.HOLDEM) {
                icount = 4;
            }
            for (int icard = 0;icard < icount;++icard)
            {
                for (int Idx = BankIdx; Idx < BankIdx + arrPlayerItem.Length; Idx++)
                {
                    int iIdex = Idx % arrPlayerItem.Length;
                    // Slot 0 gets the main role's real cards only when at least two were received.
                    // Other seats get 0 in the card's position, and each call fills one position
                    // with -1 in the rest.
                    if (iIdex == 0 && mcards.Count >= 2)
                    {
                        // The main role's layout follows the number of cards received, while other
                        // seats follow icount.
                        mMainRoleItem.mPlayerPocker.SetGameType(mcards.Count == 2, icard == 0);
                        if (!mMainRoleItem.mPlayerPocker.gameObject.activeInHierarchy)
                        {
                            mMainRoleItem.mPlayerPocker.gameObject.SetActive(true);
                        }
                        if (icard == 0) 
                        {
                            if(mcards.Count == 2) {
                                mMainRoleItem.mPlayerPocker.SetPockerInfo(mcards[0], -1, isShowAnimtion, waitTime, mMainRoleItem.gameObject);
                            }else {
                                mMainRoleItem.mPlayerPocker.SetOmahaPockerInfo(mcards[0], -1, -1, -1,  isShowAnimtion,  waitTime, mMainRoleItem.gameObject);
                            }
                            // Each dealt card is staggered by 0.08 s after the previous one,
                            // across all seats.
                            waitTime += 0.08f;
                        } 
                        else if (icard == 1)
                        {
                            if(mcards.Count == 2) {
                                mMainRoleItem.mPlayerPocker.SetPockerInfo(-1, mcards[1], isShowAnimtion, waitTime, mMainRoleItem.gameObject);
                            }else {
                                mMainRoleItem.mPlayerPocker.SetOmahaPockerInfo(-1, mcards[1], -1, -1, isShowAnimtion, waitTime, mMainRoleItem.gameObject);
                            }
                            waitTime += 0.08f;
                            if(mcards.Count == 2) {
                                // fWtimes is the delay before OnEndFlop continues: the main role's
                                // last card plus 0.3 s. For example, if that card is the 4th
                                // dealt, waitTime goes from 0.24 to 0.32 and fWtimes is 0.62. If
                                // the main role gets no cards, it stays 0 and OnEndFlop does not
                                // wait.
                                fWtimes = waitTime + 0.3f;
                            }
                        }else if(icard == 2) {
                            mMainRoleItem.mPlayerPocker.SetOmahaPockerInfo(-1, -1, mcards[2], -1, isShowAnimtion, waitTime, mMainRoleItem.gameObject);
                            waitTime += 0.08f;
                        }
                        else if(icard == 3) {
                            mMainRoleItem.mPlayerPocker.SetOmahaPockerInfo(-1, -1, -1, mcards[3], isShowAnimtion, waitTime, mMainRoleItem.gameObject);
                            waitTime += 0.08f;
                            fWtimes = waitTime + 0.3f;
                        }


                    }
                    else
                    {
                        if (arrPlayerItem[iIdex].mPlayerInfo.gameObject.activeInHierarchy && 
                            arrPlayerItem[iIdex].mPlayerInfo.mPlayer != null)
                        {
                            
                            // Only in-game seats with a current role id get cards and add to the
                            // stagger, so empty or idle seats add no delay.
                            if (arrPlayerItem[iIdex].mPlayerInfo.mPos.roleStatus == GameProtocol.RoleStatus.INGAME 
                                && arrPlayerItem[iIdex].mPlayerInfo.mPos.roleid_cur != 0)
                            {
                                arrPlayerItem[iIdex].mPlayerPocker.gameObject.SetActive(true);
                                arrPlayerItem[iIdex].mPlayerPocker.SetGameType(icount == 2, icard == 0);
                                if (icard == 0)
                                {
                                    if(icount == 2) {
                                        arrPlayerItem[iIdex].mPlayerPocker.SetPockerInfo(0, -1, isShowAnimtion, waitTime , null);
                                    }else {
                                        arrPlayerItem[iIdex].mPlayerPocker.SetOmahaPockerInfo(0, -1, -1, -1, isShowAnimtion, waitTime , null);
                                    }
                                }
                                else if (icard == 1)
                                {
                                    if(icount == 2) {
                                        arrPlayerItem[iIdex].mPlayerPocker.SetPockerInfo(-1, 0, isShowAnimtion, waitTime, null);
                                    }else {
                                        arrPlayerItem[iIdex].mPlayerPocker.SetOmahaPockerInfo(-1, 0, -1, -1,  isShowAnimtion, waitTime, null);
                                    }
                                    
                                }else if(icard == 2) {
                                    arrPlayerItem[iIdex].mPlayerPocker.SetOmahaPockerInfo(-1, -1, 0, -1,  isShowAnimtion, waitTime, null);
                                }else if(icard == 3) {
                                    arrPlayerItem[iIdex].mPlayerPocker.SetOmahaPockerInfo(-1, -1, -1, 0,  isShowAnimtion, waitTime, null);
                                }
                                // Advanced only for seats that were dealt a card.
                                waitTime += 0.08f;
                            }
                            else
                            {
                                arrPlayerItem[iIdex].mPlayerPocker.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            arrPlayerItem[iIdex].mPlayerPocker.gameObject.SetActive(false);
                        }
                    }
                }
            }
            #endregion
            //预发牌 马上开始发牌动画
            mDateEndPreFlop = new CfgDef.DateEndPreFlop();
            
            mDateEndPreFlop.iCount = mcards.Count;
            mDateEndPreFlop.fWaitTime = fWtimes;
            mDateEndPreFlop.bAni = isShowAnimtion;
            mDateEndPreFlop.iMsgTime = iMsgTime;
            // StopCoroutine with a string stops only coroutines started by that name, so the
            // string form of StartCoroutine is needed for the stop to work. Stopping first keeps a
            // single OnEndFlop running.
            StopCoroutine("OnEndFlop");
            StartCoroutine("OnEndFlop", mDateEndPreFlop);
        }
        else
        {
            //下一轮回合
            
            //创建发牌动画
            Singleton<RoomMgr>.Instance.iCurrOperPosIDX = Singleton<RoomMgr>.Instance.GetBankNextOper();
            // CollectBets reports whether to wait for the bet collection, which OnCollectBetEnd
            // receives in bWait.
            bool isWait = CollectBets(isShowAnimtion);
            CfgDef.DateOnDeal mDateOnDeal = new CfgDef.DateOnDeal();
            mDateOnDeal.lstCards = mcards;
            mDateOnDeal.eumDealTyep = mType;
            mDateOnDeal.bAni = isShowAnimtion;
            mDateOnDeal.iMsgTime = iMsgTime;
            mDateOnDeal.bWait = isWait;
            StartCoroutine("OnCollectBetEnd", mDateOnDeal);
        }
        
    }
    
    
    //用于处理发牌开始回合，降下筹码信息
    IEnumerator OnEndFlop(CfgDef.DateEndPreFlop tempDate) 
    {
        int icount = tempDate.iCount;
        float waittime = tempDate.fWaitTime;
        bool isShowAnimtion = tempDate.bAni;
        int iMsgTime = tempDate.iMsgTime;
        // The wait happens only when this message allows animation, RoomMgr allows animation, and
        // a delay was computed.
        if (isShowAnimtion && waittime != 0 && Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(waittime);
        }
        //显示发牌类型
        if (icount >= 2)
        {
            mMainRoleItem.UpdatePokerType(true);
            if (mMainRoleItem.isShowPoker1)
            {
                // A card flagged as shown sits 10 units higher with its eye icon on. It is dropped
                // back and the flag cleared so the new hand starts with every card down. The same
                // applies to each card below.
                mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.x, mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.y - 10, mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.z);
                mMainRoleItem.isShowPoker1 = false;
                mMainRoleItem.mPlayerPocker.spEye1.gameObject.SetActive(false);
            }

            if (mMainRoleItem.isShowPoker2)
            {
                mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.x, mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.y - 10, mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.z);
                mMainRoleItem.isShowPoker2 = false;
                mMainRoleItem.mPlayerPocker.spEye2.gameObject.SetActive(false);
            }

            if (mMainRoleItem.isShowOmhaPoler1) {
                mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.x, mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.y - 10, mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.z);
                mMainRoleItem.isShowOmhaPoler1 = false;
                mMainRoleItem.mPlayerPocker.spOmahaEye1.gameObject.SetActive(false);
            }

            if (mMainRoleItem.isShowOmhaPoler2) {
                mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.x, mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.y - 10, mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.z);
                mMainRoleItem.isShowOmhaPoler2 = false;
                mMainRoleItem.mPlayerPocker.spOmahaEye2.gameObject.SetActive(false);
            }

            if (mMainRoleItem.isShowOmhaPoler3) {
                mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.x, mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.y - 10, mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.z);
                mMainRoleItem.isShowOmhaPoler3 = false;
                mMainRoleItem.mPlayerPocker.spOmahaEye3.gameObject.SetActive(false);
            }

            if (mMainRoleItem.isShowOmhaPoler4) {
                mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.x, mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.y - 10, mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.z);
                mMainRoleItem.isShowOmhaPoler4 = false;
                mMainRoleItem.mPlayerPocker.spOmahaEye4.gameObject.SetActive(false);
            }
        }
        // When RoomMgr reports no countdown, the raise panel is hidden. Otherwise the current
        // operator's countdown starts from 15, minus the message age.
        if (!Singleton<RoomMgr>.Instance.isShowCd())
        {
            HiedeRaiseInfo();    
        }else
        {
            ShowPlayerOperCD( Singleton<RoomMgr>.Instance.iCurrOperPosIDX , 15 ,iMsgTime );  
        }
        
        
        UpdateStraddleInfo();
    }

    #endregion
    public void OnCreaterOption(GameProtocol.OperTypeByHouseOwner mOper,bool isCreater)
    {
        // The room info and lock status are refreshed for every owner operation before the
        // specific case runs.
        RushRoomInfo();
        RushRoomLockStatus();
        switch(mOper)
        {
            case GameProtocol.OperTypeByHouseOwner.OPEN:
                HUDInfo.ShowErrorMsg(StringUtility.Localize(20000046, "游戏开始，祝你好运。"));
                btnBegin.gameObject.SetActive(false);
                spBtnBegin.gameObject.SetActive(false);
                lbBasePot.text = string.Empty;
                // Cancels the pending not-started reminder scheduled with Invoke.
                CancelInvoke("TipsNotStart");
                break;
            case GameProtocol.OperTypeByHouseOwner.STOP:
                mCommunityPockers.gameObject.SetActive(false);
                mPotItem.gameObject.SetActive(false);
                btnBegin.gameObject.SetActive(false);
                spBtnBegin.gameObject.SetActive(true);
                // When paused, the begin button is replaced by a label saying the owner has paused
                // dealing.
                lbBtnBegin.text = StringUtility.Localize(10000153, "房主已暂停发牌");
                break;
            case GameProtocol.OperTypeByHouseOwner.RESUME:
                if (!AvatarUtility.MainRoleIsCreater())
                {
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000048, "房主已经重新开始发牌"));
                }
                btnBegin.gameObject.SetActive(false);
                spBtnBegin.gameObject.SetActive(false);
                break;
            case GameProtocol.OperTypeByHouseOwner.CLOSE:
                // The dissolve message is not shown to the room creator.
                if (!isCreater && !AvatarUtility.MainRoleIsCreater())
                {
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000049, "房主已经解散牌局"));
                }
                OnCloseUi();
                break;
            case GameProtocol.OperTypeByHouseOwner.FORBIDDEN_CHATMSG:
                if (!AvatarUtility.MainRoleIsCreater())
                {
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000102, "房主已禁止聊天"));
                }
                RushBtnSoundStatus();
                break;
            case GameProtocol.OperTypeByHouseOwner.UNFORBIDDEN_CHATMSG:
                if (!AvatarUtility.MainRoleIsCreater())
                {
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000103, "房主已恢复聊天"));
                }
                RushBtnSoundStatus();
                break;
            case GameProtocol.OperTypeByHouseOwner.FORBIDDEN_ENTER:
                if (!AvatarUtility.MainRoleIsCreater())
                {
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000113, "房主已经锁定房间")); 
                }
                break;
            case GameProtocol.OperTypeByHouseOwner.UNFORBIDDEN_ENTER:
                if (!AvatarUtility.MainRoleIsCreater())
                {
                    HUDInfo.ShowErrorMsg(StringUtility.Localize(20000114, "房主已经关闭房间锁定"));  
                }
                break;
            default:
                break;
        }
    }
    public void OnOtherPlayerEnterGame()
    {
        if (mRecordView && mRecordView.isOpen)
        {
            mRecordView.UpdateRecordViewInfo();
        }
    }
}
