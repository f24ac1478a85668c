using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using GameProtocol;

public partial class UIGame : UIForm, FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{
    /// <summary>
    /// Recomputes the talk button from room options and the local player's ban bits. If options or
    /// the local room entry are missing, it returns early and leaves the button as it was.
    /// </summary>
    public void RushBtnSoundStatus()
	{
		mRoomOption = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (mRoomOption == null) return;
		if (Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom == null) return;
        //如果自己是群主
        if (AvatarUtility.MainRoleIsCreater())
        {
			btnSpeak.isEnabled = true;
            spSpeakMark.gameObject.SetActive(false);
            if (goSpeakText)
                goSpeakText.SetActive(false);
            return;
        }
        // Speaking needs all three at once: ban bit 0x04 clear on the local player's room entry,
        // voice enabled in the room options, and game voice switched on locally. If any one of
        // them fails, the button is disabled.
        if (((Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.ban & 0x04) == 0) && mRoomOption.voice && Singleton<GameAudio>.Instance.bGameVoiceOn)
        {
			btnSpeak.isEnabled = true;
			spSpeakMark.gameObject.SetActive(false);
		}
		else
		{
			btnSpeak.isEnabled = false;
			spSpeakMark.gameObject.SetActive(false);
			// The mark appears only when the room has voice off (without the text) or the player
			// is banned (with the text). If only local game voice is off, the button is disabled
			// but no mark is shown.
			if (!mRoomOption.voice)
			{
				spSpeakMark.gameObject.SetActive(true);
                if (goSpeakText)
                    goSpeakText.SetActive(false);
            }
			else if ((Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.ban & 0x04) > 0)
			{
				spSpeakMark.gameObject.SetActive(true);
                if (goSpeakText)
                    goSpeakText.SetActive(true);
            }
		}
	}

    public void OnChangeTalkStatus()
	{
		RushBtnSoundStatus();
	}

    public void OnClickAddTime()
    {
        GameProtocol.ApplyDelay_Req mApplyDelay_Req = new GameProtocol.ApplyDelay_Req();
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
        NetUtility.Send<GameProtocol.ApplyDelay_Req>(mApplyDelay_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
    }

    public void UpDateAddTimeLable(int itimes)
    {
        goAddTime.SetActive(true);
        // Prices the next delay: after itimes purchases, tier itimes+1 is looked up. Type 100001
        // is paid in gold and 100002 in diamonds. Any other type never marks the cost as
        // unaffordable.
        CfgDef.CFG_Delay mCFG_Delay = Singleton<ConfDelay>.Instance.GetTimeCost(itimes + 1);
        bool bRight = true;
        if (mCFG_Delay.m_Type == 100001)
        {
            spGodOrDia.spriteName = "gold";
            if (mCFG_Delay.m_Cost > AvatarUtility.GetPlayerGold())
                bRight = false;
        }
        else if (mCFG_Delay.m_Type == 100002)
        {
            spGodOrDia.spriteName = "diamond";
            if (mCFG_Delay.m_Cost > AvatarUtility.GetPlayerJewel())
                bRight = false;
        }
        // A zero cost always shows as free and enabled.
        if (mCFG_Delay.m_Cost == 0)
        {
            lbAddTimeCost.text = StringUtility.Localize(20000133, "免费");
            lbAddTimeCost.color = Color.white;
            btnAddTime.isEnabled = true;
        }
        else
        {
            lbAddTimeCost.text = "-" + mCFG_Delay.m_Cost.ToString();
            if (bRight)
            {
                lbAddTimeCost.color = Color.white;
                btnAddTime.isEnabled = true;
            }
            else
            {
                lbAddTimeCost.color = new Color(230f / 255f, 81f / 255f, 81f / 255f);
                btnAddTime.isEnabled = false;
            }
        }
    }

    private void MovePlace(int iMovePos)
    {
        // Autorotation is turned off for the move. OnMovePosEnd later reapplies the lock state
        // through SetScreenLocked.
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Singleton<RoomMgr>.Instance.isUIGameMovePos = true;
        foreach (PlayerItem item in arrPlayerItem)
        {

            // Converts the absolute desk index into a slot relative to iMovePos, in the range
            // 1..mRoomNum. Example with mRoomNum 9: desk 2 and move 5 give (2-5+9)%9 = 6, and desk
            // 3 and move 3 give 0, which becomes 9. Adding mRoomNum keeps the left side
            // non-negative while desk minus move is at least -mRoomNum.
            int nNumber = (item.mPlayerInfo.mPlayerDeskIdx - iMovePos + mRoomNum) % mRoomNum;//计算位置
            if (nNumber == 0)
                nNumber = mRoomNum;
            CfgDef.CFG_PlayerLocation mPlayerLoc = Singleton<ConfRoomCoordinates>.Instance.GetLocationConfByIdx(mRoomNum, nNumber, !s_bScreenH);
            item.MovePlayerDeskInfo(mPlayerLoc.m_PlayerInfo);

        }
        // The flag is cleared twice: by this Invoke and at the end of OnMovePosEnd.
        // StopAllCoroutines in OnRushUI does not cancel an Invoke, so the flag still clears if the
        // coroutine is stopped.
        Invoke("CloseisUIGameMovePos", 0.7f);
        StartCoroutine(OnMovePosEnd());
    }
    public void CloseisUIGameMovePos()
    {
        Singleton<RoomMgr>.Instance.isUIGameMovePos = false;
    }

    public void OnMovePosEndRushUI()
    {
        //显示所有人的状态
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.waiting
            || Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == GameProtocol.RoomStatus.gamerunning
            || Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == GameProtocol.RoomStatus.eox)
        {
            ShowAllRoleInfo(true);
        }
        else if (Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.gamepreflop || Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.gameflop)
        {
            ShowAllRoleInfo(true);
        }
        else
        {
            ShowAllRoleInfo(false);
        }
        //显示倒计时
        if (currentposid != -1)
        {
            // A countdown that arrived during the move is parked in currentposid/mEndTimes and
            // applied here. The server seat is mapped to a client index relative to the player in
            // slot 0. Both values are reset so the countdown is applied only once.
            mCurrentOperPosIDX = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, currentposid);
            arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.UpdateCDTimes(mEndTimes);
            mEndTimes = 0;
            currentposid = -1;
        }
        UpdateStraddleInfo();

    }

    IEnumerator OnMovePosEnd()
    {
        if (Singleton<RoomMgr>.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(0.6f);
        }
        UIAnim.MovePosEnd();
        OnMovePosEndRushUI();
        SetScreenLocked(s_bScreenLocked);
        Singleton<RoomMgr>.Instance.isUIGameMovePos = false;

    }

    //收池子的金币
    private bool CollectPots(bool isShowAni)
    {
        PotInfo mp = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
        if (mp == null) return false;
        if (mp.pot == null) return false;
        // Returns false, and collects nothing, when there is no pot list or it holds at most one
        // entry.
        if (mp.pot.Count <= 1) return false;

        mPotItem.CollectAllPots(isShowAni);
        if (isShowAni)
            PubAudioPlayer.SoundPlay("chipcollect", PubAudioPlayer.ePubAudioType.pub);

        return true;
    }

    //结束牌局时间到，显示战绩
    public void NoteGameOver(RoomRecord mResult)
    {
        //提示
        if (mResult == null) return;
        UIRoot mUIRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
        if (mUIRoot != null)
        {
            string strTitle = StringUtility.Localize(20000020, "提示");
            string strcontent = StringUtility.Localize(20000134, "时间到，牌局结束.");
            // mResult travels as the message data and is read back as a RoomRecord in
            // OnConfirmOnGameOver. Nothing is shown when no UIRoot exists.
            UIMessageBox.ShowMessageOk(strTitle, strcontent, gameObject, "OnConfirmOnGameOver", mResult, (UIMessageBox.TimerCallback)null);
        }
    }

    //播放表情
    public void PlayerExpression(int id)
    {
        mMainRoleItem.mPlayerInfo.PlayerExpression(id);
    }

    //牌局结束的确认
    public void OnConfirmOnGameOver(UIMessageBox.Message msg)
    {
        // Both ok and cancel close the game and open statistics. Any other result is ignored.
        if (msg.result == UIMessageBox.eResult.ok || msg.result == UIMessageBox.eResult.cancel)
        {
            OnCloseUi();
            UIStatistics mUIStatistics = UIFormManager.OpenForm<UIStatistics>(UILayerType.LATER_UP, ShowHideDirection.none, ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
            if (mUIStatistics != null)
            {
                mUIStatistics.SetInfo(msg.data as RoomRecord);
            }
        }
    }
    //看他人信息
    public void OnClickLooker(int mid)
    {
        OnCloseZhanji();
        ShowOtherRoleInfo(mid);
    }

    public void OnGetRoomOption(int iSmallBuy)
    {

    }

    //任务变化
    public void OnTaskChange()
    {
        RushTaskInfo();
    }
    private void RushTaskInfo()
    {
        int iTask = Singleton<PlayerMain>.Instance.GetDoingTaskNum;
        int iMail = Singleton<PlayerMain>.Instance.GetNoteMessageNum;
        // The badge counts new notes plus tasks in progress. Mail alone shows the button without a
        // number.
        int isHaveNewNote = Singleton<PlayerMain>.Instance.GetisHaveNewNote()+ iTask;
        if (isHaveNewNote > 0)
        {
            goTaskBtn.SetActive(true);
            lbTask.gameObject.SetActive(true);
            goTaskBG.SetActive(true);
            lbTask.text = isHaveNewNote.ToString();
        }
        else if (iMail > 0)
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

    private void UpDateFinger()
    {
        // Dragging 100 or more pixels away from the press point switches to the release-to-cancel
        // state.
        float dis = Vector3.Distance(Input.mousePosition, vtOnTouch);
        if (dis >= 100)
        {
            if (spSpeakCancel)
                spSpeakCancel.spriteName = "ui_game_talk_cancel";
            if (lbSpeakCancel)
                lbSpeakCancel.text = StringUtility.Localize(20000288, "松开确定取消");

        }
        else
        {
            if (spSpeakCancel)
                spSpeakCancel.spriteName = "ui_game_talk";
            if (lbSpeakCancel)
                lbSpeakCancel.text = StringUtility.Localize(20000287, "上滑取消发送");
        }

        //更新倒计时
        mPressEllaps += Time.deltaTime;

        // With fTotalSpeakTime 60 and 15 seconds held, 45 is left and the fill is 0.25.
        // fTotalSpeakTime must be non-zero. The label truncates toward zero, so 2.7 shows "2".
        float leftTimer = fTotalSpeakTime - mPressEllaps;
        float leftScale = leftTimer / fTotalSpeakTime;
        spSpeakTimer.fillAmount = 1 - leftScale;
        if (lbSpeakTimer)
            lbSpeakTimer.text = ((int)leftTimer).ToString();
    }

    void RushRoomLockStatus()
    {
        GameProtocol.RoomOptions mRoomOption = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (mRoomOption == null) return;
        goRoomLock.gameObject.SetActive(mRoomOption.stranger);
    }

    public void OnCreaterOperRoleMaxBuy(RoleInfoInRoom mRole, int iOldMax)
    {
        if (mOtherRoleInfo.gameObject.activeInHierarchy)
            mOtherRoleInfo.mroleinfoinroom = mRole;
    }
    private void SendMessage(OperType mOper, int Num)
    {
        OperGame_Req mReq = new OperGame_Req();
        mReq.type = mOper;
        mReq.num = Num;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
        NetUtility.Send<GameProtocol.OperGame_Req>(mReq, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
    }

    void ShowAction(int iFrom, int iTo, int id, string strRoleName)
    {
        if (iTo < 0 || iTo >= arrPlayerItem.Length) return;
        if (goAction == null) return;
        CfgDef.CFG_Action mExpresstionInfo = Singleton<ConfAction>.Instance.GetExpressionByID(id);
        if (mExpresstionInfo == null)
            return;
        GameObject goaudo = Instantiate(goAction);
        goaudo.SetActive(true);
        goaudo.name = mExpresstionInfo.m_Action;
        UISprite img = goaudo.GetComponent<UISprite>();
        if (img == null)
        {
            goaudo.SetActive(false);
            Destroy(goaudo);
            return;
        }
        goaudo.transform.parent = goAction.transform.parent;
        string strPath = sConfigPathInResource + mExpresstionInfo.m_Action;
        GameObject goRes = Resources.Load(strPath) as GameObject;
        GameObject goAtlas = Instantiate(goRes);
        UIAtlas mAtlas = goAtlas.GetComponentInChildren<UIAtlas>();
        if (mAtlas == null)
            goAtlas = null;
        img.atlas = mAtlas;
        img.spriteName = "1";

        if (iFrom == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
        {
            goaudo.transform.localPosition = mMainRoleItem.gameObject.transform.localPosition + mMainRoleItem.mPlayerInfo.gameObject.transform.localPosition + mMainRoleItem.mPlayerInfo.spPlayerHead.gameObject.transform.localPosition;
        }
        else if (iFrom < 0)//旁观
        {
            // Integer division before adding 1f. For example, 25 sprites at m_Frame 10 give 2 + 1
            // = 3 seconds. An m_Frame of 0 throws.
            float iactionMaxTime = mAtlas.spriteList.Count / mExpresstionInfo.m_Frame + 1f;
            goaudo.transform.localPosition = mLookActionName.transform.localPosition + mLookActionName.GetAniPosAndSetName(strRoleName, mExpresstionInfo.m_Action, iactionMaxTime);
        }
        else
        {

            goaudo.transform.localPosition = arrPlayerItem[iFrom].mPlayerInfo.gameObject.transform.localPosition + arrPlayerItem[iFrom].mPlayerInfo.spPlayerHead.gameObject.transform.localPosition;
        }
        goaudo.transform.localRotation = goAction.transform.localRotation;


        Vector3 end1 = new Vector3();
        Vector3 end2 = new Vector3();
        if (iTo == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
        {
            end1 = mMainRoleItem.gameObject.transform.localPosition + mMainRoleItem.mPlayerInfo.gameObject.transform.localPosition + mMainRoleItem.mPlayerInfo.spPlayerHead.gameObject.transform.localPosition;
        }
        else
        {
            end1 = arrPlayerItem[iTo].mPlayerInfo.gameObject.transform.localPosition + arrPlayerItem[iTo].mPlayerInfo.spPlayerHead.gameObject.transform.localPosition;
        }

        img.MakePixelPerfect();
        // Takes the scale after MakePixelPerfect but before m_Scale1, so m_Scale2 is applied to
        // the pixel-perfect size and not to the m_Scale1 size.
        Vector3 AniScale2 = goaudo.transform.localScale;
        goaudo.transform.localScale = new Vector3(goaudo.transform.localScale.x * mExpresstionInfo.m_Scale1, goaudo.transform.localScale.y * mExpresstionInfo.m_Scale1, 1f);
        AniScale2 = new Vector3(AniScale2.x * mExpresstionInfo.m_Scale2, AniScale2.y * mExpresstionInfo.m_Scale2, 1f);
        // Type 1 flies straight to the target and plays there. Type 2 first flies to goAction's
        // position, then UISpritePlay moves it on to the target. Note that the two end positions
        // are passed swapped relative to MoveAction's parameter names.
        if (mExpresstionInfo.m_Type == 1)
        {
            StartCoroutine(MoveAction(AniScale2, goAtlas, mExpresstionInfo.m_Frame, goaudo, end1, 0.5f, true, end1));
        }
        else if (mExpresstionInfo.m_Type == 2)
        {
            end2 = goAction.transform.localPosition;
            StartCoroutine(MoveAction(AniScale2, goAtlas, mExpresstionInfo.m_Frame, goaudo, end2, 0.25f, false, end1));
        }
        else
        {
            Debug.Log("Action config error");
        }
        PubAudioPlayer.SoundPlay(mExpresstionInfo.m_Action, PubAudioPlayer.ePubAudioType.pub);
    }

    IEnumerator MoveAction(Vector3 fScale, GameObject goDestory, int iFrame, GameObject MoveObj, Vector3 end1, float ftime, bool isEnd, Vector3 end2)
    {
        // Each step moves distance/ftime/targetFrameRate, so the object nominally arrives after
        // ftime. The 2*ftime real-time window gives it slack. For example, distance 300, ftime 0.5
        // and 30 fps give 20 units per step over 15 steps. This assumes a positive
        // targetFrameRate.
        float AniEndTime = ftime*2 + Time.realtimeSinceStartup;
        float tDistance1 = Vector3.Distance(MoveObj.transform.localPosition, end1);
        float MoveSpeed1 = tDistance1 / ftime / Application.targetFrameRate;
        Vector3 oldScale = MoveObj.transform.localScale;
        float xChangeScale = 0f;
        float yChangeScale = 0f;
        if (fScale != oldScale)
        {
            float x = fScale.x - oldScale.x;
            float y = fScale.y - oldScale.y;
            xChangeScale = x / ftime / Application.targetFrameRate;
            yChangeScale = y / ftime / Application.targetFrameRate;
        }
        while (AniEndTime - Time.realtimeSinceStartup > 0)
        {
            if (MoveObj.transform.localPosition != end1)
            {
                MoveObj.transform.localPosition = Vector3.MoveTowards(MoveObj.transform.localPosition, end1, MoveSpeed1);
                MoveObj.transform.localScale = new Vector3(MoveObj.transform.localScale.x + xChangeScale, MoveObj.transform.localScale.y + yChangeScale, MoveObj.transform.localScale.z);
            }
            else
                break;
            yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
        }
        // Ownership of the atlas instance passes to UISpritePlay through lstDestoty. Without that
        // component, both objects are destroyed here.
        UISpritePlay spPlayer = MoveObj.GetComponent<UISpritePlay>();
        if (spPlayer)
        {
            spPlayer.Framerate = iFrame;
            spPlayer.lstDestoty.Add(goDestory);
            spPlayer.isDestory = true;
            if (!isEnd)
                spPlayer.PlayAndMove(MoveObj, end2, ftime, oldScale);
            else
                spPlayer.Play(false);
        }
        else
        {
            goDestory.SetActive(false);
            Destroy(goDestory);
            MoveObj.SetActive(false);
            Destroy(MoveObj);
        }
    }

    //播放表情动作
    public void OnSendAction(int idx, int ipos)
    {
        if (ipos < 0)
            return;
        // ipos is a server seat, mapped to a client index relative to slot 0. The sender is slot 0
        // when the local player is seated, and -1, the spectator path, otherwise.
        int iGPSPosIdx = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, ipos);
        int iGPSPosIdx1 = 0;
        if (Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() == -1)
            iGPSPosIdx1 = -1;
        ShowAction(iGPSPosIdx1, iGPSPosIdx, idx, StringUtility.Localize(20000144, "我~~~"));
    }

    public void ShowTopNote(int iTime)
    {
        // iTime is in seconds and is truncated to whole minutes, so 150 shows 2.
        string mString = string.Format(StringUtility.Localize(20000190, "牌局将在{0}分钟后结束"), iTime / 60);
        UITopNotice.AddNotice_GameTimer(mString);
    }

    //进来的时候，显示游戏配置
    public void SetOption(RoomOptions options)
    {
        mRoomOption = options;
        lbRoomSet.text = StringUtility.Localize(20000100, "盲注：") + mconf.m_SmallBlind.ToString() + "/" + mconf.m_BigBlind.ToString();
        // The straddle is shown as twice the big blind.
        if (options.straddle)
            lbRoomSet.text += "/" + (mconf.m_BigBlind * 2).ToString();
        // The ante is stored in ten-thousandths of the big blind. Ante 500 with big blind 200
        // gives 500*200/10000 = 10. Multiplying first avoids truncating to zero before scaling.
        int iante = options.ante * mconf.m_BigBlind / 10000;
        if (iante > 0)
            lbRoomSet.text += "(" + iante.ToString() + ")";
        UpdateStraddleInfo();
    }

    private void EndAllinAndStatus()
    {
        for (int i = 0; i < arrPlayerItem.Length; i++)
        {
            //清理ALLIN的提示(局结束的时候)
            PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(arrPlayerItem[i].mPlayerInfo.mPos.posid, -1);
            // Seats with status stall keep their status icon.
            if (mpos.status != PosStatus.stall)
            {
                arrPlayerItem[i].mPlayerInfo.spStatue.gameObject.SetActive(false);
            }
            arrPlayerItem[i].mPlayerInfo.goAllinTips.SetActive(false);
        }
        //清理ALLIN的提示(自己)(局结束的时候)
        mMainRoleItem.mPlayerInfo.goAllinTips.SetActive(false);
        mMainRoleItem.mPlayerInfo.spStatue.gameObject.SetActive(false);
        if (mCurrentOperPosIDX != -1)
        {
            // When the local player is seated, client index 0 is drawn by mMainRoleItem, so its
            // countdown is ended there.
            if(mCurrentOperPosIDX == 0 && Singleton<RoomMgr>.Instance.PlayerMainIsSitDown()!=-1)
                mMainRoleItem.mPlayerInfo.EndCd();
            else
                arrPlayerItem[mCurrentOperPosIDX].mPlayerInfo.EndCd();
            mCurrentOperPosIDX = -1;
        }
    }

    private void StopAllTalkTIps()
    {
        for (int i = 0; i < arrPlayerItem.Length; i++)
        {
            arrPlayerItem[i].mPlayerInfo.goFGBlock.gameObject.SetActive(false);
        }
        mMainRoleItem.mPlayerInfo.goFGBlock.SetActive(false);
        if (goLookerTalk)
            goLookerTalk.gameObject.SetActive(false);
    }
    public void OnRushUI(bool isReConnect = false)
    {
        // Stops OnMovePosEnd and any MoveAction in flight. Invoked calls such as
        // CloseisUIGameMovePos are not stopped.
        StopAllCoroutines();
        mLookActionName.HideAllTips();
        AvatarUtility.StopGameAnmi();
        isRecord = false;
        isWaitPlayerRecord = false;
        mISInfo = null;
        StopAllTalkTIps();
        Singleton<RoomMgr>.Instance.isShowAudo = false;
        Singleton<RoomMgr>.Instance.m_OperIdx = 0;
        Singleton<RoomMgr>.Instance.m_OperType = CfgDef.AduoOper.NONE;
        Singleton<RoomMgr>.Instance.m_AudoAddNum = 0;
        isEndAniDoind = false;
        mTempWinTips = null;
        if (goAddBet)
            goAddBet.SetActive(false);
        isShowAddBet = false;
        if (mPlayeRiseInfo)
            mPlayeRiseInfo.gameObject.SetActive(false);
        if (goCheckNextPokers)
            goCheckNextPokers.SetActive(false);
        if (goWhoWangCheck)
            goWhoWangCheck.SetActive(false);
        if (mPlayeRiseInfoV)
            mPlayeRiseInfoV.gameObject.SetActive(false);
        if (mMainRoleItem)
            mMainRoleItem.gameObject.SetActive(false);
        if (mPotItem)
            mPotItem.gameObject.SetActive(false);
        if (mCommunityPockers)
            mCommunityPockers.gameObject.SetActive(false);
        if (btnBegin)
            btnBegin.gameObject.SetActive(false);
        if (spBtnBegin)
            spBtnBegin.gameObject.SetActive(false);
        if (mMeuaItem)
            mMeuaItem.gameObject.SetActive(false);
        if (mTableSet)
            mTableSet.gameObject.SetActive(false);
        if (mRoomInfoItem)
            mRoomInfoItem.gameObject.SetActive(false);
        mRoomInfoItem.isOpened = false;

        if (mOtherRoleInfo)
            mOtherRoleInfo.gameObject.SetActive(false);

        mMeuaItem.isShow = false;
        if (mExpressionItem)
            mExpressionItem.gameObject.SetActive(false);
        if (mReview)
            mReview.gameObject.SetActive(false);
        if (goExpression)
            goExpression.SetActive(false);
        if (goLookerTalk)
            goLookerTalk.SetActive(false);
        if (mInsuranceStatus)
            mInsuranceStatus.gameObject.SetActive(false);
        if (goDeuceSevenAni)
            goDeuceSevenAni.SetActive(false);
        if (mRecordView)
        {
            mRecordView.gameObject.SetActive(false);//战绩窗口
            mRecordView.isOpen = false;
            if (isReConnect)
                SetScreenLocked(s_bScreenLocked);
        }
        if (goAddTime)
            goAddTime.SetActive(false);
        if (goIsChattingPanel)
            goIsChattingPanel.SetActive(false);
        if (mRuPokerItem)
        {
            mRuPokerItem.HidePokerInfo();
            mRuPokerItem.gameObject.SetActive(false);//发牌界面
        }
        mCurrentOperPosIDX = -1;
        goWho1.SetActive(false);
        goWho2.SetActive(false);
        goWho3.SetActive(false);
        UIInsurance mUIInsurance = UIFormManager.GetForm<UIInsurance>();
        if (mUIInsurance != null)
        {
            mUIInsurance.CloseUi();
        }
        //显示所有人的状态
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.waiting)
        {
            ShowAllRoleInfo(true);
        }
        else
        {
            ShowAllRoleInfo(false);
            GameProtocol.RoomInfo mRoomInfo = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);

            //显示底池信息
            UpdateBasePot(false);
            

            if (mRoomInfo.game != null && mRoomInfo.game.position != -1 && mRoomInfo.game.timeout != -1)
            {
                // Keeps a 3-second margin. With timeout 1000 and server time 990, the countdown
                // shows 7. If 3 seconds or less remain, no countdown is shown.
                int itimes = mRoomInfo.game.timeout - Singleton<ServerTime>.Instance.CurServerTime - 3;
                if (itimes > 0)
                {
                    Singleton<RoomMgr>.Instance.iCurrOperPosIDX = mRoomInfo.game.position;
                    ShowPlayerOperCD(mRoomInfo.game.position, itimes, -1, false);
                }
            }

            bool isInsurance = false;
            GameStatus mGameStatus = Singleton<RoomMgr>.Instance.GetCurrentGameStatus();
            if (mGameStatus == GameStatus.showcard)
            {
                RoomInfo rif = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(Singleton<RoomMgr>.Instance.CurrentRoomid);
                PosInfo pos_ = Singleton<RoomMgr>.Instance.GetPosInfoByRoleID(rif, AvatarUtility.GetPlayerID());
                if (pos_ != null && pos_.status == GameProtocol.PosStatus.game)
                {
                    if (pos_.roleStatus == RoleStatus.fgallin || pos_.roleStatus == RoleStatus.allin)
                    {
                        PotInfo mpotinfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
                        // The next-cards offer is only possible for an all-in player while fewer
                        // than 5 community cards are out. It is priced by the number of cards
                        // already dealt, or 0 when there is no pot info.
                        if (mpotinfo == null || (mpotinfo != null && mpotinfo.card.Count < 5))
                        {
                            bool isOpenFunction = ClientSwitchUtility.GetSwitch(ClientSwitchType.show_nextpockers);

                            if (isOpenFunction)
                            {
                                goCheckNextPokers.SetActive(true);
                                if (mpotinfo == null)
                                    SetNextPokersPrice(0);
                                else
                                    SetNextPokersPrice(mpotinfo.card.Count);
                            }
                            else
                                goCheckNextPokers.SetActive(false);

                        }
                    }
                }

            }
            else if (mGameStatus == GameStatus.turninsurance || mGameStatus == GameStatus.riverinsurance)
            {
                isInsurance = true;
            }
            // The insurance flag is true only during the turn and river insurance stages.
            OnInitPotInfo(mRoomInfo.potinfo, isInsurance);
        }
        RushBtnSoundStatus();
        RushTaskInfo();
        RushRoomLockStatus();

        UpdateStraddleInfo();
        // Resets every hand card to white, which undoes any dimming left from the previous hand.
        mCommunityPockers.SetAllPokersEnable();
        foreach (PlayerItem mpalyeritem in arrPlayerItem)
        {
            mpalyeritem.mPlayerInfo.mShowPockers.spPoker1.color = Color.white;
            mpalyeritem.mPlayerInfo.mShowPockers.spPoker2.color = Color.white;

            mpalyeritem.mPlayerInfo.mShowPockers.spOmahaPoker1.color = Color.white;
            mpalyeritem.mPlayerInfo.mShowPockers.spOmahaPoker2.color = Color.white;
            mpalyeritem.mPlayerInfo.mShowPockers.spOmahaPoker3.color = Color.white;
            mpalyeritem.mPlayerInfo.mShowPockers.spOmahaPoker4.color = Color.white;
        }
        mMainRoleItem.mPlayerInfo.mShowPockers.spPoker1.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spPoker2.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker1.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker2.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker3.color = Color.white;
        mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker4.color = Color.white;

        mTempWinTips = null;

        // GPS timing runs only when the room requires GPS and the client gps switch is on. A
        // missing room option turns it off.
        Singleton<GPSManager>.Instance.TimingUpdate = mRoomOption != null && mRoomOption.gps_limit && ClientSwitchUtility.GetSwitch(ClientSwitchType.gps);
    }
    public void OnDateSuccess()
    {
        if (mReview)
            mReview.OnReviewDateSuccess();
    }
}
