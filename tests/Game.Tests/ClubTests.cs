using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

// The clubs, through the program as the host starts it, with the stand-in servers in process. The
// game server's script (stubs/Servers/game.json) gives the player (10001) the clubs 德州俱乐部
// (1001, founder), 周末牌友会 (1002, member) and 老王的小圈子 (1003, founder), two applicants to
// 1001, a running game in 1001 and the clubs a search finds.
[Collection("Start")]
public class ClubTests
{
    /// <summary>
    /// Clicks take full scene paths. WaitFor and Show match any part of the printed scene, so waits
    /// use shorter tails.
    /// </summary>
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Club = "Camera/Anchor_Center/UIClub/";
    private const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    // Logged in, on the lobby's club tab once the members of the three clubs and a chat line have come.
    private static GameSession ClubTab()
    {
        GameSession game = GameSession.LoggedIn();
        // The count is how many of these requests to wait for: one per club in the script.
        game.WaitForRequest("GetClubMember_Req", 3);
        game.Click(Lobby + "Tabs/Club");
        // 周末牌友会的一条聊天消息随登录而来，行名随之改为这条消息的时间
        game.WaitFor("LastTalk  \"阿杰：周六下午两点老地方\"");
        return game;
    }

    // The path of the lobby's club row that shows the club's name (rows are named by their last message's time).
    private static string Row(GameSession game, string name)
    {
        // Rows are named by a message time, so the path has to be read from the printed scene. The
        // name goes into the pattern unescaped, so it must hold no regex metacharacters.
        Match m = Regex.Match(game.WaitFor("/Name  \"" + name + "\""), @"(UILobby/Club/Club_Have/Scroll/Grid/\d+)/Name  """ + name + "\"");
        // The match starts at UILobby, so the camera and anchor prefix is added back to make a
        // clickable path.
        return "Camera/Anchor_Center/" + m.Groups[1].Value;
    }

    // The club's page (its chat page, then the admin page from there).
    internal static GameSession Admin(string name)
    {
        GameSession game = ClubTab();
        game.Click(Row(game, name));
        game.WaitFor("UIClub/Chat/Title  \"" + name + "\"");
        game.Click(Club + "Chat/BtnClubInfo");
        game.WaitFor("UIClub/Admin/Title");
        return game;
    }

    // The join page, and a search by name there.
    private static void Search(GameSession game, string name)
    {
        // A second search in the same test finds the join page still open, and only types and
        // searches again.
        if (!game.Show().Contains("UIClub/Join/Title"))
        {
            game.Click(Lobby + "Club/Club_Have/BtnAdd");
            game.Click(Lobby + "Club/Club_Have/C_J/BtnJoin");
        }
        game.Type(Club + "Join/Input", name);
        game.Click(Club + "Join/BtnSearch");
    }

    // 德州俱乐部's member page from the club tab, in the managing mode; a row's promote or demote.
    private static void Members(GameSession game)
    {
        game.Click(Row(game, "德州俱乐部"));
        game.Click(Club + "Chat/BtnClubInfo");
        game.Click(Club + "Admin/BtnMember");
        // Row 0004 is the fifth row. Waiting for it lets the list fill before BtnAdmin switches
        // the page into the managing mode.
        game.WaitFor("UIClub/Member/Scroll/Grid/0004/Name");
        game.Click(Club + "Member/BtnAdmin");
    }

    private static void UpDown(GameSession game, string row, bool admin)
    {
        game.Click(Club + "Member/Scroll/Grid/" + row + "/Operation/BtnUpDown");
        // The wait ends only when the row's admin tag agrees with the expected role, whichever way
        // the click went.
        Until(game, s => s.Contains("Grid/" + row + "/AdminTag  sprite administrator") == admin);
    }

    // Runs frames until what `show` prints meets the test (at most 10 s of real time).
    private static void Until(GameSession game, Func<string, bool> test)
    {
        System.Diagnostics.Stopwatch t = System.Diagnostics.Stopwatch.StartNew();
        // The loop stops on real time, not game time, so a stalled frame loop still ends.
        while (!test(game.Show()) && t.Elapsed.TotalSeconds < 10)
        {
            game.Wait(0.1f);
        }
        // On failure the whole printed scene becomes the assertion message.
        Assert.True(test(game.Show()), game.Show());
    }

    // A page's Back goes through the screenshot, which blocks a second Back for a moment.
    private static void Back(GameSession game, string path, string shown)
    {
        game.Click(path);
        game.WaitFor(shown);
        // The pause keeps the caller's next Back from being swallowed by the block.
        game.Wait(1.2f);
    }

    [Fact]
    public void MyClubsListTheServersClubsAndARowOpensTheChatPage()
    {
        GameSession game = ClubTab();
        // The club id is the first number in each request. Sorting is needed because the three are
        // not sent in a fixed order, and plain string order works because every id has four
        // digits.
        Assert.Equal(new[] { "1001", "1002", "1003" }, StandIns.Game.Requests("GetClubMember_Req").Take(3).Select(r => Regex.Match(r.Json, @"\d+").Value).OrderBy(s => s));
        string a = Row(game, "德州俱乐部");
        string b = Row(game, "周末牌友会");
        string shown = game.WaitFor(b + "/LastTalk  \"阿杰：周六下午两点老地方\"");
        Assert.Matches(Regex.Escape(b) + @"/LastTime  ""\d\d:\d\d""", shown);
        Assert.Contains(b + "/News/Num  \"1\"", shown);
        // 1002 has no Tag because the player is only a member there.
        Assert.DoesNotContain(b + "/Tag", shown);
        Assert.Contains(a + "/News/Num  \"5\"", shown);
        Assert.Contains(a + "/Tag  sprite creator", shown);
        Assert.Contains(Row(game, "老王的小圈子") + "/Tag  sprite creator", shown);
        // No row shows MsgTag while notifications are on. Muting a club shows msg_off.
        Assert.DoesNotContain("MsgTag", shown);
        // The tab's 6 is 1001's 5 plus 1002's 1.
        Assert.Contains("Tabs/Club/News/Num  \"6\"", shown);

        game.Click(a);
        shown = game.WaitFor("UIClub/Chat/Title  \"德州俱乐部\"");
        Assert.Contains("UIClub/Chat/BtnClubInfo/News/Num  \"2\"", shown);
        Assert.Contains("\"club_id\":1001", game.WaitForRequest("GetGameInClubRuning_Req"));

        // 俱乐部开关（Push_Client_Switch 类型 1）关着时，俱乐部页签只给提示
        game.Click(Club + "Chat/BtnBack");
        StandIns.Game.Push("Push_Client_Switch", -1, "{\"info\": [{\"type\": 1, \"isenable\": 0}]}");
        Until(game, s => !s.Contains("UISystem/"));
        game.Click(Lobby + "Tabs/Club");
        game.WaitFor("UIMessageBox/Content  \"俱乐部正在维护中，请稍后...\"");
    }

    [Fact]
    public void CreateAClubWithANameAndACityFromUICity()
    {
        GameSession game = ClubTab();
        game.Click(Lobby + "Club/Club_Have/BtnAdd");
        game.Click(Lobby + "Club/Club_Have/C_J/BtnCreate");
        // The 1 left here is the same value SureCreateNum returns with the script's vip.
        game.WaitFor("UIClub/Create_Have/Surplus  \"剩余可建立的俱乐部数：1\"");
        game.Type(Club + "Create_Have/Name", "牌友之家");
        game.Click(Club + "Create_Have/BtnArea");
        // In area 0001, city row 0001 sends city 101 (北京). Row 0003 sends 103 (广东).
        game.Click("Camera/Anchor_Center/UICity/Areas/Grid/0001Area(Clone)");
        game.WaitFor("UICity/Cities/Grid/0001Row(Clone)/City(Clone)/Name  \"北京\"");
        game.Click("Camera/Anchor_Center/UICity/Cities/Grid/0001Row(Clone)/City(Clone)");
        game.WaitFor("UIClub/Create_Have/BtnArea/Area  \"北京\"");
        game.Click(Club + "Create_Have/BtnCreate");

        // Request JSON lists its keys alphabetically, so a fragment spanning several keys must
        // keep that order.
        Assert.Contains("\"city\":101,\"icon\":0,\"name\":\"牌友之家\"", game.WaitForRequest("CreateClub_Req"));
        game.WaitFor(Row(game, "牌友之家") + "/Tag  sprite creator");
    }

    [Fact]
    public void SearchByNameAndByCityShowsTheFoundClubsAndTheirCard()
    {
        GameSession game = ClubTab();
        Search(game, "不存在");
        game.WaitFor("UIMessageBox/Content  \"没有找到相关俱乐部，请更换搜索条件再试\"");
        game.Click(Ok);

        Search(game, "扑克");
        // Row 0001 is awaited so both results are in before row 0000 is checked.
        string shown = game.WaitFor("UIClub/Search/Scroll/Grid/0001/Name  \"扑克之夜\"");
        Assert.Contains("UIClub/Search/Scroll/Grid/0000/Name  \"深圳扑克联盟\"", shown);
        Assert.Contains("UIClub/Search/Scroll/Grid/0000/Num  \"128/500\"", shown);
        game.Click(Club + "Search/Scroll/Grid/0000");
        shown = game.WaitFor("UIClub/SearchInfo/Name  \"深圳扑克联盟\"");
        Assert.Contains("UIClub/SearchInfo/Founder  \"联盟老陈\"", shown);
        Assert.Contains("UIClub/SearchInfo/BtnJoin/Label", shown);
        Back(game, Club + "SearchInfo/BtnBack", "UIClub/Search/Title");
        Back(game, Club + "Search/BtnBack", "UIClub/Join/Areas");

        game.Click(Club + "Join/Areas/Grid/0001Area(Clone)");
        game.Click(Club + "Join/Cities/Grid/0003Row(Clone)/City(Clone)");
        game.WaitFor("UIClub/Search/Scroll/Grid/0000/Name  \"深圳扑克联盟\"");
        // A zero city does not match the pattern. Each request is therefore told apart by its name
        // or, for the city search, by its city.
        Assert.Equal(new[] { "\"name\":\"不存在\"", "\"name\":\"扑克\"", "\"city\":103" },
            StandIns.Game.Requests("LookupClub_Req").Select(r => Regex.Match(r.Json, "\"name\":\"[^\"]+\"|\"city\":[1-9]\\d*").Value));
    }

    [Fact]
    public void ApplyToAClubThatVerifiesAndJoinAnOpenOne()
    {
        GameSession game = ClubTab();
        Search(game, "扑克");
        game.WaitFor("UIClub/Search/Scroll/Grid/0001/Name");
        game.Click(Club + "Search/Scroll/Grid/0000");
        game.Click(Club + "SearchInfo/BtnJoin");
        game.WaitFor("UIClub/Add/Input  input \"Hi,我是德州老王\"");
        game.Click(Club + "Add/BtnSend");
        game.WaitFor("UIMessageBox/Content  \"申请消息已成功发送\"");
        Assert.Contains("{\"club_id\":1004,\"verify_msg\":\"Hi,我是德州老王\"}", game.WaitForRequest("ApplyClub_Req"));
        game.Click(Ok);
        game.WaitFor("UIClub/Search/Scroll/Grid/0001/Name  \"扑克之夜\"");
        game.Wait(1.2f);

        game.Click(Club + "Search/Scroll/Grid/0001");
        game.Click(Club + "SearchInfo/BtnJoin");
        game.Click(Club + "Add/BtnSend");
        // The 2 waits for the second ApplyClub_Req. The first one, to 1004, is already counted.
        Assert.Contains("\"club_id\":1005", game.WaitForRequest("ApplyClub_Req", 2));
        Back(game, Club + "Add/BtnBack", "UIClub/Search/Title");
        Back(game, Club + "Search/BtnBack", "UIClub/Join/Areas");
        game.Click(Club + "Join/BtnBack");
        // Row waits for the open club to appear in the lobby list, so joining must have added it
        // without any approval.
        Row(game, "扑克之夜");
    }

    [Fact]
    public void TheFounderApprovesOneApplicantAndRefusesAnotherWithAReason()
    {
        GameSession game = Admin("德州俱乐部");
        game.WaitFor("UIClub/Admin/BtnApply/News/Num  \"2\"");
        game.Click(Club + "Admin/BtnApply");
        string shown = game.WaitFor("UIClub/Apply/Scroll/Grid/0001/User  \"\"小王\"申请加入俱乐部\"");
        Assert.Contains("UIClub/Apply/Scroll/Grid/0000/User  \"\"路人甲\"申请加入俱乐部\"", shown);
        Assert.Contains("UIClub/Apply/Scroll/Grid/0001/Msg  \"验证消息：Hi,我是小王\"", shown);

        game.Click(Club + "Apply/Scroll/Grid/0001/BtnJoin");
        // Code 0 approves the applicant. The refusal below carries a nonzero code and the typed
        // reason as extinfo.
        Assert.Contains("{\"code\":0,\"applyer_id\":10020,\"club_id\":1001", game.WaitForRequest("VerifyJoinClub_Res"));
        game.Click(Club + "Apply/Scroll/Grid/0000/BtnRefuse");
        game.Type(Club + "Apply/Refuse/Reason", "人满了");
        game.Click(Club + "Apply/Refuse/BtnOk");
        Assert.Contains("{\"code\":301004,\"applyer_id\":10021,\"club_id\":1001,\"extinfo\":\"人满了\"}", game.WaitForRequest("VerifyJoinClub_Res", 2));
        // The refused applicant's row is removed from the list.
        Assert.DoesNotContain("UIClub/Apply/Scroll/Grid/0000", game.Show());
    }

    [Fact]
    public void MembersArePromotedDemotedKickedAndShownOnTheirCard()
    {
        // 周末牌友会的创始人把玩家升为管理员（别人的操作，只能由推送来）：管理页多出“战绩”
        GameSession game = Admin("周末牌友会");
        // A plain member has no history button. It appears only after the promotion push.
        Assert.DoesNotContain("UIClub/Admin/BtnHistory", game.Show());
        StandIns.Game.Push("AdvancementClubMem", -1, "{\"club_id\": 1002, \"type\": 0, \"time\": 1767225600}");
        // The button is checked on a reopened admin page, not on the one already open.
        Back(game, Club + "Admin/BtnBack", "UIClub/Chat/Title");
        game.Click(Club + "Chat/BtnClubInfo");
        game.WaitFor("UIClub/Admin/BtnHistory/Label  \"战绩\"");
        Back(game, Club + "Admin/BtnBack", "UIClub/Chat/Title");
        game.Click(Club + "Chat/BtnBack");

        Members(game);
        Assert.Contains("UIClub/Member/Scroll/Grid/0002/Name  \"阿强\"", game.Show());
        UpDown(game, "0002", true);
        UpDown(game, "0002", false);
        // In AdvancementClubMem_Req, type 0 promotes and type 1 demotes.
        Assert.Equal(new[] { "\"type\":0", "\"type\":1" }, StandIns.Game.Requests("AdvancementClubMem_Req").Select(r => Regex.Match(r.Json, "\"type\":\\d").Value));
        // Row 0001's member has a room of their own, so the kick is refused with only a message.
        game.Click(Club + "Member/Scroll/Grid/0001/Operation/BtnKick");
        game.WaitFor("UIMessageBox/Content  \"该成员创建了房间，暂时不能将其移除\"");
        game.Click(Ok);
        game.Click(Club + "Member/Scroll/Grid/0003/Operation/BtnKick");
        game.WaitFor("UIMessageBox/Content  \"是否确定将美美踢出俱乐部？\"");
        game.Click(Ok);
        Assert.Contains("{\"club_id\":1001,\"role_id\":10013}", game.WaitForRequest("KickCLub_Req"));
        // The count drops from 5 to 4 once the kicked member is gone.
        Assert.DoesNotContain("\"美美\"", game.WaitFor("UIClub/Member/Num  \"4/100\""));

        // With the kicked row removed, the rows below it moved up, so 0003 is now a different
        // member.
        game.Click(Club + "Member/Scroll/Grid/0003");
        string shown = game.WaitFor("UIMember_info/Title  \"成员资料\"");
        Assert.Contains("UIMember_info/Name  \"大刘\"", shown);
        Assert.Contains("UIMember_info/ID  \"ID:10014\"", shown);
        Assert.Contains("UIMember_info/BtnAdmin/Label  \"职位管理\"", shown);
    }

    [Fact]
    public void EditingTheIntroAndCitySendsModifyClubInfoAndUpdatesTheAdminPage()
    {
        GameSession game = Admin("德州俱乐部");
        game.Click(Club + "Admin/BtnInfoEdit");
        game.WaitFor("UIClub/InfoEdit/BtnArea/Area  \"北京\"");
        game.Click(Club + "InfoEdit/BtnArea");
        game.Click("Camera/Anchor_Center/UICity/Areas/Grid/0001Area(Clone)");
        game.Click("Camera/Anchor_Center/UICity/Cities/Grid/0003Row(Clone)/City(Clone)");
        game.WaitFor("UIClub/InfoEdit/BtnArea/Area  \"广东\"");
        game.Type(Club + "InfoEdit/About", "周五周六都开局");
        game.Click(Club + "InfoEdit/BtnSave");

        // The name goes back unchanged and create_switch stays 0; only city and intro differ.
        Assert.Contains("{\"club_city\":103,\"club_icon\":0,\"club_id\":1001,\"club_name\":\"德州俱乐部\",\"create_switch\":0,\"intro\":\"周五周六都开局\"}",
            game.WaitForRequest("ModifyClubInfo_Req"));
        string shown = game.WaitFor("UIClub/Admin/About  \"周五周六都开局\"");
        Assert.Contains("UIClub/Admin/City  \"中国-广东\"", shown);
        // 打开管理页时不发 ModifyClubInfo_Req（只有保存这一次）
        Assert.Single(StandIns.Game.Requests("ModifyClubInfo_Req"));
    }

    [Fact]
    public void APaidRenameSendsModifyClubNameAndTheNewNameShows()
    {
        GameSession game = Admin("德州俱乐部");
        game.Click(Club + "Admin/BtnInfoEdit");
        game.Click(Club + "InfoEdit/BtnRename");
        string shown = game.WaitFor("UIClub/InfoEdit/Rename/Jewel  \"360\"");
        Assert.Contains("UIClub/InfoEdit/Rename/Consume  \"100\"", shown);
        Assert.Contains("UIClub/InfoEdit/Rename/ConsumeIcon  sprite diamond", shown);
        game.Type(Club + "InfoEdit/Rename/Input", "老王德州会");
        game.Click(Club + "InfoEdit/Rename/BtnOk");
        game.WaitFor("UIMessageBox/Content  \"修改成功\"");
        Assert.Contains("{\"club_id\":1001,\"club_name\":\"老王德州会\"}", game.WaitForRequest("ModifyClubName_Req"));
        game.Click(Ok);
        shown = game.WaitFor("UIClub/InfoEdit/Name  \"老王德州会\"");
        Assert.Contains("UIClub/InfoEdit/BtnArea/Area  \"北京\"", shown);

        // 改名后服务器推来的 ModifyClubInfo 不让城市变成“中国-北京”，保存仍找得到城市
        game.Click(Club + "InfoEdit/BtnSave");
        Assert.Contains("\"club_city\":101", game.WaitForRequest("ModifyClubInfo_Req"));
        game.WaitFor("UIClub/Admin/Title  \"老王德州会\"");
    }

    [Fact]
    public void BuyingAStarLevelSendsStoreBuyGoodsAndShowsTheLevelShortOfDiamondsOpensUICharge()
    {
        GameSession game = Admin("德州俱乐部");
        game.Click(Club + "Admin/BtnStar");
        string shown = game.WaitFor("UIClub/Star/Level  \"一星俱乐部\"");
        // 360 diamonds less the 200 for goods 302 leaves the 160 shown after buying.
        Assert.Contains("UIClub/Star/Money  \"360\"", shown);
        Assert.Contains("UIClub/Star/Scroll/Grid/Item(Clone)302/Cost  \"200\"", shown);
        game.Click(Club + "Star/Scroll/Grid/Item(Clone)302");
        // The printed content escapes newlines, so the expected text holds a backslash followed by
        // n.
        game.WaitFor("UIMessageBox/Content  \"您正在购买 二星俱乐部\\n有效期30天\"");
        game.Click(Ok);
        Assert.Contains("{\"club_id\":1001,\"goods_id\":302}", game.WaitForRequest("StoreBuyGoods_Req"));
        shown = game.WaitFor("UIMessageBox/Content  \"购买成功！\"");
        Assert.Contains("UIClub/Star/Level  \"二星俱乐部\"", shown);
        Assert.Contains("UIClub/Star/Money  \"160\"", shown);
        Assert.Matches(@"UIClub/Star/Expire  ""有效期至：\d{4}/\d\d/\d\d""", shown);

        game.Click(Ok);
        game.Click(Club + "Star/Scroll/Grid/Item(Clone)303");
        // This is a prefix only: the box text goes on past the level name.
        game.WaitFor("UIMessageBox/Content  \"您正在购买 三星俱乐部");
        game.Click(Ok);
        game.WaitFor("UIMessageBox/Content  \"购买失败\\n钻石不够，是否前往购买钻石？\"");
        game.Click(Ok);
        game.WaitFor("UICharge/Diamond  \"160\"");
        // Only one request was sent, so the shortage is found without sending the second purchase.
        Assert.Single(StandIns.Game.Requests("StoreBuyGoods_Req"));
    }

    [Fact]
    public void AMemberExitsAClubAndTheFounderDissolvesOneWithTheSmsCode()
    {
        GameSession game = Admin("周末牌友会");
        game.WaitFor("UIClub/Admin/BtnExit/Label  \"退出\"");
        game.Click(Club + "Admin/BtnExit");
        game.WaitFor("UIMessageBox/Content  \"是否确定退出 周末牌友会 俱乐部？\"");
        game.Click(Ok);
        // A plain exit sends exit_code 0. Dissolving with the SMS code sends a nonzero one.
        Assert.Contains("{\"club_id\":1002,\"exit_code\":0}", game.WaitForRequest("ExitClub_Req"));
        string d = Row(game, "老王的小圈子");
        Assert.DoesNotContain("周末牌友会", game.Show());

        game.Click(d);
        game.Click(Club + "Chat/BtnClubInfo");
        game.WaitFor("UIClub/Admin/BtnExit/Label  \"解散\"");
        game.Click(Club + "Admin/BtnExit");
        game.Click("Camera/Anchor_Center/UIDismissClub/BtnGet");
        game.WaitFor("UIDismissClub/Tips  \"已向创始人德州老王的注册手机发送了验证码\"");
        // The platform call carries the club id as a string.
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "sendExitClubVaildNum" && (string)r["clubid"] == "1003");
        // The code is the one the platform side recorded for the founder's phone.
        game.Type("Camera/Anchor_Center/UIDismissClub/Code", StandIns.Plat.Codes["13800000001"]);
        game.Click("Camera/Anchor_Center/UIDismissClub/BtnDismiss");
        Assert.Matches("\"club_id\":1003,\"exit_code\":[1-9]", game.WaitForRequest("ExitClub_Req", 2));
        Row(game, "德州俱乐部");
        Assert.DoesNotContain("老王的小圈子", game.Show());
    }

    [Fact]
    public void TheNotificationSwitchMutesTheClubAndTheCreateSwitchSendsModifyClubInfo()
    {
        GameSession game = Admin("德州俱乐部");
        game.WaitFor("UIClub/Admin/MsgSwitch  toggle on");
        game.Click(Club + "Admin/MsgSwitch");
        game.WaitFor("UIClub/Admin/MsgSwitch  toggle off");
        // The mute is only stored locally as "club^flag". Single() requires exactly one such file,
        // and no request goes to the server.
        Assert.Contains("1001^0", File.ReadAllText(Directory.GetFiles(game.Folder, "ClubMsgSwitch.txt", SearchOption.AllDirectories).Single()));
        Assert.Empty(StandIns.Game.Requests("ModifyClubInfo_Req"));

        game.Click(Club + "Admin/CreateSwitch");
        // Unlike the mute, the create switch goes to the server.
        Assert.Contains("\"club_id\":1001,\"club_name\":\"\",\"create_switch\":1", game.WaitForRequest("ModifyClubInfo_Req"));
        game.Wait(0.5f);
        Assert.Contains("UIClub/Admin/CreateSwitch  toggle on", game.Show());

        Back(game, Club + "Admin/BtnBack", "UIClub/Chat/Title");
        game.Click(Club + "Chat/BtnBack");
        game.WaitFor(Row(game, "德州俱乐部") + "/MsgTag  sprite msg_off");
    }

    [Fact]
    public void TheHistoryShowsGamesByDayNewestFirstAndTheSwitchShowsMonths()
    {
        GameSession game = Admin("德州俱乐部");
        game.Click(Club + "Admin/BtnHistory");
        Assert.Contains("\"club_id\":1001", game.WaitForRequest("GetClubHistoryRecord_Req"));
        string shown = game.WaitFor("RoomName  \"奥马哈练习\"");
        // The order of matches is the display order, newest game first.
        Assert.Equal(new[] { "小李的局", "周五德州夜", "奥马哈练习" }, Regex.Matches(shown, "RoomName  \"([^\"]+)\"").Select(m => m.Groups[1].Value));
        Assert.Contains("Weekday", shown);

        game.Click("Camera/Anchor_Center/UIClubHistory/Switch");
        game.WaitForRequest("GetClubHistoryRecordGeneral_Req");
        shown = game.WaitFor("UIClubHistory/Month/Table/797397/Month  \"3\"");
        Assert.Contains("UIClubHistory/Month/Table/797396/Grid/Bar(Clone)/Type  \"Omaha\"", shown);
        Assert.Contains("UIClubHistory/Month/Table/797396/Grid/Bar(Clone)/Hands  \"860\"", shown);
        // After the switch only the month view is shown.
        Assert.DoesNotContain("UIClubHistory/Day", shown);
    }

    [Fact]
    public void ClubGamesListTheRunningRoomsFollowThePushesAndARowEntersTheRoom()
    {
        GameSession game = ClubTab();
        game.Click(Row(game, "德州俱乐部"));
        // The 1 comes from GetGameInClubRuning_Res, before any push adds or closes a room.
        game.WaitFor("UIClub/Chat/BtnClubGames/Num  \"1\"");
        game.Click(Club + "Chat/BtnClubGames");
        string shown = game.WaitFor("UIClub/Games/Scroll/Grid/0001/Info/RoomName  \"小李的局\"");
        Assert.Contains("UIClub/Games/Scroll/Grid/0001/Info/Status  \"进行中(剩余:1.5h)\"", shown);
        shown = game.WaitFor("UIClub/Games/Scroll/Grid/0002/Info/RoomName  \"阿强的奥马哈\"");
        Assert.Contains("UIClub/Games/Scroll/Grid/0002/Info/GameType/Label  \"Omaha\"", shown);
        // BCCloseRoom_InClub 关掉它
        Until(game, s => !s.Contains("阿强的奥马哈"));

        Back(game, Club + "Games/BtnBack", "UIClub/Chat/Title");
        game.WaitFor("UIClub/Chat/List/Lines/");
        // The chat line about the room's creation stays after the room has closed.
        Assert.Contains("/Label  \"阿强创建了牌局\"", game.Show());
        game.Click(Club + "Chat/BtnClubGames");
        game.Click(Club + "Games/Scroll/Grid/0001/Info/BtnGame");
        game.WaitFor("UIMessageBox/Content  \"进入房间:小李的局\"");
        game.Click(Ok);
        Assert.Contains("\"invitation_code\":123456", game.WaitForRequest("EnterRoom_Req"));
    }

    [Fact]
    public void ClubInfoFromAnotherPlayersCardAndFromAMessage()
    {
        GameSession game = ClubTab();
        OpenCard(game, 10030, "联盟老陈");
        game.Click("Camera/Anchor_Center/UIMember_info/BtnHaveClub");
        Assert.Contains("{\"role_id\":10030}", game.WaitForRequest("GetClubListWithRid_Req"));
        string shown = game.WaitFor("UIClubList/Scroll/Grid/0001Item(Clone)/Name  \"德州俱乐部\"");
        Assert.Contains("UIClubList/Scroll/Grid/0000Item(Clone)/Name  \"深圳扑克联盟\"", shown);
        game.Click("Camera/Anchor_Center/UIClubList/Scroll/Grid/0000Item(Clone)");
        game.WaitFor("UIClub/SearchInfo/Founder  \"联盟老陈\"");
        game.Click(Club + "SearchInfo/BtnBack");
        game.WaitFor("UIClubList/Title");
        game.Click("Camera/Anchor_Center/UIClubList/BtnBack");
        game.Click("Camera/Anchor_Center/UIMember_info/BtnBack");

        // 关掉过的俱乐部界面再打开，仍收到俱乐部的消息（牌局数来自 GetGameInClubRuning_Res）
        game.Click(Lobby + "Tabs/Club");
        game.Click(Row(game, "德州俱乐部"));
        game.WaitFor("UIClub/Chat/BtnClubGames/Num  \"1\"");

        NewsFind(game, 1005);
        Assert.Contains("{\"club_id\":1005}", game.WaitForRequest("GetClubInfo_Req"));
        shown = game.WaitFor("UIClub/SearchInfo/Name  \"扑克之夜\"");
        Assert.Contains("UIClub/SearchInfo/Members  \"12/100\"", shown);
    }

    [Fact]
    public void MemberPushesUpdateTheMemberPageTheChatAndTheList()
    {
        GameSession game = Admin("德州俱乐部");
        game.Click(Club + "Admin/BtnApply");
        game.Click(Club + "Apply/Scroll/Grid/0001/BtnJoin");
        game.WaitForRequest("VerifyJoinClub_Res");
        Back(game, Club + "Apply/BtnBack", "UIClub/Admin/Title");
        game.Click(Club + "Admin/BtnMember");
        Assert.DoesNotContain("\"小王\"", game.WaitFor("UIClub/Member/Num  \"5/100\""));
        // 服务器推来新成员（NEW），随后到的成员表刷新成员页
        Assert.Contains("UIClub/Member/Num  \"6/100\"", game.WaitFor("UIClub/Member/Scroll/Grid/0002/Name  \"小王\""));

        Back(game, Club + "Member/BtnBack", "UIClub/Admin/Title");
        Back(game, Club + "Admin/BtnBack", "UIClub/Chat/Title");
        StandIns.Game.Push("BroadcastMemChange", -1, "{\"type\": \"QUIT\", \"who\": 10014, \"time\": 1767225600, \"info\": {\"club_id\": 1001, \"club_name\": \"德州俱乐部\", \"club_lvl\": 301, \"founder_id\": 10001, \"num\": 5}}");
        game.WaitFor("/Label  \"大刘退出了俱乐部！\"");

        game.Click(Club + "Chat/BtnBack");
        game.Click(Row(game, "周末牌友会"));
        game.WaitFor("UIClub/Chat/Title  \"周末牌友会\"");
        StandIns.Game.Push("BroadcastMemChange", -1, "{\"type\": \"DISSOLVE\", \"who\": 10010, \"time\": 1767225600, \"info\": {\"club_id\": 1002, \"club_name\": \"周末牌友会\"}}");
        game.WaitFor("UIMessageBox/Content  \"俱乐部创始人解散了该俱乐部！\"");
    }

    [Fact]
    public void ClubLevelRulesLevelNumbersAndStarProRating()
    {
        GameSession game = Admin("德州俱乐部");
        object manager = game.Game.GetType("ClubManager").GetProperty("Instance").GetValue(null);
        MethodInfo lvl = manager.GetType().GetMethod("ClubLvlChange");
        // Levels 0, 300 and 301 all count as one star; 302 is two and 303 is three.
        Assert.Equal(new[] { 1, 1, 1, 2, 3 }, new[] { 0, 300, 301, 302, 303 }.Select(l => (int)lvl.Invoke(manager, new object[] { l })));

        game.Click(Club + "Admin/BtnStar");
        game.WaitFor("UIClub/Star/Level");
        // 一星升级不折算；已有星级时剩余天数按价格折算，合计不到 60 天；不能降级
        Assert.Equal("您正在购买 三星俱乐部\\n有效期30天", StarBox(game, manager, 301, 0, 303));
        // At 302 with 20 days left, 7 days carry over: 30 + 7 = 37. With 80 days left, 27 carry
        // over: 30 + 27 = 57.
        Assert.Equal("您正在购买 三星俱乐部\\n有效期37天\\n(之前等级剩余天数折算为7天)", StarBox(game, manager, 302, 20, 303));
        Assert.Equal("您正在购买 三星俱乐部\\n有效期57天\\n(之前等级剩余天数折算为27天)", StarBox(game, manager, 302, 80, 303));
        // With 90 days left the total would pass 60, so the purchase is refused.
        Assert.Equal("俱乐部星级有效期超过60天，请勿过多购买", StarBox(game, manager, 302, 90, 303));
        Assert.Equal("您已购买三星俱乐部\\n无法降级购买", StarBox(game, manager, 303, 20, 302));
        // Every confirm box was cancelled and every refusal only had Ok, so no purchase was sent.
        Assert.Empty(StandIns.Game.Requests("StoreBuyGoods_Req"));
    }

    [Fact]
    public void ClubQuotaRulesCreateCountMemberCapAndAdminCap()
    {
        GameSession game = ClubTab();
        object manager = game.Game.GetType("ClubManager").GetProperty("Instance").GetValue(null);
        // This reads the player's treasure object so its vip can be changed in place for the quota
        // checks.
        object treasure = Reflect(game.Game.GetType("Singleton`1").MakeGenericType(game.Game.GetType("PlayerMain")).GetProperty("Instance").GetValue(null), "MainRole.roletreasure");
        Func<int> sure = () => (int)manager.GetType().GetMethod("SureCreateNum").Invoke(manager, null);
        // 白银会员可建 3 个，已建 2 个；普通会员 1 个；钻石会员 10 个
        Assert.Equal(1, sure());
        treasure.GetType().GetProperty("vip").SetValue(treasure, 204);
        // With two clubs built, a quota of 3 leaves 1, 10 leaves 8, and 1 leaves 0 rather than −1.
        Assert.Equal(8, sure());
        treasure.GetType().GetProperty("vip").SetValue(treasure, 201);
        Assert.Equal(0, sure());
        game.Click(Lobby + "Club/Club_Have/BtnAdd");
        game.Click(Lobby + "Club/Club_Have/C_J/BtnCreate");
        // With nothing left, the create button leads to Create_None instead of the create form.
        game.WaitFor("UIClub/Create_None/Tips");
        // The vip is restored because the session keeps the change for the steps that follow.
        treasure.GetType().GetProperty("vip").SetValue(treasure, 202);

        // 一星俱乐部 100 人满员
        object club = manager.GetType().GetMethod("GetCurClubInfo").Invoke(manager, new object[] { 1001 });
        MethodInfo full = manager.GetType().GetMethod("isClubMemNumFull");
        Assert.False((bool)full.Invoke(manager, new object[] { 1001 }));
        club.GetType().GetProperty("num").SetValue(club, 100);
        // At 301, 100 members is full. At 302 the same count is not, so the cap rises with the
        // level.
        Assert.True((bool)full.Invoke(manager, new object[] { 1001 }));
        club.GetType().GetProperty("club_lvl").SetValue(club, 302);
        Assert.False((bool)full.Invoke(manager, new object[] { 1001 }));
        // The level is restored so the admin cap below is checked at one star.
        club.GetType().GetProperty("club_lvl").SetValue(club, 301);

        // 一星俱乐部最多 3 位管理员：已有小李，再升两位后第三位被拒
        Back(game, Club + "Create_None/BtnBack", "Club_Have/Scroll/Grid");
        Members(game);
        UpDown(game, "0002", true);
        UpDown(game, "0003", true);
        game.Click(Club + "Member/Scroll/Grid/0004/Operation/BtnUpDown");
        game.WaitFor("UIMessageBox/Content  \"当前俱乐部等级最大拥有3位管理员\"");
        // The refused third promotion sends no request, so only the first two are counted.
        Assert.Equal(2, StandIns.Game.Requests("AdvancementClubMem_Req").Count);
    }

    // The star page's box for buying goods at a club level with days left (set on the club as the server would).
    private static string StarBox(GameSession game, object manager, int level, int days, int goods)
    {
        object club = manager.GetType().GetMethod("GetCurClubInfo").Invoke(manager, new object[] { 1001 });
        object time = game.Game.GetType("ServerTime").GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        int now = (int)time.GetType().GetProperty("CurServerTime").GetValue(time);
        club.GetType().GetProperty("club_lvl").SetValue(club, level);
        // -1 means no expiry. The extra hour keeps the remaining count at whole days if time moves
        // on before the click: 20 days gives now + 1,731,600.
        club.GetType().GetProperty("expire_date").SetValue(club, days == 0 ? -1 : now + days * 86400 + 3600);
        game.Click(Club + "Star/Scroll/Grid/Item(Clone)" + goods);
        string box = Regex.Match(game.WaitFor("UIMessageBox/Content"), "UIMessageBox/Content  \"(.*)\"").Groups[1].Value;
        // Confirm boxes are cancelled so nothing is bought. Refusal boxes only have Ok.
        game.Click(box.StartsWith("您正在购买") ? "Camera/Anchor_Center_Up/UIMessageBox/BtnCancel" : Ok);
        // The pause gives the box time to close before the next level is set.
        game.Wait(0.2f);
        return box;
    }

    private static object Reflect(object o, string path)
    {
        foreach (string name in path.Split('.'))
        {
            // Properties are tried before fields. A name that is neither a property nor a field
            // throws.
            o = o.GetType().GetProperty(name) != null ? o.GetType().GetProperty(name).GetValue(o) : o.GetType().GetField(name).GetValue(o);
        }
        return o;
    }

    // As the contacts page's row does (UIMailList_Item.btnSee, a later issue's view): a player's card in mode 3.
    private static void OpenCard(GameSession game, int roleId, string name)
    {
        object role = Activator.CreateInstance(game.Game.GetType("GameProtocol.RoleInfoInClub"));
        role.GetType().GetProperty("role_id").SetValue(role, roleId);
        role.GetType().GetProperty("role_name").SetValue(role, name);
        role.GetType().GetProperty("vip").SetValue(role, 201);
        game.Game.GetType("ClubUtility").GetProperty("SelectClubRoleInfo").SetValue(null, role);
        MethodInfo open = game.Game.GetType("UIFormManager").GetMethod("OpenForm").MakeGenericMethod(game.Game.GetType("UIMember_info"));
        // OpenForm takes 8 optional parameters. Passing Type.Missing with OptionalParamBinding
        // gives each its default, and the count must match the signature.
        object form = open.Invoke(null, BindingFlags.OptionalParamBinding, null, Enumerable.Repeat(Type.Missing, 8).ToArray(), null);
        form.GetType().GetMethod("_Show").Invoke(form, new object[] { 3 });
        game.WaitFor("UIMember_info/BtnHaveClub");
    }

    // As the Me centre's club recommendation does (UIMe_NewsItem.BtnFind, a later issue's view).
    private static void NewsFind(GameSession game, int clubId)
    {
        Type item = game.Game.GetType("UIMe_NewsItem");
        Type goType = item.GetProperty("gameObject").PropertyType;
        // The item needs a live gameObject with the component added, so that BtnFind runs as it
        // would on a real item.
        object go = Activator.CreateInstance(goType, "NewsItem");
        object news = goType.GetMethod("AddComponent", new[] { typeof(Type) }).Invoke(go, new object[] { item });
        object msg = Activator.CreateInstance(game.Game.GetType("GameProtocol.ClubNoticeMsg"));
        msg.GetType().GetProperty("club_id").SetValue(msg, clubId);
        // BtnFind reads the club id from the private mMsg, so it is set directly.
        item.GetField("mMsg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(news, msg);
        item.GetMethod("BtnFind").Invoke(news, null);
    }
}
