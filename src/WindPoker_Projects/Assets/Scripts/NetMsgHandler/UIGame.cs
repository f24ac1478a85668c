using System.Collections.Generic;
using System;
using UnityEngine;
using GameProtocol;

public partial class UIGame : UIForm, FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{
    #region PlayerItem

    /// <summary>
    /// Toggles the menu. When mMeuaItem is missing nothing happens. Init runs after
    /// SetActive(true), so it always runs on an active object.
    /// </summary>
    public void OnClickMeua()
    {
        if (mMeuaItem && mMeuaItem.isShow) {
            mMeuaItem.OnClicClsoe();
        } else if (mMeuaItem && !mMeuaItem.isShow) {
            mMeuaItem.gameObject.SetActive(true);
            mMeuaItem.Init();
        }
    }

    // 点击空位,显示带入筹码界面
    public void ShowAddBet(int mSeatidx)
    {
        // Bit value 2 of ban blocks sitting down. It is tested before the seat check, so a banned
        // player gets the message even for an invalid seat.
        if ((Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.ban & 2) > 0) {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000106, "您已经被房主禁止入座"));
            return;	
        }

        // Any result other than -1 from PlayerMainIsSitDown counts as already seated, so tapping
        // another empty seat does nothing.
        if (mSeatidx < 0 || Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1) {
            return;
        }

        // The ante is scaled by m_BigBlind / 10000, and the multiply runs before the integer
        // division. For example, big blind 200, ante 50 and m_BigBlind 20000 give 200 +
        // 50*20000/10000 = 300. With straddle a second big blind is added, giving 500.
        int iNeroedGold = Singleton<RoomMgr>.Instance.GetRoomBigBlind() + Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000;
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().straddle) {
            iNeroedGold += Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        }
        // Chips already on hand that cover the required amount sit the player straight down.
        // Otherwise the buy panel opens for the same seat.
        if (Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.jetton >= iNeroedGold) {

            if (mRoomOption.gps_limit) {
                LocationInfo cVal = Singleton<GPSManager>.Instance.GetData();
                // Either coordinate being exactly 0 counts as no fix. GPS is restarted and no
                // request is sent, so the user has to tap again.
                if ( cVal.longitude == 0 || cVal.latitude == 0) {
                    Singleton<GPSManager>.Instance.Start();
                    string sInfo = StringUtility.Localize(20000214, "GPS信息获取失败，请稍后再试。");
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), sInfo, null);
                    return;
                } 
                
                GameProtocol.SitDown_Req req = new GameProtocol.SitDown_Req();
                req.pos = mSeatidx;
                req.gps = new GameProtocol.PositionCoord();
                req.gps.height = cVal.altitude;
                req.gps.longitude = cVal.longitude;
                req.gps.latitude = cVal.latitude;

                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false);
                NetUtility.Send<GameProtocol.SitDown_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
            } else {
                GameProtocol.SitDown_Req req = new GameProtocol.SitDown_Req();
                req.pos = mSeatidx;
                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false);
                NetUtility.Send<GameProtocol.SitDown_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
            }
        } else {
            // 显示购买界面
            ShowAddBetInfo(mSeatidx);
        }
    }

    public void OnClickCloseAddBet()
    {
        goAddBet.SetActive(false);
        isShowAddBet = false;
    }

    /// <summary>
    /// Works as a toggle: a call while the panel is open closes it and returns without resetting
    /// anything. PlayerPosidx is written before that check, so even the closing call overwrites the
    /// stored seat. A position of -1 is ignored.
    /// </summary>
    private void ShowAddBetInfo(int mPlayerPos, bool isSendBack = false)
    {
        if (mPlayerPos == -1) {
            return;
        }
        PlayerPosidx = mPlayerPos;
        if (isShowAddBet) {
            goAddBet.SetActive(false);
            isShowAddBet              = false;
            return;
        }
        
        goAddBet.SetActive(true);
        isShowAddBet            = true;
        isSendBackMsg           = isSendBack;
        if (lbCurrOrMax) {
            int iMaxBuy = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.maxbuy;
            int iTotal  = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.total;
            // A maxbuy of -1 is shown as "no limit" rather than as a number.
            lbCurrOrMax.text = StringUtility.Localize(20000112, "当前/总带入：")
                + StringUtility.ToCurrency(iTotal)
                + "/"
                + (iMaxBuy == -1 ? StringUtility.Localize(20000098, "无上限") : StringUtility.ToCurrency(iMaxBuy));
        }

        if (lbSelfGold) {
            lbSelfGold.text = StringUtility.Localize(20000022, "个人财富:") + StringUtility.ToCurrency(AvatarUtility.GetPlayerGold());
        }
        if (lbNoteCreaterTips) {
            lbNoteCreaterTips.gameObject.SetActive(false);
        }
        // Nine steps put the slider positions at 0, 0.125, ... 1. The slider goes back to step 0,
        // and OnBuyBetChange below recomputes every label from it.
        sdBuyBlind.numberOfSteps	= 9;
        sdBuyBlind.value            = 0;
        mBuyBetNum					= 0;
        lbBuyBlindNum.text          = "0";
        lbBuySChange.text           = StringUtility.Localize(20000023, "服务费:") + "0";
        isNoMoney                   = false;
        isNoteCreate                = false;
        OnBuyBetChange();
    }

    /// <summary>
    /// Affordability in OnBuyBetChange depends on current gold, so the buy state is recomputed
    /// whenever gold changes.
    /// </summary>
    public void OnUpdateSelfGoldChange()
    {
        if (lbSelfGold) {
            lbSelfGold.text = StringUtility.Localize(20000022, "个人财富:") + StringUtility.ToCurrency(AvatarUtility.GetPlayerGold());
        }
        OnBuyBetChange();
    }

    public void OnBuyBetChange()
    {
        float fValue    = sdBuyBlind.value;
        int   iSteps    = sdBuyBlind.numberOfSteps;
        int   iNow      = 0;
        // Maps the slider value back to a step index by matching i / (steps - 1) within 1e-7. With
        // 9 steps, 0.375 matches i = 3. If nothing matches, the index stays 0.
        for (int i = 0; i < iSteps; i++) {
			float fTest = (i * 1.0f / ((iSteps - 1) * 1.0f));
            if (Mathf.Abs(fValue - fTest) < 0.0000001) {
                iNow = i;
                break;
            }
        }
        // small_buy / 50 shifts the range. For example, small_buy 100 adds 2, so slider steps 0..8
        // become multiples 2..10.
        iNow       = iNow + mRoomOption.small_buy/50;
        // For example, minimum buy 2000 at multiple 5 gives 10000.
        mBuyBetNum = iNow * Singleton<RoomMgr>.Instance.GetMinBuyBlind();
        long costBuy = Singleton<ConfBuyBlindCost>.Instance.GetBuyCost(mBuyBetNum);
        lbBuyBlindNum.text      = StringUtility.ToCurrency(mBuyBetNum);
        lbBuySChange.text       = StringUtility.Localize(20000023, "服务费:") + StringUtility.ToCurrency(costBuy);
        // The check includes the service fee. When gold falls short, the confirm button turns into
        // a shop link, and the two later checks are skipped.
        if (AvatarUtility.GetPlayerGold() < mBuyBetNum + costBuy) {
            isNoMoney                       = true;
            lbNoteCreaterTips.gameObject.SetActive(true);
            lbNoteCreaterTips.text          = StringUtility.Localize(20000025, "个人财富不足，不能购买");
			lbNoteCreaterTips.color			= new Color(0.9019608f,0.31764707f,0.31764707f);
            lbBtnSureText.text              = StringUtility.Localize(10000141, "购买金币");
            return;
        } else {
            isNoMoney                       = false;
            lbNoteCreaterTips.gameObject.SetActive(false);
            btnSureBuy.isEnabled            = true;
            lbBtnSureText.text              = StringUtility.Localize(10000085, "确定");
        }

        // -1 means no carry limit. Going over the limit disables confirm outright. This is unlike
        // the max-buy case below, which only asks the owner.
        int iMaxuy = AvatarUtility.GetPlayerCanBuyInRoom(Singleton<RoomMgr>.Instance.CurrentRoomid);
        if (iMaxuy != -1 && mBuyBetNum > iMaxuy) { // 超过最大带入不能购买
            lbNoteCreaterTips.gameObject.SetActive(true);
            lbNoteCreaterTips.text              = StringUtility.Localize(20000050, "超过最大携带不能购买");
            btnSureBuy.isEnabled                = false;
            return;
        } else {
            // This tip is hidden again here and possibly re-shown by the next check. The checks
            // must stay in this order, or a later else branch would hide an earlier warning.
            lbNoteCreaterTips.gameObject.SetActive(false);
            btnSureBuy.isEnabled                = true;
        } 

        // 超过最大买入,通知房主认可
        int iMaxbuy = AvatarUtility.GetHowMuchToMaxBuy(Singleton<RoomMgr>.Instance.CurrentRoomid);

        // Buying past the remaining allowance turns the purchase into a request to raise the
        // owner-set max. For example, maxbuy 20000, remaining 5000 and a buy of 8000 request 20000
        // + 8000 - 5000 = 23000.
        if (iMaxbuy != -1 && mBuyBetNum > iMaxbuy) {
            isNoteCreate                    = true;
            mChangeMax                      = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.maxbuy + mBuyBetNum - iMaxbuy; 
            lbNoteCreaterTips.gameObject.SetActive(true);
            lbNoteCreaterTips.text          = StringUtility.Localize(20000024, "超过最大买入筹码，将通知房主确认，房主确认后才会购买筹码");
            spBuySliderPic.color            = new Color(0.9019608f,0.31764707f,0.31764707f);
            lbBtnSureText.text              = StringUtility.Localize(10000142, "申请");
        } else {
            isNoteCreate                    = false;
            mChangeMax                      = 0;
            lbNoteCreaterTips.gameObject.SetActive(false);
            spBuySliderPic.color            = mInitColor;
            lbBtnSureText.text              = StringUtility.Localize(10000085, "确定");
        }
    }

    /// <summary>
    /// Uses the flags set by OnBuyBetChange. The panel is closed before any send, so a GPS failure
    /// below leaves the panel closed and the user must reopen it.
    /// </summary>
    public void OnClickSureBuyBlind()
    {
        if (isNoMoney) {
            OnClickShopInGame();
        } else {
            OnClickCloseAddBet();
            if (isNoteCreate) {
                // Only an unseated player stores seat and amount here. CleanUIGameTempDate resets
                // both to -1.
                if (Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.position == -1) {
                    iAppPostion = PlayerPosidx;
                    iBuyBet     = mBuyBetNum;
                }
                // Only the higher max is requested here. No chips are bought in this branch.
                GameProtocol.ApplyMaxBuy_Req req = new GameProtocol.ApplyMaxBuy_Req();
                req.newMax = mChangeMax;
                UIWaitBlock.ShowUI(StringUtility.Localize(20000110, "提升总带入..."), 8.0f, true, false);
                NetUtility.Send<GameProtocol.ApplyMaxBuy_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
            } else {
                // Same no-fix rule as in ShowAddBet.
                if (mRoomOption.gps_limit) {
                    LocationInfo cVal = Singleton<GPSManager>.Instance.GetData();
                    if ( cVal.longitude == 0 || cVal.latitude == 0) {
                        Singleton<GPSManager>.Instance.Start();
                        string sInfo = StringUtility.Localize(20000214, "GPS信息获取失败，请稍后再试。");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), sInfo, null);
                        return;
                    } 
                    GameProtocol.BuyJettons_Req req = new GameProtocol.BuyJettons_Req();
                    req.num = mBuyBetNum;
                    req.position = PlayerPosidx;

                    req.gps = new GameProtocol.PositionCoord();
                    req.gps.height = cVal.altitude;
                    req.gps.longitude = cVal.longitude;
                    req.gps.latitude = cVal.latitude;

                    UIWaitBlock.ShowUI(StringUtility.Localize(20000035, "购买筹码..."), 8.0f, true, false);
                    NetUtility.Send<GameProtocol.BuyJettons_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
                } else {
                    GameProtocol.BuyJettons_Req req = new GameProtocol.BuyJettons_Req();
                    req.num = mBuyBetNum;
                    req.position = PlayerPosidx;
                    UIWaitBlock.ShowUI(StringUtility.Localize(20000035, "购买筹码..."), 8.0f, true, false);
                    NetUtility.Send<GameProtocol.BuyJettons_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
                }
            }
        }
    }

    public void OnClickShopInGame()
    {
        UIFormManager.OpenForm<UIShopInGame>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, "UIShopInGame", false, "UIGame");
    }

    /// <summary>
    /// Hides all cards first, so a null pot leaves no stale cards. In that case only the pot item
    /// is hidden; the board object keeps its current active state.
    /// </summary>
    public void OnInitPotInfo(GameProtocol.PotInfo mPotInfo, bool bShowRubItem = false)
    {
        this.mCommunityPockers.HideAllPokers();
        if (mPotInfo == null) {
            this.mPotItem.gameObject.SetActive(false);
            return;
        }

        // The board stays hidden until at least three community cards exist.
        if (mPotInfo.card == null || mPotInfo.card.Count < 3) {
            this.mCommunityPockers.gameObject.SetActive(false);
        } else {
            this.mCommunityPockers.gameObject.SetActive(true);
            this.mCommunityPockers.InitInfo(mPotInfo.card, bShowRubItem);
        }

        // The pot item shows only when there is more than one pot entry.
        if (mPotInfo.pot == null || mPotInfo.pot.Count <= 1) {
            mPotItem.gameObject.SetActive(false);
            return;
        }

        mPotItem.gameObject.SetActive(true);
        mPotItem.UpdateInfo(mPotInfo.pot);
    }

    public void OnRoleOper(GameProtocol.OptionType mtype, bool isMainRole, int mOperRoleid, int mPosID, bool isNote)
    {
        // Closes the other-player info panel if it is showing the seat that was just kicked or
        // banned, before the per-type handling below.
        if (mtype == GameProtocol.OptionType.OptionType_KickOut || mtype == GameProtocol.OptionType.OptionType_TempBan) {
            if (!isMainRole ) {
                if (mPosID != -1) {
                    if (mOtherRoleInfo.gameObject.activeInHierarchy) {
                        if (mOtherRoleInfo.mposinfo != null && mOtherRoleInfo.mposinfo.posid == mPosID) {
                            OnCloseOtherRoleInfo();
                        }
                    }
                }
            }
        }

        switch (mtype ) {
            case GameProtocol.OptionType.OptionType_KickOut: {
                if (isMainRole) {
                    OnCloseUi();
                } else {
                    if (mPosID != -1) {
                        // Server seat ids are turned into client slots relative to slot 0's mIdx.
                        // mPosID -1 means the affected role has no seat.
                        int n = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mPosID);
                        arrPlayerItem[n].InitCommpentState(mPosID, null, true);
                        UpdateStraddleInfo();

                        //右下角头像复原颜色
                        arrPlayerItem[n].mPlayerInfo.spPlayerHead.color      = Color.white;
                    } else {
                        if (this.mRecordView && this.mRecordView.isOpen) {
                            this.mRecordView.UpdateRecordViewInfo();
                        }
                    }
                }
            } break;
            case GameProtocol.OptionType.OptionType_SitDown: {
                if (isMainRole) {
                    mMainRoleItem.ShowSitDownBtn();
                    UpdateStraddleInfo();
                } else {
                    if (mPosID != -1) {
                        int n = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mPosID);
                        arrPlayerItem[n].ShowSitDownBtn();
                        UpdateStraddleInfo();
                    }
                }
            } break;
            case GameProtocol.OptionType.OptionType_TempBan: {
                if (isMainRole) {
                    if (isNote) {
                        HUDInfo.ShowErrorMsg(StringUtility.Localize(20000106, "您已经被房主禁止入座"));
                    }

                    mMainRoleItem.gameObject.SetActive(false);
                    // Cancels by method name, so renaming ShowRaiseInfo would silently stop this
                    // cancel from working.
                    this.CancelInvoke("ShowRaiseInfo");
                    foreach (PlayerItem item in arrPlayerItem) {
                        // Only empty seats are reset, because the main role is no longer shown
                        // seated.
                        if (item.mSeatState == CfgDef.SeatInRoomState.nopeople) {
                            item.RushZreoState(item.mPlayerInfo.mIdx);
                        }
                    }
                    goExpression.SetActive(false);
                    HiedeRaiseInfo();
                    UpdateStraddleInfo();

                    //右下角头像复原颜色
                    mMainRoleItem.mPlayerInfo.spPlayerHead.color         = Color.white;
                } else {
                    if (mPosID != -1) {
                        int n = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mPosID);
                        arrPlayerItem[n].InitCommpentState(mPosID, null, true);
                        UpdateStraddleInfo();

                        //右下角头像复原颜色
                        arrPlayerItem[n].mPlayerInfo.spPlayerHead.color      = Color.white;
                    } 
                }
            } break;
            case GameProtocol.OptionType.OptionType_KeepPosition: {
                if (isMainRole) {
                    mMainRoleItem.HideKeepPosinfo();
                    UpdateStraddleInfo();
                } else {
                    if (mPosID != -1) {
                        int n = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mPosID);
                        arrPlayerItem[n].HideKeepPosinfo();
                        UpdateStraddleInfo();
                    } 
                }
            } break;
            default: break;
        }
    }

    public void OnRushBlackList(int itype, RoleInfoInRoom mrole , bool isNote)
    {
        if (!isNote) {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000104, "操作成功"));

            if (mRoomInfoItem && mRoomInfoItem.isOpened && mRoomInfoItem.isOpenBlackList) {
                mRoomInfoItem.RushBlackList();
            }
            if (mOtherRoleInfo && mOtherRoleInfo.gameObject.activeInHierarchy) {
                if (itype == 1) {
                    OnCloseOtherRoleInfo();
                } else {
                    if (mrole != null) {
                        mOtherRoleInfo.mroleinfoinroom = mrole;
                        GameProtocol.PosInfo cInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mrole.position);
                        mOtherRoleInfo.RushBtnsStatus(cInfo);
                    }
                }
            }
            UpdateStraddleInfo();
        }
    }

    /// <summary>
    /// posid -1 refers to the main role.
    /// </summary>
    public void OnAddTimesOper(int iTimes, int iTomeOut , int posid)
    {
        if (posid == -1) {
            UpDateAddTimeLable(iTimes);
            if (mCurrentOperPosIDX == 0) {
                // The shown timer ends 3 units before the server timeout. For example, iTomeOut
                // 1030 with CurServerTime 1000 gives 27. Slot 0 is the main role.
                mMainRoleItem.mPlayerInfo.UpdateTimes(iTomeOut - Singleton<ServerTime>.Instance.CurServerTime - 3);
            }
        } else {
            int n = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, posid);
            // Only the seat currently acting gets its timer updated.
            if (n == mCurrentOperPosIDX) { 
                arrPlayerItem[n].mPlayerInfo.UpdateTimes(iTomeOut - Singleton<ServerTime>.Instance.CurServerTime - 3);
            }
        }
        PubAudioPlayer.SoundPlay("delay");
    }

    /// <summary>
    /// Raises a hand card by 10 and shows its eye icon, or lowers it and hides the icon. The isShow
    /// flags make repeated calls a no-op, so the card never drifts more than 10. Texas uses cards 1
    /// and 2 only; any other game type uses the Omaha sprites.
    /// </summary>
    public void OnShowPokerRes(int iWhich , bool isshow)
    {
        if (mMainRoleItem != null && mMainRoleItem.gameObject.activeInHierarchy) {
            if (iWhich == 1) {
                if (isshow) {
                    if (mRoomOption.game_type == GameType.GameType_Texas) {
                        if (!mMainRoleItem.isShowPoker1) {
                            mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition =  new Vector3(mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.y + 10,mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.z);
                            mMainRoleItem.isShowPoker1 =  true;
                            mMainRoleItem.mPlayerPocker.spEye1.gameObject.SetActive(true);
                        }
                    } else {
                        if (!mMainRoleItem.isShowOmhaPoler1) {
                            mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition   = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.y + 10,mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.z);
                            mMainRoleItem.isShowOmhaPoler1 =  true;
                            mMainRoleItem.mPlayerPocker.spOmahaEye1.gameObject.SetActive(true);
                        }
                    }
                } else {
                    if (mRoomOption.game_type == GameType.GameType_Texas) {
                        if (mMainRoleItem.isShowPoker1) {
                            mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.y - 10,mMainRoleItem.mPlayerPocker.spPoker1.transform.localPosition.z);
                            mMainRoleItem.isShowPoker1                                      =  false;
                            mMainRoleItem.mPlayerPocker.spEye1.gameObject.SetActive(false);
                        }
                    } else {
                        if (mMainRoleItem.isShowOmhaPoler1) {
                            mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.y - 10,mMainRoleItem.mPlayerPocker.spOmahaPoker1.transform.localPosition.z);
                            mMainRoleItem.isShowOmhaPoler1                                      =  false;
                            mMainRoleItem.mPlayerPocker.spOmahaEye1.gameObject.SetActive(false);
                        }
                    }
                }
            } else if (iWhich == 2) {
                if (isshow) {
                    if (mRoomOption.game_type == GameType.GameType_Texas) {
                        if (!mMainRoleItem.isShowPoker2) {
                            mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition = new Vector3(mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.y + 10,mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.z);
                            mMainRoleItem.isShowPoker2 =  true;
                            mMainRoleItem.mPlayerPocker.spEye2.gameObject.SetActive(true);
                        }
                    } else {
                        if (!mMainRoleItem.isShowOmhaPoler2) {
                            mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.y + 10,mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.z);
                            mMainRoleItem.isShowOmhaPoler2 =  true;
                            mMainRoleItem.mPlayerPocker.spOmahaEye2.gameObject.SetActive(true);
                        }
                    }
                } else {
                    if (mRoomOption.game_type == GameType.GameType_Texas) {
                        if (mMainRoleItem.isShowPoker2) {
                            mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition                = new Vector3(mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.y - 10,mMainRoleItem.mPlayerPocker.spPoker2.transform.localPosition.z);
                            mMainRoleItem.isShowPoker2                                                  =  false;
                            mMainRoleItem.mPlayerPocker.spEye2.gameObject.SetActive(false);
                        }
                    } else {
                        if (mMainRoleItem.isShowOmhaPoler2) {
                            mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.y - 10,mMainRoleItem.mPlayerPocker.spOmahaPoker2.transform.localPosition.z);
                            mMainRoleItem.isShowOmhaPoler2                                      =  false;
                            mMainRoleItem.mPlayerPocker.spOmahaEye2.gameObject.SetActive(false);
                        }
                    }
                }
            } else if (iWhich == 3) {
                // Texas hands have no third card.
                if (mRoomOption.game_type == GameType.GameType_Texas) {
                    return;
                }
                if (isshow) {
                    if (!mMainRoleItem.isShowOmhaPoler3) {
                        mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.y + 10,mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.z);
                        mMainRoleItem.isShowOmhaPoler3 =  true;
                        mMainRoleItem.mPlayerPocker.spOmahaEye3.gameObject.SetActive(true);
                    }
                } else {
                    if (mMainRoleItem.isShowOmhaPoler3) {
                        mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.y - 10,mMainRoleItem.mPlayerPocker.spOmahaPoker3.transform.localPosition.z);
                        mMainRoleItem.isShowOmhaPoler3                                      =  false;
                        mMainRoleItem.mPlayerPocker.spOmahaEye3.gameObject.SetActive(false);
                    }
                }
            } else if (iWhich == 4) {
                // Texas hands have no fourth card.
                if (mRoomOption.game_type == GameType.GameType_Texas) {
                    return;
                }
                if (isshow) {
                    if (!mMainRoleItem.isShowOmhaPoler4) {
                        mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.y + 10,mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.z);
                        mMainRoleItem.isShowOmhaPoler4 =  true;
                        mMainRoleItem.mPlayerPocker.spOmahaEye4.gameObject.SetActive(true);
                    }
                } else {
                    if (mMainRoleItem.isShowOmhaPoler4) {
                        mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition    = new Vector3(mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.x,mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.y - 10,mMainRoleItem.mPlayerPocker.spOmahaPoker4.transform.localPosition.z);
                        mMainRoleItem.isShowOmhaPoler4 =  false;
                        mMainRoleItem.mPlayerPocker.spOmahaEye4.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void OnOtherRoleShowHand(int ipos,int ihand1 ,int ihand2 ,int ihand3 , int ihand4, int iMsgTime)
    {
        bool isShowAni = StringUtility.isShowAnimtion(iMsgTime);
        int n = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, ipos);

        PubAudioPlayer.SoundPlay("showcard");

        int iRes1, iRes2 , iRes3, iRes4;
        // Each slot starts at -2 and becomes -1 only when its card value is above 0, so a zero
        // card keeps -2.
        iRes1 = iRes2 = iRes3 = iRes4 = -2;
        if (ihand1 > 0) {
            iRes1 = -1;
        }
        if (ihand2 > 0) {
            iRes2 = -1;
        }
        if (ihand3 > 0) {
            iRes3 = -1;
        }
        if (ihand4 > 0) {
            iRes4 = -1;
        }

        // Slot 0 counts as the main role only while the main role is seated. Otherwise slot 0 is
        // handled like any other seat.
        if (n == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1) {
            if (mRoomOption.game_type == GameType.GameType_Texas) {
                mMainRoleItem.ShowPokerSuccess(iRes1, iRes2);
                mMainRoleItem.mPlayerInfo.ShowHanderPocker(ihand1, ihand2 , isShowAni);
            } else {
                mMainRoleItem.ShowOmahaPokerSuccess(iRes1, iRes2 , iRes3, iRes4);
                mMainRoleItem.mPlayerInfo.ShowOmahaHanderPocker(ihand1, ihand2 , ihand3 , ihand4 , isShowAni);
                // Community card colours are left alone once the game has ended.
                if (Singleton<RoomMgr>.Instance.GetCurrentGameStatus() != GameStatus.GameStatus_GameEnd) {
                    ResetCommuityPokersColor();
                }
            }
        } else {
            if (mRoomOption.game_type == GameType.GameType_Texas) {
                arrPlayerItem[n].mPlayerPocker.SetPockerInfo(iRes1, iRes2);
                arrPlayerItem[n].mPlayerInfo.ShowHanderPocker(ihand1, ihand2 , isShowAni);
            } else {
                arrPlayerItem[n].mPlayerPocker.SetOmahaPockerInfo(iRes1, iRes2, iRes3, iRes4);
                arrPlayerItem[n].mPlayerInfo.ShowOmahaHanderPocker(ihand1, ihand2 , ihand3 , ihand4 , isShowAni);
            }
        }
    }

    /// <summary>
    /// Clears the winner highlight from the main role and every seat.
    /// </summary>
    public void OnClearDeskRaise()
    {
        // 清理赢家闪现
        if (mMainRoleItem.gameObject.activeInHierarchy && mMainRoleItem.mPlayerInfo != null) {
            var posInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mMainRoleItem.mPlayerInfo.mIdx);
            if (posInfo == null) {
                // Returns from the whole method, so no later seat is cleared either.
                return; //////////////// 容错
            }
            if ( posInfo.roleStatus == RoleStatus.RoleStatus_Winner ) {
                mMainRoleItem.mPlayerInfo.RushPlayerColor();
            }
        }
        foreach (var tmp in arrPlayerItem) {
            if (tmp.mPlayerInfo != null) {
                var posInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(tmp.mPlayerInfo.mIdx);
                if (posInfo == null) {
                    // Returns from the whole method, not just from this seat.
                    return; //////////////// 容错
                }
                if ( posInfo.roleStatus == RoleStatus.RoleStatus_Winner ) {
                    tmp.mPlayerInfo.RushPlayerColor();
                }
            }
        }
    }

    /// <summary>
    /// Hides raise info and collects bets before the end animation starts. The result of
    /// CollectBets tells OnGameEnd whether to wait.
    /// </summary>
    public void OnEndCurrentGame(List<GameProtocol.SettltNode> result , int iMsgTime, int insurance_result)
    {
        HiedeRaiseInfo();

        this.mISInfo = null;
        bool isShowAni  = StringUtility.isShowAnimtion(iMsgTime);
        bool isWait     = CollectBets( isShowAni);
        EndAllinAndStatus();
        CloseITTips();

        int aAllMainPot = AvatarUtility.GetCurrentAllPotNum();
        if (mReview) {
            mReview.UpdateReviewInfo(result, aAllMainPot, insurance_result);
        }
        CfgDef.EndDate mInfo   = new CfgDef.EndDate();
        mInfo.result        = result;
        mInfo.isShowAni     = isShowAni;
        mInfo.isWait        = isWait;
        // Set before the coroutine starts.
        isEndAniDoind       = true;
        // Stops by name, which matches the string-started coroutine below, so two OnGameEnd runs
        // never overlap. Renaming OnGameEnd breaks both calls.
        StopCoroutine("OnGameEnd");
        StartCoroutine("OnGameEnd", mInfo);
    }

    #endregion

    /// <summary>
    /// -1 means no pending max-buy application for an unseated player.
    /// </summary>
    public void CleanUIGameTempDate()
    {
        iAppPostion               = -1;
        iBuyBet                   = -1;
    }
}
