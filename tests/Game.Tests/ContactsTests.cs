using System;
using System.Linq;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The contacts, the player card, sharing a club, giving gold and the friends pages, through the
// program as the host starts it, with the stand-in servers in process. The device's address book
// (stubs/device/addressbook.json) holds 阿强, 陈总 and 李明, whom the game server's script knows as
// players 10012, 10030 and 10011 (小李), six more numbers and the player's own.
[Collection("Start")]
public class ContactsTests
{
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Sub = "Camera/Anchor_Center/UILobby/Mine/UISubMe/";
    private const string Mail = "Camera/Anchor_Center/UIMailList/";
    internal const string Card = "Camera/Anchor_Center/UIMember_info/";
    private const string Club = "Camera/Anchor_Center/UIClub/";
    internal const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    // The contacts page from the Me tab, once the registered players are known.
    private static GameSession Contacts()
    {
        GameSession game = GameSession.LoggedIn();
        game.Click(Lobby + "Tabs/Mine");
        game.Click(Sub + "Buttons/BtnMailList");
        // 0013Z1ZW is the last row of the list, so once it is shown the list is built.
        game.WaitFor("Table/0013Z1ZW/Name");
        return game;
    }

    // 德州俱乐部's member page, from the club tab (the club's row is named by its last message's time).
    private static void Members(GameSession game)
    {
        // This waits until three GetClubMember_Req have reached the game server before the club
        // tab opens.
        game.WaitForRequest("GetClubMember_Req", 3);
        game.Click(Lobby + "Tabs/Club");
        // The row's number is a message time, not a fixed index, so its path is read from what
        // show prints.
        Match row = Regex.Match(game.WaitFor("/Name  \"德州俱乐部\""), @"(UILobby/Club/Club_Have/Scroll/Grid/\d+)/Name  ""德州俱乐部""");
        game.Click("Camera/Anchor_Center/" + row.Groups[1].Value);
        game.Click(Club + "Chat/BtnClubInfo");
        game.Click(Club + "Admin/BtnMember");
        game.WaitFor("UIClub/Member/Scroll/Grid/0004/Name");
    }

    // 小李's card (10011, the second row of 德州俱乐部's members), from the club tab.
    internal static GameSession LiCard()
    {
        GameSession game = GameSession.LoggedIn();
        Members(game);
        game.Click(Club + "Member/Scroll/Grid/0001");
        game.WaitFor("UIMember_info/Name  \"小李\"");
        return game;
    }

    // The gift form for 小李, with the number of units typed.
    internal static string Give(GameSession game, string units)
    {
        game.Type("Camera/Anchor_Center/UIPresent/Num", units);
        return game.Show();
    }

    private static string[] Sms(GameSession game)
    {
        // The static Sms list lives in this session's own UnityEngine assembly. The type from the
        // test's own reference would be a different type with its own statics.
        Type java = AssemblyLoadContext.GetLoadContext(game.Game).Assemblies.First(a => a.GetName().Name == "UnityEngine").GetType("UnityEngine.AndroidJavaObject");
        return ((System.Collections.Generic.List<string>)java.GetField("Sms").GetValue(null)).ToArray();
    }

    [Fact]
    public void ContactsListTheRegisteredPlayersFirstThenTheRestByLetterToInviteAndSearchByName()
    {
        GameSession game = Contacts();
        // 通讯录里的号码（自己的除外）都发给服务器查
        Assert.Equal("{\"mobilenums\":[\"13900000040\",\"13800000012\",\"13800000030\",\"13800000011\",\"13900000005\",\"13900000004\",\"13900000002\",\"13900000003\",\"13900000001\"],\"rid\":10001}",
            game.WaitForRequest("LoadMobileInfos_Req"));
        string shown = game.Show();
        string[] rows = Regex.Matches(shown, @"Table/(\d{4})\S*/(?:Letter|Name)  ""(.*)""").Cast<Match>().Select(m => m.Groups[2].Value).ToArray();
        // The registered players come first without letters. After them, each letter header comes
        // before its rows, and both 王芳 entries are kept.
        Assert.Equal(new[] { "阿强", "陈总", "李明", "#", "8号位老赵", "L", "刘洋", "T", "Tom", "W", "王芳", "王芳", "Z", "张伟" }, rows);
        Assert.Contains("Table/0000A1AQ/BtnSee/Label  \"查看\"", shown);
        Assert.Contains("Table/0004#18HWLZ/BtnInvite/Label  \"邀请\"", shown);
        // An unregistered contact gets an invite button and no see button.
        Assert.DoesNotContain("Table/0004#18HWLZ/BtnSee", shown);
        Assert.Contains("UIMailList/Mail/Index/Z/Letter  \"Z\"", shown);

        game.Click(Mail + "Mail/Scroll/Table/0013Z1ZW/BtnInvite");
        Assert.Equal(new[] { "13900000001 真实、专业、安全的德州扑克，完全模拟现场的真实感受，拥有保险、奥马哈等多种玩法，诚邀您体验《德友圈》，下载地址http://www.cardgame.example/" }, Sms(game));

        game.Type(Mail + "SearchInput", "王");
        shown = game.WaitFor("Search/Scroll/Grid/W1WF/Name  \"王芳\"");
        // Both 王芳 entries match the search, and the main list is hidden while the search runs.
        Assert.Equal(2, Regex.Matches(shown, "Search/Scroll/Grid/W1WF/Name").Count);
        Assert.DoesNotContain("UIMailList/Mail/Scroll", shown);
    }

    [Fact]
    public void AClubMembersCardShowsThePlayerTakesARemarkAndOpensHisAnalysis()
    {
        GameSession game = LiCard();
        string shown = game.Show();
        Assert.Contains("UIMember_info/Title  \"成员资料\"", shown);
        Assert.Contains("UIMember_info/City  \"中国-北京\"", shown);
        Assert.Contains("UIMember_info/Desc  \"只打大局\"", shown);
        Assert.Contains("UIMember_info/VipTag  \"白银会员\"", shown);
        Assert.Contains("UIMember_info/Nick  \"备注：李老师\"", shown);

        game.Click(Card + "BtnRemark");
        game.WaitFor("UIMessageInput/Remark  input \"李老师\"");
        game.Type("Camera/Anchor_Center_Up/UIMessageInput/Remark", "李哥");
        game.Click("Camera/Anchor_Center_Up/UIMessageInput/BtnOk");
        Assert.Equal("{\"remarks\":\"李哥\",\"role_id\":10011,\"tag_id\":1}", game.WaitForRequest("SetRemarks_Req"));
        game.WaitFor("UIMember_info/Nick  \"备注：李哥\"");

        game.Click(Card + "BtnAnalysis");
        Assert.Equal("{\"roleid\":10011}", game.WaitForRequest("GetOtherInfo_Req"));
        shown = game.WaitFor("UIAnalysis/Detail/Name  \"李哥\"");
        Assert.Contains("UIAnalysis/Detail/TG  \"60\"", shown);
    }

    [Fact]
    public void ACardFromARemarkAndItsAnalysisKeepTheirPlayerWhenAnotherRowsInfoComesLate()
    {
        GameSession game = GameSession.LoggedIn();
        game.Click(Lobby + "Tabs/Mine");
        // 备注簿的每一行都查一次玩家信息；老赵（10040）的回复 2 秒后才到
        game.Click(Sub + "Buttons/BtnRemarks");
        game.Click("Camera/Anchor_Center/UIRemarks/Mail/Scroll/Table/0006L1LLS/Head");
        game.WaitFor("UIMember_info/Name  \"小李\"");
        game.Click(Card + "BtnAnalysis");
        game.WaitFor("UIAnalysis/Detail/ID  \"ID:10011\"");
        // Real time passes so that the 2-second late reply arrives, and then frames run to handle
        // it. The analysis must still show 10011.
        Thread.Sleep(2500);
        game.Wait(0.5f);
        Assert.Contains("UIAnalysis/Detail/ID  \"ID:10011\"", game.Show());
        game.Click("Camera/Anchor_Center/UIAnalysis/BtnBack");
        string shown = game.WaitFor("UIMember_info/ID");
        Assert.Contains("UIMember_info/ID  \"ID:10011\"", shown);
        Assert.Contains("UIMember_info/Name  \"小李\"", shown);
    }

    [Fact]
    public void AContactsCardListsHisClubsAndSharesOneAndTheClubsContactsShareItToo()
    {
        GameSession game = Contacts();
        game.Click(Mail + "Mail/Scroll/Table/0001C1CZ/BtnSee");
        Assert.Equal("{\"roleid\":10030}", game.WaitForRequest("GetOtherInfo_Req"));
        string shown = game.WaitFor("UIMember_info/Name  \"联盟老陈\"");
        Assert.Contains("UIMember_info/Title  \"个人名片\"", shown);
        Assert.Contains("UIMember_info/VipTag  \"黄金会员\"", shown);
        game.Click(Card + "BtnHaveClub");
        Assert.Equal("{\"role_id\":10030}", game.WaitForRequest("GetClubListWithRid_Req"));
        game.WaitFor("UIClubList/Scroll/Grid/0000Item(Clone)/Name  \"深圳扑克联盟\"");
        game.Click("Camera/Anchor_Center/UIClubList/BtnBack");

        game.Click(Card + "BtnAdmin1");
        game.Click(Card + "TitlePanel1/BtnShareClub");
        game.WaitFor("UIClubList/Title  \"分享俱乐部\"");
        game.Click("Camera/Anchor_Center/UIClubList/Scroll/Grid/0001Item(Clone)");
        game.WaitFor("UIMessageBox/Content  \"是否向联盟老陈分享俱乐部“周末牌友会”\"");
        game.Click(Ok);
        Assert.Equal("{\"club_id\":1002,\"role_id\":10030}", game.WaitForRequest("ShareClub_Req"));
        game.WaitFor("UIMessageBox/Content  \"分享成功！\"");
        game.Click(Ok);
        game.Click("Camera/Anchor_Center/UIClubList/BtnBack");
        game.Click(Card + "BtnBack");

        // 俱乐部成员页的通讯录：已在德州俱乐部的阿强标“已加入”，陈总可分享
        game.Click(Mail + "BtnBack");
        Members(game);
        game.Click(Club + "Member/BtnMailList");
        shown = game.WaitFor("Table/0001C1CZ/BtnShare/Label  \"分享\"");
        Assert.Contains("Table/0000A1AQ/Joined/Label  \"已加入\"", shown);
        game.Click(Mail + "Mail/Scroll/Table/0001C1CZ/BtnShare");
        game.WaitFor("UIMessageBox/Content  \"是否向陈总分享俱乐部“德州俱乐部”\"");
        game.Click(Ok);
        // This is the second ShareClub_Req; the first one was sent for 周末牌友会 above.
        Assert.Equal("{\"club_id\":1001,\"role_id\":10030}", game.WaitForRequest("ShareClub_Req", 2));
        game.WaitFor("UIMessageBox/Content  \"分享成功！\"");
    }

    [Fact]
    public void GivingGoldChangesTheMoneyOnBothSidesAndTheReceiverGetsANoteAndAMessageFromTheGiver()
    {
        // 小李（10011）的手机开着 Me 页，是他自己的名字和金币
        GameSession game = LiCard();
        // 小李's device is on its Me page before the gift, so its money can be seen to go from 52000
        // to 102000.
        GameSession li = GameSession.Another("13800000011");
        li.Click(Lobby + "Tabs/Mine");
        Assert.Contains("UISubMe/Nick  \"小李\"", li.WaitFor("UISubMe/Money  \"52000\""));

        game.Click(Card + "BtnPresent");
        string shown = Give(game, "5");
        Assert.Contains("UIPresent/MyMoney  \"您的财富为：128000\"", shown);
        Assert.Contains("UIPresent/Cost  \"服务费:2500\"", shown);
        game.Click("Camera/Anchor_Center/UIPresent/BtnConfirm");
        Assert.Equal("{\"club_id\":1001,\"gold\":5,\"role_id\":10011}", game.WaitForRequest("Present_Req"));
        shown = game.WaitFor("UIMessageBox/Content  \"成功赠送给：小李(10011)，50000金币！\"");
        // 52000 plus 50000 is 102000.
        Assert.Contains("UIMember_info/Money  \"102000\"", shown);

        shown = li.WaitFor("UIInfoMsg/List/Item(Clone)/Label  \"德州老王(10001)赠送给您50000金币！\"");
        Assert.Contains("UISubMe/Money  \"102000\"", shown);
        li.Click(Sub + "BtnNews");
        li.WaitFor("System/Content  \"“德州俱乐部”俱乐部的德州老王，赠送给您50000金币。\"");

        // 送出的人的金币（PropsChange）：再打开赠送页看
        game.Click(Ok);
        game.Click(Card + "BtnPresent");
        // 128000 minus 50000 and the 2500 fee leaves 75500.
        game.WaitFor("UIPresent/MyMoney  \"您的财富为：75500\"");

        // 自己的成员资料：俱乐部里的金币少了 50000 加服务费
        game.Click("Camera/Anchor_Center/UIPresent/BtnBack");
        game.Click(Card + "BtnBack");
        game.Click(Club + "Member/Scroll/Grid/0000");
        game.WaitFor("UIMember_info/Money  \"75500\"");
    }

    [Fact]
    public void TheFriendsTabListsTheFriendsAndOpensTheChatListAddNewAndSearchPages()
    {
        GameSession game = GameSession.LoggedIn();
        game.Click(Lobby + "Tabs/Notice");
        game.WaitFor("UILobby/Notice/Frends/Scroll/Grid/Item(Clone)/Name  \"哈哈\"");
        game.Click(Lobby + "Notice/Frends/Scroll/Grid/Item(Clone)");
        game.WaitFor("UIFrends_Chat/Title");
        // The More panel stays hidden until BtnOther is pressed, and opening Emoji hides it again.
        Assert.DoesNotContain("UIFrends_Chat/Other/Label", game.Show());
        game.Click("Camera/Anchor_Center/UIFrends_Chat/Input/BtnOther");
        game.WaitFor("UIFrends_Chat/Other/Label  \"更多\"");
        game.Click("Camera/Anchor_Center/UIFrends_Chat/Input/BtnEmoji");
        string shown = game.WaitFor("UIFrends_Chat/Emoji/Label  \"表情\"");
        Assert.DoesNotContain("UIFrends_Chat/Other/Label", shown);
        game.Click("Camera/Anchor_Center/UIFrends_Chat/BtnBack");

        game.Click(Lobby + "Notice/Frends/BtnFrendsList");
        shown = game.WaitFor("UIFrends_List/Index/Z/Letter  \"Z\"");
        Assert.Contains("UIFrends_List/Index/#/Letter  \"#\"", shown);
        game.Click("Camera/Anchor_Center/UIFrends_List/BtnNew");
        game.WaitFor("UIFrends_New/Title  \"新朋友\"");
        game.Click("Camera/Anchor_Center/UIFrends_New/BtnBack");
        game.Click("Camera/Anchor_Center/UIFrends_List/BtnAdd");
        game.WaitFor("UIFrends_Add/Title  \"添加搭子\"");
        game.Click("Camera/Anchor_Center/UIFrends_Add/BtnNearby");
        game.WaitFor("UIFrends_Seach/Title  \"查找搭子\"");
        game.Click("Camera/Anchor_Center/UIFrends_Seach/BtnBack");
        game.Click("Camera/Anchor_Center/UIFrends_Add/BtnMailList");
        game.WaitFor("UIMailList/Mail/Scroll/Table/0000A1AQ/Name  \"阿强\"");
        game.Click(Mail + "BtnBack");
        game.Click("Camera/Anchor_Center/UIFrends_Add/BtnBack");
        game.Click("Camera/Anchor_Center/UIFrends_List/BtnBack");
        game.WaitFor("UILobby/Notice/Frends/Scroll/Grid/Item(Clone)/Name  \"哈哈\"");
    }
}
