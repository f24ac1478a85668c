using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UIGame : UIForm,FriendMgr.Listener,PlayerMain.Listener,RoomMgr.Listener
    {
        /// <summary>
        /// Indices are 1-based. For game_type 0, values 1-2 are the two hole cards and 3-7 the
        /// community cards. Otherwise 1-4 are the four Omaha hole cards and 5-9 the community
        /// cards. Other values are ignored.
        /// </summary>
        private void ShowWinPokers(List<int> lstCards)
        {
            // Without a win-tips item nothing is lit, including the community cards.
            if (mTempWinTips == null)
                return;
		
            for(int i=1;i<=lstCards.Count;i++)
            {
			    int iTempIdx = lstCards[(i-1)];
                if(mRoomOption.game_type==0)
                {
                    switch(iTempIdx)
                    {
                        case 1:
                            if (mTempWinTips)
                                mTempWinTips.mShowPockers.spPoker1.color=Color.white;
                            break;
                        case 2:
                            if (mTempWinTips)
                                mTempWinTips.mShowPockers.spPoker2.color=Color.white;
                            break;
                        case 3:
                            mCommunityPockers.spPocker1.color=Color.white;
                            break;
                        case 4:
                            mCommunityPockers.spPocker2.color=Color.white;
                            break;
                        case 5:
                            mCommunityPockers.spPocker3.color=Color.white;
                            break;
                        case 6:
                            mCommunityPockers.spPocker4.color=Color.white;
                            break;
                        case 7:
                            mCommunityPockers.spPocker5.color=Color.white;
                            break;
                    }
                }
                else
                {
                    switch(iTempIdx)
                    {
                        case 1:
                            if (mTempWinTips)
                                mTempWinTips.mShowPockers.spOmahaPoker1.color = Color.white;
                            break;
                        case 2:
                            if (mTempWinTips)
                                mTempWinTips.mShowPockers.spOmahaPoker2.color = Color.white;
                            break;
                        case 3:
                            if (mTempWinTips)
                                mTempWinTips.mShowPockers.spOmahaPoker3.color = Color.white;
                            break;
                        case 4:
                            if (mTempWinTips)
                                mTempWinTips.mShowPockers.spOmahaPoker4.color = Color.white;
                            break;
                        case 5:
                            mCommunityPockers.spPocker1.color = Color.white;
                            break;
                        case 6:
                            mCommunityPockers.spPocker2.color = Color.white;
                            break;
                        case 7:
                            mCommunityPockers.spPocker3.color = Color.white;
                            break;
                        case 8:
                            mCommunityPockers.spPocker4.color = Color.white;
                            break;
                        case 9:
                            mCommunityPockers.spPocker5.color = Color.white;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This dims every card that ShowWinPokers may have lit, then drops mTempWinTips, so
        /// ShowWinPokers does nothing until it is set again.
        /// </summary>
        private void HideWinPokers()
        {
            if (mTempWinTips != null)
            {
                mTempWinTips.mShowPockers.spPoker1.color=Color.gray;
                mTempWinTips.mShowPockers.spPoker2.color=Color.gray;
                mTempWinTips.mShowPockers.spOmahaPoker1.color = Color.gray;
                mTempWinTips.mShowPockers.spOmahaPoker2.color = Color.gray;
                mTempWinTips.mShowPockers.spOmahaPoker3.color = Color.gray;
                mTempWinTips.mShowPockers.spOmahaPoker4.color = Color.gray;
                mCommunityPockers.SetAllPokersColoer();
                mTempWinTips = null;
            }
        }

        public delegate void DelegateOnPotShowEnd();
        public void OnMoneyChange()
        {
            OnUpdateSelfGoldChange();
        }

        void OnApplicationFocus(bool isFocus)
        {
            if(!isFocus)
            {
                // StopCoroutine by name matches the StartCoroutine by name in ReSetShowAnition. A
                // pending re-enable must not switch animations back on while the app is out of
                // focus.
                StopCoroutine("ReSaveAnition");
                Singleton<RoomMgr>.Instance.isShowAnition = false;
                AvatarUtility.StopGameAnmi();
                GameProtocol.GetRSTime_Req req = new GameProtocol.GetRSTime_Req();
                // Asks the server for the current time when focus is lost.
                NetUtility.Send(req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1,String.Empty);
            }
        } 

        public void ReSetShowAnition()
        {
            StartCoroutine("ReSaveAnition");
        }

        IEnumerator ReSaveAnition()
        {
            // Animations come back 2 s after ReSetShowAnition is called.
            yield return new WaitForSeconds(2);
            Singleton<RoomMgr>.Instance.isShowAnition = true;
        }

        public void NoteInsuranceBegin(GameProtocol.InsuranceBegin info,bool isFirst)
        {
            // Bets and pots are settled on the table before the insurance window opens over it.
            CollectBets(false);
            UpdateBasePots(false);

            bool othercheck = true;
            int rub_roleid = -1;
            mISInfo = null;
            bChooseRubPoker = false;
            // Only the first hand of type 1 counts. If it belongs to the local player, the status
            // panel is not shown, and mISInfo stays null so ShowInsurance does nothing.
            foreach(GameProtocol.InsuranceHands info2 in info.player_hands)
            {
                if(info2.type == 1)
                {
                    rub_roleid = info2.player_id;

                    if(rub_roleid==AvatarUtility.GetPlayerID())
                    {
                        othercheck = false;
                    }
                    break;
                }
            }

            if (othercheck && mInsuranceStatus)
            {
                mInsuranceStatus.gameObject.SetActive (true);
                mInsuranceStatus.SetBuyInsuranceBegin (rub_roleid,info.end_time);
                 
                mISInfo = info;

                lstISouts.Clear ();
                // The outs are the union of every type-0 hand's positive outs, each card listed
                // once.
                foreach(GameProtocol.InsuranceHands info2 in info.player_hands)
                {
                    if(info2.type == 0)
                    {
                        if (info2.outs.Count > 0)
                        {
                            foreach(int ipoker in info2.outs)
                            {
                                if (ipoker > 0)
                                {
                                    if (!lstISouts.Contains (ipoker))
                                    {
                                        lstISouts.Add (ipoker);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            bool istouch=false;
            // Touch rights come from info.rub_role_id, not from the type-1 hand found above.
            if (info.rub_role_id == AvatarUtility.GetPlayerID())
            {
                istouch = true;
            }

            // Modal forms are closed first so none is left over the insurance window.
            Singleton<UIFormManager>.Instance.CloseAllModalForm();

            UIAtlas mcur = GetCurPokersAtls();
            UIInsurance.OpenInsuranceWnd (info, istouch, mcur, false);

            PubAudioPlayer.SoundPlay("insurance_open", PubAudioPlayer.ePubAudioType.pub);
        }

        /// <summary>
        /// This reopens the window with the stored state: the rub-card choice, outs and buy value.
        /// It works only while an insurance round is stored in mISInfo.
        /// </summary>
        public void ShowInsurance()
        {
            if (mISInfo!=null)
            {
                bool ismy=false;
                if(mISInfo.rub_role_id==AvatarUtility.GetPlayerID())
                {
                    ismy=true;
                }

                UIAtlas mcur = GetCurPokersAtls();
                UIInsurance.OpenInsuranceWnd(mISInfo, ismy,mcur,bChooseRubPoker);
                UIInsurance.RushOuts (lstISouts);
                UIInsurance.RushBuyValue (iCurBuyISNum);
                PubAudioPlayer.SoundPlay("insurance_open", PubAudioPlayer.ePubAudioType.pub);
            }
        }

        public void SetRubPolerStatus(bool bSet)
        {
            bChooseRubPoker = bSet;
        }

        public void NoteInsuranceEnd()
        {
            mISInfo = null;

            UIInsurance.CloseInsuranceWnd (true);
            if (mInsuranceStatus)
            {
                mInsuranceStatus.gameObject.SetActive (false);
            }
        }

        public void ShowInsuranceBuy(int iOuts,int iBuy,int iPay,bool isCancel,bool isMainRole)
        {
            // Clearing mISInfo means ShowInsurance will not reopen a round that has already been
            // bought or cancelled.
            mISInfo = null;
            UIInsurance.CloseInsuranceWnd(false);

            if (mInsuranceStatus)
            {
                if(isCancel == false)
                {
                    mInsuranceStatus.gameObject.SetActive (true);
                    mInsuranceStatus.ShowBuyResult (iOuts, iBuy, iPay, isMainRole);
                }
                else
                {
                    mInsuranceStatus.gameObject.SetActive (false);
                }
            }
        }

        public void RushOuts(List<int> outs)
        {
            // This keeps the caller's list itself, not a copy, so a later lstISouts.Clear in
            // NoteInsuranceBegin empties that same list.
            lstISouts = outs;
            UIInsurance.RushOuts (outs);
        }

        public void RushInsurance(int inum)
        {
            iCurBuyISNum = inum;
            UIInsurance.RushBuyValue (inum);
        }

        public void RushInsuranceTime(int iTime, int iCost)
        {
            if (mISInfo!=null)
            {
                // The stored round gets the new end time and delay cost, so a later ShowInsurance
                // shows them.
                mISInfo.end_time = iTime;
                mISInfo.delay_cost = iCost;
            }

            PubAudioPlayer.SoundPlay("delay2", PubAudioPlayer.ePubAudioType.pub);
            UIInsurance.RushDelayTime (iTime,iCost);

            // Only a visible status panel has its timer updated.
            if (mInsuranceStatus && mInsuranceStatus.gameObject.activeInHierarchy)
            {
                mInsuranceStatus.UpdateTime (iTime);
            }
        } 

        public void ShowInsuranceResult(int iPlauerID, int iResult,int iMsgTime, GameProtocol.RoleInfoInRoom roleinfo)
        {
            UIInsurance.CloseInsuranceWnd (false);

            // The window is closed even when roleinfo is null. Only the result display is skipped.
            if (roleinfo == null)
                return;

            CfgDef.DateInsuranceResult mdate = new CfgDef.DateInsuranceResult ();
            mdate.iPlayerID = iPlauerID;
            mdate.iResult = iResult;
            mdate.iMsgTime = iMsgTime;
            mdate.mRoleInfo = roleinfo;

            // Stopping by name first leaves only one result sequence running. The data goes in one
            // object because a coroutine started by name takes a single argument.
            StopCoroutine("ShowIsRes");
            StartCoroutine("ShowIsRes",mdate);
        }

        IEnumerator ShowIsRes(CfgDef.DateInsuranceResult mTempDate)
        {
            int iPlauerID = mTempDate.iPlayerID;
            int iResult = mTempDate.iResult;
            int iMsgTime = mTempDate.iMsgTime;
            GameProtocol.RoleInfoInRoom roleinfo = mTempDate.mRoleInfo;

            // This stays true while the result sequence runs, from here until the last step or the
            // iResult == 0 exit clears it.
            isWaitDoResult = true;
            int i = 0;
            // The wait is capped at 100 steps of one target frame each, e.g. about 3.3 s at 30
            // fps. The result is then shown even if isWaitShowIsResult is still set.
            for (i=0; i < 100; i++)
            {
                if (isWaitShowIsResult)
                {
                    yield return new WaitForSeconds (1f / Application.targetFrameRate);
                }
                else
                {
                    break;
                }
            }
		
            bool isShowAnimtion=StringUtility.isShowAnimtion(iMsgTime);

            // The pauses here and below run only when this message is fresh enough to animate and
            // room animations are on.
            if(isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition)
            {
                yield return new WaitForSeconds(0.1f);
            }

            if (mInsuranceStatus)
            {
                mInsuranceStatus.ShowRsultt (iPlauerID, iResult);
            }

            if(isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition)
            {
                yield return new WaitForSeconds(0.2f);
            }

            // A zero result changes no chips, so the sequence ends here.
            if (iResult == 0)
            {
                isWaitDoResult = false;
                yield break;
            }

			if (iPlauerID == AvatarUtility.GetPlayerID ())
			{
                mMainRoleItem.mPlayerInfo.mPlayer = roleinfo;
				mMainRoleItem.mPlayerInfo.GetIcJetton (iResult,isShowAnimtion);
			}
			else
            {
                // The server seat is mapped to a client seat relative to seat 0's index. Results
                // outside the seat array are dropped.
                int localtemp = Singleton<RoomMgr>.Instance.GetClientPosIdxByServerPosIdx(arrPlayerItem[0].mPlayerInfo.mIdx, roleinfo.position);
				if(localtemp >= 0 && localtemp < arrPlayerItem.Length)
				{
                    arrPlayerItem[localtemp].mPlayerInfo.mPlayer = roleinfo;
					arrPlayerItem[localtemp].mPlayerInfo.GetIcJetton (iResult,isShowAnimtion);
				}
			}

            if(isShowAnimtion && Singleton<RoomMgr>.Instance.isShowAnition)
            {
                yield return new WaitForSeconds(0.5f);
            }

            isWaitDoResult = false;
        }

        public void CloseITTips()
        {
            if (mInsuranceStatus)
            {
                mInsuranceStatus.gameObject.SetActive (false);
            }
        }

        public void NoteRendEnd()
        {
            isRendEnd = true;
        }

        /// <summary>
        /// iCount is the number of community cards already dealt: 0 prices the flop, 3 the turn and
        /// 4 the river. Any other value leaves the price 0 and the street name empty.
        /// </summary>
        void SetNextPokersPrice(int iCount)
        {
            CfgDef.CFG_MoreCard moreCardCfg = Singleton<ConfMoreCard>.Instance.GetNextPriceByCount(Singleton<RoomMgr>.Instance.GetSmallBlind());

            // With no price row for this small blind, the button is hidden.
            if (moreCardCfg == null)
            {
                goCheckNextPokers.SetActive(false);
                return;
            }

            string strShowType=String.Empty;
            int iPrice=0;

            if (iCount == 0)
            {
                iPrice=moreCardCfg.m_iFlop;
                strShowType="flop";
            }
            else if(iCount==3)
            {
                iPrice=moreCardCfg.m_iTurn;
                strShowType="turn";
            }
            else if(iCount==4)
            {
                iPrice=moreCardCfg.m_iRiver;
                strShowType="river";
            }

            // A cost type other than the two below keeps the sprite unchanged and always counts as
            // affordable.
            isEnoughMoneyToCheckNextPoker = true;

            if(moreCardCfg.m_iCostType==100001)
            {
                spPriceType.spriteName="gold";

                if(iPrice > AvatarUtility.GetPlayerGold())
                {
                    isEnoughMoneyToCheckNextPoker=false;
                }
            }
            else if(moreCardCfg.m_iCostType==100002)
            {
                spPriceType.spriteName="diamond";

                if(iPrice > AvatarUtility.GetPlayerJewel())
                {
                    isEnoughMoneyToCheckNextPoker=false;
                }
            }

            lbPrice.text="-"+iPrice;

            if(isEnoughMoneyToCheckNextPoker)
            {
                lbPrice.color=Color.white;
            }
            else
            {
                // The price turns red, (230, 81, 81), when the player cannot pay it.
                lbPrice.color = new Color (230f / 255f, 81f / 255f, 81f / 255f);
            }

            lbDis.text = string.Format(StringUtility.Localize(20000272, "看看{0}会发什么牌"), strShowType);
        }

        public void OnPlayerCheckPoker(GameProtocol.DealEnum mType,List<int> mcards,int iMsgTime,int iRoleid)
        {
            // A role id of 0 and the extra-card type are ignored.
            if(iRoleid==0)
            {
                return;
            }

            if(mType==GameProtocol.DealEnum.ext_card)
            {
                return;
            }

            string mPlayerName=string.Empty;
            GameProtocol.RoleInfoInRoom mroleinfo = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(iRoleid);
            if(mroleinfo!=null)
            {
                mPlayerName=mroleinfo.name;
                // A friend's remark name replaces the room name when one exists.
                string strtempName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iRoleid);
                if(strtempName!=null)
                {
                    mPlayerName=strtempName;
                }
            }

            if(mType==GameProtocol.DealEnum.deal_1_river)
            {
                // After the river there is nothing left to reveal, so the button is hidden.
                goCheckNextPokers.SetActive(false);
                goWhoWangCheck.SetActive(true);
                goWho3.SetActive(true);
                lbWho3.text = string.Format(StringUtility.Localize(20000274, "[00ccff]{0}[-]想看[00ccff]{1}[-]会发什么牌"), mPlayerName, "river");
            }
            else if(mType==GameProtocol.DealEnum.deal_3_flop)
            {
                // Once the flop is shown, the next offer is the turn, and after the turn it is the
                // river.
                SetNextPokersPrice(3);
                goWhoWangCheck.SetActive(true);
                goWho1.SetActive(true);
                lbWho1.text = string.Format(StringUtility.Localize(20000274, "[00ccff]{0}[-]想看[00ccff]{1}[-]会发什么牌"), mPlayerName, "flop");
            }
            else if(mType==GameProtocol.DealEnum.deal_1_turn)
            {
                SetNextPokersPrice(4);
                goWhoWangCheck.SetActive(true);
                goWho2.SetActive(true);
                lbWho2.text = string.Format(StringUtility.Localize(20000274, "[00ccff]{0}[-]想看[00ccff]{1}[-]会发什么牌"), mPlayerName, "turn");
            }

            grWhoSort.Reposition();

            bool isShowAnimtion=StringUtility.isShowAnimtion(iMsgTime);
            if(mType==GameProtocol.DealEnum.deal_3_flop)
            {
                PubAudioPlayer.SoundPlay("dealflop", PubAudioPlayer.ePubAudioType.pub);
                // The flop uses the whole card list. Turn and river use only the first card, and
                // nothing is shown for an empty list.
                ShowFlop(mcards,isShowAnimtion,true);
            }
            else if(mcards.Count >= 1)
            {
                PubAudioPlayer.SoundPlay("dealturn", PubAudioPlayer.ePubAudioType.pub);
                UpdateCommunityPockers(true,mcards[0],mType,isShowAnimtion,true);
            }
        }

        public void OnClickCheckNextPokers()
        {
            // DateTime ticks are 100 ns, so 3,000,000 ticks is 0.3 s between accepted clicks. The
            // stamp is set before the money check, so clicks without enough money are throttled
            // too.
            if(DateTime.Now.Ticks<lTickTime+3000000)
            {
                HUDInfo.ShowErrorMsg(StringUtility.Localize(20000273, "请勿频繁点击"));
                return;
            }
            lTickTime=DateTime.Now.Ticks;

			if (isEnoughMoneyToCheckNextPoker == false)
				return;
		
            // This is reset on every accepted click and set again only for a river request, so
            // HideCheckNext hides the button only after the last card has been asked for.
            bHideCheckNext=false;

            GameProtocol.PotInfo roomPotInfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
            // With five community cards there is nothing left to request.
            if (roomPotInfo == null || roomPotInfo.card.Count == 5)
                return;
		
            GameProtocol.ShowPubPoker_Req req=new GameProtocol.ShowPubPoker_Req();
            if(roomPotInfo.card.Count==0)
            {
                req.type = GameProtocol.DealEnum.deal_3_flop;
            }
            else if(roomPotInfo.card.Count==3)
            {
                req.type = GameProtocol.DealEnum.deal_1_turn;
            }
            else if(roomPotInfo.card.Count==4)
            {
                req.type = GameProtocol.DealEnum.deal_1_river;
                bHideCheckNext=true;
            }
            else
            {
                return;
            }

            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."),8, true,false,true);
            NetUtility.Send(req,Singleton<RoomMgr>.Instance.CurrentRoomid,1,string.Empty);
        }

        public void HideCheckNext()
        {
            if(bHideCheckNext)
            {
                goCheckNextPokers.SetActive(false);
            }
        }

        /// <summary>
        /// Everything is dimmed first so only the cards in lstPokersIdx end up lit.
        /// </summary>
        public void SetOmhaPokerTips(List<int> lstPokersIdx)
        {
            mCommunityPockers.SetAllPokersColoer();
            mMainRoleItem.mPlayerPocker.SetColorToGray();
            ShowMainRoleWinPokers(lstPokersIdx);
        }

        void ShowMainRoleWinPokers(List<int> lstPokersIdx)
        {
            // Only non-zero game types are lit. Indices 1-4 are the main role's Omaha cards and
            // 5-9 the community cards.
            if (mRoomOption.game_type == 0)
                return;

            for(int i=1;i<=lstPokersIdx.Count;i++)
            {
                int iTempIdx = lstPokersIdx[(i-1)];
                switch(iTempIdx)
                {
                    case 1:
                        mMainRoleItem.mPlayerPocker.spOmahaPoker1.color = Color.white;
                        break;
                    case 2:
                        mMainRoleItem.mPlayerPocker.spOmahaPoker2.color = Color.white;
                        break;
                    case 3:
                        mMainRoleItem.mPlayerPocker.spOmahaPoker3.color = Color.white;
                        break;
                    case 4:
                        mMainRoleItem.mPlayerPocker.spOmahaPoker4.color = Color.white;
                        break;
                    case 5:
                        mCommunityPockers.spPocker1.color = Color.white;
                        break;
                    case 6:
                        mCommunityPockers.spPocker2.color = Color.white;
                        break;
                    case 7:
                        mCommunityPockers.spPocker3.color = Color.white;
                        break;
                    case 8:
                        mCommunityPockers.spPocker4.color = Color.white;
                        break;
                    case 9:
                        mCommunityPockers.spPocker5.color = Color.white;
                        break;
                }
            }
        }

        public void ResetCommuityPokersColor()
        {
            mCommunityPockers.spPocker1.color = Color.white;
            mCommunityPockers.spPocker2.color = Color.white;
            mCommunityPockers.spPocker3.color = Color.white;
            mCommunityPockers.spPocker4.color = Color.white;
            mCommunityPockers.spPocker5.color = Color.white;
        }

        /// <summary>
        /// Returns the clip length in whole seconds rounded up, e.g. 2.1 s gives 3, or 0 when
        /// decompression fails.
        /// </summary>
        public int PlayRecordSound(byte[] arrVoices)
        {
            int mtimes = 0; 
            float[] recvData;
            bool ret = ChatAudioRecordCompress.DecompressAudioRaw(new System.IO.MemoryStream(arrVoices), out recvData);
            if (ret == true)
            {
                if (PubAudioPlayer.GetCurrent().AudioUI1.isPlaying == true)
                {
                    isWaitPlayerRecord = true;
                    StopAllTalkTIps();
                }
                else
                {
                    isWaitPlayerRecord = false;
                }

                // This makes a mono clip with one sample per decoded float at the chat sample
                // rate.
                AudioClip mAudioClip = AudioClip.Create("Recv", recvData.Length, 1, ChatDef.AUDIO_SAMPLE_FREQ, false, false);
                mAudioClip.SetData(recvData, 0);

                PubAudioPlayer.PlayRoleTalk(mAudioClip, false, false);

                mtimes = Mathf.CeilToInt(mAudioClip.length);
            }
            return mtimes;
        }

        public void Pic_Share()
        {
            StartCoroutine(GameShare());
        }

        IEnumerator GameShare()
        {
            // CaptureScreenshot writes the file after the frame ends, so the wait below gives it
            // time to land before it is read back. The fixed file name is overwritten on every
            // share.
            Application.CaptureScreenshot(UnityPlatformUtils.GetPersistPath() + "Screenshot.png");
            yield return new WaitForSeconds(0.5f);

            byte[] pic = Singleton<PortraitManager>.Instance.GetPortraitData(UnityPlatformUtils.GetPersistPath() + "Screenshot.png");
            Debug.Log("Size: " + pic.Length);
            UIShare.OpenShareWnd(SHARE_TYPE.ST_PIC, StringUtility.Localize(50070017, "德友圈"), null, null,pic,"UIGame");
        }

        public void NoteShowDeuceSevenAni()
        {
            // Nothing is played while isEndAniDoind is set.
            if(isEndAniDoind==false)
            {
                GameProtocol.BCDeuceSeven dsInfo = Singleton<RoomMgr>.Instance.GetCurDeuceSevenInfo();
                if(dsInfo!=null)
                {
                    PayDeuceSevenAni(dsInfo);
                }
            }
        }

        void PayDeuceSevenAni(GameProtocol.BCDeuceSeven dsInfo)
        {
            Singleton<RoomMgr>.Instance.InPutDeuceSevenInfo();

            int msendnum = dsInfo.lst_player_id.Count;
            if(mRecordView && mRecordView.isOpen)
            {
                mRecordView.UpdateRecordViewInfo();
            }
                
            if(goDeuceSevenAni)
            {
                goDeuceSevenAni.SetActive(true);
            }
            PubAudioPlayer.SoundPlay("27", PubAudioPlayer.ePubAudioType.pub);

            Vector3 mStrPos=new Vector3();
            PlayerDeskInfo mStrTemp=null;
            bool isfind=false,isMianRoleWinner=false;

            // The main role is matched first, and only while it is on screen. Otherwise the seats
            // are searched by player id.
            if(dsInfo.winer_id == AvatarUtility.GetPlayerID())
            {
                if(mMainRoleItem.gameObject.activeInHierarchy)
                {
                    // The chip target adds the info, seat and fly-bet local offsets to get one
                    // position in the seat's parent space.
                    mStrPos=mMainRoleItem.mPlayerInfo.transform.localPosition + mMainRoleItem.transform.localPosition + mMainRoleItem.mPlayerInfo.goFlyBet.transform.localPosition;
                    mStrTemp=mMainRoleItem.mPlayerInfo;
                    isfind=true;
                    isMianRoleWinner=true;
                }
            }

            if(isfind==false)
            {
                for(int i=0;i<arrPlayerItem.Length;i++)
                {
                    if(arrPlayerItem[i].mPlayerInfo.gameObject.activeInHierarchy && arrPlayerItem[i].mSeatState != CfgDef.SeatInRoomState.nopeople && arrPlayerItem[i].mPlayerInfo.mPlayer != null)
                    {
                        if(arrPlayerItem[i].mPlayerInfo.mPlayer.id == dsInfo.winer_id)
                        {
                            mStrPos=arrPlayerItem[i].mPlayerInfo.transform.localPosition + arrPlayerItem[i].transform.localPosition + arrPlayerItem[i].mPlayerInfo.goFlyBet.transform.localPosition;
                            mStrTemp=arrPlayerItem[i].mPlayerInfo;
                            isfind=true;
                            break;
                        }
                    }
                }
            }

            // Without a visible winner, the animation object and sound are already on but no chips
            // move.
            if(isfind==false || mStrTemp==null)
                return;

            for(int i=0;i<arrPlayerItem.Length;i++)
            {
                if(arrPlayerItem[i].mPlayerInfo.gameObject.activeInHierarchy && arrPlayerItem[i].mSeatState != CfgDef.SeatInRoomState.nopeople && arrPlayerItem[i].mPlayerInfo.mPlayer != null)
                {
                    int iTempPos=-1;
                    foreach(int iPlayer in dsInfo.lst_player_id)
                    {
                        if(iPlayer == arrPlayerItem[i].mPlayerInfo.mPlayer.id)
                        {
                            // This holds the player id, not a seat position. It is removed from
                            // the list by value below.
                            iTempPos = iPlayer;
                            break;
                        }
                    }

                    if(iTempPos != -1)
                    {
                        arrPlayerItem[i].mPlayerInfo.GetDeuceSevenBet(mStrPos,dsInfo.player_pay);
                        // The loop removes seated payers' ids from dsInfo.lst_player_id, so
                        // afterwards the list holds only ids not matched to a seat here. That is
                        // why msendnum is counted before the loop and why the main-role check
                        // further down sees only the leftovers.
                        dsInfo.lst_player_id.Remove(iTempPos);
                    }
                }
            }

            // The main role pays only if it is not the winner and its id is still in the list
            // after the seat pass.
            if(isMianRoleWinner==false && mMainRoleItem.gameObject.activeInHierarchy)
            {
                foreach(int iPlayer in dsInfo.lst_player_id)
                {
                    if(iPlayer==AvatarUtility.GetPlayerID())
                    {
                        mMainRoleItem.mPlayerInfo.GetDeuceSevenBet(mStrPos,dsInfo.player_pay);
                        break;
                    }
                }
            }

            if(goDeuceSevenAni)
            {
                // The fly-bet object of the main role is cloned as the moving chip. It starts at
                // the deuce-seven animation and moves to the winner's position in 0.8 s.
                GameObject mTempFebBet=GameObject.Instantiate(mMainRoleItem.mPlayerInfo.goFlyBet.gameObject) as GameObject;
                mTempFebBet.transform.parent = goDeuceSevenAni.transform.parent.transform;
                mTempFebBet.transform.localPosition=goDeuceSevenAni.transform.localPosition;
                mTempFebBet.transform.localRotation=Quaternion.identity;
                mTempFebBet.transform.localScale=mMainRoleItem.mPlayerInfo.goFlyBet.gameObject.transform.localScale;
                mTempFebBet.SetActive(true);

                Vector3 mStrPosNext=new Vector3();
                mStrPosNext=mStrPos;
                // The winner's total is counted from the list length taken before removal. For
                // example, 3 payers at 50 each plus a jackpot_pay of 200 gives 3 * 50 + 200 = 350.
                mStrTemp.SetTepmDeuceSevenBet(dsInfo.player_pay * msendnum + dsInfo.jackpot_pay);
                UIAnim.PlayChipMove(mTempFebBet,mTempFebBet.gameObject,mStrPosNext,new CfgDef.PlayChipCallBack(mStrTemp.RushDecueSevenWinNuM),0.8f,false,false,true,0f,false,CfgDef.EnmSoundType.NONE);
            }
        }

        void StartRubPoker(int iValue,int iRubPlayerID,int iEndTime)
        {
            string strPlayerName = string.Empty;
            bool istouch=false;

            if(iRubPlayerID==AvatarUtility.GetPlayerID())
            {
                istouch=true;
                // Any other player is named by remark name, then by room name, or left empty if
                // neither exists.
                strPlayerName=StringUtility.Localize(20000144, "我~~~");
            }
            else
            {
                string playername=Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iRubPlayerID);
                if(playername==null)
                {
                    GameProtocol.RoleInfoInRoom roleinfo = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(iRubPlayerID);
                    if(roleinfo!=null)
                    {
                        strPlayerName=roleinfo.name;
                    }
                }
                else
                {
                    strPlayerName=playername;
                }
            }

            if (mRuPokerItem)
            {
                // Autorotation is off while the rub card is open. NoteHideRubPoker restores it
                // through SetScreenLocked.
                Screen.autorotateToLandscapeLeft=false;
                Screen.autorotateToLandscapeRight=false;
                Screen.autorotateToPortrait=false;
                Screen.autorotateToPortraitUpsideDown=false;

                mRuPokerItem.InitPokerInfo (iValue,istouch,iEndTime, s_bScreenH, strPlayerName);

                // In landscape the card is turned 90 degrees to stay upright.
                if(s_bScreenH)
                {
                    mRuPokerItem.transform.localRotation=Quaternion.Euler(0f,0f,90f);
                }
                else
                {
                    mRuPokerItem.transform.localRotation=Quaternion.identity;
                }

                // The rubbing player's panel goes to its own depth. Watchers get one level above
                // the main panel.
                if(istouch)
                {
                    plRubPoker.depth=iRubPokerPanelDepth;
                }
                else
                {
                    plRubPoker.depth=InsGetMainPanelDepth + 1;
                }

                mRuPokerItem.gameObject.SetActive (true);
            }
        }

        public void NoteShowRubPoker(GameProtocol.RubBegin RubBeginInfo)
        {
            StartRubPoker (RubBeginInfo.rub_card, RubBeginInfo.rub_role_id,RubBeginInfo.end_time);
        }

        public void NoteHideRubPoker()
        {
            if (mRuPokerItem)
            {
                mRuPokerItem.HidePokerInfo ();
                mRuPokerItem.gameObject.SetActive (false);
                SetScreenLocked (s_bScreenLocked);
            }
        }

        public void NoteChangePokerBGPos(GameProtocol.RubChangeCardPos newpos)
        {
            // Position changes are applied only while the rub card is shown.
            if (mRuPokerItem && mRuPokerItem.gameObject.activeInHierarchy)
            {
                mRuPokerItem.ChangeBGPos (newpos);
            }
        }

        void SetTableStyle()
        {
            // This is cached for OnStyleChange. Styles other than blue and green change only the
            // card backs below.
            eumCurTableStyle = Singleton<TableStyleMgr>.Instance.eumCurTableStyle;
            if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.BlueStyle)
            {
                txBGV.mainTexture = TextureUtility.GetGameRes ("bg_v");
                txTable.mainTexture = TextureUtility.GetGameRes ("ui_game_table");

                spBottomPanV.spriteName="table_side_v";

                // Every non-Texas game type uses the same Omaha logo.
                if(mRoomOption.game_type==GameProtocol.GameType.Texas)
                {
                    goLogo.spriteName="logo_table_1";
                }
                else if(mRoomOption.game_type==GameProtocol.GameType.OmahaHL)
                {
                    goLogo.spriteName="omaha_logo";
                }
                else if(mRoomOption.game_type==GameProtocol.GameType.OmahaLowball)
                {
                    goLogo.spriteName="omaha_logo";
                }
                else
                {
                    goLogo.spriteName="omaha_logo";
                }

                spMeua.color = mColorBlueStyle;
                spRoomInfo.color = mColorBlueStyle;
                spTips.color = mColorBlueStyle;
                spReview.color = mColorBlueStyle;
            }
            else if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.greenStyle)
            {
                txBGV.mainTexture = TextureUtility.GetGameRes ("bg_v_green");
                txTable.mainTexture = TextureUtility.GetGameRes ("ui_game_greentable");

                spBottomPanV.spriteName="table_side_v_green";

                if(mRoomOption.game_type==GameProtocol.GameType.Texas)
                {
                    goLogo.spriteName="logo_table_green";
                }
                else if(mRoomOption.game_type==GameProtocol.GameType.OmahaHL)
                {
                    goLogo.spriteName="omaha_logo_green";
                }
                else if(mRoomOption.game_type==GameProtocol.GameType.OmahaLowball)
                {
                    goLogo.spriteName="omaha_logo_green";
                }
                else
                {
                    goLogo.spriteName="omaha_logo_green";
                }

                spMeua.color = mColorGreenStyle;
                spRoomInfo.color = mColorGreenStyle;
                spTips.color = mColorGreenStyle;
                spReview.color = mColorGreenStyle;
            }

            for (int i = 0; i < arrPlayerItem.Length; ++i)
            {
                arrPlayerItem[i].ChanrePokerBackStyle (eumCurTableStyle);
            }
            mMainRoleItem.ChanrePokerBackStyle (eumCurTableStyle);
        }

        void SetPokerStyle()
        {
            // The style is cached first so OnStyleChange can compare it with TableStyleMgr on the
            // next call.
            this.eumCurPokerStyle=Singleton<TableStyleMgr>.Instance.eumCurPokerStyle;
            // With no seats this returns before the main role and community cards are restyled.
            // eumCurPokerStyle is already cached, so OnStyleChange will not retry the same style.
            if (arrPlayerItem.Length == 0)
                return;
            UIAtlas mCurAtlas = GetCurPokersAtls ();

            for (int i = 0; i < arrPlayerItem.Length; ++i)
            {
                arrPlayerItem[i].ChanrePokerStyle (eumCurPokerStyle,mCurAtlas);
            }
            mMainRoleItem.ChanrePokerStyle (eumCurPokerStyle,mCurAtlas);
            mCommunityPockers.ChanrePokerStyle (eumCurPokerStyle,mCurAtlas);
        }

        public void OpenmTableSetUI()
        {
            if (mTableSet)
            {
                mTableSet.gameObject.SetActive (true);
                mTableSet.SetUIInfo ();
            }
        }

        public void OnStyleChange()
        {
            bool iChange=false;

            if(eumCurTableStyle!=Singleton<TableStyleMgr>.Instance.eumCurTableStyle)
            {
                SetTableStyle();
                iChange=true;
            }

            if(eumCurPokerStyle!=Singleton<TableStyleMgr>.Instance.eumCurPokerStyle)
            {
                SetPokerStyle();
                iChange=true;
            }

            // The review is refreshed once, even when both styles changed.
            if(iChange)
            {
                mReview.RushReview();
            }
        }

        public UIAtlas GetCurPokersAtls()
        {
            // An unknown poker style falls back to the default atlas.
            UIAtlas temp = atlaspokers;
            if(eumCurPokerStyle==CfgDef.eumPokerStyle.DefaultStyle)
            {
                temp = atlaspokers;
            }
            else if(eumCurPokerStyle==CfgDef.eumPokerStyle.ColorStyle1)
            {
                temp = atlaspokers1;
            }
            else if(eumCurPokerStyle==CfgDef.eumPokerStyle.ColorStyle2)
            {
                temp = atlaspokers2;
            }
            return temp;
        }
    }
