using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameProtocol;
using ProtoBuf;
using UnityEngine;
using CfgDef;

//请谨慎修改  
public partial class UIGame : UIForm, FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{
    #region 合成牌请求与 服务器返回 
    
    /// <summary>
    /// 合成牌请求服务器返回显示
    /// </summary>
    IEnumerator OnGameEnd(EndDate mEndDate)
    {
        List<SettltNode> result = mEndDate.result; 
        bool isShowAni = mEndDate.isShowAni; 

        if (isShowAni && Singleton<RoomMgr>.Instance.isShowAnition)
        {           
            if (mEndDate.isWait)
            {
                yield return new WaitForSeconds(0.5f);
            } 
        }
        
        for (int i = 0;i < 100;++i)
        {
            if (isWaitDoResult)
            {
                yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
            }
            else
            {
                break;
            }
        }

        if (isShowAni && Singleton<RoomMgr>.Instance.isShowAnition)
        {            
            yield return new WaitForSeconds(0.2f);
        }

        UpdateBasePots(false); 
        if (isShowAni && Singleton<RoomMgr>.Instance.isShowAnition)
        {           
            yield return new WaitForSeconds(0.2f);
        } 

        lbBasePot.text = string.Empty;

        bool bShowHand = false;
        int iMainPosion = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
        int iPotNums = AvatarUtility.GetCurrentAllPotNum();

        List<CardTypeTips> lstPokerValues = new List<CardTypeTips>();
        lstPokerValues.Clear();

        #region 结算 
        foreach (SettltNode mInfo in result)
        {
            int ia = 0;
            int ib = 0;
            int ic = 0;
            int id = 0;

            int iShowNum = 0;

            if (mInfo.hand1 > 0)
            {
                ia = -1;
                ++iShowNum;
            }

            if (mInfo.hand2 > 0)
            {
                ib = -1;
                ++iShowNum;
            }

            if (mInfo.hand3 > 0)
            {
                ic = -1;
                ++iShowNum;
            }

            if (mInfo.hand4 > 0)
            {
                id = -1;
                ++iShowNum;
            }

            if (iShowNum >= 2)
            {
                bShowHand = true;
            }
            else
            {
                bShowHand = false;
            }

            if (mInfo.posnum != iMainPosion)
            {
                if (bShowHand)
                {                    
                    int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mInfo.posnum);
                    if (mRoomOption.game_type == GameType.Texas)
                    {
                        arrPlayerItem[localtemp].mPlayerPocker.SetPockerInfo(ia, ib, false, -2.0f, null);
                        CardTypeTips iPokerValue = arrPlayerItem[localtemp].mPlayerInfo.ShowHanderPocker(mInfo.hand1, mInfo.hand2, isShowAni);
                        if (iPokerValue != null)
                        {
                            iPokerValue.m_iPosid = mInfo.posnum;
                            lstPokerValues.Add(iPokerValue);
                        } 
                    }
                    else
                    {
                        arrPlayerItem[localtemp].mPlayerPocker.SetOmahaPockerInfo(ia, ib, ic, id, false, -2.0f, null);
                        CardTypeTips iPokerValue = arrPlayerItem[localtemp].mPlayerInfo.ShowOmahaHanderPocker(mInfo.hand1, mInfo.hand2, mInfo.hand3, mInfo.hand4, isShowAni);
                        if (iPokerValue != null)
                        {
                            iPokerValue.m_iPosid = mInfo.posnum;
                            lstPokerValues.Add(iPokerValue);
                        }
                    }                   
                }
                else
                {                    
                    if (result.Count > 1 && !Singleton<RoomMgr>.Instance.PosIsShowPoker(mInfo.posnum))
                    {
                        int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mInfo.posnum);
                        arrPlayerItem[localtemp].mPlayerInfo.ShowMuch();
                    }
                }
            }
            else 
            {
                if (iShowNum >= 2)
                {
                    if (mRoomOption.game_type == GameType.Texas)
                    {
                        mMainRoleItem.ShowPokerSuccess(ia, ib);
                        CardTypeTips iPokerValue = mMainRoleItem.mPlayerInfo.ShowHanderPocker(mInfo.hand1, mInfo.hand2, isShowAni);
                        if (iPokerValue != null)
                        {
                            iPokerValue.m_iPosid = mInfo.posnum;
                            lstPokerValues.Add(iPokerValue);
                        }
                    }
                    else
                    {
                        mMainRoleItem.ShowOmahaPokerSuccess(ia, ib, ic, id);
                        CardTypeTips iPokerValue = mMainRoleItem.mPlayerInfo.ShowOmahaHanderPocker(mInfo.hand1, mInfo.hand2, mInfo.hand3, mInfo.hand4, isShowAni);
                        if (iPokerValue != null)
                        {
                            iPokerValue.m_iPosid = mInfo.posnum;
                            lstPokerValues.Add(iPokerValue);
                        }
                    }
                }
                else
                {                   
                    if (result.Count > 1 && !Singleton<RoomMgr>.Instance.PosIsShowPoker(mInfo.posnum))
                    {             
                        mMainRoleItem.mPlayerInfo.ShowMuch();
                    }
                }
            }
        }

        if (bShowHand)
        {
            PubAudioPlayer.SoundPlay("showcard", PubAudioPlayer.ePubAudioType.pub);
        }

        if (mRecordView && mRecordView.isOpen)
        {
            mRecordView.UpdateRecordViewInfo();
        }
         
        #endregion

        PotInfo mpotinfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
        if (mpotinfo == null)
        {
            yield break;
        }
       
        if (mpotinfo.card.Count < 5)
        {
            RoomInfo temp= Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(Singleton<RoomMgr>.Instance.CurrentRoomid);
            PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByRoleID(temp, AvatarUtility.GetPlayerID());

            if (mpos != null &&
                mpos.status == PosStatus.Sit &&
                (mpos.roleStatus == RoleStatus.Fold ||
                mpos.roleStatus == RoleStatus.Pass))
            {

                bool spBtnisSwitch = ClientSwitchUtility.GetSwitch(ClientSwitchType.OMAHA_SEE_NEXT_POKER);
                if (spBtnisSwitch)
                {
                    goCheckNextPokers.SetActive(true);
                    SetNextPokersPrice(mpotinfo.card.Count);
                }
                else
                {
                    goCheckNextPokers.SetActive(false);
                }
            }
        }

        #region 彩池
        if(lstPokerValues.Count >= 1)
        {
            List<int> lstPots = mpotinfo.pot;
            for (int i = 0; i < lstPots.Count; ++i)
            {
                mCommunityPockers.SetAllPokersColoer();
                foreach (PlayerItem mItem in arrPlayerItem)
                {
                    mItem.mPlayerInfo.mShowPockers.spPoker1.color = Color.gray;
                    mItem.mPlayerInfo.mShowPockers.spPoker2.color = Color.gray;

                    mItem.mPlayerInfo.mShowPockers.spOmahaPoker1.color = Color.gray;
                    mItem.mPlayerInfo.mShowPockers.spOmahaPoker2.color = Color.gray;
                    mItem.mPlayerInfo.mShowPockers.spOmahaPoker3.color = Color.gray;
                    mItem.mPlayerInfo.mShowPockers.spOmahaPoker4.color = Color.gray;

                } 
                
                mMainRoleItem.mPlayerInfo.mShowPockers.spPoker1.color = Color.gray;
                mMainRoleItem.mPlayerInfo.mShowPockers.spPoker2.color = Color.gray;

                mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker1.color = Color.gray;
                mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker2.color = Color.gray;
                mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker3.color = Color.gray;
                mMainRoleItem.mPlayerInfo.mShowPockers.spOmahaPoker4.color = Color.gray;


                List<int> lstAllPosID = Singleton<RoomMgr>.Instance.GetInPotRolePosidByPotID(i);
                if (lstAllPosID != null)
                {
                    List<CardTypeTips> lstGetBetPosids = new List<CardTypeTips>();
                    lstGetBetPosids.Clear();
                    long iMax = 0;

                    foreach (int iPosid in lstAllPosID)
                    {
                        foreach (CardTypeTips mTipsInfo in lstPokerValues)
                        {
                            if (mTipsInfo != null &&
                                mTipsInfo.m_iPosid == iPosid)
                            {
                                if (mTipsInfo.m_iPokersValue > iMax)
                                {
                                    lstGetBetPosids.Clear();
                                    lstGetBetPosids.Add(mTipsInfo);
                                    iMax = mTipsInfo.m_iPokersValue;
                                }
                                else if (mTipsInfo.m_iPokersValue == iMax)
                                {
                                    lstGetBetPosids.Add(mTipsInfo);
                                }
                                break;
                            }
                        }
                    }

                    if (lstGetBetPosids.Count >= 1)
                    {
                        int iGetNum = lstPots[i] / lstGetBetPosids.Count;
                        foreach (CardTypeTips mTipsInfo in lstGetBetPosids)
                        {
                            iPotNums -= iGetNum;
                            mPotItem.ChangeMainPotInfo(iPotNums);
                            if (mTipsInfo.m_iPosid != iMainPosion)
                            {
                                int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mTipsInfo.m_iPosid);
                                if (localtemp >= 0 && localtemp < arrPlayerItem.Length)
                                {
                                    arrPlayerItem[localtemp].mPlayerInfo.mMainPot = mPotItem.GetPotsByID(i);
                                    arrPlayerItem[localtemp].mPlayerInfo.GetJetton(iGetNum, isShowAni);
                                    mTempWinTips = arrPlayerItem[localtemp].mPlayerInfo;
                                    ShowWinPokers(mTipsInfo.m_lstCardIdx);
                                }
                                else
                                {
                                    mTempWinTips = null;
                                }
                            }
                            else
                            {
                                mTempWinTips = mMainRoleItem.mPlayerInfo;
                                mMainRoleItem.mPlayerInfo.mMainPot = mPotItem.GetPotsByID(i);
                                mMainRoleItem.mPlayerInfo.GetJetton(iGetNum, isShowAni);
                                ShowWinPokers(mTipsInfo.m_lstCardIdx);
                            }
                        }
                    }

                    mPotItem.HidePots(i);

                    if (isShowAni && Singleton<RoomMgr>.Instance.isShowAnition)
                    {                        
                        yield return new WaitForSeconds(1.0f);
                    }

                    if (i == lstPots.Count - 1)
                    {
                        foreach (SettltNode mInfo in result)
                        {
                            if (mInfo.grade > 0)
                            {
                                if (mInfo.posnum != iMainPosion)
                                {
                                    int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mInfo.posnum);
                                    PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mInfo.posnum);
                                    int iBet = 0;
                                    if (mpos != null)
                                    {
                                        iBet = mpos.bet;
                                    }
                                    if (localtemp >= 0 && localtemp < arrPlayerItem.Length)
                                    {
                                        arrPlayerItem[localtemp].mPlayerInfo.GetJettonAndEnd(mInfo.grade, false, iBet);
                                    }                                                                  
                                }
                                else
                                {
                                    PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mInfo.posnum);
                                    int iBet = 0;
                                    if (mpos != null)
                                    {
                                        iBet = mpos.bet;
                                    }
                                    mMainRoleItem.mPlayerInfo.GetJettonAndEnd(mInfo.grade, false, iBet);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {           
            foreach (SettltNode mInfo in result)
            {
                if (mInfo.grade > 0)
                {
                    if (mInfo.posnum != iMainPosion)
                    {
                        int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mInfo.posnum);
                        if (localtemp < 0 || localtemp >= arrPlayerItem.Length)
                        {
                            continue;
                        }
                        iPotNums -= mInfo.grade;
                        mPotItem.ChangeMainPotInfo(iPotNums);
                        PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mInfo.posnum);
                        int iBet = 0;
                        if (mpos != null)
                        {
                            iBet = mpos.bet;
                        }
                        arrPlayerItem[localtemp].mPlayerInfo.mMainPot = mPotItem.pot1;
                        arrPlayerItem[localtemp].mPlayerInfo.GetJettonAndEnd(mInfo.grade, isShowAni, iBet); 
                    }
                    else
                    {
                        iPotNums -= mInfo.grade;
                        mPotItem.ChangeMainPotInfo(iPotNums);

                        PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mInfo.posnum);
                        int iBet = 0;
                        if (mpos != null)
                        {
                            iBet = mpos.bet;
                        }
                        mMainRoleItem.mPlayerInfo.mMainPot = mPotItem.pot1;
                        mMainRoleItem.mPlayerInfo.GetJettonAndEnd(mInfo.grade, isShowAni, iBet); 
                    }
                }
            }
        }

        #endregion
        
        mPotItem.gameObject.SetActive(false);

        if (isShowAni && Singleton<RoomMgr>.Instance.isShowAnition)
        {            
            yield return new WaitForSeconds(1.2f);
        }

        isEndAniDoind = false;
        BCDeuceSeven dsInfo = Singleton<RoomMgr>.Instance.GetCurDeuceSevenInfo();
        if (dsInfo != null)
        {
            PayDeuceSevenAni(dsInfo);
        }
    }

    #endregion
    #region 底牌翻转动画    
    public void MainRoleFlopAnimtion(PosInfo mposinfo)
    { 
        if (mposinfo == null || (mposinfo.hand2 == -1 && mposinfo.hand1 == -1))
        {
            return;
        }

        GameObject mObject = GameObject.Instantiate(goPlayerPocker) as GameObject;
        PlayerHanderPocker mHanderPocker = mObject.GetComponent<PlayerHanderPocker>();
        if (mHanderPocker == null)
        {
            return;
        }
        mObject.SetActive(true);

        if (mRoomOption.game_type == GameType.Texas)
        {
            mHanderPocker.goTexsa.SetActive(true);
            mHanderPocker.goOmaha.SetActive(false);            
        }
        else
        {
            mHanderPocker.goTexsa.SetActive(false);
            mHanderPocker.goOmaha.SetActive(true);
        }

        mHanderPocker.ChanrePokerBackStyle(this.eumCurTableStyle);

        mObject.transform.parent = mMainRoleItem.mPlayerPocker.goFold.transform.parent;
        mObject.transform.localPosition = mMainRoleItem.gameObject.transform.localPosition +
                                  mMainRoleItem.mPlayerPocker.gameObject.transform.localPosition +
                                  mMainRoleItem.mPlayerPocker.spPoker1.gameObject.transform.localPosition;
        mObject.transform.localRotation = Quaternion.identity;
        mObject.transform.localScale = Vector3.one / 2.0f;

        Vector3 vTo = mMainRoleItem.mPlayerPocker.goFold.transform.localPosition;
        UIAnim.PlayChipMove(mObject, goPlayerPocker, vTo, null, 0.4f, false, true, false);
    }

    #endregion
    #region 互动

    /// <summary>
    /// 点击互动图标 
    /// </summary> 
    public void OnClickExpression()
    {
        if (mExpressionItem)
        {
            mExpressionItem.gameObject.SetActive(true);

            mExpressionItem.Init();
        }
    }

    /// <summary>
    /// 关闭 互动栏
    /// </summary> 
    public void OnCloseExpression()
    { 
        if (mExpressionItem)
        {
            mExpressionItem.gameObject.SetActive(false);
        }        
    }        
    #endregion
    #region 约牌器文字 语音发送
    
    /// <summary>
    /// 收到别人发来的表情 互动 语音
    /// </summary>
    public void OnChatInRoom(ChatInRoom mchat,bool isrecording = false)
    {  
        RoleInfoInRoom mGetRole = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(mchat.roleid);
        if (mGetRole == null)
        {
            return;
        }
        int iRoleSid = mGetRole.position;
      
        if (mchat.type == 1)
        {
            if (iRoleSid == -1)
            {
                return;
            }
            int iClientId = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, iRoleSid);

            if (iClientId >= 0 &&
                iClientId < arrPlayerItem.Length)
            {
                arrPlayerItem[iClientId].mPlayerInfo.ShowExpression(mchat.id);
            }
        }
        else if (mchat.type == 3)
        {
            int iFromClientid = -1;
            if (iRoleSid !=-1)
            {
                iFromClientid = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, iRoleSid);
            }

            if (mchat.topos < 0)
            {
                return;
            } 
            int iToClientid = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mchat.topos);

            string strName = mGetRole.name;
            string strRemark = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mGetRole.id);
            if (strRemark != null)
            {
                strName = strRemark;
            }
            ShowAction(iFromClientid, iToClientid, mchat.id, strName);
        }
        else if (mchat.type == 2)//语音 
        {
            bool isMute = Singleton<FriendMgr>.Instance.GetCanListenPlayerSound(Singleton<RoomMgr>.Instance.CurrentRoomid,mchat.roleid);
            if (!isMute)
            {
                OnRecvAudioData(mchat, iRoleSid, isrecording);
            }
            else if(isrecording && mchat != null)
            {
                Singleton<RoomMgr>.Instance.AddPeopleVoices(mchat);
            }
        }
    }

    public void OnChatRecordOn()
    {
        if (isRecord)
        {
            return;
        }

        if (DateTime.Now.Ticks < lSpeakTimes + (2000L * 10000L))
        {
            return;
        }

        if (Microphone.devices.Length <= 0)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000121, "无法获取麦克风"));
            return;
        }

        isRecord = true;
        vtOnTouch = Input.mousePosition;

        lSpeakTimes = DateTime.Now.Ticks;       
        
        if (!bIsRecording)
        { 
            bIsRecording = true;
            mLastSoundVolume = AudioListener.volume;
            AudioListener.volume = 0.2f; 
        }
                         
        mPressEllaps = 0;

        if (goIsChattingPanel)
        {
            goIsChattingPanel.SetActive(true);
        }

        if (spSpeakCancel)
        {
            spSpeakCancel.spriteName = "ui_game_talk";
        }

        if (lbSpeakCancel)
        {
            lbSpeakCancel.text = StringUtility.Localize(20000287, "上滑取消发送");
        }

        if (spSpeakTimer)
        {
            spSpeakTimer.fillAmount = 0;
        }

        if (lbSpeakTimer)
        {
            lbSpeakTimer.text = ((int)fTotalSpeakTime).ToString();
        }

        if (mAudioRecord)
        {
            mAudioRecord.BeginRecord(10);
        }
        
        isSpeakTimeOut = false;
        CancelInvoke("OnTimeOver");
        Invoke("OnTimeOver", fTotalSpeakTime);
    }

    public void OnTimeOver()
    { 
        CancelInvoke("OnTimeOver");
        isSpeakTimeOut = true;         

        OnChatRecordOff();
    }

    public void OnChatRecordOff()
    {
        if (goIsChattingPanel)
        {
            goIsChattingPanel.SetActive(false);
        }

        if (!isRecord)
        {
            return;
        }
             
        CancelInvoke("OnTimeOver");

        isRecord = false;

        if (bIsRecording)
        { 
            bIsRecording = false;
            AudioListener.volume = mLastSoundVolume;
            AudioListener.volume = 1.0f; 
        }

        if (mAudioRecord == null || mAudioRecord.mCurAudioLen < 0.1f)
        {
            Microphone.End(string.Empty);
            return;
        }

        mAudioRecord.EndRecord();

        if (spSpeakCancel.spriteName == "ui_game_talk_cancel" && !isSpeakTimeOut)
        {
            return;
        }

        if (mAudioRecord.mAudioData == null)
        { 
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000139, "录音失败，请检查麦克风是否正常"), Color.red);
            return;
        }

        if (mAudioRecord.mCurAudioLen < 0.3f)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000122, "录音时间太短"), Color.red);
            return;
        }

        if (mAudioRecord.mAudioData.len < 0.3f)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000123, "请勿发送空消息"), Color.red);
            return;
        }
         
        ChatInRoom_Req mreq = new ChatInRoom_Req();
        mreq.type = 2;
        mreq.voice = mAudioRecord.mAudioData.ms.ToArray();
        NetUtility.Send(mreq, Singleton<RoomMgr>.Instance.CurrentRoomid);
         
        float[] pAudioData;
        bool bSucc = ChatAudioRecordCompress.DecompressAudioRaw(new System.IO.MemoryStream(mreq.voice), out pAudioData);
        if (bSucc)
        {
            AudioClip aud = AudioClip.Create("Recv", pAudioData.Length, 1, ChatDef.AUDIO_SAMPLE_FREQ, false, false);
            aud.SetData(pAudioData, 0);

            int iClientpos = -1;
            if (Singleton<RoomMgr>.Instance.PlayerMainIsSitDown() != -1)
            {
                iClientpos = 0; 
            }
            StartCoroutine(crPlayChatAudio(aud, iClientpos, AvatarUtility.GetPlayerID(),false,null));
        } 
    }

    /// <summary>
    /// 收到别人语音
    /// </summary>
    public void OnRecvAudioData(ChatInRoom res,int iposid, bool isrecording)
    { 
        int iClientpos = -1;
        if (iposid != -1)
        {
             iClientpos = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, iposid);
        } 
         
        float[] pAudioData;
        bool bSucc = ChatAudioRecordCompress.DecompressAudioRaw(new System.IO.MemoryStream(res.voice), out pAudioData);
        if (bSucc)
        {
            AudioClip aud = AudioClip.Create("Recv", pAudioData.Length, 1, ChatDef.AUDIO_SAMPLE_FREQ, false, false);
            aud.SetData(pAudioData, 0);
            StartCoroutine(crPlayChatAudio(aud, iClientpos, res.roleid,isrecording,res));
        }
    }

    IEnumerator crPlayChatAudio(AudioClip aud, int ilocal, int iRoleid, bool isrecording,ChatInRoom res)  
    { 
        if (PubAudioPlayer.GetCurrent())
        {
            PubAudioPlayer.GetCurrent().SetMusicVolume(0);//背景音乐频道静音
        }

        ChatInRoom tempinfo = res;
        GameObject goFGBlock = null;
        if (ilocal == 0 && iRoleid == AvatarUtility.GetPlayerID())
        {
            goFGBlock = mMainRoleItem.mPlayerInfo.goFGBlock;
        }
        else if (ilocal >= 0 && ilocal < arrPlayerItem.Length)
        {
            goFGBlock = arrPlayerItem[ilocal].mPlayerInfo.goFGBlock;
        } 
        else if (ilocal == -1)
        {
            string strname = string.Empty;
            if (iRoleid == AvatarUtility.GetPlayerID())
            {
                strname = StringUtility.Localize(20000144, "我~~~");
            }
            else
            {
                string strMask = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iRoleid);
                if (strMask != null)
                {
                    strname = strMask;
                }
                else
                {
                    RoleInfoInRoom mrole = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(iRoleid);
                    if (mrole != null)
                    {
                        strname = mrole.name;
                    }
                }
            }
            goFGBlock = goLookerTalk;
            if (lbLookerTalkName)
            {
                lbLookerTalkName.text = strname;
            }
        }
        
        if (goFGBlock)
        {
            goFGBlock.SetActive(true);
        }

        bool bMute = !Singleton<GameAudio>.Instance.bGameVoiceOn;
        if (iRoleid == AvatarUtility.GetPlayerID())
        {
            PubAudioPlayer.PlayRoleTalk(aud, true, false); //播放主角聊天音效(静音其它)
        }
        else
        {
            PubAudioPlayer.PlayRoleTalk(aud, false, bMute);//播放其它玩家聊天音效
        }

        yield return new WaitForSeconds(aud.length + 0.3f); 
        if (isrecording &&
            tempinfo != null)
        {
            Singleton<RoomMgr>.Instance.AddPeopleVoices(tempinfo);
        }

        if (PubAudioPlayer.GetCurrent())
        { 
            PubAudioPlayer.GetCurrent().SetMusicVolume(1f);//恢复背景音乐频道声音
        }

        if (goFGBlock)
        {
            goFGBlock.SetActive(false);
        }
    }

    /// <summary>
    /// 坐下房间需要补码 回携码
    /// </summary>
    public void BackToSitDown(int iposid)
    {
        int iSitdownNeedCode = Singleton<RoomMgr>.Instance.GetRoomBigBlind() + 
                               Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().ante * mconf.m_BigBlind / 10000;
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomOptions().straddle)
        {
            iSitdownNeedCode += Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        }

        if (Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.jetton >= iSitdownNeedCode)
        {
            if (mRoomOption.gps_limit)
            {
                LocationInfo temp = Singleton<GPSManager>.Instance.GetData(); 

                if (temp.longitude == 0 || temp.latitude == 0)
                {
                    Singleton<GPSManager>.Instance.Start();
                    string strTips = StringUtility.Localize(20000214, "GPS信息获取失败，请稍后再试。");
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strTips);
                    return;
                }

                UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."));

                OperOption_Req mReq = new OperOption_Req();
                mReq.type = OptionType.RsvToseat;
                mReq.gps = new GameProtocol.PositionCoord();
                mReq.gps.height = temp.altitude;
                mReq.gps.longitude = temp.longitude;
                mReq.gps.latitude = temp.latitude; 

                NetUtility.Send(mReq, Singleton<RoomMgr>.Instance.CurrentRoomid);
                return;
            }

            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."));        
            NetUtility.Send(new OperOption_Req { type = OptionType.RsvToseat }, Singleton<RoomMgr>.Instance.CurrentRoomid);
        }
        else
        {
            ShowAddBetInfo(iposid, true);
        }
    }

    public void OnShowOtherRoleInfo(RoleInfo mrole)
    {
        if (mOtherRoleInfo && mrole != null && mrole.rolebaseinfo!=null)
        {
            if (iTempRoleID != mrole.roleid)
            {
                return;
            }

            RoleInfoInRoom mtemp = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(iTempRoleID);
            iTempRoleID = -1;
            if (mtemp == null)
            {
                return;
            }

            mOtherRoleInfo.isAllIn = false;
            bool isbobet = false;
            PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mtemp.position);
            if (mpos != null)
            {
                isbobet = true;
                mOtherRoleInfo.isAllIn = mpos.isallin;
            }

            mOtherRoleInfo.mroleinfoinroom = mtemp;

            mOtherRoleInfo.gameObject.SetActive(true);

            mOtherRoleInfo.ShowOtherInfo(mrole.rolebaseinfo, mrole.roleexploits,isbobet, mpos);
        }        
    }

    /// <summary>
    /// 修改玩家备注 要实时刷新显示出来
    /// </summary>
    public void ChanagePlayerRemark(int iPlayerID,string strRemark, RemarkTagType reTag = RemarkTagType.NONE)
    {
        if (mOtherRoleInfo != null && strRemark != null)
        {
            if (mOtherRoleInfo.gameObject.activeInHierarchy)
            {
                mOtherRoleInfo.UpdateName(iPlayerID, strRemark);
            }

            if (mRoomInfoItem.gameObject.activeInHierarchy)
            {
                mRoomInfoItem.UpdateName(iPlayerID, strRemark);
            }

            PosInfo mpos = Singleton<RoomMgr>.Instance.GetPosInfoByRoleIDNoRoomInfo(iPlayerID);
            if (mpos != null)
            {
                int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, mpos.posid);
                arrPlayerItem[localtemp].mPlayerInfo.ChangrRoleName(strRemark);
            } 
        }
    }

    #endregion 
}
