using System;
using System.Collections.Generic;

using UnityEngine;
using GameProtocol;

/// <summary>
/// Routes each server message name to its handler and passes the decoded body on to the room, club,
/// chat and player managers or to open forms. Applicant notices and club chat history that arrive
/// before the club list are held here and released by OnGetClubListRes.
/// </summary>
public class ClientMsgHandler
{
    private Client m_client;
    /// <summary>
    /// Applicant notices received while the club list isn't loaded yet. They are replayed in
    /// arrival order and then cleared, so each notice is delivered once.
    /// </summary>
    List<ApplyerInfo> bufferApplyerInfo = new List<ApplyerInfo>();
    /// <summary>
    /// Holds only the latest chat-history push. A second push that arrives before the club list
    /// replaces the first one, so only one history is ever replayed.
    /// </summary>
    GameProtocol.PushClubChatHistory mPushClubChatHistory = null;
    public ClientMsgHandler(Client client)
    {
        m_client = client;

        // Without a network manager instance nothing is registered, and this object receives no
        // messages.
        if (Singleton<NetworkManager>.Instance != null )
        {
            //login
            MsgHandler handler = Singleton<NetworkManager>.Instance.PackHandler;
            // Each name must match the server's message name exactly, letter case included. "_Res"
            // replies and unsuffixed pushes are separate registrations with separate handlers.
            handler.Register("Login_Res", new MsgHandler.Handle(OnLoginRes));

            //room
            handler.Register("CreateRoom_Res", new MsgHandler.Handle(OnCreateRoomRes));

            handler.Register("EnterRoom_Res", new MsgHandler.Handle(OnEnterRoomRes));

            handler.Register("BuyJettons_Res", new MsgHandler.Handle(OnBuyJettonsRes));

            handler.Register("OperGame_Res", new MsgHandler.Handle(OnOperGameRes));

            handler.Register("OperGame", new MsgHandler.Handle(OnOperGame));

            handler.Register("BuyJettons", new MsgHandler.Handle(OnBuyJettons));

            handler.Register("Deal", new MsgHandler.Handle(OnDeal));

            handler.Register("OperOption_Res", new MsgHandler.Handle(OnOperOptionRes));

            handler.Register("OperOption", new MsgHandler.Handle(OnOperOption));

            handler.Register("HouseOwnerOper_Res", new MsgHandler.Handle(OnHouseOwnerOperRes));

            handler.Register("HouseOwnerOper", new MsgHandler.Handle(OnHouseOwnerOper));

            handler.Register("EnterRoom", new MsgHandler.Handle(OnEnterRoom));

            handler.Register("BroadcastRoomInfo", new MsgHandler.Handle(OnBroadcastRoomInfo));

            handler.Register("BroadcastSettle", new MsgHandler.Handle(OnBroadcastSettle));

            handler.Register("SetRoleInfo_Res", new MsgHandler.Handle(OnSetRoleInfoRes));

            handler.Register("SyncTime_Res", new MsgHandler.Handle(OnSyncTimeRes));

            //俱乐部

            handler.Register("GetClubList_Res", new MsgHandler.Handle(OnGetClubListRes));

            handler.Register("CreateClub_Res", new MsgHandler.Handle(OnCreateClubRes));

            handler.Register("LookupClub_Res", new MsgHandler.Handle(OnLookupClubRes));

            handler.Register("ApplyClub_Res", new MsgHandler.Handle(OnApplyClubRes));

            handler.Register("ApplyClub", new MsgHandler.Handle(OnApplyClub));

            handler.Register("VerifyJoinClub_Req", new MsgHandler.Handle(OnVerifyJoinClubReq));

            handler.Register("VerifyJoinClub", new MsgHandler.Handle(OnVerifyJoinClub));

            handler.Register("GetClubMember_Res", new MsgHandler.Handle(OnGetClubMemberRes));

            handler.Register("ModifyClubInfo_Res", new MsgHandler.Handle(OnModifyClubInfoRes));

            handler.Register("ModifyClubInfo", new MsgHandler.Handle(OnModifyClubInfo));

            handler.Register("KickCLub_Res", new MsgHandler.Handle(OnKickCLubRes));

            handler.Register("AdvancementClubMem_Res", new MsgHandler.Handle(OnAdvancementClubMemRes));

            handler.Register("AdvancementClubMem", new MsgHandler.Handle(OnAdvancementClubMem));

            handler.Register("ExitClub_Res", new MsgHandler.Handle(OnExitClubRes));

            //聊天
            handler.Register("ChatInClub_Res", new MsgHandler.Handle(OnChatInClubRes));

            handler.Register("ChatInClub", new MsgHandler.Handle(OnChatInClub));

            handler.Register("PushClubChatHistory", new MsgHandler.Handle(OnPushClubChatHistory));

            handler.Register("GetHistoryChatInClub_Res", new MsgHandler.Handle(OnGetHistoryChatInClubRes));

            handler.Register("GetVoiceInCLub_Res", new MsgHandler.Handle(OnGetVoiceInCLubRes));

            //俱乐部发现

            handler.Register("BroadcastMemChange", new MsgHandler.Handle(OnBroadcastMemChange));

            handler.Register("GetGameInClubRuning_Res", new MsgHandler.Handle(OnGetGameInClubRuningRes));

            handler.Register("BroadCreateRoom", new MsgHandler.Handle(OnBroadCreateRoom));

            handler.Register("PushNotification", new MsgHandler.Handle(OnPushNotification));

            handler.Register("BCCloseRoom_InClub", new MsgHandler.Handle(OnBCCloseRoom_InClub));

            // 商城
            handler.Register("StoreBuyGoods_Res", new MsgHandler.Handle(OnStoreBuyGoodsRes));

            //黑名单
            handler.Register("InsertBlackList_Res", new MsgHandler.Handle(OnInsertBlackListRes));

            handler.Register("InsertBlackList", new MsgHandler.Handle(OnInsertBlackList));

            //取得玩家电话信息
            handler.Register("LoadMobileInfos_Res", new MsgHandler.Handle(OnLoadMobileInfosRes));

            //分享俱乐部
            handler.Register("ShareClub_Res", new MsgHandler.Handle(OnShareClubRes));

            //查找俱乐部
            handler.Register("GetClubListWithRid_Res", new MsgHandler.Handle(OnGetClubListWithRidRes));

            //查找俱乐部
            handler.Register("GetClubInfo_Res", new MsgHandler.Handle(OnGetClubInfoRes));

            //修改名字
            handler.Register("ModifyRoleName_Res", new MsgHandler.Handle(OnModifyRoleNameRes));


            //修改俱乐部名字
            handler.Register("ModifyClubName_Res", new MsgHandler.Handle(OnModifyClubNameRes));


            handler.Register("SitDown_Res", new MsgHandler.Handle(OnSitDownRes));

            handler.Register("SitDown", new MsgHandler.Handle(OnSitDown));

            handler.Register("ApplyDelay_Res", new MsgHandler.Handle(OnApplyDelayRes));

            handler.Register("ApplyDelay", new MsgHandler.Handle(OnApplyDelay));

            handler.Register("ShowPoker_Res", new MsgHandler.Handle(OnShowPokerRes));

            handler.Register("ShowPoker", new MsgHandler.Handle(OnShowPoker));

            handler.Register("ChooseStraddle_Res", new MsgHandler.Handle(OnChooseStraddleRes));

            handler.Register("ChooseStraddle", new MsgHandler.Handle(OnChooseStraddle));

            handler.Register("ApplyMaxBuy_Res", new MsgHandler.Handle(OnApplyMaxBuyRes));

            handler.Register("ApplyMaxBuyToHouseOwner_Req", new MsgHandler.Handle(OnApplyMaxBuyToHouseOwnerReq));

            handler.Register("PropsChange", new MsgHandler.Handle(OnPropsChange));

            handler.Register("ChatInRoom_Res", new MsgHandler.Handle(OnChatInRoomRes));

            handler.Register("ChatInRoom", new MsgHandler.Handle(OnChatInRoom));

            handler.Register("GetOtherInfo_Res", new MsgHandler.Handle(OnGetOtherInfoRes));

            handler.Register("SetRemarks_Res", new MsgHandler.Handle(OnSetRemarksRes));

            handler.Register("SetRemarksTag_Res", new MsgHandler.Handle(OnSetRemarksTagRes));
            
            handler.Register("PushRemarks", new MsgHandler.Handle(OnPushRemarks));

            handler.Register("BroadcastGameRecord", new MsgHandler.Handle(OnBroadcastGameRecord));

            handler.Register("GetRoomInfo_Res", new MsgHandler.Handle(OnGetRoomInfoRes));

            handler.Register("GetGameRecord_Res", new MsgHandler.Handle(OnGetGameRecordRes));

            handler.Register("HOSetRoleMaxBuy_Res", new MsgHandler.Handle(OnHOSetRoleMaxBuyRes));

            handler.Register("HOSetRoleMaxBuy", new MsgHandler.Handle(OnHOSetRoleMaxBuy));

            handler.Register("BroadcastCloseRoom_HONotClick", new MsgHandler.Handle(OnBroadcastCloseRoom_HONotClick));

            //房间申请
            handler.Register("ApplyEnterRoom_Req", new MsgHandler.Handle(OnApplyEnterRoomReq));

            handler.Register("ApplyEnterRoom", new MsgHandler.Handle(OnApplyEnterRoom));

            handler.Register("GetRSTime_Res", new MsgHandler.Handle(OnGetRSTimeRes));

            //人机交互
            handler.Register("Logout_Res", new MsgHandler.Handle(OnLogoutRes));

            // A heartbeat request from the server is answered inside its handler.
            handler.Register("HearBeat_Req", new MsgHandler.Handle(OnHearBeatReq));

            handler.Register("CPing_Res", new MsgHandler.Handle(OnCPingRes));

            // 保险
            handler.Register("InsuranceBegin", new MsgHandler.Handle(OnInsuranceBegin));
            
            handler.Register("InsuranceTimeOut", new MsgHandler.Handle(OnInsuranceTimeOut));
            
            handler.Register("InsuranceSettle", new MsgHandler.Handle(OnInsuranceSettle));

            handler.Register("InsuranceConFirm_Res", new MsgHandler.Handle(OnInsuranceConFirmRes));

            handler.Register("InsuranceConfirm", new MsgHandler.Handle(OnInsuranceConfirm));

            handler.Register("InsuranceChangeOuts_Res", new MsgHandler.Handle(OnInsuranceChangeOutsRes));

            handler.Register("InsuranceChangeOuts", new MsgHandler.Handle(OnInsuranceChangeOuts));

            handler.Register("InsuranceChangeNum_Res", new MsgHandler.Handle(OnInsuranceChangeNumRes));

            handler.Register("InsuranceChangeNum", new MsgHandler.Handle(OnInsuranceChangeNum));

            handler.Register("InsuranceApplyDelay_Res", new MsgHandler.Handle(OnInsuranceApplyDelayRes));

            handler.Register("InsuranceApplyDelay", new MsgHandler.Handle(OnInsuranceApplyDelay));

            handler.Register("ShowPubPoker_Res", new MsgHandler.Handle(OnShowPubPokerRes));

            // 亮7
            handler.Register("BCDeuceSeven", new MsgHandler.Handle(OnBCDeuceSeven));

            // 搓牌
            handler.Register("RubApply_Res", new MsgHandler.Handle(OnRubApplyRes));

            handler.Register("RubBegin", new MsgHandler.Handle(OnRubBegin));

            handler.Register("RubTimeOut", new MsgHandler.Handle(OnRubTimeOut));

            handler.Register("RubChangeCardPos_Res", new MsgHandler.Handle(OnRubChangeCardPosRes));

            handler.Register("RubChangeCardPos", new MsgHandler.Handle(OnRubChangeCardPos));

            handler.Register("RubShowCard_Res", new MsgHandler.Handle(OnRubShowCardRes));

            handler.Register("RubShowCard", new MsgHandler.Handle(OnRubShowCard));

            // 登陆队列
            handler.Register("LoginQueue_Res", new MsgHandler.Handle(OnLoginQueueRes));

            handler.Register("LoginQueue", new MsgHandler.Handle(OnLoginQueue));

            handler.Register("PushDiscover", new MsgHandler.Handle(OnPushDiscover));

            handler.Register("GetDiscoverRuning_Res", new MsgHandler.Handle(OnGetDiscoverRuningRes));

            // 战绩
            handler.Register("GetHistoryRecord_Res", new MsgHandler.Handle(OnGetHistoryRecordRes));

            handler.Register("GetRoleHistoryRecordGeneral_Res", new MsgHandler.Handle(OnGetRoleHistoryRecordGeneralRes));

            handler.Register("GetClubHistoryRecord_Res", new MsgHandler.Handle(OnGetClubHistoryRecordRes));

            handler.Register("GetClubHistoryRecordGeneral_Res", new MsgHandler.Handle(OnGetClubHistoryRecordGeneralRes));


            //房间设置
            handler.Register("ChangeRoomSetup_Res", new MsgHandler.Handle(OnChangeRoomSetupRes));

            handler.Register("ChangeRoomSetup", new MsgHandler.Handle(OnChangeRoomSetup));

            handler.Register("HODelayGame_Res", new MsgHandler.Handle(OnHODelayGameRes));

            handler.Register("HODelayGame", new MsgHandler.Handle(OnHODelayGame));

            //广播
            handler.Register("Notice_BoardCast", new MsgHandler.Handle(OnBoardcastNotice));

            //版本开关
            handler.Register("Push_Client_Switch", new MsgHandler.Handle(OnPushClientSwitch));

            //礼包码
            handler.Register("GetGiftBagByCode_Res", new MsgHandler.Handle(OnGetGiftBagByCodeRes));

            //生涯奖励
            handler.Register("AwardCareerReward", new MsgHandler.Handle(OnAwardCareerReward));

            //赠送合约
            handler.Register("Present_Res", new MsgHandler.Handle(OnPresentRes));
            handler.Register("Present_Notice", new MsgHandler.Handle(OnPresentNotice));

            //下载头像
            handler.Register("DownLoadIcon_Res",new MsgHandler.Handle(OnResDownLoadIcon));

            //上传头像
            handler.Register("UploadingIcon_Res",new MsgHandler.Handle(OnResUploadingIcon));

        }
    }

    /// <summary>
    /// Shows a server result code as text. A code with a non-empty message in the result-code table
    /// uses that message: type 1 opens a modal box and any other type shows a HUD toast. A code
    /// with no entry, or with an empty message, shows the caller's text and the number, e.g. "X"
    /// and 123 give "X:123".
    /// </summary>
    public static void ShowErrorCode(String sMsg, int nCode)
    {
        CfgDef.CFG_ResCode comp =  Singleton<ConfResCode>.Instance.GetDisByID(nCode) ;
        if( comp != null  && comp.m_Msg != string.Empty)
        {
            // This code shows no message. It only runs the version check on the login form, and
            // does nothing if that form isn't open. The branch is reached only when the table has
            // a message for the code.
            if(nCode == 401006)
            {
                UILogin login = UIFormManager.GetForm<UILogin>();
                if(login != null)
                     login.CheckApkVersion();
                return;
            }

            if( comp.m_Type == 1)
            {
                UIMessageBox.ShowMessageOk( StringUtility.Localize(20000020, "提示") ,comp.m_Msg ) ;
            }
            else
            {
                HUDInfo.ShowErrorMsg(comp.m_Msg);
            }
        }
        else
        {
            HUDInfo.ShowErrorMsg(sMsg + ":" + nCode.ToString());
        }
    }




    /// <summary>
    /// Login reply. On success, a pending invite code (not -1) or a relogin keeps the current role
    /// and club data. Any other success is a fresh login that rebuilds them. On failure the
    /// connection is dropped and the client goes back to the login form.
    /// </summary>
    public void OnLoginRes(Pack pack)
    {
        GameProtocol.Login_Res nLoginRS = pack.GetMessage<GameProtocol.Login_Res>();
        if (nLoginRS.code == 0)
        {
            GameObject frameObject = GameObject.Find("GameFramework");
      
            if (frameObject != null)
            {
                EngineFramework engineFramework = frameObject.GetComponent<EngineFramework>();
                // The heartbeat is started before anything else, on both success paths.
                if (engineFramework != null)
                    engineFramework.StartHeartBeat();
            }

            UIFormManager.CloseForm<UIWaitLogin>();
            if(LoginMgr.iTempInvitationCode != -1 || LoginMgr.isReLogin )
            {
                // The wait block is hidden here only for a relogin with no pending invite code.
                // With an invite code it is left up.
                if(LoginMgr.iTempInvitationCode == -1)
                    UIWaitBlock.HideUI();

                Singleton<GameSystem>.Instance.mClient.mLoginMgr.OnLoginOK();
            }
            else
            {
                //发现界面的数据清理
                ClubManager.Instance.ClearAllClubData();

                Singleton<PlayerMain>.Instance.CreateMainRole(nLoginRS.roleinfo);

                Singleton<RemindManager>.Instance.RefreshAll() ;

                Singleton<NoticeManager>.Instance.LoadViewedList();

                Singleton<GameSystem>.Instance.mClient.mLoginMgr.OnLoginOK();
            
                // These flags must be set before SendGetClubList. The reply handler reads
                // isAlreadyGetClubData, and false makes it flush the buffered notices and history.
                ClubManager.Instance.isSwitchUI_GetClubList = false ;
                ClubManager.Instance.isLoginIn_GetClubList = true;
                ClubManager.Instance.isAlreadyGetClubData = false;

                ClubProtocol.SendGetClubList();

                ClubManager.Instance.DataDirectory();

                ConfigMgr.UpdateLanguage();
            }
        }
        else
        {
            // An old token rejected with this code gets one retry with a new token. The flag is
            // cleared first, so a second rejection falls through to the failure path. The return
            // skips the disconnect.
            if (Singleton<GameSystem>.Instance.mClient.mLoginMgr.isUseOldToken && nLoginRS.code == 401005)
            {
                Singleton<GameSystem>.Instance.mClient.mLoginMgr.isUseOldToken = false;
                ZSDK.Instance.GetNewToken(Singleton<GameSystem>.Instance.mClient.mLoginMgr.stoken);
                return;
            }

            UIWaitBlock.HideUI();
            
            // The network action is set before Disconnect is called. Keep this order.
            Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;
            Singleton<NetworkManager>.Instance.Disconnect(false);

            // Both markers are reset so that the next successful login takes the fresh-login path.
            if (LoginMgr.iTempInvitationCode != -1)
            {
                LoginMgr.iTempInvitationCode = -1;
            }
            if (LoginMgr.isReLogin)
            {
                LoginMgr.isReLogin = false; 
            }

            

            // Forms are hidden and role data, game mode and login type are reset before the login
            // form opens.
            Singleton<UIFormManager>.Instance.HideAllForms();
            Singleton<GameSystem>.Instance.mClient.ClearCurrentRoleData();
            Singleton<GameSystem>.Instance.mClient.curGameMode = null;
            LoginMgr.iLoginType = 0;
            UILogin loginWaiting = UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP ,UIForm.ShowHideDirection.none ,  UIForm.ShowHideDirection.none);
            if (loginWaiting)
            {
                loginWaiting.ShowLoginBtn();
            }
            //登陆遇到问题
            ShowErrorCode( StringUtility.Localize(20000019, "登陆错误")  , nLoginRS.code);
        }
    }

    //创建房间 
    public void OnCreateRoomRes(Pack pack)
    {
        // The wait block is hidden before the code is checked, so it goes away on success and
        // failure alike. Handlers for pushes leave it alone.
        UIWaitBlock.HideUI();

        GameProtocol.CreateRoom_Res nCreateRS = pack.GetMessage<GameProtocol.CreateRoom_Res>();
        if (nCreateRS.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnCreateRoom(nCreateRS.invitation_code, nCreateRS.roominfo);
          
        }
        else
        {
            //创建房间失败
            ShowErrorCode( StringUtility.Localize(20000032, "创建房间失败")  , nCreateRS.code);
        }
    }
    //加入房间
    public void OnEnterRoomRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.EnterRoom_Res nEnterRS = pack.GetMessage<GameProtocol.EnterRoom_Res>();
        if (nEnterRS.code == 0)
        {
           Singleton<RoomMgr>.Instance.OnEnterGame(nEnterRS.room_id, nEnterRS.info);
        }
        else
        {
            // A failed entry with a pending invite code closes the game form if it is showing.
            // Code 202030 goes through the error table, and any other code shows the fixed "ended"
            // message.
            if(LoginMgr.iTempInvitationCode != -1)
            {
                UIGame uiGame = UIFormManager.GetForm<UIGame>();
                if(uiGame != null && uiGame.IsShowed())
                {
                    uiGame.OnClose();  

                    if(nEnterRS.code == 202030)  //对局已开始
                    {
                        //加入房间失败
                        ShowErrorCode( StringUtility.Localize(20000034, "加入房间失败")  , nEnterRS.code);
                    }
                    else
                    {
                        //牌局已结束
                        string mess =  StringUtility.Localize(20000200, "牌局已结束");
                        UIMessageBox.ShowMessageOk( StringUtility.Localize(20000020, "提示") , mess ) ;
                    }
                }
                else
                {
                    //加入房间失败
                    ShowErrorCode( StringUtility.Localize(20000034, "加入房间失败")  , nEnterRS.code);
                }
                // The pending invite code is reset in every failure branch of this case.
                LoginMgr.iTempInvitationCode  =-1;
            }
            else
            {
                //加入房间失败
                ShowErrorCode( StringUtility.Localize(20000034, "加入房间失败")  , nEnterRS.code);
            }

        }
    }
    //购买筹码
    public void OnBuyJettonsRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.BuyJettons_Res roomBuyJettonsRS = pack.GetMessage<GameProtocol.BuyJettons_Res>();
        if (roomBuyJettonsRS.code == 0)
        {
            // The room index comes from the pack envelope, not from the message body.
            Singleton<RoomMgr>.Instance.OnBuyJettonsRes(pack.RoomIdx, roomBuyJettonsRS.num , roomBuyJettonsRS.position , roomBuyJettonsRS.time);
        }
        else
        {
            //购买筹码失败
            ShowErrorCode( StringUtility.Localize(20000036, "购买筹码失败")  , roomBuyJettonsRS.code);
        }
    }
    //注码操作
    public void OnOperGameRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.OperGame_Res roomOperGameRS = pack.GetMessage<GameProtocol.OperGame_Res>();
        if (roomOperGameRS.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnOperGameRes(pack.RoomIdx, roomOperGameRS.type, roomOperGameRS.num , roomOperGameRS.time);
        }
        else
        {
            //注码操作失败
            ShowErrorCode( StringUtility.Localize(20000038, "注码操作失败")  , roomOperGameRS.code);
        }
    }
    //注码通知
    public void OnOperGame(Pack pack)
    {
        GameProtocol.OperGame roomOperGameRS = pack.GetMessage<GameProtocol.OperGame>();
        Singleton<RoomMgr>.Instance.OnOperGame(pack.RoomIdx, roomOperGameRS.type, roomOperGameRS.num, roomOperGameRS.position ,roomOperGameRS.time);
    }
    //购买筹码通知
    public void OnBuyJettons(Pack pack)
    {
        GameProtocol.BuyJettons roomBuyJettonsRS = pack.GetMessage<GameProtocol.BuyJettons>();
        Singleton<RoomMgr>.Instance.OnBuyJettons(pack.RoomIdx, roomBuyJettonsRS.roominfo , roomBuyJettonsRS.position , roomBuyJettonsRS.time);
    }
    //发牌通知
    public void OnDeal(Pack pack)
    {
        GameProtocol.Deal roomDealRS = pack.GetMessage<GameProtocol.Deal>();
        Singleton<RoomMgr>.Instance.OnDeal(pack.RoomIdx,roomDealRS.type, roomDealRS.card, roomDealRS.time , roomDealRS.req_role_id);
    }
    //房间操作结果
    public void OnOperOptionRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.OperOption_Res nOperOptionRS = pack.GetMessage<GameProtocol.OperOption_Res>();
        if (nOperOptionRS.code == 0)
        {
            // -1 marks this client's own action. The push passes the acting role id instead.
            Singleton<RoomMgr>.Instance.OnOperOption(pack.RoomIdx , -1 , nOperOptionRS.type , nOperOptionRS.time);
        }
        else
        {
             //房间操作失败
            ShowErrorCode( StringUtility.Localize(20000043, "房间操作失败")  , nOperOptionRS.code);
        }
    }
    //房间操作通知
    public void OnOperOption(Pack pack)
    {
        GameProtocol.OperOption nOperOptionRS = pack.GetMessage<GameProtocol.OperOption>();
        Singleton<RoomMgr>.Instance.OnOperOption(pack.RoomIdx, nOperOptionRS.roleid , nOperOptionRS.type , nOperOptionRS.time);
    }
    //房主操作结果
    public void OnHouseOwnerOperRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.HouseOwnerOper_Res nHouseOwnerOperRS = pack.GetMessage<GameProtocol.HouseOwnerOper_Res>();
        if (nHouseOwnerOperRS.code == 0)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000104, "操作成功"));
            // true marks the owner's own reply. The push passes false.
            Singleton<RoomMgr>.Instance.NoteCreaterOption(pack.RoomIdx, nHouseOwnerOperRS.oper,true);
            
        }
        else
        {
            ShowErrorCode( StringUtility.Localize(20000044, "房主操作失败")   , nHouseOwnerOperRS.code);
        }
    }
    //房主操作通知
    public void OnHouseOwnerOper(Pack pack)
    {
        GameProtocol.HouseOwnerOper nHouseOwnerOperRS = pack.GetMessage<GameProtocol.HouseOwnerOper>();
        Singleton<RoomMgr>.Instance.NoteCreaterOption(pack.RoomIdx, nHouseOwnerOperRS.oper , false);
    }
    //进入房间通知
    public void OnEnterRoom(Pack pack)
    {
        GameProtocol.EnterRoom nEnterRoomRS = pack.GetMessage<GameProtocol.EnterRoom>();
        Singleton<RoomMgr>.Instance.OnEnterRoom(pack.RoomIdx, nEnterRoomRS.info);
    }
    //房间信息更新
    public void OnBroadcastRoomInfo(Pack pack)
    {
        GameProtocol.BroadcastRoomInfo nBroadcastRoomInfo = pack.GetMessage<GameProtocol.BroadcastRoomInfo>();
        Singleton<RoomMgr>.Instance.OnBroadcastRoomInfo(pack.RoomIdx , nBroadcastRoomInfo.type , nBroadcastRoomInfo.roominfo , nBroadcastRoomInfo.why ,nBroadcastRoomInfo.time);
    }
    //红利分配
    public void OnBroadcastSettle(Pack pack)
    {
        GameProtocol.BroadcastSettle nBroadcastSettle = pack.GetMessage<GameProtocol.BroadcastSettle>();
        Singleton<RoomMgr>.Instance.OnBroadcastSettle(pack.RoomIdx, nBroadcastSettle.result , nBroadcastSettle.time,nBroadcastSettle.insurance_result);
    }
    //玩家信息设置
    public void OnSetRoleInfoRes(Pack pack)
    {

        UIWaitBlock.HideUI();

        GameProtocol.SetRoleInfo_Res nSetRoleInfoRS = pack.GetMessage<GameProtocol.SetRoleInfo_Res>();
        if (nSetRoleInfoRS.code == 0)
        {
            UIMe_Info meInfo = GameObject.FindObjectOfType<UIMe_Info>();
            if (meInfo != null)
            {
                meInfo.ConfirmSave();
            }
        }
        else
        {
            // This message is a fixed literal, not a localized string.
            ShowErrorCode("玩家信息设置错误" , nSetRoleInfoRS.code);
        }
    }


    //获取俱乐部列表
    public void OnGetClubListRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetClubList_Res nClubListRS = pack.GetMessage<GameProtocol.GetClubList_Res>();

        if (nClubListRS.code == 0)
        {
            ClubManager.Instance.OnGetClubList(nClubListRS.clubinfo);

        }


        // The flag is set and the buffers are flushed whether or not the list reply succeeded. A
        // failed list reply still releases held notices and history, and later ones go straight to
        // ClubManager.
        if (!ClubManager.Instance.isAlreadyGetClubData)
        {
            ClubManager.Instance.isAlreadyGetClubData = true;
            foreach (ApplyerInfo nInfo in bufferApplyerInfo)
            {
                ClubManager.Instance.OnApplyerInfo(nInfo);
            }
            bufferApplyerInfo.Clear();
            if (mPushClubChatHistory != null)
            {
                ClubManager.Instance.OnPushClubChatHistory(mPushClubChatHistory);
                mPushClubChatHistory = null;
            }
        }
    }

    //创建俱乐部
    public void OnCreateClubRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.CreateClub_Res nCreateClubRS = pack.GetMessage<GameProtocol.CreateClub_Res>();
        if (nCreateClubRS.code == 0)
        {
           
            // The failure branch below resets the create flag on the form. The success path leaves
            // it as is.
            ClubManager.Instance.OnCreateClubRes(nCreateClubRS.clubinfo);
        }
        else
        {
            //创建俱乐部失败
            ShowErrorCode("创建俱乐部失败" , nCreateClubRS.code);

            UICreate_Have createHave = GameObject.FindObjectOfType<UICreate_Have>();
            if(createHave)
            {
                // Cleared only on failure.
                createHave.isCreateAction = false;
            }
        }
    }

    //查找俱乐部
    public void OnLookupClubRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.LookupClub_Res nLookUpClubRS = pack.GetMessage<GameProtocol.LookupClub_Res>();
        if (nLookUpClubRS.code == 0)
        {
            // Failed lookups show nothing.
            ClubManager.Instance.OnSearchClub(nLookUpClubRS.clubinfo);
        }
    }

    //俱乐部申请结果
    public void OnApplyClubRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.ApplyClub_Res nApplyClubRS = pack.GetMessage<GameProtocol.ApplyClub_Res>();
        if (nApplyClubRS.code == 0)
        {
            ClubManager.Instance.OnApplyClubRes(nApplyClubRS.clubinfo);
        }
        else if (nApplyClubRS.code == 301003)
        {
            UIClub_Add CAdd = GameObject.FindObjectOfType<UIClub_Add>();
            if (CAdd)
            {
                // The box is bound to the add-club object and the callback name "Return". Renaming
                // that method on the form breaks the callback.
                UIMessageBox.ShowMessageOk( StringUtility.Localize(20000020, "提示") , StringUtility.Localize(30020001, "申请消息已成功发送"),CAdd.gameObject,"Return");
            }
        }
        else if (nApplyClubRS.code != 301004)
        {
            //错误码里面没有这一个的提示信息
            ShowErrorCode("申请加入俱乐部失败" , nApplyClubRS.code);
        }
        // Codes 0 and 301004 both reach OnApplyClub. Code 301004 shows no error, and 301003 shows
        // only the "sent" box.
        if (nApplyClubRS.code == 301004 || nApplyClubRS.code == 0)
        {
            ClubManager.Instance.OnApplyClub(nApplyClubRS);
        }

    }

    /// <summary>
    /// Closes the add-club form if one is open, and does nothing otherwise.
    /// </summary>
    public void Return()
    {
        UIClub_Add CAdd = GameObject.FindObjectOfType<UIClub_Add>();
        if (CAdd)
        {
            CAdd.Return();
        }
    }


    //人数更新通知（玩家申请俱乐部加入成功 发这一条消息）
    public void OnApplyClub(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.ApplyClub nApplyClubRS = pack.GetMessage<GameProtocol.ApplyClub>();
        // A non-zero code is the only thing this push acts on.
        if (nApplyClubRS.code != 0)
        {
            //改俱乐部人数已满
            ShowErrorCode("俱乐部人数已满" , nApplyClubRS.code);
        }
    }
    //俱乐部申请处理通知
    public void OnVerifyJoinClubReq(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.VerifyJoinClub_Req nVerifyJoinClubRQ = pack.GetMessage<GameProtocol.VerifyJoinClub_Req>();
        //俱乐部消息提示
        ApplyerInfo nInfo = new ApplyerInfo();
        nInfo.applyer_id = nVerifyJoinClubRQ.applyer_id;
        nInfo.applyer_name = nVerifyJoinClubRQ.applyer_name;
        nInfo.applyer_icon = nVerifyJoinClubRQ.applyer_icon;
        nInfo.club_id = nVerifyJoinClubRQ.club_id;
        nInfo.verify_msg = nVerifyJoinClubRQ.verify_msg;
        nInfo.isRemind = true;
        // Until the club list has arrived, notices are buffered instead of delivered.
        // OnGetClubListRes flushes them once.
        if (!ClubManager.Instance.isAlreadyGetClubData)
        {
            bufferApplyerInfo.Add(nInfo);
        }
        else
        {
            ClubManager.Instance.OnApplyerInfo(nInfo);
        }
        //遊戲中
        UIGame uiGame = UIFormManager.GetForm<UIGame>();
        // A task is raised only while in a room with the game form showing. Outside a room, the
        // notice goes only to ClubManager.
        if (Singleton<RoomMgr>.Instance.CurrentRoomid != -1 && uiGame != null && uiGame.IsShowed())
        {
            CfgDef.CreaterTask nTask = new CfgDef.CreaterTask();
            // For a club application (type 3) the room id field holds the club id, and the task id
            // is 0.
            nTask.m_iRoomID = nVerifyJoinClubRQ.club_id;
            nTask.m_iTaskType = 3;  //0:代开，1:设置带入，2：进入申请，3：俱乐部申请
            nTask.m_iRoleID = nVerifyJoinClubRQ.applyer_id;
            nTask.m_strRoleName = nVerifyJoinClubRQ.applyer_name;
            nTask.m_iRoleHead = nVerifyJoinClubRQ.applyer_icon;
            nTask.m_strApplyMsg = nVerifyJoinClubRQ.verify_msg;
            nTask.m_iTaskID = 0;
            nTask.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
            Singleton<PlayerMain>.Instance.AddTask(nTask, true);
        }
    }
    //俱乐部申请处理结果
    public void OnVerifyJoinClub(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.VerifyJoinClub nVerifyJoinClubRS = pack.GetMessage<GameProtocol.VerifyJoinClub>();
        if (nVerifyJoinClubRS.code != 0)
        {
            //俱乐部加入失败
            ShowErrorCode("俱乐部人数已满" , nVerifyJoinClubRS.code);
        }
    }
    //获取俱乐部成员列表
    public void OnGetClubMemberRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.GetClubMember_Res nMemberInfo = pack.GetMessage<GameProtocol.GetClubMember_Res>();
        if (nMemberInfo.code == 0)
        {
            // Failed member-list replies are ignored without a message.
            ClubManager.Instance.UpdateClubMemberListsData(nMemberInfo.club_id, nMemberInfo.member);
        }
    }
    //修改俱乐部信息
    public void OnModifyClubInfoRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ModifyClubInfo_Res nClubInfo = pack.GetMessage<GameProtocol.ModifyClubInfo_Res>();
        if (nClubInfo.code == 0)
        {
            ClubManager.Instance.OnModifyClubInfoRes(nClubInfo.clubinfo);
        }
    }
    //修改俱乐部信息
    public void OnModifyClubInfo(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ModifyClubInfo nClubInfo = pack.GetMessage<GameProtocol.ModifyClubInfo>();
        ClubManager.Instance.OnModifyClubInfo(nClubInfo);
    }
    //踢玩家结果
    public void OnKickCLubRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.KickCLub_Res nKickRS = pack.GetMessage<GameProtocol.KickCLub_Res>();
        if (nKickRS.code == 0)
        {
            ClubManager.Instance.OnKickCLubRes(nKickRS.club_id, nKickRS.role_id);
        }
    }
    //修改会员等级结果
    public void OnAdvancementClubMemRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.AdvancementClubMem_Res nAdvancementClubMem = pack.GetMessage<GameProtocol.AdvancementClubMem_Res>();
        if (nAdvancementClubMem.code == 0)
        {
            ClubManager.Instance.OnAdvancementClubMemRes(nAdvancementClubMem);
        }
    }
    //修改会员等级通知
    public void OnAdvancementClubMem(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.AdvancementClubMem nAdvancementClubMem = pack.GetMessage<GameProtocol.AdvancementClubMem>();
        ClubManager.Instance.OnAdvancementClubMem(nAdvancementClubMem);
    }
    //退出俱乐部
    public void OnExitClubRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ExitClub_Res nExitClub = pack.GetMessage<GameProtocol.ExitClub_Res>();
        if (nExitClub.code == 0)
        {
            ClubManager.Instance.OnExitClubRes(nExitClub.club_id);
        }
        else
        {
            ShowErrorCode("验证码错误" , nExitClub.code);
        }
    }
    //成员变化
    public void OnBroadcastMemChange(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.BroadcastMemChange nBroadcastMC = pack.GetMessage<GameProtocol.BroadcastMemChange>();
        ClubManager.Instance.OnBroadcastMemChange(nBroadcastMC);
    }
    //发送聊天消息 结果
    public void OnChatInClubRes(Pack pack)
    {
        GameProtocol.ChatInClub_Res nChatInClub = pack.GetMessage<GameProtocol.ChatInClub_Res>();
        if (nChatInClub.code == 0)
        {
            ChatManager.Instance().OnChatInClubRes(nChatInClub);
        }
        else
        {
            ShowErrorCode("错误" , nChatInClub.code);
        }
    }
    //聊天消息通知
    public void OnChatInClub(Pack pack)
    {
        GameProtocol.ChatInClub nChatInClub = pack.GetMessage<GameProtocol.ChatInClub>();
        ChatManager.Instance().OnChatInClub(nChatInClub);
    }

    public void OnPushClubChatHistory(Pack pack)
    {
        mPushClubChatHistory = pack.GetMessage<GameProtocol.PushClubChatHistory>();
        //俱乐部列表已到则马上处理，否则等列表到时处理
        if (ClubManager.Instance.isAlreadyGetClubData)
        {
            ClubManager.Instance.OnPushClubChatHistory(mPushClubChatHistory);
            mPushClubChatHistory = null;
        }
    }
    //历史聊天记录返回
    public void OnGetHistoryChatInClubRes(Pack pack)
    {
        GameProtocol.GetHistoryChatInClub_Res nGetHistoryChatInClub = pack.GetMessage<GameProtocol.GetHistoryChatInClub_Res>();
        ChatManager.Instance().OnGetHistoryChatInClubRes(nGetHistoryChatInClub);
    }
    //聊天录音返回
    public void OnGetVoiceInCLubRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.GetVoiceInCLub_Res nGetVoiceInCLub = pack.GetMessage<GameProtocol.GetVoiceInCLub_Res>();
        if (nGetVoiceInCLub.code == 0)
        {
            UIClub_Chat ClubChat = GameObject.FindObjectOfType<UIClub_Chat>();
            if (ClubChat)
            {
                ClubChat.OnRecvAudioData(nGetVoiceInCLub);
            }
        }
    }
    //获取俱乐部Game节点信息
    public void OnGetGameInClubRuningRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetGameInClubRuning_Res nGetGameInClubRuning = pack.GetMessage<GameProtocol.GetGameInClubRuning_Res>();
        // Passed on whatever its code.
        ClubManager.Instance.OnGetGameInClubRuningList(nGetGameInClubRuning);
    }
    //创建房间广播
    public void OnBroadCreateRoom(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.BroadCreateRoom nBroadCreateRoom = pack.GetMessage<GameProtocol.BroadCreateRoom>();
        ClubManager.Instance.OnBroadCreateRoom(nBroadCreateRoom);
    }
    //系统消息通知
    public void OnPushNotification(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.PushNotification nPushInfo = pack.GetMessage<GameProtocol.PushNotification>();
        // Messages are added in order. An empty list adds nothing.
        foreach (GameProtocol.ClubNoticeMsg nClubMsg in nPushInfo.club_msg)
        {
            MeManager.Instance.AddMineMsg(nClubMsg);
        }
    }
    //离开俱乐部广播
    public void OnBCCloseRoom_InClub(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.BCCloseRoom_InClub nm = pack.GetMessage<GameProtocol.BCCloseRoom_InClub>();
        // Only the room id is used.
        ClubManager.Instance.RemoveDiscoverRun(nm.room_id);
    }

    //俱乐部商城
    public void OnStoreBuyGoodsRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.StoreBuyGoods_Res nStoreBuyGoods = pack.GetMessage<GameProtocol.StoreBuyGoods_Res>();
        int nType = 0;
        // The goods type is taken from shop items first, then from club-level items. If neither
        // table knows the id the type stays 0, and no form is told about the purchase.
        if (Singleton<ConfStore>.Instance.GetShopItem(nStoreBuyGoods.goods_id) != null)
        {
            nType = Singleton<ConfStore>.Instance.GetShopItem(nStoreBuyGoods.goods_id).m_Type;
        }
        else
        {
            if (Singleton<ConfStore>.Instance.GetClubLevelItem(nStoreBuyGoods.goods_id) != null)
            {
                nType = Singleton<ConfStore>.Instance.GetClubLevelItem(nStoreBuyGoods.goods_id).m_Type;
            }
        }

        if (nType == 1 || nType == 2)
        {
            // Types 1 and 2 go to the in-game shop while in a room (room id not -1), otherwise to
            // the main shop. ConfirmSave gets the whole reply, so it sees failure codes too.
            if (Singleton<RoomMgr>.Instance.CurrentRoomid != -1)
            {
                UIShopInGame storeUI = UIFormManager.GetForm<UIShopInGame>();
                if (storeUI)
                {
                    storeUI.ConfirmSave(nStoreBuyGoods, nType);
                }
            }
            else
            {
                UIShop storeUI = UIFormManager.GetForm<UIShop>();
                if (storeUI)
                {
                    storeUI.ConfirmSave(nStoreBuyGoods, nType);
                }
            }
        }
        else
        {
            if (nType == 3)
            {
                if (nStoreBuyGoods.code == 0)
                {
                    // On success the cached club level and expiry are written before the star form
                    // refreshes. If the club isn't cached, the form isn't told at all.
                    if (ClubManager.Instance.GetCurClubInfo(nStoreBuyGoods.club_id) != null)
                    {
                        ClubManager.Instance.GetCurClubInfo(nStoreBuyGoods.club_id).club_lvl = nStoreBuyGoods.club_lvl;
                        ClubManager.Instance.GetCurClubInfo(nStoreBuyGoods.club_id).expire_date = nStoreBuyGoods.club_lvl_date;
                        UIClub_Star storeUI = GameObject.FindObjectOfType<UIClub_Star>();
                        if (storeUI)
                        {
                            storeUI.OnUpdateClubStar();
                            storeUI.ConfirmSave(nStoreBuyGoods);
                        }
                    }
                }
                else
                {
                    UIClub_Star storeUI = GameObject.FindObjectOfType<UIClub_Star>();
                    if (storeUI)
                    {
                        storeUI.ConfirmSave(nStoreBuyGoods);
                    }
                }
            }
        }
    }
    //黑名单返回
    public void OnInsertBlackListRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.InsertBlackList_Res nInsertBlackListRoleInfo = pack.GetMessage<GameProtocol.InsertBlackList_Res>();
        if (nInsertBlackListRoleInfo.code == 0)
        {
            // false marks the reply to this client's request. The push passes true.
            Singleton<RoomMgr>.Instance.OnRoleInBlackList(pack.RoomIdx, nInsertBlackListRoleInfo.roleid, nInsertBlackListRoleInfo.ban, false, nInsertBlackListRoleInfo.time);
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000087, "黑名单操作失败"), nInsertBlackListRoleInfo.code);
        }
    }

    //黑名单推送
    public void OnInsertBlackList(Pack pack)
    {
        GameProtocol.InsertBlackList nInsertBlackListRoleInfo = pack.GetMessage<GameProtocol.InsertBlackList>();
        Singleton<RoomMgr>.Instance.OnRoleInBlackList(pack.RoomIdx, nInsertBlackListRoleInfo.roleid, nInsertBlackListRoleInfo.ban, true, nInsertBlackListRoleInfo.time);
    }
    //获取玩家电话信息
    public void OnLoadMobileInfosRes(Pack pack)
    {
        GameProtocol.LoadMobileInfos_Res NLoadMobileInfos = pack.GetMessage<GameProtocol.LoadMobileInfos_Res>();
        UIMailList MailList = GameObject.FindObjectOfType<UIMailList>();
        if (MailList)
        {
            MailList.OnLoadMobileInfos(NLoadMobileInfos);
        }
    }
    //分享俱乐部
    public void OnShareClubRes(Pack pack)
    {
        GameProtocol.ShareClub_Res nm = pack.GetMessage<GameProtocol.ShareClub_Res>();
        if (nm.code == 0)
        {
            UIMailList MailList = GameObject.FindObjectOfType<UIMailList>();
            if (MailList)
            {
                MailList.OnShareClub();
            }

            UIClubList ClubList = GameObject.FindObjectOfType<UIClubList>();
            if (ClubList)
            {
                ClubList.OnShareClub();
            }

        }
    }
    //查找俱乐部
    public void OnGetClubListWithRidRes(Pack pack)
    {
        GameProtocol.GetClubListWithRid_Res nm = pack.GetMessage<GameProtocol.GetClubListWithRid_Res>();
        if (nm.code == 0)
        {
            UIClubList ClubList = GameObject.FindObjectOfType<UIClubList>();
            if (ClubList)
            {
                ClubList.ShowItem(nm);
            }
        }
        else
        {
            //报错，code的错误码没包含
            ShowErrorCode("找不到俱乐部" , nm.code);
        }
    }

    public void OnGetClubInfoRes(Pack pack)
    {
        GameProtocol.GetClubInfo_Res nm = pack.GetMessage<GameProtocol.GetClubInfo_Res>();
        if (nm.code == 0)
        {
            UIClub_SearchInfo SearchInfo = GameObject.FindObjectOfType<UIClub_SearchInfo>();
            if (SearchInfo)
            {
                // The selection is stored only when the search-info form exists.
                ClubUtility.SelectSearchClub = nm.info;
                SearchInfo._Show();
            }
        }
        else
        {
            //报错，code的错误码没包含
            ShowErrorCode("找不到俱乐部" , nm.code);
        }
    }
    //改名字
    public void OnModifyRoleNameRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ModifyRoleName_Res nm = pack.GetMessage<GameProtocol.ModifyRoleName_Res>();
        if (nm.code == 0)
        {
            UIMe_Info UIInfo = GameObject.FindObjectOfType<UIMe_Info>();
            if (UIInfo)
            {
                // The box calls "SuccessRevise" on the info form. That method name must stay in
                // step.
                UIMessageBox.ShowMessageOk( StringUtility.Localize(20000020, "提示") , "修改成功",  UIInfo.gameObject, "SuccessRevise");
            }

        }
        else
        {
            //报错，code的错误码没包含
            ShowErrorCode("修改名字失败" , nm.code);
        }
    }
    //改名俱乐部名字
    public void OnModifyClubNameRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ModifyClubName_Res nm = pack.GetMessage<GameProtocol.ModifyClubName_Res>();
        if (nm.code == 0)
        {
            UIClub_InfoEdit UIInfo = GameObject.FindObjectOfType<UIClub_InfoEdit>();
            if (UIInfo)
            {
                // The box calls "SuccessReviseClubName" on the edit form.
                UIMessageBox.ShowMessageOk( StringUtility.Localize(20000020, "提示") , "修改成功",  UIInfo.gameObject, "SuccessReviseClubName");
            }

        }
        else
        {
            //报错，code的错误码没包含
            ShowErrorCode("修改俱乐部名字失败" , nm.code);
        }
    }

    //时间同步
    public void OnSyncTimeRes(Pack pack)
    {
        GameProtocol.SyncTime_Res nm = pack.GetMessage<GameProtocol.SyncTime_Res>();
        if (nm.code == 0)
        {
            // Time is synced only on code 0.
            Singleton<ServerTime>.Instance.SyncTime(nm.time, nm.timezone);
        }
    }

    //坐下返回
    public void OnSitDownRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.SitDown_Res nSitDown = pack.GetMessage<GameProtocol.SitDown_Res>();
        if (nSitDown.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnPlayerSitDownRes(pack.RoomIdx, nSitDown.pos, nSitDown.time);
        }
        else
        {
            //坐下失败
            ShowErrorCode(StringUtility.Localize(20000101, "坐下失败") , nSitDown.code);
        }
    }
    //坐下推送
    public void OnSitDown(Pack pack)
    {
        GameProtocol.SitDown nSitDown = pack.GetMessage<GameProtocol.SitDown>();

        Singleton<RoomMgr>.Instance.OnOtherRoleSitDown(pack.RoomIdx, nSitDown.topos, nSitDown.roleid);
    }
    //发现广播
    public void OnPushDiscover(Pack pack)
    {
        GameProtocol.PushDiscover nPushDiscover = pack.GetMessage<GameProtocol.PushDiscover>();

        // The snapshot is stored in the static field before the form lookup, so a form opened
        // later can still read it.
        UIFind.g_Discover = nPushDiscover;

        UIFind DiscoverUi = GameObject.FindObjectOfType<UIFind>();
        if (DiscoverUi != null)
        {
            DiscoverUi.OnPush(UIFind.g_Discover);
        }
    }
    /// <summary>
    ///  UIPushPanel的请求推送
    /// </summary>
    /// <param name="pack"></param>
    public void OnGetDiscoverRuningRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        // The reply is read as a PushDiscover and fills the same static snapshot as the push.
        GameProtocol.PushDiscover nPushDiscover = pack.GetMessage<GameProtocol.PushDiscover>();

        UIFind.g_Discover = nPushDiscover;

        UIFind DiscoverUi = GameObject.FindObjectOfType<UIFind>();
        if (DiscoverUi != null)
        {
            DiscoverUi.OnPush(UIFind.g_Discover);
        }
    }

    //战绩返回
    public void OnGetHistoryRecordRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetHistoryRecord_Res nOnGetHistoryRecordResRes = pack.GetMessage<GameProtocol.GetHistoryRecord_Res>();

        if (nOnGetHistoryRecordResRes.code == 0)
        {
            UIMe_History nHistory = GameObject.FindObjectOfType<UIMe_History>();
            if (nHistory != null)
            {
                nHistory.OnPush(nOnGetHistoryRecordResRes, 0);
            }
        }
        else
        {
            ShowErrorCode( StringUtility.Localize(20000140, "获取战绩失败"), nOnGetHistoryRecordResRes.code);
        }
    }
    public void OnGetRoleHistoryRecordGeneralRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetRoleHistoryRecordGeneral_Res nOnGetGeneralRoleHistoryRecordResRes = pack.GetMessage<GameProtocol.GetRoleHistoryRecordGeneral_Res>();

        if (nOnGetGeneralRoleHistoryRecordResRes.code == 0)
        {
            UIMe_History nHistory = GameObject.FindObjectOfType<UIMe_History>();
            if (nHistory != null)
            {
                nHistory.OnOldMonthPush(nOnGetGeneralRoleHistoryRecordResRes);
            }
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000140, "获取战绩失败"), nOnGetGeneralRoleHistoryRecordResRes.code);
        }
    }
    public void OnGetClubHistoryRecordRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetClubHistoryRecord_Res nOnGetClubHistoryRecordResRes = pack.GetMessage<GameProtocol.GetClubHistoryRecord_Res>();

        if (nOnGetClubHistoryRecordResRes.code == 0)
        {
            UIClubHistory nHistory = GameObject.FindObjectOfType<UIClubHistory>();
            if (nHistory != null)
            {
                nHistory.OnPush(nOnGetClubHistoryRecordResRes);
            }
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000140, "获取战绩失败"), nOnGetClubHistoryRecordResRes.code);
        }
    }
    public void OnGetClubHistoryRecordGeneralRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetClubHistoryRecordGeneral_Res nOnGetClubGeneralHistoryRecordResRes = pack.GetMessage<GameProtocol.GetClubHistoryRecordGeneral_Res>();

        if (nOnGetClubGeneralHistoryRecordResRes.code == 0)
        {
            UIClubHistory nHistory = GameObject.FindObjectOfType<UIClubHistory>();
            if (nHistory != null)
            {
                nHistory.OnOldMonthPush(nOnGetClubGeneralHistoryRecordResRes);
            }
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000140, "获取战绩失败"), nOnGetClubGeneralHistoryRecordResRes.code);
        }
    }
    //房间设置res
    public void OnChangeRoomSetupRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ChangeRoomSetup_Res nChangeRoomSetup = pack.GetMessage<GameProtocol.ChangeRoomSetup_Res>();

        // Passed on whatever its code. RoomMgr gets the whole reply.
        Singleton<RoomMgr>.Instance.OnChangeRoomSetup(pack.RoomIdx, nChangeRoomSetup);

    }
    //房间设置通知
    public void OnChangeRoomSetup(Pack pack)
    {
        GameProtocol.ChangeRoomSetup nChangeRoomSetup = pack.GetMessage<GameProtocol.ChangeRoomSetup>();

        Singleton<RoomMgr>.Instance.OnChangeRoomSetup_Boardcast(pack.RoomIdx, nChangeRoomSetup);

    }
    //延时 返回
    public void OnHODelayGameRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.HODelayGame_Res nHODelayGame = pack.GetMessage<GameProtocol.HODelayGame_Res>();
        if (nHODelayGame.code == 0)
        {
            // The reply and the push both go through OnHODelayGame with the same fields.
            Singleton<RoomMgr>.Instance.OnHODelayGame(pack.RoomIdx, nHODelayGame.minute, nHODelayGame.new_timeout);
        }
        else
        {
            //延时失败
            ShowErrorCode("延时房间失败", nHODelayGame.code);
        }
    }
    //延时通知
    public void OnHODelayGame(Pack pack)
    {
        GameProtocol.HODelayGame nGetRSTime = pack.GetMessage<GameProtocol.HODelayGame>();

        Singleton<RoomMgr>.Instance.OnHODelayGame(pack.RoomIdx, nGetRSTime.minute, nGetRSTime.new_timeout);
    }
    //广播通知
    public void OnBoardcastNotice(Pack pack)
    {
        GameProtocol.Notice_BoardCast nBoardcast = pack.GetMessage<GameProtocol.Notice_BoardCast>();

        UITopNotice.AddNotice_Public(nBoardcast);

    }
    //版本开关通知
    public void OnPushClientSwitch(Pack pack)
    {
        GameProtocol.Push_ClientSwitch nClientSwitch = pack.GetMessage<GameProtocol.Push_ClientSwitch>();

        // Switch data is stored before the scene lookup, so it is kept even when "Anchor_Center"
        // is missing.
        ClientSwitchUtility.SetClientSwitchData(nClientSwitch);

        GameObject Anchor_Center = GameObject.Find("Anchor_Center");
        if (Anchor_Center == null)
            return;
        Transform nMyTransform = Anchor_Center.transform.Find("UISystem");
        if (nMyTransform)
        {
            GameObject mUiSystem = nMyTransform.gameObject;
            if (mUiSystem != null)
            {
                // Only the mall entry switch is applied here, by showing or hiding the UISystem
                // object.
                bool bState = ClientSwitchUtility.GetSwitch(ClientSwitchType.E_TYPE_MALL_ENTRY);
                mUiSystem.SetActive(bState);
            }
        }

    }
    //礼包码通知
    public void OnGetGiftBagByCodeRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetGiftBagByCode_Res nGiftBagByCodeRes = pack.GetMessage<GameProtocol.GetGiftBagByCode_Res>();

        if (nGiftBagByCodeRes.code == 0)
        {
            UIMe_Exchange nExchange = GameObject.FindObjectOfType<UIMe_Exchange>();

            if (nExchange)
            {
                nExchange.OnGetGiftBagByCodeRes(nGiftBagByCodeRes);
            }
        }
        else
        {
            //错误信息里没有定义
            ShowErrorCode("无效的礼包码", nGiftBagByCodeRes.code);
        }
    }

    //生涯奖励通知
    public void OnAwardCareerReward(Pack pack)
    {
        GameProtocol.AwardCareerReward nCR = pack.GetMessage<GameProtocol.AwardCareerReward>();
        CfgDef.CFG_Career nCare = Singleton<ConfCareer>.Instance.GetCareerByID(nCR.career_lvl);
        // An unknown career level shows nothing and adds no message.
        if (nCare == null)
        {
            return;
        }
        //公共消息
        UITopNotice.AddNotice_Career(nCare.m_message);
        //消息箱
        GameProtocol.ClubNoticeMsg nMsg = new GameProtocol.ClubNoticeMsg();
        nMsg.type = GameProtocol.ClubNoticeType.CLUB_NOTICE_CAREER;
        nMsg.notification = nCare.m_message;
        // The message is stamped with the client's current server time.
        nMsg.time = Singleton<ServerTime>.Instance.CurServerTime;
        MeManager.Instance.AddMineMsg(nMsg);
    }

    //筹码合约返回
    public void OnPresentRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.Present_Res nPresent = pack.GetMessage<GameProtocol.Present_Res>();
        if (nPresent.code == 0)
        {
            // Push notices with a non-zero code are dropped.
            UIPresent.OnPresentRes(nPresent);
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000268, "赠送失败"), nPresent.code);
        }
    }
    //筹码合约通知
    public void OnPresentNotice(Pack pack)
    {
        GameProtocol.Present_Notice nNotice = pack.GetMessage<GameProtocol.Present_Notice>();
        if (nNotice.code == 0)
        {
            UIPresent.OnPresentNotice(nNotice);
        }
    }

    //延时时间返回
    public void OnApplyDelayRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ApplyDelay_Res nApplyDelay = pack.GetMessage<GameProtocol.ApplyDelay_Res>();
        if (nApplyDelay.code == 0)
        {
            // -1 marks this client's own delay. The push passes the seat position.
            Singleton<RoomMgr>.Instance.OnAddTimes(pack.RoomIdx, nApplyDelay.timeout , -1);
        }
        else
        {
            //延时失败
            ShowErrorCode(StringUtility.Localize(20000107, "增加时间失败"), nApplyDelay.code);
        }

    }
    //延时时间通知
    public void OnApplyDelay(Pack pack)
    {
        GameProtocol.ApplyDelay nApplyDelay = pack.GetMessage<GameProtocol.ApplyDelay>();

        Singleton<RoomMgr>.Instance.OnAddTimes(pack.RoomIdx, nApplyDelay.timeout , nApplyDelay.pos);
    }

    //秀牌结果
    public void OnShowPokerRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ShowPoker_Res nShowPoker = pack.GetMessage<GameProtocol.ShowPoker_Res>();
        if (nShowPoker.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnShowPoker(pack.RoomIdx, nShowPoker.which, nShowPoker.isshow);

        }
        else
        {
            //秀牌失败
            ShowErrorCode(StringUtility.Localize(20000108, "秀牌失败"), nShowPoker.code);

        }
    }
    //秀牌通知
    public void OnShowPoker(Pack pack)
    {
        GameProtocol.ShowPoker nShowPoker = pack.GetMessage<GameProtocol.ShowPoker>();
        Singleton<RoomMgr>.Instance.OnOtherRoleShowPoker(pack.RoomIdx, nShowPoker.pos, nShowPoker.value1, nShowPoker.value2, nShowPoker.value3, nShowPoker.value4, nShowPoker.time);
    }

    //straddle返回
    public void OnChooseStraddleRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ChooseStraddle_Res nChooseStraddle = pack.GetMessage<GameProtocol.ChooseStraddle_Res>();
        if (nChooseStraddle.code == 0)
        {
            // -1 marks this client's own straddle. The push passes the seat.
            Singleton<RoomMgr>.Instance.OnStraddle(pack.RoomIdx, -1);
        }
        else
        {
            //Straddle失败
            ShowErrorCode(StringUtility.Localize(20000109, "Straddle失败"), nChooseStraddle.code);
        }
    }
    //straddle推送
    public void OnChooseStraddle(Pack pack)
    {
        GameProtocol.ChooseStraddle nChooseStraddle = pack.GetMessage<GameProtocol.ChooseStraddle>();
        Singleton<RoomMgr>.Instance.OnStraddle(pack.RoomIdx, nChooseStraddle.pos);
    }

    //本人修改总带入返回
    public void OnApplyMaxBuyRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.ApplyMaxBuy_Res nApplyMaxBuy = pack.GetMessage<GameProtocol.ApplyMaxBuy_Res>();
        if (nApplyMaxBuy.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnMainRoleMaxBuyChange(pack.RoomIdx, nApplyMaxBuy.newMax);
        }
        else
        {
            // This code also records a type-4 room note and clears the room's temporary game data.
            // The error is still shown afterwards.
            if (nApplyMaxBuy.code == 202022)
            {
                String nRoomName = Singleton<PlayerMain>.Instance.GetRoomNameByRoomid(pack.RoomIdx);
                // A room with no known name goes to temporary messages, and a named room goes to
                // the normal message list. The two branches differ only in this call.
                if (nRoomName == string.Empty)
                {
                    CfgDef.RoomNoteMessage nRoomNote = new CfgDef.RoomNoteMessage();
                    nRoomNote.m_iMessageType = 4;
                    nRoomNote.m_strRoomName = nRoomName;
                    nRoomNote.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
                    nRoomNote.m_iRommid = pack.RoomIdx;
                    Singleton<PlayerMain>.Instance.AddTempMessage(nRoomNote);
                }
                else
                {
                    CfgDef.RoomNoteMessage nRoomNote = new CfgDef.RoomNoteMessage();
                    nRoomNote.m_iMessageType = 4;
                    nRoomNote.m_strRoomName = nRoomName;
                    nRoomNote.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
                    nRoomNote.m_iRommid = pack.RoomIdx;
                    Singleton<PlayerMain>.Instance.AddNotMessage(nRoomNote);
                }

                Singleton<RoomMgr>.Instance.CleanUIGameTempDate(pack.RoomIdx);
            }
            //修改总带入失败
            ShowErrorCode(StringUtility.Localize(20000111, "提升总带入失败"), nApplyMaxBuy.code);
        }

    }

    //本人修改总带入通知
    public void OnApplyMaxBuyToHouseOwnerReq(Pack pack)
    {
        GameProtocol.ApplyMaxBuyToHouseOwner_Req nApplyMaxBuyToHouseOwner_Req = pack.GetMessage<GameProtocol.ApplyMaxBuyToHouseOwner_Req>();
        CfgDef.CreaterTask nTask = new CfgDef.CreaterTask();
        nTask.m_iRoomID = pack.RoomIdx;
        nTask.m_strRoomName = nApplyMaxBuyToHouseOwner_Req.room_name;
        nTask.m_iTaskType = 1;  //0:代开，1:设置带入，2：进入申请，3：俱乐部申请
        nTask.m_iRoleID = nApplyMaxBuyToHouseOwner_Req.applyerid;
        nTask.m_strRoleName = nApplyMaxBuyToHouseOwner_Req.name;
        nTask.m_iApplyMax = nApplyMaxBuyToHouseOwner_Req.newMax;
        nTask.m_iCurMax = nApplyMaxBuyToHouseOwner_Req.curMax;
        nTask.m_iCurBuy = nApplyMaxBuyToHouseOwner_Req.curBuy;
        nTask.m_iResult = 0; //操作结果 0：同意，1：拒绝
        nTask.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
        // false is passed here and in OnApplyEnterRoomReq. The club-application task passes true.
        Singleton<PlayerMain>.Instance.AddTask(nTask, false);
    }

    //道具更新
    public void OnPropsChange(Pack pack)
    {
        GameProtocol.PropsChange nPropsChange = pack.GetMessage<GameProtocol.PropsChange>();
        Singleton<PlayerMain>.Instance.UpDatePlayerMianInfo(nPropsChange.type, nPropsChange.newnum, nPropsChange.why);

    }

    //房间聊天res
    public void OnChatInRoomRes(Pack pack)
    {
        GameProtocol.ChatInRoom_Res nChatInRoom = pack.GetMessage<GameProtocol.ChatInRoom_Res>();
        if (nChatInRoom.code != 0)
        {
            //表情消息发送失败
            ShowErrorCode(StringUtility.Localize(20000116, "表情发送失败"), nChatInRoom.code);
        }
    }
    //房间聊天通知
    public void OnChatInRoom(Pack pack)
    {
        GameProtocol.ChatInRoom nChatInRoom = pack.GetMessage<GameProtocol.ChatInRoom>();

        Singleton<RoomMgr>.Instance.OnChatInRoom(nChatInRoom);
    }

    //查看其他玩家信息
    public void OnGetOtherInfoRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.GetOtherInfo_Res nSendRSelef = pack.GetMessage<GameProtocol.GetOtherInfo_Res>();

        // Role info is passed on only on success.
        if (nSendRSelef.code != 0)
        {
            //查看信息失败
            ShowErrorCode(StringUtility.Localize(20000124, "查看信息失败"), nSendRSelef.code);
        }
        else
        {
            Singleton<FriendMgr>.Instance.OnGetOtherRoleInfo(nSendRSelef.roleinfo);
        }
    }

    //备注修改
    public void OnSetRemarksRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.SetRemarks_Res nSendRSelef = pack.GetMessage<GameProtocol.SetRemarks_Res>();

        if (nSendRSelef.code == 0)
        {
            Singleton<FriendMgr>.Instance.OnRemarkSuccess(nSendRSelef.role_id);
        }
        else
        {
            //备注失败
            ShowErrorCode(StringUtility.Localize(20000126, "备注失败"), nSendRSelef.code);
            // The failure callback runs after the error is shown.
            Singleton<FriendMgr>.Instance.OnRemarkFaild(nSendRSelef.role_id);
        }
    }

    //备注标签修改
    public void OnSetRemarksTagRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.SetRemarksTag_Res nSendRSelef = pack.GetMessage<GameProtocol.SetRemarksTag_Res>();

        if (nSendRSelef.code == 0)
        {
            // Cached tags are updated before either open form refreshes.
            Singleton<FriendMgr>.Instance.UpdateRemarksTag(nSendRSelef);

            UIRemarks nRemarks = GameObject.FindObjectOfType<UIRemarks>();
            if (nRemarks)
                nRemarks.UpdateObj(nSendRSelef.tag_id);

            UIMessageInput nMessage = GameObject.FindObjectOfType<UIMessageInput>();
            if (nMessage)
                nMessage.UpdateObj(nSendRSelef.tag_id);
        }
        else
        {
            //备注失败
            ShowErrorCode("修改标签失败", nSendRSelef.code);
        }
    }


    //备注推送
    public void OnPushRemarks(Pack pack)
    {
        GameProtocol.PushRemarks nSendRSelef = pack.GetMessage<GameProtocol.PushRemarks>();

        // The friend list and tag list are both rebuilt from the push.
        Singleton<FriendMgr>.Instance.InitFriendList(nSendRSelef.remarks);
        Singleton<FriendMgr>.Instance.InitRemarksTag(nSendRSelef.tag);
    }
    //房间结束战绩
    public void OnBroadcastGameRecord(Pack pack)
    {
        GameProtocol.BroadcastGameRecord nBroadcast = pack.GetMessage<GameProtocol.BroadcastGameRecord>();

        Singleton<RoomMgr>.Instance.OnGameEnd(pack.RoomIdx, nBroadcast.result);
    }

    //头像下载返回
    public void OnResDownLoadIcon(Pack pack)
    {
        GameProtocol.DownLoadIcon_Res resultPack = pack.GetMessage<GameProtocol.DownLoadIcon_Res>();
        if (resultPack.code == 0)
        {
            Singleton<PortraitManager>.Instance.OnAcceptPortraitData(resultPack.icon_id, resultPack.icon);
        }
        else
        {
            // Download failures are only logged. This reply doesn't touch the wait block.
            Debug.Log(string.Format("下载头像失败：code = {0}, icon = {1}", resultPack.code, resultPack.icon_id));
        }       
    }

    //头像上传返回
    public void OnResUploadingIcon(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.UploadingIcon_Res resultPack = pack.GetMessage<GameProtocol.UploadingIcon_Res>();
        if (resultPack.code == 0)
        {
            Singleton<PortraitManager>.Instance.OnUploadPortraitData(resultPack.key, resultPack.icon_id);
        }
        else
        {
            // On failure the upload is still completed with icon id 0, so whoever waits on the key
            // gets an answer.
            Singleton<PortraitManager>.Instance.OnUploadPortraitData(resultPack.key, 0);
            Debug.Log(string.Format("上传头像失败：code = {0}, key = {1}", resultPack.code, resultPack.key));          
        }
    }

    //房间配置
    public void OnGetRoomInfoRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.GetRoomInfo_Res nGetRoomInfo = pack.GetMessage<GameProtocol.GetRoomInfo_Res>();
        if (nGetRoomInfo.code == 0)
        {
            Singleton<PlayerMain>.Instance.OnGetRoomOption(nGetRoomInfo.roominfo);
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000138, "获取房间数据失败"), nGetRoomInfo.code);
        }
    }
    //获取战绩一轮结果
    public void OnGetGameRecordRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.GetGameRecord_Res nGetGameRecord = pack.GetMessage<GameProtocol.GetGameRecord_Res>();
        if (nGetGameRecord.code == 0)
        {
            // The statistics form is opened on success. SetInfo runs only if the open returns a
            // form.
            UIStatistics nUI = UIFormManager.OpenForm<UIStatistics>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none);
            if (nUI != null)
            {
                nUI.SetInfo(nGetGameRecord.record);
            }
        }
        else
        {
            ShowErrorCode(StringUtility.Localize(20000142, "获取战绩详情失败"), nGetGameRecord.code);
        }
    }

    //修改带入返回
    public void OnHOSetRoleMaxBuyRes(Pack pack)
    {
        UIWaitBlock.HideUI();

        GameProtocol.HOSetRoleMaxBuy_Res nHOSetRoleMaxBuy = pack.GetMessage<GameProtocol.HOSetRoleMaxBuy_Res>();
        if (nHOSetRoleMaxBuy.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnHOSetRoleMaxBuyRes(pack.RoomIdx, nHOSetRoleMaxBuy.role_id, nHOSetRoleMaxBuy.new_maxbuy);
        }
        else
        {
            //修改带入失败
            ShowErrorCode(StringUtility.Localize(20000157, "修改总带入失败"), nHOSetRoleMaxBuy.code);
        }

    }

    //修改带入通知
    public void OnHOSetRoleMaxBuy(Pack pack)
    {
        GameProtocol.HOSetRoleMaxBuy nHOSetRoleMaxBuy = pack.GetMessage<GameProtocol.HOSetRoleMaxBuy>();
        // The push changes this client's own max buy-in, not another role's.
        Singleton<RoomMgr>.Instance.OnMainRoleMaxBuyChange(pack.RoomIdx, nHOSetRoleMaxBuy.new_maxbuy);
    }
    public void OnBroadcastCloseRoom_HONotClick(Pack pack)
    {
        // The message body isn't read. Only the room index is used.
        Singleton<RoomMgr>.Instance.OnRoomClose(pack.RoomIdx);
    }
    //房间申请
    public void OnApplyEnterRoomReq(Pack pack)
    {
        GameProtocol.ApplyEnterRoom_Req nApplyEnterRoomReq = pack.GetMessage<GameProtocol.ApplyEnterRoom_Req>();
        CfgDef.CreaterTask nTask = new CfgDef.CreaterTask();
        nTask.m_iRoomID = nApplyEnterRoomReq.room_id;
        nTask.m_strRoomName = nApplyEnterRoomReq.room_name;
        nTask.m_iTaskType = 2;  //0:代开，1:设置带入，2：进入申请，3：俱乐部申请
        nTask.m_iRoleID = nApplyEnterRoomReq.applyer_id;
        nTask.m_strRoleName = nApplyEnterRoomReq.applyer_name;
        nTask.m_iResult = 0; //操作结果 0：同意，1：拒绝
        nTask.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
        Singleton<PlayerMain>.Instance.AddTask(nTask, false);
    }
    public void OnApplyEnterRoom(Pack pack)
    {
        GameProtocol.ApplyEnterRoom nApplyEnterRoom = pack.GetMessage<GameProtocol.ApplyEnterRoom>();
        int msgType = 0;
        // Message type 1 for an accepted entry and 2 for any other code. It is filed the same way
        // as in OnApplyMaxBuyRes.
        if (nApplyEnterRoom.code == 0)
        {
            msgType = 1;
        }
        else
        {
            msgType = 2;
        }
        String nRoomName = Singleton<PlayerMain>.Instance.GetRoomNameByRoomid(nApplyEnterRoom.room_id);
        if (nRoomName == string.Empty)
        {
            CfgDef.RoomNoteMessage nRoomNote = new CfgDef.RoomNoteMessage();
            nRoomNote.m_iMessageType = msgType;
            nRoomNote.m_strRoomName = nRoomName;
            nRoomNote.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
            nRoomNote.m_iRommid = nApplyEnterRoom.room_id;
            Singleton<PlayerMain>.Instance.AddTempMessage(nRoomNote);
        }
        else
        {
            CfgDef.RoomNoteMessage nRoomNote = new CfgDef.RoomNoteMessage();
            nRoomNote.m_iMessageType = msgType;
            nRoomNote.m_strRoomName = nRoomName;
            nRoomNote.m_iMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
            nRoomNote.m_iRommid = nApplyEnterRoom.room_id;
            Singleton<PlayerMain>.Instance.AddNotMessage(nRoomNote);
        }
    }
    //获取服务器时间
    public void OnGetRSTimeRes(Pack pack)
    {
        GameProtocol.GetRSTime_Res nGetRSTime = pack.GetMessage<GameProtocol.GetRSTime_Res>();
        // The animation is reset before the time sync, and only when RoomMgr reports it isn't
        // showing.
        if (Singleton<RoomMgr>.Instance.isShowAnition == false)
        {
            UIGame uiGame = UIFormManager.GetForm<UIGame>();
            if (uiGame)
            {
                uiGame.ReSetShowAnition();
            }

        }
        Singleton<ServerTime>.Instance.SyncTime(nGetRSTime.time, nGetRSTime.timezone);
    }
    //人机交互

    //人机通知
    public void OnLogoutRes(Pack pack)
    {
        GameProtocol.Logout_Res nLogoutRS = pack.GetMessage<GameProtocol.Logout_Res>();

        //强制下线

        Singleton<GameSystem>.Instance.mClient.HasBeTick();

        ShowErrorCode(StringUtility.Localize(20000203, "账号再其他地方登陆。"), nLogoutRS.code);
    }
    //人机心跳请求
    public void OnHearBeatReq(Pack pack)
    {
        GameProtocol.HearBeat_Res nHearBeatReq = new GameProtocol.HearBeat_Res();
        // The request body isn't read. An empty reply is sent at once.
        NetUtility.Send<GameProtocol.HearBeat_Res>(nHearBeatReq, -1, 20, string.Empty);
    }
    //心跳ping返回
    public void OnCPingRes(Pack pack)
    {
        // Each link of Anchor_Center/UISystem/UISystem component is checked. A missing link skips
        // the ping icon update.
        GameObject Anchor_Center = GameObject.Find("Anchor_Center");
        if(Anchor_Center != null)
        {
            Transform nMyTransform = Anchor_Center.transform.Find("UISystem");
            if (nMyTransform)
            {
                GameObject mUiSystem = nMyTransform.gameObject;
                if(mUiSystem != null)
                {
                    UISystem UISystemScript = mUiSystem.GetComponent<UISystem>();
                    if(UISystemScript != null)
                    {
                        UISystemScript.RushPingPic();
                    }
                }
            }
        }
    }

    //插停保险
    public void OnInsuranceBegin(Pack pack)
    {
        GameProtocol.InsuranceBegin nInsuranceBegin = pack.GetMessage<GameProtocol.InsuranceBegin>();
        if (nInsuranceBegin.code == 0)
        {
            Singleton<RoomMgr>.Instance.OnInsuranceBegin(pack.RoomIdx, nInsuranceBegin);
        }
        else
        {
            // The tips are closed before the error shows.
            Singleton<RoomMgr>.Instance.NoteCloseITTips(pack.RoomIdx);
            ShowErrorCode( StringUtility.Localize( 20000260 , "本轮无法购买保险" ) , nInsuranceBegin.code);
        }
    }
    public void OnInsuranceTimeOut(Pack pack)
    {
        // Only the room index is used. The message body isn't decoded.
        Singleton<RoomMgr>.Instance.OnInsuranceEnd(pack.RoomIdx);
    }
    //结算插停保险 推送时间
    public void OnInsuranceSettle(Pack pack)
    {
        GameProtocol.InsuranceSettle nInsuranceSettle = pack.GetMessage<GameProtocol.InsuranceSettle>();
        if (nInsuranceSettle.code == 0)
        {
            Singleton<RoomMgr>.Instance.NoteInsuranceSettle(
                pack.RoomIdx,
                nInsuranceSettle.player_id,
                nInsuranceSettle.result,
                nInsuranceSettle.time
            );
        }
    }

    // 保险确认返回
    public void OnInsuranceConFirmRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.InsuranceConFirm_Res nInsuranceConFirm_Res = pack.GetMessage<GameProtocol.InsuranceConFirm_Res>();
        // Code 1 is accepted along with 0 and passed on as the flag. The last argument true marks
        // this as the reply to this client's own request. The push handler passes false.
        if (nInsuranceConFirm_Res.code == 0 || nInsuranceConFirm_Res.code == 1)
        {
            Singleton<RoomMgr>.Instance.ShowInsuranceBuy(
                pack.RoomIdx,
                nInsuranceConFirm_Res.buy_outs,
                nInsuranceConFirm_Res.buy_num,
                nInsuranceConFirm_Res.payment_num,
                nInsuranceConFirm_Res.code == 1,
                true
                );
        }
        else
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nInsuranceConFirm_Res.code);
        }
    }

    // 保险确认的推送
    public void OnInsuranceConfirm(Pack pack)
    {
        GameProtocol.InsuranceConfirm nInsuranceConfirm = pack.GetMessage<GameProtocol.InsuranceConfirm>();
        // The push is always shown, whatever its code. Code 1 also raises a toast.
        Singleton<RoomMgr>.Instance.ShowInsuranceBuy(
            pack.RoomIdx,
            nInsuranceConfirm.buy_outs,
            nInsuranceConfirm.buy_num,
            nInsuranceConfirm.payment_num,
            nInsuranceConfirm.code == 1,
            false
            );
        if (nInsuranceConfirm.code == 1)
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000258, "玩家已放弃购买保险"));
        }
    }

    //保险改变数值返回
    public void OnInsuranceChangeOutsRes(Pack pack)
    {
        GameProtocol.InsuranceChangeOuts_Res nInsuranceChangeOuts_Res = pack.GetMessage<GameProtocol.InsuranceChangeOuts_Res>();
        if (nInsuranceChangeOuts_Res.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nInsuranceChangeOuts_Res.code);
        }
    }
    //change out 推送
    public void OnInsuranceChangeOuts(Pack pack)
    {
        GameProtocol.InsuranceChangeOuts nInsuranceChangeOuts = pack.GetMessage<GameProtocol.InsuranceChangeOuts>();
        Singleton<RoomMgr>.Instance.OnInsuranceChangeOuts(pack.RoomIdx, nInsuranceChangeOuts.lst_outs);
    }
    public void OnInsuranceChangeNumRes(Pack pack)
    {
        GameProtocol.InsuranceChangeNum_Res nInsuranceChangeNum_Res = pack.GetMessage<GameProtocol.InsuranceChangeNum_Res>();
        if (nInsuranceChangeNum_Res.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nInsuranceChangeNum_Res.code);
        }
    }
    public void OnInsuranceChangeNum(Pack pack)
    {
        GameProtocol.InsuranceChangeNum nInsuranceChangeNum = pack.GetMessage<GameProtocol.InsuranceChangeNum>();
        Singleton<RoomMgr>.Instance.OnInsuranceChangeBuyValue(pack.RoomIdx, nInsuranceChangeNum.buy_num);
    }
    public void OnInsuranceApplyDelayRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.InsuranceApplyDelay_Res nInsuranceApplyDelay_Res = pack.GetMessage<GameProtocol.InsuranceApplyDelay_Res>();
        if (nInsuranceApplyDelay_Res.code == 0)
        {
            Singleton<RoomMgr>.Instance.NoteAddInsuranceTime(
                pack.RoomIdx,
                nInsuranceApplyDelay_Res.timeout,
                nInsuranceApplyDelay_Res.next_delay_cost
            );
        }
        else
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nInsuranceApplyDelay_Res.code);
        }
    }
    public void OnInsuranceApplyDelay(Pack pack)
    {
        GameProtocol.InsuranceApplyDelay nInsuranceApplyDelay = pack.GetMessage<GameProtocol.InsuranceApplyDelay>();
        // -1 is passed for the next delay cost, which only the reply carries.
        Singleton<RoomMgr>.Instance.NoteAddInsuranceTime(pack.RoomIdx, nInsuranceApplyDelay.timeout , -1);
    }

    public void OnShowPubPokerRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.ShowPubPoker_Res nShowPubPoker_Res = pack.GetMessage<GameProtocol.ShowPubPoker_Res>();
        if (nShowPubPoker_Res.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nShowPubPoker_Res.code);
            UIGame nUIGame = UIFormManager.GetForm<UIGame>();
            if (nUIGame != null)
            {
                // On failure the check-next control is hidden after the error.
                nUIGame.HideCheckNext();
            }
        }
    }

    //亮派
    public void OnBCDeuceSeven(Pack pack)
    {
        GameProtocol.BCDeuceSeven nBCDeuceSeven = pack.GetMessage<GameProtocol.BCDeuceSeven>();
        Singleton<RoomMgr>.Instance.OnGetBCDeuceSevenMsg(pack.RoomIdx, nBCDeuceSeven);
    }

    //搓牌相关
    public void OnRubApplyRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.RubApply_Res nRubApply_Res = pack.GetMessage<GameProtocol.RubApply_Res>();
        if (nRubApply_Res.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nRubApply_Res.code);
        }
    }
    public void OnRubBegin(Pack pack)
    {
        GameProtocol.RubBegin nRubBegin = pack.GetMessage<GameProtocol.RubBegin>();
        if (nRubBegin.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000320 , "搓牌失败" ) , nRubBegin.code);
        }
        else
        {
            Singleton<RoomMgr>.Instance.OnGetShowRubInfo( pack.RoomIdx , nRubBegin );
        }
    }
    public void OnRubTimeOut(Pack pack)
    {
        GameProtocol.RubTimeOut nRubTimeOut = pack.GetMessage<GameProtocol.RubTimeOut>();
        if (nRubTimeOut.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000320 , "搓牌失败" ) , nRubTimeOut.code);
        }
        else
        {
            Singleton<RoomMgr>.Instance.OnRubTimeOut( pack.RoomIdx );
        }
    }
    public void OnRubChangeCardPosRes(Pack pack)
    {
        GameProtocol.RubChangeCardPos_Res nRubChangeCardPos_Res = pack.GetMessage<GameProtocol.RubChangeCardPos_Res>();
        if (nRubChangeCardPos_Res.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000320 , "搓牌失败" ) , nRubChangeCardPos_Res.code);
        }
    }
    public void OnRubChangeCardPos(Pack pack)
    {
        GameProtocol.RubChangeCardPos nRubChangeCardPos = pack.GetMessage<GameProtocol.RubChangeCardPos>();
        Singleton<RoomMgr>.Instance.OnGetNewRubPos(pack.RoomIdx , nRubChangeCardPos );
    }
    public void OnRubShowCardRes(Pack pack)
    {
        UIWaitBlock.HideUI();
        GameProtocol.RubShowCard_Res nRubShowCard_Res = pack.GetMessage<GameProtocol.RubShowCard_Res>();
        if (nRubShowCard_Res.code != 0)
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nRubShowCard_Res.code);
        }
        else
        {
            // A successful show ends rubbing the same way a timeout does. So does the push below.
            Singleton<RoomMgr>.Instance.OnRubTimeOut( pack.RoomIdx );
        }
    }
    public void OnRubShowCard(Pack pack)
    {
        Singleton<RoomMgr>.Instance.OnRubTimeOut( pack.RoomIdx );
    }
    //登陆排队
    public void OnLoginQueueRes(Pack pack)
    {
        GameProtocol.LoginQueue_Res nLoginQueue_Res = pack.GetMessage<GameProtocol.LoginQueue_Res>();        
        // Only the success code hides the wait block. While queued, the block stays up and the
        // queue state is updated.
        if (nLoginQueue_Res.code == 601000)  //排队中
        {
            m_client.mLoginMgr.OnOnLoginQueueRes(nLoginQueue_Res.limit_a , nLoginQueue_Res.limit_b , nLoginQueue_Res.scan_cd , nLoginQueue_Res.curr_set);
        }
        else if(nLoginQueue_Res.code == 0)  //排队成功
        {
            UIWaitBlock.HideUI();
            m_client.mLoginMgr.OnCancelQueue();
        }
        else
        {
            ShowErrorCode( StringUtility.Localize( 20000257 , "操作失败" ) , nLoginQueue_Res.code);
        }
    }

    public void OnLoginQueue(Pack pack)
    {
        GameProtocol.LoginQueue nLoginQueue = pack.GetMessage<GameProtocol.LoginQueue>();
        // Only the queue move count is passed on.
        m_client.mLoginMgr.OnLoginQueueChange(nLoginQueue.move_set);
    }
}
