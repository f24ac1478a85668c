using System.Collections;
using GameProtocol;

/// <summary>
/// Two-way lookup between protocol message names and MsgCode values; all state is static, so the
/// constructor does nothing.
/// </summary>
public class MsgMapping
{
	public MsgMapping()
	{
	}

	/// <summary>
	/// Name to MsgCode. Hashtable compares string keys case-sensitively, so lookups must match each
	/// name's exact spelling.
	/// </summary>
	private static Hashtable m_MappingMsgNameType = new Hashtable();
	/// <summary>
	/// MsgCode to name, keyed by boxed MsgCode values; a boxed int key would not match them.
	/// </summary>
	private static Hashtable m_MappingMsgTypeName = new Hashtable();

    /// <summary>
    /// Fills both tables. Each name and each MsgCode may be registered only once, because
    /// Hashtable.Add throws on a duplicate key; a throw stops the build and leaves later entries
    /// unregistered.
    /// </summary>
    public static void BuildMsgMapping()
    {
        // Clearing first lets the build run again without the duplicate-key throw; each
        // NetworkManager constructor calls it.
        m_MappingMsgNameType.Clear();
        m_MappingMsgTypeName.Clear();

        // Most messages come as a _Req/_Res pair; bare names such as BuyJettons have their own
        // MsgCode and are registered separately.
        AddMapping("Login_Req", MsgCode.Login_Req);
        AddMapping("Login_Res", MsgCode.Login_Res);

        AddMapping("CreateRoom_Req", MsgCode.CreateRoom_Req);
        AddMapping("CreateRoom_Res", MsgCode.CreateRoom_Res);

        AddMapping("EnterRoom_Req", MsgCode.EnterRoom_Req);
        AddMapping("EnterRoom_Res", MsgCode.EnterRoom_Res);

        AddMapping("BuyJettons_Req", MsgCode.BuyJettons_Req);
        AddMapping("BuyJettons_Res", MsgCode.BuyJettons_Res);

        AddMapping("BuyJettons", MsgCode.BuyJettons);

        AddMapping("OperGame_Req", MsgCode.OperGame_Req);
        AddMapping("OperGame_Res", MsgCode.OperGame_Res);

        AddMapping("OperGame", MsgCode.OperGame);

        AddMapping("Deal", MsgCode.Deal);

        AddMapping("ChatInRoom_Req", MsgCode.ChatInRoom_Req);
        AddMapping("ChatInRoom_Res", MsgCode.ChatInRoom_Res);

        AddMapping("ChatInRoom", MsgCode.ChatInRoom);

        AddMapping("OperOption_Req", MsgCode.OperOption_Req);
        AddMapping("OperOption_Res", MsgCode.OperOption_Res);

        AddMapping("OperOption", MsgCode.OperOption);

        AddMapping("HouseOwnerOper_Req", MsgCode.HouseOwnerOper_Req);
        AddMapping("HouseOwnerOper_Res", MsgCode.HouseOwnerOper_Res);

        AddMapping("HouseOwnerOper", MsgCode.HouseOwnerOper);

        AddMapping("GetOtherInfo_Req", MsgCode.GetOtherInfo_Req);
        AddMapping("GetOtherInfo_Res", MsgCode.GetOtherInfo_Res);

        AddMapping("GetRoomInfo_Req", MsgCode.GetRoomInfo_Req);
        AddMapping("GetRoomInfo_Res", MsgCode.GetRoomInfo_Res);

        AddMapping("BroadcastRoomInfo", MsgCode.BroadcastRoomInfo);

        AddMapping("EnterRoom", MsgCode.EnterRoom);

        AddMapping("BroadcastSettle", MsgCode.BroadcastSettle);

        AddMapping("SetRoleInfo_Req", MsgCode.SetRoleInfo_Req);
        AddMapping("SetRoleInfo_Res", MsgCode.SetRoleInfo_Res);

        AddMapping("StoreBuyGoods_Req", MsgCode.StoreBuyGoods_Req);
        AddMapping("StoreBuyGoods_Res", MsgCode.StoreBuyGoods_Res);

        AddMapping("GetClubList_Req", MsgCode.GetClubList_Req);
        AddMapping("GetClubList_Res", MsgCode.GetClubList_Res);

        AddMapping("CreateClub_Req", MsgCode.CreateClub_Req);
        AddMapping("CreateClub_Res", MsgCode.CreateClub_Res);

        AddMapping("LookupClub_Req", MsgCode.LookupClub_Req);
        AddMapping("LookupClub_Res", MsgCode.LookupClub_Res);

        AddMapping("ApplyClub_Req", MsgCode.ApplyClub_Req);
        AddMapping("ApplyClub_Res", MsgCode.ApplyClub_Res);

        AddMapping("ApplyClub", MsgCode.ApplyClub);

        AddMapping("VerifyJoinClub_Req", MsgCode.VerifyJoinClub_Req);
        AddMapping("VerifyJoinClub_Res", MsgCode.VerifyJoinClub_Res);

        AddMapping("VerifyJoinClub", MsgCode.VerifyJoinClub);

        AddMapping("GetClubMember_Req", MsgCode.GetClubMember_Req);
        AddMapping("GetClubMember_Res", MsgCode.GetClubMember_Res);

        AddMapping("ModifyClubInfo_Req", MsgCode.ModifyClubInfo_Req);
        AddMapping("ModifyClubInfo_Res", MsgCode.ModifyClubInfo_Res);

        AddMapping("ModifyClubInfo", MsgCode.ModifyClubInfo);

        AddMapping("KickCLub_Req", MsgCode.KickCLub_Req);
        AddMapping("KickCLub_Res", MsgCode.KickCLub_Res);

        AddMapping("AdvancementClubMem_Req", MsgCode.AdvancementClubMem_Req);
        AddMapping("AdvancementClubMem_Res", MsgCode.AdvancementClubMem_Res);

        AddMapping("AdvancementClubMem", MsgCode.AdvancementClubMem);

        AddMapping("ExitClub_Req", MsgCode.ExitClub_Req);
        AddMapping("ExitClub_Res", MsgCode.ExitClub_Res);

        AddMapping("BroadcastMemChange", MsgCode.BroadcastMemChange);

        // The request and response differ in case (ChatInCLub_Req, ChatInClub_Res); each lookup
        // must use its own spelling.
        AddMapping("ChatInCLub_Req", MsgCode.ChatInCLub_Req);
        AddMapping("ChatInClub_Res", MsgCode.ChatInClub_Res);

        AddMapping("ChatInClub", MsgCode.ChatInClub);

        AddMapping("PushClubChatHistory", MsgCode.PushClubChatHistory);

        AddMapping("GetHistoryChatInClub_Req", MsgCode.GetHistoryChatInClub_Req);
        AddMapping("GetHistoryChatInClub_Res", MsgCode.GetHistoryChatInClub_Res);

        AddMapping("GetVoiceInCLub_Req", MsgCode.GetVoiceInCLub_Req);
        AddMapping("GetVoiceInCLub_Res", MsgCode.GetVoiceInCLub_Res);

        AddMapping("GetGameInClubRuning_Req", MsgCode.GetGameInClubRuning_Req);
        AddMapping("GetGameInClubRuning_Res", MsgCode.GetGameInClubRuning_Res);

        AddMapping("BroadCreateRoom", MsgCode.BroadCreateRoom);

        AddMapping("PushNotification", MsgCode.PushNotification);

        AddMapping("BCCloseRoom_InClub", MsgCode.BCCloseRoom_InClub);

        AddMapping("ModifyRoleName_Req", MsgCode.ModifyRoleName_Req);
        AddMapping("ModifyRoleName_Res", MsgCode.ModifyRoleName_Res);

        AddMapping("ModifyClubName_Req", MsgCode.ModifyClubName_Req);
        AddMapping("ModifyClubName_Res", MsgCode.ModifyClubName_Res);

        AddMapping("SyncTime_Req", MsgCode.SyncTime_Req);
        AddMapping("SyncTime_Res", MsgCode.SyncTime_Res);

        AddMapping("InsertBlackList_Req", MsgCode.InsertBlackList_Req);
        AddMapping("InsertBlackList_Res", MsgCode.InsertBlackList_Res);

        AddMapping("InsertBlackList", MsgCode.InsertBlackList);

        AddMapping("ApplyMaxBuy_Req", MsgCode.ApplyMaxBuy_Req);
        AddMapping("ApplyMaxBuy_Res", MsgCode.ApplyMaxBuy_Res);

        AddMapping("ApplyMaxBuyToHouseOwner_Req", MsgCode.ApplyMaxBuyToHouseOwner_Req);
        AddMapping("ApplyMaxBuyToHouseOwner_Res", MsgCode.ApplyMaxBuyToHouseOwner_Res);

        AddMapping("SitDown_Req", MsgCode.SitDown_Req);
        AddMapping("SitDown_Res", MsgCode.SitDown_Res);

        AddMapping("SitDown", MsgCode.SitDown);

        AddMapping("PushDiscover", MsgCode.PushDiscover);

        AddMapping("GetDiscoverRuning_Req", MsgCode.GetDiscoverRuning_Req);
        AddMapping("GetDiscoverRuning_Res", MsgCode.GetDiscoverRuning_Res);

        AddMapping("GetHistoryRecord_Req", MsgCode.GetHistoryRecord_Req);
        AddMapping("GetHistoryRecord_Res", MsgCode.GetHistoryRecord_Res);

        AddMapping("GetRoleHistoryRecordGeneral_Req", MsgCode.GetRoleHistoryRecordGeneral_Req);
        AddMapping("GetRoleHistoryRecordGeneral_Res", MsgCode.GetRoleHistoryRecordGeneral_Res);

        AddMapping("GetClubHistoryRecord_Req", MsgCode.GetClubHistoryRecord_Req);
        AddMapping("GetClubHistoryRecord_Res", MsgCode.GetClubHistoryRecord_Res);

        AddMapping("GetClubHistoryRecordGeneral_Req", MsgCode.GetClubHistoryRecordGeneral_Req);
        AddMapping("GetClubHistoryRecordGeneral_Res", MsgCode.GetClubHistoryRecordGeneral_Res);

        AddMapping("GetGiftBagByCode_Req", MsgCode.GetGiftBagByCode_Req);
        AddMapping("GetGiftBagByCode_Res", MsgCode.GetGiftBagByCode_Res);

        AddMapping("ApplyDelay_Req", MsgCode.ApplyDelay_Req);
        AddMapping("ApplyDelay_Res", MsgCode.ApplyDelay_Res);

        AddMapping("ApplyDelay", MsgCode.ApplyDelay);

        AddMapping("ShowPoker_Req", MsgCode.ShowPoker_Req);
        AddMapping("ShowPoker_Res", MsgCode.ShowPoker_Res);

        AddMapping("ShowPoker", MsgCode.ShowPoker);

        AddMapping("ChangeRoomSetup_Req", MsgCode.ChangeRoomSetup_Req);
        AddMapping("ChangeRoomSetup_Res", MsgCode.ChangeRoomSetup_Res);

        AddMapping("ChangeRoomSetup", MsgCode.ChangeRoomSetup);

        AddMapping("HODelayGame_Req", MsgCode.HODelayGame_Req);
        AddMapping("HODelayGame_Res", MsgCode.HODelayGame_Res);

        AddMapping("HODelayGame", MsgCode.HODelayGame);

        AddMapping("Notice_BoardCast", MsgCode.Notice_BoardCast);

        AddMapping("AwardCareerReward", MsgCode.AwardCareerReward);

        AddMapping("Push_Client_Switch", MsgCode.Push_Client_Switch);

        AddMapping("ChooseStraddle_Req", MsgCode.ChooseStraddle_Req);
        AddMapping("ChooseStraddle_Res", MsgCode.ChooseStraddle_Res);

        AddMapping("ChooseStraddle", MsgCode.ChooseStraddle);

        //for the praop change
        AddMapping("PropsChange", MsgCode.PropsChange);

        AddMapping("SetRemarks_Req", MsgCode.SetRemarks_Req);
        AddMapping("SetRemarks_Res", MsgCode.SetRemarks_Res);

        AddMapping("PushRemarks", MsgCode.PushRemarks);

        AddMapping("SetRemarksTag_Req", MsgCode.SetRemarksTag_Req);
        AddMapping("SetRemarksTag_Res", MsgCode.SetRemarksTag_Res);

        AddMapping("BroadcastGameRecord", MsgCode.BroadcastGameRecord);

        AddMapping("UploadingIcon_Req", MsgCode.UploadingIcon_Req);
        AddMapping("UploadingIcon_Res", MsgCode.UploadingIcon_Res);

        AddMapping("DownLoadIcon_Req", MsgCode.DownLoadIcon_Req);
        AddMapping("DownLoadIcon_Res", MsgCode.DownLoadIcon_Res);

        AddMapping("GetGameRecord_Req", MsgCode.GetGameRecord_Req);
        AddMapping("GetGameRecord_Res", MsgCode.GetGameRecord_Res);

        AddMapping("HOSetRoleMaxBuy_Req", MsgCode.HOSetRoleMaxBuy_Req);
        AddMapping("HOSetRoleMaxBuy_Res", MsgCode.HOSetRoleMaxBuy_Res);

        AddMapping("HOSetRoleMaxBuy", MsgCode.HOSetRoleMaxBuy);

        AddMapping("BroadcastCloseRoom_HONotClick", MsgCode.BroadcastCloseRoom_HONotClick);

        AddMapping("Logout_Req", MsgCode.Logout_Req);
        AddMapping("Logout_Res", MsgCode.Logout_Res);

        AddMapping("ApplyEnterRoom_Req", MsgCode.ApplyEnterRoom_Req);
        AddMapping("ApplyEnterRoom_Res", MsgCode.ApplyEnterRoom_Res);

        AddMapping("ApplyEnterRoom", MsgCode.ApplyEnterRoom);

        AddMapping("GetRSTime_Req", MsgCode.GetRSTime_Req);
        AddMapping("GetRSTime_Res", MsgCode.GetRSTime_Res);

        AddMapping("HearBeat_Req", MsgCode.HearBeat_Req);
        AddMapping("HearBeat_Res", MsgCode.HearBeat_Res);

        AddMapping("CPing_Req", MsgCode.CPing_Req);
        AddMapping("CPing_Res", MsgCode.CPing_Res);

        // These names do not match their MsgCode members: GetNameByid returns "Present_Req" for
        // Push_Book_Hint_Req, and GetIdByName needs the Present_ names.
        AddMapping("Present_Req", MsgCode.Push_Book_Hint_Req);
        AddMapping("Present_Res", MsgCode.Push_Book_Hint_Res);
        AddMapping("Present_Notice", MsgCode.Push_Book_Hint_Notice);

        AddMapping("InsuranceBegin", MsgCode.InsuranceBegin);
        AddMapping("InsuranceTimeOut", MsgCode.InsuranceTimeOut);
        AddMapping("InsuranceSettle", MsgCode.InsuranceSettle);

        AddMapping("InsuranceConfirm_Req", MsgCode.InsuranceConfirm_Req);
        // The response is registered as InsuranceConFirm_Res, with a capital F unlike the request;
        // the case-sensitive lookup needs this exact form.
        AddMapping("InsuranceConFirm_Res", MsgCode.InsuranceConFirm_Res);
        AddMapping("InsuranceConfirm", MsgCode.InsuranceConfirm);

        AddMapping("InsuranceChangeOuts_Req", MsgCode.InsuranceChangeOuts_Req);
        AddMapping("InsuranceChangeOuts_Res", MsgCode.InsuranceChangeOuts_Res);
        AddMapping("InsuranceChangeOuts", MsgCode.InsuranceChangeOuts);

        AddMapping("InsuranceChangeNum_Req", MsgCode.InsuranceChangeNum_Req);
        AddMapping("InsuranceChangeNum_Res", MsgCode.InsuranceChangeNum_Res);
        AddMapping("InsuranceChangeNum", MsgCode.InsuranceChangeNum);

        AddMapping("InsuranceApplyDelay_Req", MsgCode.InsuranceApplyDelay_Req);
        AddMapping("InsuranceApplyDelay_Res", MsgCode.InsuranceApplyDelay_Res);
        AddMapping("InsuranceApplyDelay", MsgCode.InsuranceApplyDelay);

        AddMapping("ShowPubPoker_Req", MsgCode.ShowPubPoker_Req);
        AddMapping("ShowPubPoker_Res", MsgCode.ShowPubPoker_Res);

        AddMapping("BCDeuceSeven", MsgCode.BCDeuceSeven);

        AddMapping("RubApply_Req", MsgCode.RubApply_Req);
        AddMapping("RubApply_Res", MsgCode.RubApply_Res);

        AddMapping("RubBegin", MsgCode.RubBegin);
        AddMapping("RubTimeOut", MsgCode.RubTimeOut);

        AddMapping("RubChangeCardPos_Req", MsgCode.RubChangeCardPos_Req);
        AddMapping("RubChangeCardPos_Res", MsgCode.RubChangeCardPos_Res);
        AddMapping("RubChangeCardPos", MsgCode.RubChangeCardPos);

        AddMapping("RubShowCard_Req", MsgCode.RubShowCard_Req);
        AddMapping("RubShowCard_Res", MsgCode.RubShowCard_Res);
        AddMapping("RubShowCard", MsgCode.RubShowCard);

        AddMapping("LoadMobileInfos_Req", MsgCode.LoadMobileInfos_Req);
        AddMapping("LoadMobileInfos_Res", MsgCode.LoadMobileInfos_Res);

        AddMapping("ShareClub_Req", MsgCode.ShareClub_Req);
        AddMapping("ShareClub_Res", MsgCode.ShareClub_Res);

        AddMapping("GetClubListWithRid_Req", MsgCode.GetClubListWithRid_Req);
        AddMapping("GetClubListWithRid_Res", MsgCode.GetClubListWithRid_Res);

        AddMapping("GetClubInfo_Req", MsgCode.GetClubInfo_Req);
        AddMapping("GetClubInfo_Res", MsgCode.GetClubInfo_Res);

        AddMapping("LoginQueue_Req", MsgCode.LoginQueue_Req);
        AddMapping("LoginQueue_Res", MsgCode.LoginQueue_Res);
        AddMapping("LoginQueue", MsgCode.LoginQueue);
    }

	/// <summary>
	/// Converts a numeric id back to its name. The cast to MsgCode is needed because keys are boxed
	/// enum values; an id with no entry returns null.
	/// </summary>
	public static string GetNameByid( int idx )
	{
		return (string) m_MappingMsgTypeName[ (MsgCode) idx ];
	}

	/// <summary>
	/// Returns the numeric MsgCode for a name. An unregistered name yields null from the table, and
	/// unboxing null to int throws; a null name makes the indexer throw.
	/// </summary>
	public static int GetIdByName( string msgname )
	{
		return (int) m_MappingMsgNameType[ msgname ];
	}

	/// <summary>
	/// Adds the pair to both tables. A null name is skipped, so it reaches neither table.
	/// </summary>
	private static void AddMapping( string Name, MsgCode Type )
	{
		if (Name == null)
		{
			return;
		}

		// If this Add succeeds and the next one throws on a duplicate MsgCode, the name stays in
		// one table only.
		m_MappingMsgNameType.Add( Name, Type );
		m_MappingMsgTypeName.Add( Type, Name );
	}
}
