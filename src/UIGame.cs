using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameProtocol;

/// <summary>
/// 游戏界面
/// </summary>
public partial class UIGame : UIForm,FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{
    #region 为主玩家加载界面时同步玩家状态
    public void OnMainPlaySitDown(int mposition, bool IsRusState, PosInfo mPosInfo, bool isOmaha)//主玩家坐下
    {
        // Slot 0 holds the main player's seat data and is hidden in favour of mMainRoleItem. The
        // length check avoids indexing an unbuilt array.
        if (arrPlayerItem != null && arrPlayerItem.Length >= 1)
        {
            arrPlayerItem[0].mPlayerInfo.mIdx = mposition;
            arrPlayerItem[0].mPlayerInfo.mPos = mPosInfo;
            arrPlayerItem[0].isOmahaGame = isOmaha;
            arrPlayerItem[0].HideGameObject();
            mMainRoleItem.gameObject.SetActive(true);
            mMainRoleItem.isOmahaGame = isOmaha;
            mMainRoleItem.MainRoleSitDown(IsRusState, mPosInfo);
            goExpression.SetActive(true);
        }
    }

    #endregion 为主玩家加载界面时同步玩家状态

    #region 操作界面相关
    public void ShowRaiseInfo()//显示操作界面
    {
        PRI_SetActive(true);
        MainRoleRaise();
    }
    public void HiedeRaiseInfo()//隐藏操作界面
    {
        PRI_SetActive(false);
    }
    public void UpdatePlayerAddRaiseInfo(CfgDef.OperEventInfo eventinfo)//显示玩家操作界面
    {
        // Cancels a pending delayed show so a stale panel cannot pop up after the state has
        // changed.
        CancelInvoke("ShowRaiseInfo");
        int mainid = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
        if (mainid == -1)
        {
            HiedeRaiseInfo();
            return;
        }
        PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mainid);
        if (mpos == null)
        {
            HiedeRaiseInfo();
            return;
        }
        // Only a seated player who is PLAYING and not all-in gets a panel. On their own turn they
        // get the full controls; otherwise they get the check/fold pre-selection group.
        if (mpos.roleStatus == RoleStatus.PLAYING && !mpos.isallin)
        {
            if (eventinfo.isMainRole)
            {
                if (eventinfo.isDelay)
                {
                    // Invoked by method name, so renaming ShowRaiseInfo breaks the delay without
                    // any error.
                    Invoke("ShowRaiseInfo", 0.5f);
                }
                else
                {
                    ShowRaiseInfo();
                }
            }
            else
            {
                ShowAutoInfo();
            }

        }
        else
        {
            HiedeRaiseInfo();
        }
    }

    private void ShowAutoInfo()
    {
        PRI_SetActive(true);
        PRI_ShowCheckGroup();//显示弃牌与看牌
    }
    private void MainRoleRaise()//主角玩家操作
    {
        PRI_ShowCtrlGroup(false);
    }

    #endregion 操作界面相关

    #region 公共牌
    public void UpdateCommunityPockers(bool isShow, int iValue, DealEnum mType, bool isShowAnimtion, bool isCheckNext = false)//显示公共牌
    {
        if (!isShow)
        {
            mCommunityPockers.gameObject.SetActive(false);
            return;
        }
        mCommunityPockers.gameObject.SetActive(true);
        mCommunityPockers.UpdateInfo(iValue, mType, isShowAnimtion, isCheckNext);
    }
    public void ShowFlop(List<int> mcards, bool isShowAnimtion, bool isCheckNext = false)//底牌
    {
        // The flop needs exactly three cards. Any other count is ignored and visibility is left
        // unchanged.
        if (mcards == null || mcards.Count != 3)
        {
            return;
        }
        mCommunityPockers.gameObject.SetActive(true);
        mCommunityPockers.ShowFlop(mcards, TagDef.fAniFlopTime, isShowAnimtion, isCheckNext);
    }
    #endregion 公共牌

    #region 边池
    public void UpdatePotInfo(List<int> mAllPotInfo)//显示当前底池与所有边池
    {
        if (mPotItem)
        {
            mPotItem.UpdateInfo(mAllPotInfo);
        }
    }
    #endregion 边池

    #region 左侧菜单
    /// <summary>
    /// 菜单操作
    /// </summary>
    /// <param name="moper">菜单操作类型</param>
    public void MeuaItemOpertion(CfgDef.MeuaOper moper)
    {
        // Every menu action except BUYBET shows the blocking wait overlay and sends a request.
        // BUYBET opens the local buy panel for the main player's seat.
        switch (moper)
        {
            case CfgDef.MeuaOper.STANDUP://站起（房主站起观战）
                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8, true);
                NetUtility.Send<OperOption_Req>(new OperOption_Req() { type = OptionType.STANDUP }, Singleton<RoomMgr>.Instance.CurrentRoomid);
                break;
            case CfgDef.MeuaOper.BUYBET://买入记分牌
                ShowAddBetInfo(Singleton<RoomMgr>.Instance.PlayerMainIsSitDown());
                break;
            case CfgDef.MeuaOper.BWLZ://补位旁观
                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8, true);
                NetUtility.Send<OperOption_Req>(new OperOption_Req(){ type = OptionType.BWLZ} , Singleton<RoomMgr>.Instance.CurrentRoomid);
                break;
            case CfgDef.MeuaOper.EXITGAME://退出游戏
                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8, true);
                NetUtility.Send<OperOption_Req>(new OperOption_Req() { type = OptionType.EXITGAME }, Singleton<RoomMgr>.Instance.CurrentRoomid);
                break;
            case CfgDef.MeuaOper.JIESAN://解散房间（房主才有该操作）
                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8, true);
                NetUtility.Send<HouseOwnerOper_Req>(new HouseOwnerOper_Req() { oper = OperTypeByHouseOwner.DIMISS }, Singleton<RoomMgr>.Instance.CurrentRoomid);
                break;
            default:
                break;
        }
    }

    #endregion 左侧菜单

    #region 头像点击事件
    public void InitCdInfo(int idx)
    {
        // The add-time button is hidden only when the clicked seat, converted to a client slot, is
        // the one currently acting.
        int mtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, idx);
        if (mCurrentOperPosIDX == mtemp)
        {
            goAddTime.SetActive(false);
        }
    }
    #endregion 头像点击事件

    #region 房间信息

    #region 房间号
    /// <summary>
    /// 点击房间号 
    /// </summary>
    public void OnClickRoomInfo()
    {
        if (mRoomInfoItem)
        {
            mRoomInfoItem.gameObject.SetActive(true);
            mRoomInfoItem.ShowInfo();
        }
    }

    public void OnCloseRoomInfo()
    {
        mRoomInfoItem.HideInfo();
    }
    #endregion 房间号
    #endregion 房间信息

    #region 更新战绩与牌局时间
    private void RushRoomInfo()
    {
        // Only panels that are open are refreshed.
        if (mRoomInfoItem.isOpened)
        {
            mRoomInfoItem.RushStatus();
        }
        if (mRecordView.isOpen)
        {
            mRecordView.RushTime();
        }
    }
    #endregion 更新战绩与牌局时间


    #region 查看其他玩家信息
    public void ShowOtherRoleInfo(int mid)//查看玩家信息  
    {
        // Ids of zero or below are ignored before anything is shown or sent.
        if (mid <= 0)
        {
            return;
        }
        iTempRoleID = mid;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8, true);
        NetUtility.Send<GetOtherInfo_Req>(new GetOtherInfo_Req() { roleid = mid }, -1, 2);
    }
    public void OnCloseOtherRoleInfo()
    {
        if (mOtherRoleInfo)
        {
            mOtherRoleInfo.gameObject.SetActive(false);
            mOtherRoleInfo.Portrait.setDefault();
        }
    }
    #endregion 查看其他玩家信息

    #region 回顾
    public void OnClickReView()
    {
        if (mReview)
        {
            mReview.gameObject.SetActive(true);
            mReview.isOpenUI = true;
            mReview.OnReviewDateSuccess();
        }
    }
    public void OnCloseReView()
    {
        if (mReview)
        {
            mReview.gameObject.SetActive(false);
            mReview.isOpenUI = false;
        }
    }
    #endregion 回顾

    #region 战绩
    public void OnClickZhanji()
    {
        if (mRecordView)
        {
            mRecordView.gameObject.SetActive(true);
            mRecordView.UpdateRecordViewInfo();
        }
    }
    public void OnCloseZhanji()
    {
        if (mRecordView)
        {
            mRecordView.gameObject.SetActive(false);
            mRecordView.isOpen = false;
            mRecordView.OnHide();
        }
    }
    #endregion 战绩

    #region 牌局
    public void OnClickPokerNews()//牌局信息
    {
        UIPokerNews.ShowTips("UIGame");
    }

    #endregion 牌局

    #region straddle
    /// <summary>
    /// 更新straddle状态
    /// 在新局判断Straddle显示时使用
    /// </summary>
    public void UpdateStraddleInfo()
    {
        int strtype;
        // Result 1 hides the straddle button. Result 2 shows it disabled as already joined. Result
        // 3 shows it enabled for the next hand. Any other value leaves it as is. A strtype above 1
        // shows the multiplier.
        int resultval = Singleton<RoomMgr>.Instance.isShowStarddle(out strtype);
        if (resultval == 1)
        {
            goStraddle.SetActive(false);
        }
        else if (resultval == 2)
        {
            goStraddle.SetActive(true);
            btnStraddle.isEnabled = false;
            if (strtype > 1)
            {
                lbStraddle.text = string.Format(StringUtility.Localize(20000149, "已{0}x\nStraddle"), strtype);
            }
            else
            {
                lbStraddle.text = StringUtility.Localize(20000135, "已参加straddle");
            }
        }
        else if (resultval == 3)
        {
            goStraddle.SetActive(true);
            btnStraddle.isEnabled = true;
            if (strtype > 1)
            {
                lbStraddle.text = string.Format(StringUtility.Localize(20000148, "下局{0}x\nStraddle"), strtype);
            }
            else
            {
                lbStraddle.text = StringUtility.Localize(10000074, "下局straddle");
            }
        }
    }

    public void OnClickStraddle()
    {
        ChooseStraddle_Req sendchoose = new ChooseStraddle_Req();
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8, true);
        NetUtility.Send<ChooseStraddle_Req>(sendchoose, Singleton<RoomMgr>.Instance.CurrentRoomid);
    }
    #endregion straddle
    #region  牌局刷新
    public void RushStraddleInfo()
    {
        UpdateStraddleInfo();
    }

    #region 交互部分
    /// <summary>
    /// 刷新主玩家最大带入信息
    /// </summary>
    public void RushMainRoleMaxBuy(int iNewMax)
    {
        // While the buy panel is open, only its label is refreshed and any pending sit-down
        // request is dropped. A maxbuy of -1 is shown as unlimited.
        if (goAddBet.activeInHierarchy)
        {
            int maxbak = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.maxbuy;
            int bakTotal = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.total;
            lbCurrOrMax.text = StringUtility.Localize(20000112, "当前/总带入：") + StringUtility.ToCurrency(bakTotal) + "/" + (maxbak == -1 ? StringUtility.Localize(20000098, "无上限") : StringUtility.ToCurrency(maxbak));
            CleanUIGameTempDate();
            return;//如果是买入界面，则直接显示，由买入界面做处理
        }
        else//如果不是买入界面，则判断是否有坐下请求
        {
            if (iAppPostion != -1 && iBuyBet != -1)//有坐下请求
            {
                PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(iAppPostion);
                // Sit down only if the requested seat is still empty and the main player has no
                // seat (position -1).
                if (mpos != null && mpos.roleid_cur == 0 && Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.position == -1)//位置还可以坐人//主玩家不在界面上
                {
                    // -1 means no cap. Example: total 200 plus buy 100 against a new max of 400
                    // gives 300 <= 400, so the prompt is shown.
                    if (iNewMax == -1 || Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.total + iBuyBet <= iNewMax)//可以坐下或不改变邀请码最大值
                    {
                        // If a message box is already up, the pending request is discarded rather
                        // than stacking a second dialog.
                        if (UIFormManager.IsActive<UIMessageBox>())
                        {
                            CleanUIGameTempDate();
                            return;
                        }
                        //可以坐下
                        string mstr = StringUtility.Localize(20000215, "房主同意了你的总带入申请，是否带入{0}记分牌，并立即入座？");
                        string showstr = string.Format(mstr, iBuyBet);
                        // The callback is named by string, so renaming OnSureSitDown breaks it.
                        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), showstr, this.gameObject, "OnSureSitDown");
                        return;
                    }
                }
                //不能坐下
                CleanUIGameTempDate();
                return;
            }
        }
    }
    public void OnSureSitDown(UIMessageBox.Message result)//坐下
    {
        if (result.result == UIMessageBox.eResult.ok)
        {
            SureSitDown(iAppPostion, iBuyBet);
        }
        // Pending seat and buy values are cleared whether the player accepted or declined.
        CleanUIGameTempDate();
    }
    private void SureSitDown(int iPos, int iBuyNum)//坐下
    {
        PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(iPos);
        if (mpos == null)
        {
            return;
        }
        // The seat may have been taken between the prompt and the confirmation.
        if (mpos.roleid_cur != 0)//已经有人坐下
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000216, "您太慢了，此位置已被他人抢先入座啦。"));
            return;
        }
        // The cap is checked again on confirm. Example: total 300 plus buy 200 against maxbuy 400
        // gives 500 > 400, so the request is rejected. maxbuy -1 skips the check.
        if (Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.maxbuy != -1 && Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.total + iBuyNum > Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.maxbuy)//带的码超过了总带码
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000217, "带入的记分牌超过总带入."));
            return;
        }
        if (mRoomOption.gps_limit)//房间开启GPS限制
        {
            LocationInfo mgps = Singleton<GPSManager>.Instance.GetData();
            // A zero longitude or latitude counts as no position. GPS is restarted and nothing is
            // sent, so the player must retry. A real coordinate of exactly zero is rejected the
            // same way.
            if (mgps.longitude == 0 || mgps.latitude == 0)
            {
                Singleton<GPSManager>.Instance.Start();
                string mstr = StringUtility.Localize(20000214, "GPS信息获取失败，请稍后再试。");
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), mstr);
                return;
            }
            BuyJettons_Req mtemp = new BuyJettons_Req();
            mtemp.num = iBuyNum;
            mtemp.position = iPos;
            mtemp.gps = new PositionCoord();
            mtemp.gps.height = mgps.altitude;
            mtemp.gps.longitude = mgps.longitude;
            mtemp.gps.latitude = mgps.latitude;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000035, "购买筹码..."), 8f, true);
            NetUtility.Send<BuyJettons_Req>(mtemp, Singleton<RoomMgr>.Instance.CurrentRoomid);
        }
        else
        {
            BuyJettons_Req mtemp = new BuyJettons_Req();
            mtemp.num = iBuyNum;
            mtemp.position = iPos;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000035, "购买筹码..."), 8f, true);
            NetUtility.Send<BuyJettons_Req>(mtemp, Singleton<RoomMgr>.Instance.CurrentRoomid);
        }
    }

    #endregion 交互部分
    /// <summary>
    /// 显示下注动画
    /// </summary>
    private void ShowAnteAnimtion(int ibefore, int iafter)
    {
        //清理数据
        InitUi();
        mCommunityPockers.gameObject.SetActive(false);
        // Per-round state is reset with 0 on every seat before the dealer moves.
        for (int i = 0; i < arrPlayerItem.Length; i++)//所有人下注
        {
            arrPlayerItem[i].EveryTurnInit(0);
        }
        if (mMainRoleItem.gameObject.activeInHierarchy)//主玩家
        {
            mMainRoleItem.EveryTurnInit(0);
        }
        int mymainid = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
        int movefrom = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, ibefore);
        int moveto = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, iafter);
        // Must be set before the early return and before the animation starts, because
        // OnDealerMoveEnd reads it in both paths.
        mCurrDealerPosid = moveto;
        // -1 means there is no previous dealer, so the button appears at once without flying.
        if (ibefore == -1)//第一次到
        {
            OnDealerMoveEnd();
            return;
        }
        // An instance of goDealer is animated, leaving the original marker in place.
        GameObject temp = GameObject.Instantiate(goDealer) as GameObject;
        // The main role's dealer marker is positioned relative to its own item, so the item's
        // position is added to bring the copy into the shared parent's space.
        if (mymainid == ibefore)
        {
            temp.transform.parent = goDealer.transform.parent.transform;
            temp.transform.localPosition = mMainRoleItem.gameObject.transform.localPosition + mMainRoleItem.goDealer.transform.localPosition;
            temp.transform.localRotation = mMainRoleItem.goDealer.transform.localRotation;
            temp.transform.localScale = mMainRoleItem.goDealer.transform.localScale;
        }
        else
        {
            temp.transform.parent = goDealer.transform.parent.transform;
            temp.transform.localPosition = arrPlayerItem[movefrom].goDealer.transform.localPosition;
            temp.transform.localRotation = goDealer.transform.localRotation;
            temp.transform.localScale = goDealer.transform.localScale;
        }

        temp.SetActive(true);
        Vector3 mend = new Vector3();
        if (iafter == mymainid)
        {
            mend = mMainRoleItem.gameObject.transform.localPosition + mMainRoleItem.goDealer.transform.localPosition;
        }
        else
        {
            mend = arrPlayerItem[moveto].goDealer.transform.localPosition;
        }
        UISprite s = temp.GetComponent<UISprite>();
        if (s)
        {
            // Raising the depth by 2 draws the flying copy above the sprites it passes over.
            s.depth = s.depth + 2;
        }
        UIAnim.PlayChipMove(temp, goDealer, mend, OnDealerMoveEnd, TagDef.fDealerMoveTime, false, false, false);
    }
    public void OnDealerMoveEnd()//小庄移动完成
    {

        // Unity's overloaded == reports a destroyed component as null. This guards the callback
        // arriving after the UI was destroyed.
        if (this == null)
        {
            return;
        }
        if (mCurrDealerPosid != -1)
        {
            // Client slot 0 is the main player's seat. When the main player is seated, slot 0 is
            // hidden and the marker goes on mMainRoleItem instead.
            if (mCurrDealerPosid == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)//主玩家
            {
                mMainRoleItem.goDealer.SetActive(true);
            }
            else
            {
                arrPlayerItem[mCurrDealerPosid].goDealer.SetActive(true);
            }
        }

        // Ante in chips is ante * big blind / 10000 in int arithmetic, truncated toward zero. With
        // ante 500 and big blind 200 it is 500 * 200 / 10000 = 10. If the result is below 1 it
        // becomes 0, and ante collection is skipped entirely.
        int ismallblind = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000;
        if (ismallblind > 0)
        {
            for (int i = 0; i < arrPlayerItem.Length; i++)//所有人下注
            {
                // Empty seats, seats marked OUT and hidden seats take no ante.
                if (arrPlayerItem[i].mSeatState == CfgDef.SeatInRoomState.nopeople || arrPlayerItem[i].mPlayerInfo.mPos.status == PosStatus.OUT || arrPlayerItem[i].mPlayerInfo.gameObject.activeInHierarchy == false)
                {
                    continue;//如果位置上无人，则继续
                }
                arrPlayerItem[i].EveryTurnInit(ismallblind);
            }
            if (mMainRoleItem.gameObject.activeInHierarchy)//主玩家
            {
                mMainRoleItem.EveryTurnInit(ismallblind);
            }
            // Coroutines are stopped and started by name. A repeated call cancels the earlier run
            // instead of running two, and renaming the method breaks this silently.
            StopCoroutine("OnGetAnteEnd");
            StartCoroutine("OnGetAnteEnd", TagDef.fChipMoveTime + 0.2f);
        }
        else
        {
            StopCoroutine("ShowSBBlind");
            StartCoroutine("ShowSBBlind", (float)0);
        }
    }
    private IEnumerator OnGetAnteEnd(float fWaitTime)
    {
        // With animations off, or a zero wait, collection runs immediately.
        if (fWaitTime != 0 && Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(fWaitTime);
        }
        AvatarUtility.StopGameAnmi();
        PubAudioPlayer.SoundPlay("chipcollect", PubAudioPlayer.ePubAudioType.pub);
        Vector3 end = lbBasePot.gameObject.transform.localPosition;
        for (int i = 0; i < arrPlayerItem.Length; i++)//所有人下注
        {
            arrPlayerItem[i].CleanTempDate();
            if (arrPlayerItem[i].mSeatState == CfgDef.SeatInRoomState.nopeople || arrPlayerItem[i].mPlayerInfo.mPos.status == PosStatus.OUT || arrPlayerItem[i].mPlayerInfo.gameObject.activeInHierarchy == false)
            {
                continue;//如果位置上无人，则继续
            }
            arrPlayerItem[i].mPlayerRaise.gameObject.SetActive(false);
            GameObject temp = GameObject.Instantiate(arrPlayerItem[i].mPlayerInfo.goFlyBet) as GameObject;
            temp.transform.parent = lbBasePot.gameObject.transform.parent.transform;
            temp.transform.localPosition = arrPlayerItem[i].mPlayerRaise.gameObject.transform.localPosition;
            temp.transform.localRotation = arrPlayerItem[i].mPlayerInfo.goFlyBet.transform.localRotation;
            temp.transform.localScale = arrPlayerItem[i].mPlayerInfo.goFlyBet.transform.localScale;
            temp.SetActive(true);
            UIAnim.PlayChipMove(temp, lbBasePot.gameObject, end, null, TagDef.fChipMoveTime, false, false, true);
        }
        mMainRoleItem.CleanTempDate();
        // Unlike other seats, the main player's chips fly only when its bet is above zero.
        if (mMainRoleItem.gameObject.activeInHierarchy && mMainRoleItem.mPlayerInfo.mPos.bet > 0)//主玩家
        {
            mMainRoleItem.mPlayerRaise.gameObject.SetActive(false);
            GameObject temp = GameObject.Instantiate(mMainRoleItem.mPlayerInfo.goFlyBet) as GameObject;
            temp.transform.parent = lbBasePot.gameObject.transform.parent.transform;
            temp.transform.localPosition = mMainRoleItem.gameObject.transform.localPosition + mMainRoleItem.mPlayerRaise.gameObject.transform.localPosition + mMainRoleItem.mPlayerRaise.goBet.transform.localPosition;
            temp.transform.localRotation = mMainRoleItem.mPlayerInfo.goFlyBet.transform.localRotation;
            temp.transform.localScale = mMainRoleItem.mPlayerInfo.goFlyBet.transform.localScale;
            temp.SetActive(true);
            UIAnim.PlayChipMove(temp, lbBasePot.gameObject, end, null, TagDef.fChipMoveTime, false, false, true);
        }
        if (Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(TagDef.fChipMoveTime + 0.2f);
        }
        // Sequence: dealer move, then ante collection, then pot display, then blinds via
        // ShowSBBlind.
        OnPotShowEnd();
    }
    public void OnPotShowEnd()//底池展示完成
    {
        UpdateBasePot(true);
        UpdateBasePots(true);
        StopCoroutine("ShowSBBlind");
        StartCoroutine("ShowSBBlind", 0.2f);
    }
    private IEnumerator ShowSBBlind(float fWaittime)
    {
        if (fWaittime > 0 && Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(fWaittime);
        }
        for (int i = 0; i < arrPlayerItem.Length; i++)
        {
            if ((arrPlayerItem[i].mPlayerInfo.gameObject.activeInHierarchy == false) || arrPlayerItem[i].mSeatState == CfgDef.SeatInRoomState.nopeople)
            {
                continue;
            }
            arrPlayerItem[i].GetSBlind(Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000);
        }
        if (mMainRoleItem.gameObject.activeInHierarchy)
        {
            mMainRoleItem.GetSBlind(Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000);
        }
        if (Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(0.5f);
        }
        OnSBBlindMoveEnd();
    }
    public void OnSBBlindMoveEnd()
    {
        UpdateBasePot();
    }
    public void UpdateBasePot(bool isAnte = false)//更新底池数字
    {
        int ishow = 0;
        if (isAnte)
        {
            // With isAnte the label shows only the ante pot. Otherwise it shows the total of all
            // pots. A zero total blanks the label, unlike InitBasePot, which shows 0.
            ishow = AvatarUtility.GetAntePots(Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000);
        }
        else
        {
            ishow = AvatarUtility.GetCurrentAllPotNum();
        }
        if (ishow != 0)
        {
            lbBasePot.text = StringUtility.Localize(20000115, "底池：") + ishow;
        }
        else
        {
            lbBasePot.text = "";
        }
    }
    private void InitBasePot()//初始化基池
    {
        lbBasePot.text = StringUtility.Localize(20000115, "底池：") + "0";
    }
    public void InitUi()
    {
        InitBasePot();
        mPotItem.gameObject.SetActive(false);
    }

    private IEnumerator OnCollectBetEnd(CfgDef.DateOnDeal mTempDate)//收注
    {
        List<int> mcards = mTempDate.lstCards;
        DealEnum mType = mTempDate.eumDealTyep;
        bool isShowAnimtion = mTempDate.bAni;
        int iMsgTime = mTempDate.iMsgTime;
        bool isWait = mTempDate.bWait;
        // Set before the first yield and cleared at the end of the deal animation, so it stays
        // true for the whole sequence.
        isWaitShowIsResult = true;
        if (isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition && isWait)
        {
            yield return new WaitForSeconds(0.8f);
        }
        UpdateBasePots();
        if (mType == DealEnum.FLOP)//更新牌池
        {
            PubAudioPlayer.SoundPlay("dealflop", PubAudioPlayer.ePubAudioType.pub);
            ShowFlop(mcards, isShowAnimtion);
            if (isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition)
            {
                yield return new WaitForSeconds(TagDef.fAniFlopTime);
            }
        }
        else
        {
            // Turn and river use only the first card; an empty list draws nothing.
            if (mcards.Count >= 1)
            {
                PubAudioPlayer.SoundPlay("dealturn", PubAudioPlayer.ePubAudioType.pub);
                UpdateCommunityPockers(true, mcards[0], mType, isShowAnimtion);
                if (isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition)
                {
                    yield return new WaitForSeconds(TagDef.fAniMtionTime);
                }
            }
        }
        if (isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(0.3f);
        }
        isWaitShowIsResult = false;
        mMainRoleItem.UpdatePokerType(false);

        RoomInfo mtemp = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
        if (mtemp != null)
        {
            foreach (PosInfo mpos in mtemp.pos)
            {
                // The main player's hand type was already refreshed above. Empty seats (id 0),
                // seats neither PLAYING nor OUT, seats without both hole cards, and out-of-range
                // client slots are skipped.
                if (mpos.roleid_cur == AvatarUtility.GetPlayerID())
                {
                    continue;
                }
                if (mpos.roleid_cur == 0)
                {
                    continue;
                }
                if (mpos.roleStatus != RoleStatus.PLAYING && mpos.roleStatus != RoleStatus.OUT)
                {
                    continue;
                }
                if (mpos.hand1 <= 0 || mpos.hand2 <= 0)
                {
                    continue;
                }
                // Server seat ids are converted to client slots relative to the main player's seat
                // stored in slot 0.
                int localpos = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mpos.posid);
                if (localpos < 0 || localpos >= arrPlayerItem.Length)
                {
                    continue;
                }
                arrPlayerItem[localpos].UpdatePokerType(false);
            }
        }
        if (!Singleton<RoomMgr>.Instance.isShowCd())
        {
            HiedeRaiseInfo();
        }
        else
        {
            ShowPlayerOperCD(Singleton<RoomMgr>.Instance.iCurrOperPosIDX, 15, iMsgTime);
        }
    }

    /// <summary>
    /// With isShowMainPot only the ante pot is shown. Otherwise the pot panel is hidden when there
    /// is no pot info or no pot list.
    /// </summary>
    public void UpdateBasePots(bool isShowMainPot = false)
    {
        if (isShowMainPot)
        {
            mPotItem.gameObject.SetActive(true);
            mPotItem.ShowMainPot(AvatarUtility.GetAntePots(Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000));
            return;
        }
        PotInfo mPotInfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
        if (mPotInfo == null)
        {
            mPotItem.gameObject.SetActive(false);
            return;
        }

        if (mPotInfo.pot == null)
        {
            mPotItem.gameObject.SetActive(false);
        }
        else
        {
            mPotItem.gameObject.SetActive(true);
            mPotItem.UpdateInfo(mPotInfo.pot);
        }
    }
    /// <summary>
    /// Returns true only when at least one chip copy was animated. With isShowAni false, bets are
    /// hidden without flying and the result is always false.
    /// </summary>
    public bool CollectBets(bool isShowAni)//收注
    {
        AvatarUtility.StopGameAnmi();
        Vector3 end = lbBasePot.gameObject.transform.localPosition;
        int ifly = 0;
        for (int i = 0; i < arrPlayerItem.Length; i++)//所有人下注
        {
            arrPlayerItem[i].CleanTempDate();
            // Seats that are hidden or have no visible bet are skipped.
            if (arrPlayerItem[i].mPlayerInfo.gameObject.activeInHierarchy == false || arrPlayerItem[i].mPlayerRaise.gameObject.activeInHierarchy == false)
            {
                continue;//如果位置上无人，则继续
            }
            arrPlayerItem[i].mPlayerRaise.gameObject.SetActive(false);
            if (isShowAni == false)
            {
                continue;
            }
            GameObject temp = GameObject.Instantiate(arrPlayerItem[i].mPlayerInfo.goFlyBet) as GameObject;
            temp.transform.parent = lbBasePot.gameObject.transform.parent.transform;
            temp.transform.localPosition = arrPlayerItem[i].mPlayerRaise.gameObject.transform.localPosition;
            temp.transform.localRotation = arrPlayerItem[i].mPlayerInfo.goFlyBet.transform.localRotation;
            temp.transform.localScale = arrPlayerItem[i].mPlayerInfo.goFlyBet.transform.localScale;
            temp.SetActive(true);
            UIAnim.PlayChipMove(temp, lbBasePot.gameObject, end, null, 0.5f, false, false, true);
            ifly += 1;
        }
        mMainRoleItem.CleanTempDate();
        if (mMainRoleItem.gameObject.activeInHierarchy && mMainRoleItem.mPlayerRaise.gameObject.activeInHierarchy)//主玩家
        {
            mMainRoleItem.mPlayerRaise.gameObject.SetActive(false);
            if (isShowAni == false)
            {
                {
                    return false;
                }
            }
            GameObject temp = GameObject.Instantiate(mMainRoleItem.mPlayerInfo.goFlyBet) as GameObject;
            temp.transform.parent = lbBasePot.gameObject.transform.parent.transform;
            temp.transform.localPosition = mMainRoleItem.gameObject.transform.localPosition + mMainRoleItem.mPlayerRaise.gameObject.transform.localPosition + mMainRoleItem.mPlayerRaise.goBet.transform.localPosition;
            temp.transform.localRotation = mMainRoleItem.mPlayerInfo.goFlyBet.transform.localRotation;
            temp.transform.localScale = mMainRoleItem.mPlayerInfo.goFlyBet.transform.localScale;
            temp.SetActive(true);
            UIAnim.PlayChipMove(temp, lbBasePot.gameObject, end, null, 0.5f, false, false, true);
            ifly += 1;
        }
        if (ifly > 0)
        {
            PubAudioPlayer.SoundPlay("chipcollect", PubAudioPlayer.ePubAudioType.pub);
            return true;
        }
        return false;
    }
    #endregion 交互部分
}
