using GameProtocol;
/// <summary>
/// Join request from one player to one club, as held for the apply list.
/// </summary>
public class ApplyerInfo
{
    public int applyer_id;
    public string applyer_name;
    public int applyer_icon;
    public int club_id;
    public string verify_msg;
    public bool isRemind = false;
}
/// <summary>
/// Unread counts per club; Club_Item adds both for its badge and clears only chat_num when the club
/// is entered.
/// </summary>
public class NewsMsg
{
    public int chat_num = 0;
    public int Admin_num = 0;
}
/// <summary>
/// Builds and sends club requests. Requests that create, look up, apply, modify, kick, promote or
/// exit raise the wait overlay before sending; list, member, chat, voice, history and running-game
/// requests do not.
/// </summary>
public class ClubProtocol
{
    //GetClubList_Req 获取俱乐部列表
    public static void SendGetClubList()
    {
        GetClubList_Req sendInfo = new GetClubList_Req();
        NetUtility.Send<GetClubList_Req>(sendInfo, -1, 10);
    }
    //CreateClub_Req 创建俱乐部
    public static void SendCreateClub(string _name, int _icon,int _city)
    {
        //创建后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        CreateClub_Req sendInfo = new CreateClub_Req();
        sendInfo.name = _name;
        sendInfo.icon = _icon;
        sendInfo.city = _city;
        NetUtility.Send<CreateClub_Req>(sendInfo, -1, 10);
    }
    //LookupClub_Req 查找俱乐部信息
    public static void SendLookupClub(string _name,int _city)
    {
        //查找后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        LookupClub_Req sendInfo = new LookupClub_Req();
        sendInfo.name = _name;
        sendInfo.city = _city;
        NetUtility.Send<LookupClub_Req>(sendInfo, -1, 10);
    }
    //ApplyClub_Req 申请加入俱乐部
    public static void SendApplyClub(int _club_id, string _verify_msg)
    {
        //申请后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        ApplyClub_Req sendInfo = new ApplyClub_Req();
        sendInfo.club_id = _club_id;
        sendInfo.verify_msg = _verify_msg;
        NetUtility.Send<ApplyClub_Req>(sendInfo, -1, 10);
    }
    //VerifyJoinClub_Res 管理员拒绝/同意用户消息
    public static void SendVerifyJoinClub(int _code, int _club_id, int _applyer_id,string ext)
    {
        VerifyJoinClub_Res sendInfo = new VerifyJoinClub_Res();
        sendInfo.code = _code;
        sendInfo.club_id = _club_id;
        sendInfo.applyer_id = _applyer_id;
        sendInfo.extinfo = ext;
        NetUtility.Send<VerifyJoinClub_Res>(sendInfo, -1, 10);
    }
    
    //GetClubMember_Req 获取俱乐部成员信息
    public static void SendGetClubMember(int _club_id)
    {
        GetClubMember_Req sendInfo = new GetClubMember_Req();
        sendInfo.club_id = _club_id;
        NetUtility.Send<GetClubMember_Req>(sendInfo, -1, 10);
    }
    
    //ModifyClubInfo_Req 修改俱乐部信息
    public static void SendModifyClubInfo(int club_id,int club_icon,string club_name,int club_city,string club_intro)
    {
        //修改后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        ModifyClubInfo_Req sendInfo = new ModifyClubInfo_Req();
        sendInfo.club_id = club_id;
        sendInfo.club_icon = club_icon;
        sendInfo.club_name = club_name;
        sendInfo.club_city = club_city;
        sendInfo.intro = club_intro;
        NetUtility.Send<ModifyClubInfo_Req>(sendInfo, -1, 10);
    }
    
    //KickCLub 踢出俱乐部成员
    public static void SendKickCLub(int club_id,int role_id)
    {
        //踢出后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        KickCLub_Req sendInfo = new KickCLub_Req();
        sendInfo.club_id = club_id;
        sendInfo.role_id = role_id;
        NetUtility.Send<KickCLub_Req>(sendInfo, -1, 10);
    }

    //AdvancementClubMem 升权
    public static void SendAdvancementClubMem(int club_id,int type,int role_id)
    {
        //升权后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        AdvancementClubMem_Req sendInfo = new AdvancementClubMem_Req();
        sendInfo.club_id = club_id;
        sendInfo.type = type;
        sendInfo.role_id = role_id;
        NetUtility.Send<AdvancementClubMem_Req>(sendInfo, -1, 10);
    }

    //ExitClub 退出俱乐部
    public static void SendExitClub(int club_id,int Code = 0)
    {
        //退出后进入特殊等待状态
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true);

        ExitClub_Req sendInfo = new ExitClub_Req();
        sendInfo.club_id = club_id;
        sendInfo.exit_code = Code;
        NetUtility.Send<ExitClub_Req>(sendInfo, -1, 10);
    }

    //ChatInCLub 发送俱乐部消息
    public static void SendChatInClub(int club_id, int key, string text, int voice_len,byte[] voice)
    {
        ChatInCLub_Req sendInfo = new ChatInCLub_Req();
        sendInfo.club_id = club_id;
        sendInfo.key = key;
        sendInfo.text = text;
        sendInfo.voice_len = voice_len;
        sendInfo.voice = voice;
        NetUtility.Send<ChatInCLub_Req>(sendInfo, -1, 10);
    }
    //GetVoiceInCLub_Req 请求俱乐部语音消息
    public static void SendGetVoiceInCLub(int club_id, int voice_id)
    {
        GetVoiceInCLub_Req sendInfo = new GetVoiceInCLub_Req();
        sendInfo.club_id = club_id;
        sendInfo.voice_id = voice_id;
        NetUtility.Send<GetVoiceInCLub_Req>(sendInfo, -1, 10);
    }

    
    //GetHistoryChatInClub 获取历史消息
    public static void SendGetHistoryChatInClub(int club_id)
    {
        GetHistoryChatInClub_Req sendInfo = new GetHistoryChatInClub_Req();
        sendInfo.club_id = club_id;
        NetUtility.Send<GetHistoryChatInClub_Req>(sendInfo, -1, 10);
    }

    
    //GetGameInClubRuning 获取俱乐部进行中的牌局
    public static void SendGetGameInClubRuning(int club_id)
    {
        GetGameInClubRuning_Req sendInfo = new GetGameInClubRuning_Req();
        sendInfo.club_id = club_id;
        NetUtility.Send<GetGameInClubRuning_Req>(sendInfo, -1, 10);
    }
    
}
