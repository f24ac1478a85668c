using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

// The "Me" centre, through the program as the host starts it, with the stand-in servers in process.
// The game server's script (stubs/Servers/game.json) gives the player (10001, silver VIP, avatar 5001)
// four messages at login and a career award 7 s later, a remark book, 7-day and monthly records,
// one game's statistics and his analysis; 13800000008 (10008) is a new player without a city.
[Collection("Start")]
public class MeTests
{
    /// <summary>
    /// The Me tab is a sub-page inside the lobby, so its paths run under UILobby, while the pages
    /// it opens live under UIMe.
    /// </summary>
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Sub = "Camera/Anchor_Center/UILobby/Mine/UISubMe/";
    private const string Me = "Camera/Anchor_Center/UIMe/";
    /// <summary>
    /// The message box sits under Anchor_Center_Up, not Anchor_Center, so its button needs its own
    /// full path.
    /// </summary>
    private const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    // Logged in, on the Me tab.
    internal static GameSession MeTab()
    {
        GameSession game = GameSession.LoggedIn();
        game.Click(Lobby + "Tabs/Mine");
        // Waiting for the nickname makes sure the tab has drawn the logged-in player before a test
        // goes on.
        game.WaitFor("UISubMe/Nick  \"德州老王\"");
        return game;
    }

    // The profile page from the Me tab.
    private static GameSession Info()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnInfo");
        game.WaitFor("UIMe/Info/Title  \"个人资料\"");
        return game;
    }

    // Picks 广东 in UICity, from the profile page.
    private static void PickCity(GameSession game)
    {
        game.Click(Me + "Info/BtnArea");
        // Area row 0001 and city row 0003 give 广东, which the profile sends as city 103.
        game.Click("Camera/Anchor_Center/UICity/Areas/Grid/0001Area(Clone)");
        game.Click("Camera/Anchor_Center/UICity/Cities/Grid/0003Row(Clone)/City(Clone)");
        game.WaitFor("Info/BtnArea/Label  \"广东\"");
    }

    // The bytes of the picture that the widget's texture shows.
    private static byte[] Picture(GameSession game, string path)
    {
        // The game's types live in the game assembly's own load context, so Host and NGUI must be
        // loaded from that context; the test's own copies would not match the running objects.
        AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(game.Game);
        object go = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host").GetMethod("Find").Invoke(null, new object[] { path });
        Type uiTexture = context.LoadFromAssemblyName(new AssemblyName("NGUI")).GetType("UITexture");
        object widget = go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { uiTexture });
        object texture = uiTexture.GetProperty("mainTexture").GetValue(widget);
        // Gives null when the widget has no texture yet, so a caller comparing bytes sees a
        // mismatch instead of an exception.
        return texture == null ? null : (byte[])texture.GetType().GetMethod("EncodeToJPG").Invoke(texture, null);
    }

    [Fact]
    public void MeTabShowsThePlayerHisVipCardAndTheNewsBadge()
    {
        GameSession game = MeTab();
        // The badge count of 4 is the four login messages; waiting on it also waits for the rest
        // of the card.
        string shown = game.WaitFor("UISubMe/BtnNews/News/Num  \"4\"");
        Assert.Contains("UISubMe/ID  \"ID:10001\"", shown);
        Assert.Contains("UISubMe/Area  \"中国-北京\"", shown);
        Assert.Contains("UISubMe/Signature  \"天天德州\"", shown);
        Assert.Contains("UISubMe/Sex  sprite male", shown);
        Assert.Contains("UISubMe/Money  \"128000\"", shown);
        Assert.Contains("UISubMe/Jewel  \"360\"", shown);
        // 白银会员（编号 202）到期日在 30 天后
        string until = DateTimeOffset.UtcNow.AddSeconds(2592000).ToOffset(TimeSpan.FromHours(8)).ToString("yyyy/MM/dd");
        // 2592000 s is 30 days, and the expiry is printed as a UTC+8 date, so the expected text is
        // built in that offset and not in the machine's time zone.
        Assert.Contains("UISubMe/VIPTag  \"白银会员 " + until + "\"", shown);
        Assert.Contains("UISubMe/VIPIcon  sprite vip_card_1", shown);
        Assert.Contains("Tabs/Mine/News/Num  \"4\"", shown);
        // The tab asks for the player's avatar 5001 by id; this is the first DownLoadIcon_Req of
        // the session.
        Assert.Contains("{\"icon_id\":5001}", game.WaitForRequest("DownLoadIcon_Req"));
    }

    [Fact]
    public void NewPlayerFillsTheProfileFindsAClubAndReachesTheLobby()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000008", "123456");
        string shown = game.WaitFor("UIMe/Info/Title  \"完善资料\"");
        Assert.Contains("Info/BtnSave/Label  \"下一步\"", shown);
        // A new player starts with an empty name and no back button, so the profile has to be
        // completed before going on.
        Assert.Contains("Info/Name  input \"\"", shown);
        Assert.DoesNotContain("Info/BtnBack", shown);
        game.Type(Me + "Info/Name", "新来的");
        game.Click(Me + "Info/BtnSave");
        // Saving without a region is refused locally, before any SetRoleInfo_Req.
        game.WaitFor("UIMessageBox/Content  \"请选择一个地区\"");
        game.Click(Ok);
        PickCity(game);
        game.Click(Me + "Info/BtnSave");
        string req = game.WaitForRequest("SetRoleInfo_Req");
        Assert.Contains("\"city\":103", req);
        Assert.Contains("\"name\":\"新来的\"", req);

        // After the profile is saved, a new player is led to the club finder before the lobby.
        game.WaitFor("UIMe/FindClub/Title  \"加入俱乐部\"");
        game.Click(Me + "FindClub/BtnFind");
        game.WaitFor("UIClub/Join/Title");
        game.Click("Camera/Anchor_Center/UIClub/Join/BtnBack");
        game.WaitFor("UIMe/FindClub/BtnFinish");
        game.Click(Me + "FindClub/BtnFinish");
        game.WaitFor("UILobby/Tabs/Find/Select");
        // One frame for the lobby's Start, which opens its first tab, so the Mine click comes
        // after it.
        game.Wait(0.1f);
        game.Click(Lobby + "Tabs/Mine");
        shown = game.WaitFor("UISubMe/Nick  \"新来的\"");
        Assert.Contains("UISubMe/Area  \"中国-广东\"", shown);
    }

    [Fact]
    public void EditTheProfileSendsItAndTheLobbyShowsIt()
    {
        GameSession game = Info();
        string shown = game.Show();
        Assert.Contains("Info/Name  input \"德州老王\"", shown);
        Assert.Contains("Info/Email  input \"wang@example.com\"", shown);
        Assert.Contains("Info/BtnArea/Label  \"北京\"", shown);
        Assert.Contains("Info/Sex/BG  sprite switch_on", shown);
        game.Type(Me + "Info/Introduce", "出售外挂");
        game.Click(Me + "Info/BtnSave");
        // A signature with a refused word is stopped on the client, and the page stays open for
        // another try.
        game.WaitFor("\"个人签名有非法字符,请检查后重新输入\"");
        game.Type(Me + "Info/Introduce", "周末来打牌");
        game.Click(Me + "Info/Sex");
        game.WaitFor("Info/Sex/BG  sprite switch_female");
        PickCity(game);
        game.Click(Me + "Info/BtnSave");
        // 没换头像：仍是原来的头像 5001
        Assert.Equal("{\"city\":103,\"desc\":\"周末来打牌\",\"email\":\"wang@example.com\",\"icon\":5001,\"id\":10001,\"name\":\"德州老王\",\"sex\":false}",
            game.WaitForRequest("SetRoleInfo_Req"));
        shown = game.WaitFor("UISubMe/Signature  \"周末来打牌\"");
        Assert.Contains("UISubMe/Area  \"中国-广东\"", shown);
        Assert.Contains("UISubMe/Sex  sprite female", shown);
        // A successful save closes the profile page and returns to the Me tab.
        Assert.DoesNotContain("UIMe/Info", shown);
    }

    [Fact]
    public void RenameCostsDiamondsFromTheTableAndShowsTheNewName()
    {
        GameSession game = Info();
        game.Click(Me + "Info/BtnReviseName");
        // The rename costs 20 diamonds against a balance of 360.
        string shown = game.WaitFor("Info/ReviseName/Consume  \"20\"");
        Assert.Contains("Info/ReviseName/Balance  \"钻石余额：\"", shown);
        Assert.Contains("Info/ReviseName/Balance/Num  \"360\"", shown);
        Assert.Contains("Info/ReviseName/Input  input \"德州老王\"", shown);
        game.Type(Me + "Info/ReviseName/Input", "王老师");
        game.Click(Me + "Info/ReviseName/BtnOk");
        Assert.Equal("{\"id\":10001,\"name\":\"王老师\"}", game.WaitForRequest("ModifyRoleName_Req"));
        game.WaitFor("UIMessageBox/Content  \"修改成功\"");
        game.Click(Ok);
        shown = game.WaitFor("Info/Name  input \"王老师\"");
        // Once the box is confirmed, the rename dialog is gone and the profile shows the new name.
        Assert.DoesNotContain("ReviseName/BtnOk", shown);
    }

    [Fact]
    public void AvatarFromTheDevicesPictureIsUploadedAndOthersAreDownloaded()
    {
        GameSession game = Info();
        byte[] picture = File.ReadAllBytes(Path.Combine(StandIns.Root, "stubs", "device", "picture.png"));
        game.Click(Me + "Info/Head");
        // Tapping the head takes the device's picture; half a second lets it load into the
        // portrait.
        game.Wait(0.5f);
        Assert.Equal(picture, Picture(game, Me + "Info/Head/Portrait"));
        // 选好的照片已在本地，不再下载（也不会被覆盖）
        Assert.DoesNotContain(StandIns.Game.Requests("DownLoadIcon_Req"), r => r.Json == "{\"icon_id\":1}");
        game.Click(Me + "Info/BtnSave");
        // The picture goes up as base64 under the player's id as key; the server answers with icon
        // 5002, which the save then sends.
        Assert.Equal("{\"icon\":\"" + Convert.ToBase64String(picture) + "\",\"key\":10001}", game.WaitForRequest("UploadingIcon_Req"));
        Assert.Contains("\"icon\":5002", game.WaitForRequest("SetRoleInfo_Req"));

        // 大厅的头像按新的编号下载，存到本地再显示
        game.WaitFor("UISubMe/Nick");
        // The second download request, the first being the login's request for 5001.
        Assert.Contains("{\"icon_id\":5002}", game.WaitForRequest("DownLoadIcon_Req", 2));
        string file = Path.Combine(game.Folder, "Persistent", "Portrait", "User_5002.png");
        // Polls at most 50 × 0.1 s = 5 s for the downloaded file to appear in the portrait cache.
        for (int i = 0; i < 50 && !File.Exists(file); i++)
        {
            game.Wait(0.1f);
        }
        // A little more time for the widget to show the file once it is written.
        game.Wait(0.2f);
        Assert.Equal(File.ReadAllBytes(file), Picture(game, Sub + "Head/Portrait"));
        // The lobby shows the server's picture for 5002, not the device picture that was uploaded.
        Assert.NotEqual(picture, File.ReadAllBytes(file));
    }

    [Fact]
    public void MessagesListTheNewOnesMarkedAndARecommendationOpensTheClub()
    {
        GameSession game = MeTab();
        game.Click(Sub + "BtnNews");
        const string Row = "UIMe/News/Scroll/Grid/";
        string shown = game.WaitFor(Row + "99996Item(Clone)/System/Content  \"“德州俱乐部”俱乐部的小李，赠送给您500金币。\"");
        Assert.Contains(Row + "99999Item(Clone)/System/Content  \"恭喜你达成生涯成就：百手牌局\"", shown);
        Assert.Contains(Row + "99998Item(Clone)/System/Content  \"“周末牌友会”管理员已同意你的加入请求。\"", shown);
        Assert.Contains(Row + "99997Item(Clone)/Head  \"夜猫子邀请您加入俱乐部\"", shown);
        Assert.Contains(Row + "99997Item(Clone)/Other/ClubName  \"扑克之夜\"", shown);
        // All four login messages are unread, so each row carries a New sprite.
        Assert.Equal(4, Regex.Matches(shown, @"Item\(Clone\)/New  sprite").Count);

        // 看过之后来的生涯奖励：角标只算它，再看时只有它带 New
        game.Click(Me + "News/BtnBack");
        // The award arrives 7 s after login, after the first look, so the badge counts only it.
        game.WaitFor("UISubMe/BtnNews/News/Num  \"1\"");
        game.Click(Sub + "BtnNews");
        shown = game.WaitFor(Row + "99995Item(Clone)/System/Content  \"恭喜您累计完成5000手牌局，获得称号【高手】，奖励20000金币和20钻石！\"");
        Assert.Single(Regex.Matches(shown, @"Item\(Clone\)/New  sprite"));
        Assert.Contains(Row + "99995Item(Clone)/New  sprite", shown);

        game.Click(Me + "News/Scroll/Grid/99997Item(Clone)/Other/BtnFind");
        Assert.Contains("{\"club_id\":1005}", game.WaitForRequest("GetClubInfo_Req"));
        game.WaitFor("UIClub/SearchInfo/Name  \"扑克之夜\"");
    }

    // The records page from the Me tab, once its rows have come.
    internal static GameSession History()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnHistory");
        // Waits until the first row has arrived, so callers can read or click rows at once.
        game.WaitFor("/RoomName  \"老王的私局\"");
        return game;
    }

    // The 7-day rows' room names, the newest first (rows are named by their time, counted down).
    private static string[] Rows(GameSession game)
    {
        // The captured row names are digit strings ordered as text, which matches numeric order
        // only while they are the same length.
        return Regex.Matches(game.Show(), @"History/Day/Grid/(\d+)/RoomName  ""(.*)""").Cast<Match>()
            .OrderBy(m => m.Groups[1].Value).Select(m => m.Groups[2].Value).ToArray();
    }

    // The path of the 7-day row that shows the room.
    internal static string Row(GameSession game, string room)
    {
        // The room name goes into the pattern as is, so it must hold no regex metacharacters; with
        // no match the result is just the UIMe prefix.
        return Me + Regex.Match(game.Show(), @"UIMe/(History/Day/Grid/\d+)/RoomName  """ + room + "\"").Groups[1].Value;
    }

    [Fact]
    public void SevenDayRecordsByDayWithTheMyGamesAndPlayedFilters()
    {
        GameSession game = History();
        game.WaitForRequest("GetHistoryRecord_Req");
        Assert.Equal(new[] { "老王的私局", "周五奥马哈", "夜场" }, Rows(game));
        string shown = game.Show();
        // Show prints paths without the Camera/Anchor_Center/ prefix, so it is cut off before
        // matching.
        string row = Row(game, "老王的私局").Substring("Camera/Anchor_Center/".Length) + "/";
        // The script's game was played an hour (3600 s) ago, shown in UTC+8.
        DateTime played = DateTime.UtcNow.AddHours(8).AddSeconds(-3600);
        Assert.Contains(row + "Date  \"" + played.ToString("MM-dd") + "\"", shown);
        // DayOfWeek counts from Sunday as 0, which lines up with 日 at index 0.
        Assert.Contains(row + "Weekday  \"" + "日一二三四五六".Substring((int)played.DayOfWeek, 1).Insert(0, "周") + "\"", shown);
        Assert.Contains(row + "Time  \"" + played.ToString("HH:mm") + " (来自快速局)\"", shown);
        Assert.Contains(row + "Blind  \"5/10\"", shown);
        Assert.Contains(row + "Hours  \"1.5h\"", shown);
        Assert.Contains(row + "Hands  \"120手\"", shown);
        Assert.Contains(row + "Result  \"+3,500\"", shown);
        Assert.DoesNotContain(row + "Omaha", shown);
        row = Row(game, "周五奥马哈").Substring("Camera/Anchor_Center/".Length) + "/";
        Assert.Contains(row + "Omaha  sprite omaha", shown);
        Assert.Contains(row + "Result  \"-2,000\"", shown);
        Assert.Contains(" (来自周末牌友会俱乐部)\"", shown);

        game.Click(Me + "History/BtnFilter");
        game.Click(Me + "History/Filter/MeCreate");
        // The created-by-me filter drops 周五奥马哈; the joined filter drops 夜场; 老王的私局 is in both.
        Assert.Equal(new[] { "老王的私局", "夜场" }, Rows(game));
        game.Click(Me + "History/BtnFilter");
        game.Click(Me + "History/Filter/MeJoin");
        Assert.Equal(new[] { "老王的私局", "周五奥马哈" }, Rows(game));
        game.Click(Me + "History/BtnFilter");
        game.Click(Me + "History/Filter/All");
        Assert.Equal(3, Rows(game).Length);
    }

    [Fact]
    public void MonthlyRecordsShowTheHoldemAndOmahaBarsWithProfitPerHundredHands()
    {
        GameSession game = History();
        game.Click(Me + "History/Switch");
        game.WaitForRequest("GetRoleHistoryRecordGeneral_Req");
        const string Nov = "UIMe/History/Month/Table/797389/";
        const string Bar = Nov + "Grid/Bar(Clone)/";
        string shown = game.WaitFor(Nov + "Month  \"11\"");
        Assert.Contains(Nov + "Year  \"2026\"", shown);
        Assert.Contains(Bar + "Line/Type  \"Texas\"", shown);
        Assert.Contains(Bar + "Profit  \"+15600\"", shown);
        Assert.Contains(Bar + "Hands  \"960手\"", shown);
        // Per hundred hands is 15600 × 100 / 960 = 1625.
        Assert.Contains(Bar + "PerHundred  \"+1625\"", shown);
        // 奥马哈是 PLO 与 NLO 之和
        Assert.Contains(Bar + "Line/Type  \"Omaha\"", shown);
        Assert.Contains(Bar + "Profit  \"-3600\"", shown);
        Assert.Contains(Bar + "Hands  \"190手\"", shown);
        // -3600 × 100 / 190 = -1894.7, shown as -1894, so the fraction is cut towards zero.
        Assert.Contains(Bar + "PerHundred  \"-1894\"", shown);
        // 不足 100 手不算每百手
        Assert.Contains("Table/797390/Grid/Bar(Clone)/PerHundred  \"-\"", shown);
        Assert.Contains("Table/797390/Grid/Bar(Clone)/Profit  \"0\"", shown);
        // The monthly view has no filter button.
        Assert.DoesNotContain("UIMe/History/BtnFilter", shown);
    }

    [Fact]
    public void OneGamesDetailShowsItsPlayersAndTitles()
    {
        GameSession game = History();
        game.Click(Row(game, "老王的私局"));
        Assert.Equal("{\"game_id\":9001}", game.WaitForRequest("GetGameRecord_Req"));
        const string Stat = "UIStatistics/";
        string shown = game.WaitFor(Stat + "Info/RoomName  \"房间：老王的私局\"");
        Assert.Contains(Stat + "Info/Creater  \"房主: 德州老王\"", shown);
        Assert.Contains(Stat + "Info/Blind  \"5/10\"", shown);
        Assert.Contains(Stat + "Info/Hands  \"120\"", shown);
        Assert.Contains(Stat + "Info/MaxPot  \"8,600\"", shown);
        Assert.Contains(Stat + "Info/TotalBuy  \"12,000\"", shown);
        Assert.Contains(Stat + "Info/Club/Name  \"快速局\"", shown);
        Assert.Contains(Stat + "Info/Type  \"德州扑克\"", shown);
        Assert.Contains("(总时长：[-][23C9FF]1.5[-] h)\"", shown);
        // 鲨鱼赢得最多；大鱼输得最多；土豪带入最多（同带入时输得多的）；人民公仆手数最多（同手数时输得多的）
        Assert.Contains(Stat + "Titles/Shark/Name  \"德州老王\"", shown);
        Assert.Contains(Stat + "Titles/BigFish/Name  \"李老师\"", shown);
        Assert.Contains(Stat + "Titles/Tyrant/Name  \"李老师\"", shown);
        Assert.Contains(Stat + "Titles/Worker/Name  \"美美\"", shown);
        // 按输赢排名，备注过的玩家显示备注名
        string[] names = Regex.Matches(shown, @"Table/4RoleItem0(\d)/Name  ""(.*)""").Cast<Match>().OrderBy(m => m.Groups[1].Value).Select(m => m.Groups[2].Value).ToArray();
        // Row order is by result, best first, and 李老师 appears under the remark name.
        Assert.Equal(new[] { "德州老王", "阿强", "美美", "李老师" }, names);
        Assert.Contains("Table/4RoleItem00/Get  \"+3,500\"", shown);
        Assert.Contains("Table/4RoleItem03/Get  \"-3,000\"", shown);
        Assert.Contains("Table/4RoleItem03/Buy  \"4,000\"", shown);
        Assert.Contains("Table/4RoleItem03/Tag  sprite remark_tag", shown);
        // Only players with a remark carry the tag sprite.
        Assert.DoesNotContain("Table/4RoleItem00/Tag", shown);
    }

    [Fact]
    public void AnalysisShowsTheFiguresTheVipFiguresTheCareerAndTheStyle()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnAnalysis");
        Assert.Equal("{\"roleid\":10001}", game.WaitForRequest("GetOtherInfo_Req"));
        const string Detail = "UIAnalysis/Detail/";
        string shown = game.WaitFor(Detail + "WR  \"45%\"");
        Assert.Contains(Detail + "Name  \"德州老王\"", shown);
        Assert.Contains(Detail + "TG  \"120\"", shown);
        Assert.Contains(Detail + "TH  \"3200\"", shown);
        Assert.Contains(Detail + "VPIP  \"28%\"", shown);
        Assert.Contains(Detail + "Career  \"熟手\"", shown);
        // Days are counted from 1 Jan 2026 UTC including today, so on the first day it is 1 and
        // the division never meets zero; e.g. on 11 Jan 3200 / 11 = 290 hands a day.
        int days = (int)(DateTime.UtcNow - new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalDays + 1;
        Assert.Contains(Detail + "HandsPerDay/Num  \"" + 3200 / days + "\"", shown);
        // 白银会员看得到的：赢局、百手盈利、总带入、场均带入、总盈利、场均盈利、PFR、AF
        Assert.Contains(Detail + "Vip/WG  \"40\"", shown);
        Assert.Contains(Detail + "Vip/R100  \"+1500\"", shown);
        Assert.Contains(Detail + "Vip/TB  \"960000\"", shown);
        Assert.Contains(Detail + "Vip/AB  \"8000\"", shown);
        Assert.Contains(Detail + "Vip/TR  \"+48000\"", shown);
        Assert.Contains(Detail + "Vip/AR  \"+400\"", shown);
        Assert.Contains(Detail + "Vip/PFR  \"16%\"", shown);
        Assert.Contains(Detail + "Vip/AF  \"2.4\"", shown);

        game.Click("Camera/Anchor_Center/UIAnalysis/Detail/Career/BtnCheck");
        const string Career = "UIAnalysis/Career/Scroll/Grid/";
        shown = game.WaitFor(Career + "0003Item(Clone)/Doing/Label  \"40%\"");
        Assert.Contains(Career + "0000Item(Clone)/Title  \"新手\"", shown);
        Assert.Contains(Career + "0002Item(Clone)/State  \"已达成!\"", shown);
        Assert.Contains(Career + "0003Item(Clone)/Title  \"高手\"", shown);
        Assert.Contains(Career + "0003Item(Clone)/Gold  \"20000\"", shown);
        // The career list stops at the 高手 item, the fourth one.
        Assert.DoesNotContain("0004Item(Clone)", shown);
        Assert.Contains("UIAnalysis/Career/City  \"中国-北京\"", shown);

        game.Click("Camera/Anchor_Center/UIAnalysis/BtnStyle");
        shown = game.WaitFor("UIAnalysisStyle/VPIP/Style  \"翻牌前玩的较紧\"");
        Assert.Contains("UIAnalysisStyle/PFR/Style  \"紧凶型\"", shown);
        Assert.Contains("UIAnalysisStyle/PFR/VPIP_PFR  \"VPIP/PFR   28/16\"", shown);
        Assert.Contains("UIAnalysisStyle/AF  \"2.4\"", shown);
        Assert.Contains("UIAnalysisStyle/AF/Style  \"翻牌后玩的相对平衡\"", shown);
        Assert.Contains("UIAnalysisStyle/Summary  \"VPIP/PFR/AF ([00ff00]28[-]/[00ff00]16[-]/[00ff00]2.4[-])\"", shown);
    }

    [Fact]
    public void HandRecordPageLoadsThePlayersPageWithItsTitleAndShare()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnRecord");
        string shown = game.WaitFor("UIPokerRecord/Record/Head/Title  \"我的牌谱\"");
        const string Share = "UIPokerRecord/Record/Share/";
        Assert.Contains(Share + "Cards/Texas/Card1  sprite ", shown);
        // A Texas hold'em record shows only the Texas cards and no tip.
        Assert.DoesNotContain(Share + "Cards/Omaha", shown);
        Assert.DoesNotContain(Share + "Tip", shown);
        Assert.Contains(Share + "BtnWeixin/Label  \"微信好友\"", shown);
        game.Click("Camera/Anchor_Center/" + Share + "BtnCancel");
        Assert.DoesNotContain("Record/Share", game.Show());
        game.Click("Camera/Anchor_Center/UIPokerRecord/Record/Head/BtnBack");
        Assert.DoesNotContain("UIPokerRecord", game.Show());
    }

    private const string System = "Camera/Anchor_Center/UIMe/System/List/Grid/";

    // The settings page from the Me tab.
    private static GameSession Settings()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnSystem");
        game.WaitFor("System/List/Grid/BtnLanguage/Label");
        return game;
    }

    [Fact]
    public void SettingsKeepASoundSwitchClearTheAvatarCacheAndChangeTheLanguage()
    {
        GameSession game = Settings();
        game.WaitForRequest("DownLoadIcon_Req");
        string avatar = Path.Combine(game.Folder, "Persistent", "Portrait", "User_5001.png");
        // Polls at most 5 s for the cached avatar, so clearing the cache has a file to remove.
        for (int i = 0; i < 50 && !File.Exists(avatar); i++)
        {
            game.Wait(0.1f);
        }
        Assert.Contains("Grid/GameSound/Slider/BG  sprite switch_on", game.Show());
        game.Click(System + "GameSound/Slider");
        game.WaitFor("Grid/GameSound/Slider/BG  sprite switch_off");

        game.Click(System + "BtnClearBuffer");
        game.WaitFor("UIMessageBox/Content  \"是否清理头像缓存？\"");
        Assert.True(File.Exists(avatar));
        game.Click(Ok);
        game.WaitFor("\"清理成功。\"");
        // Confirming the box deletes the cached avatar file from the persistent folder.
        Assert.False(File.Exists(avatar));

        game.Click(System + "BtnLanguage");
        game.WaitFor("UILanguageList/Grid/00/Label  \"√ 简体中文\"");
        game.Click("Camera/Anchor_Center_Up/UILanguageList/Grid/01");
        string shown = game.WaitFor("Grid/BtnLanguage/Label  \"English\"");
        Assert.Contains("Grid/BtnChangePassword/Label  \"Change password\"", shown);
        game.Click(Me + "System/BtnBack");
        shown = game.WaitFor("UISubMe/Area  \"China-Beijing\"");
        Assert.Contains("UISubMe/VIPTag  \"Silver VIP ", shown);

        // 下次启动（存下的登录）仍是英文，音效仍关着
        GameSession again = GameSession.Start(game.Folder);
        again.WaitFor("UILobby/Tabs/Find/Select");
        // The same frame for the lobby's Start as after the first login.
        again.Wait(0.1f);
        again.Click(Lobby + "Tabs/Mine");
        again.Click(Sub + "Buttons/BtnSystem");
        shown = again.WaitFor("Grid/GameSound/Slider/BG  sprite switch_off");
        Assert.Contains("Grid/BtnLanguage/Label  \"English\"", shown);
    }

    [Fact]
    public void FeedbackSendsTheEmailAndPostsTheTextNotThePlaceholder()
    {
        GameSession game = Settings();
        game.Click(System + "BtnFeedback");
        game.WaitFor("UIMe/Feedback/Email  input \"wang@example.com\"");
        game.Click(Me + "Feedback/BtnSend");
        game.WaitFor("UIMessageBox/Content  \"文字内容不能少于10个汉字，或20个英文字\"");
        game.Click(Ok);
        game.Type(Me + "Feedback/Email", "laowang@example.com");
        game.Type(Me + "Feedback/Content", "牌桌上的筹码动画有点卡，希望优化一下");
        game.Click(Me + "Feedback/BtnSend");
        game.WaitFor("UIMessageBox/Content  \"感谢\"");
        Assert.Contains("\"email\":\"laowang@example.com\"", game.WaitForRequest("SetRoleInfo_Req"));
        // Exactly one web post is expected from this send, under the key feedback.
        var post = Assert.Single(StandIns.Web.Posted);
        Assert.Equal("feedback", post.Key);
        // StartsWith because more fields follow the content; the @ in the email is sent as %40.
        Assert.StartsWith("UserId=10001&NickName=" + Uri.EscapeDataString("德州老王") + "&Email=laowang%40example.com&Content="
            + Uri.EscapeDataString("牌桌上的筹码动画有点卡，希望优化一下") + "&", post.Value);
        // A successful send clears the content field.
        Assert.Contains("UIMe/Feedback/Content  input \"\"", game.Show());
    }

    [Fact]
    public void AboutShowsTheAboutUsText()
    {
        GameSession game = Settings();
        game.Click(System + "BtnAbout");
        game.WaitFor("UIMe/About/Content  \"关于我们\\n\\n本游戏是一款面向朋友与俱乐部的德州扑克");
        game.Click(Me + "About/BtnBack");
        Assert.DoesNotContain("UIMe/About", game.WaitFor("Grid/BtnAbout/Label"));
    }

    [Fact]
    public void GiftCodeIsRedeemedFromTheActivityPage()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnActivity");
        game.Click(Me + "Activity/BtnExchange");
        game.WaitFor("UIMe/Exchange/Code/Label  \"请输入礼包码\"");
        game.Click(Me + "Exchange/BtnExchange");
        game.WaitFor("UIMessageBox/Content  \"请输入礼包码\"");
        game.Click(Ok);
        // An empty code is refused on the client and never reaches the game server.
        Assert.Empty(StandIns.Game.Requests("GetGiftBagByCode_Req"));
        game.Type(Me + "Exchange/Code", "VIP2026");
        game.Click(Me + "Exchange/BtnExchange");
        Assert.Equal("{\"gift_code\":\"VIP2026\"}", game.WaitForRequest("GetGiftBagByCode_Req"));
        string shown = game.WaitFor("UIMessageBox/Content  \"领取成功\\n金币 +2000，钻石 +20\"");
        Assert.Contains("UIMe/Exchange/Code  input \"\"", shown);

        // 别的码：服务器的回码没有对应的错误信息，显示客户端自己的“无效的礼包码”
        game.Click(Ok);
        game.Type(Me + "Exchange/Code", "ABC123");
        game.Click(Me + "Exchange/BtnExchange");
        // The second gift-code request of the test.
        Assert.Equal("{\"gift_code\":\"ABC123\"}", game.WaitForRequest("GetGiftBagByCode_Req", 2));
        game.WaitFor("UIInfoMsg/List/Item(Clone)/Label  \"无效的礼包码:404001\"");
    }

    [Fact]
    public void RemarkBookBucketsByPinyinSearchesFiltersByColourAndEditsRemarksAndTags()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnRemarks");
        const string R = "Camera/Anchor_Center/UIRemarks/";
        const string Book = R + "Mail/Scroll/Table/";
        string shown = game.WaitFor("UIRemarks/Num  \"5/200\"");
        // 组内按拼音排序（阿杰 AJ 在阿强 AQ 前），数字开头的归 # 组
        string[] rows = Regex.Matches(shown, @"Table/(\d{4})\S+?/(?:Letter|Remark)  ""(.*)""").Cast<Match>()
            .OrderBy(m => m.Groups[1].Value).Select(m => m.Groups[2].Value).ToArray();
        // The # group comes before the letter groups.
        Assert.Equal(new[] { "#", "备注：8号位老赵", "A", "备注：阿杰", "备注：阿强", "L", "备注：李老师", "Y", "备注：夜猫子" }, rows);
        Assert.Contains("UIRemarks/Mail/Index/Z/Letter  \"Z\"", shown);

        game.Type(R + "SearchInput", "阿");
        shown = game.WaitFor("Search/Scroll/Grid/A1AQ/Remark  \"备注：阿强\"");
        Assert.Contains("Search/Scroll/Grid/A1AJ/Remark", shown);
        Assert.DoesNotContain("L1LLS", shown);
        game.Click(R + "BtnBack");

        game.Click(R + "BtnColor");
        // Tag 1 is held by two players.
        shown = game.WaitFor("ColorSearch/Grid/0001Item(Clone)/Num  \"2人\"");
        Assert.Contains("ColorSearch/Grid/0001Item(Clone)/Name  input \"紧凶\"", shown);
        game.Type(R + "ColorSearch/Grid/0001Item(Clone)/Name", "常胜");
        game.Click(R + "ColorSearch/Grid/0001Item(Clone)/BtnRename");
        Assert.Equal("{\"tag_id\":1,\"tag_name\":\"常胜\"}", game.WaitForRequest("SetRemarksTag_Req"));
        game.Click(R + "ColorSearch/Grid/0001Item(Clone)");
        shown = game.WaitFor("Search/Scroll/Grid/L1LLS/Remark  \"备注：李老师\"");
        Assert.Contains("Search/Scroll/Grid/A1AJ/Remark", shown);
        // The colour filter lists 李老师 and 阿杰 but not 阿强.
        Assert.DoesNotContain("A1AQ", shown);
        game.Click(R + "BtnBack");

        const string Input = "Camera/Anchor_Center_Up/UIMessageInput/";
        game.Click(Book + "0003A1AJ/BtnEdit");
        shown = game.WaitFor("UIMessageInput/BtnTag/Name  \"常胜\"");
        Assert.Contains("UIMessageInput/Remark  input \"阿杰\"", shown);
        game.Type(Input + "Remark", "阿杰很紧");
        game.Click(Input + "BtnTag");
        game.Click(Input + "TagManager/Grid/0005");
        game.WaitFor("UIMessageInput/BtnTag/Name  \"No.5\"");
        game.Click(Input + "BtnOk");
        // 阿杰 is role 10015; TagManager row 0005 is tag 5.
        Assert.Equal("{\"remarks\":\"阿杰很紧\",\"role_id\":10015,\"tag_id\":5}", game.WaitForRequest("SetRemarks_Req"));
        game.WaitFor("Table/0003A1AJ/Remark  \"备注：阿杰很紧\"");

        game.Click(Book + "0004A1AQ/BtnDelete");
        game.WaitFor("UIMessageBox/Content  \"是否删除备注？\"");
        game.Click(Ok);
        // Deleting a remark sends an empty remark with tag 0 as the second SetRemarks_Req.
        Assert.Equal("{\"remarks\":\"\",\"role_id\":10012,\"tag_id\":0}", game.WaitForRequest("SetRemarks_Req", 2));
        shown = game.WaitFor("UIRemarks/Num  \"4/200\"");
        // The count drops to 4/200, but the row stays with 备注：无.
        Assert.Contains("Table/0004A1AQ/Remark  \"备注：无\"", shown);

        game.Click(Book + "0006L1LLS/Head");
        shown = game.WaitFor("UIMember_info/Name  \"小李\"");
        Assert.Contains("UIMember_info/Nick  \"备注：李老师\"", shown);
        // The member card shows the player's own name, with the remark as its second line.
        Assert.Contains("UIMember_info/VipTag  \"白银会员\"", shown);
    }
}
