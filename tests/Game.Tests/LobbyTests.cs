using System.Linq;
using Xunit;

// The lobby after login: tabs, joining by code, discover, notices, badges, rank and nearby,
// through the program as the host starts it, with the stand-in servers in process.
[Collection("Start")]
public class LobbyTests
{
    /// <summary>
    /// Paths under the camera's centre anchor; Find is the discover page's item root inside the
    /// lobby.
    /// </summary>
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Find = Lobby + "Find/FindItem/";

    // Logged in, with the lobby settled: the login's request to enter 老王的私局 (a task) has
    // arrived and the discover list it asks for again has come.
    private static GameSession InLobby()
    {
        GameSession game = GameSession.LoggedIn();
        game.WaitFor("FindItem/BtnTask/Num  \"1\"");
        // Index 2 is the second discover request, the one asked again after the login's enter
        // request.
        game.WaitForRequest("GetDiscoverRuning_Req", 2);
        game.Wait(1f);
        return game;
    }

    // The path of the discover row that shows the game's name.
    private static string RowOf(string shown, string name)
    {
        // First throws when no row shows the name, so a missing game fails here and not in a later
        // assert.
        string line = shown.Split('\n').First(l => l.EndsWith("/Name  \"" + name + "\""));
        return line.Substring(0, line.LastIndexOf("/Name"));
    }

    [Fact]
    public void TabsSwitchPanelsAndHighlightsWhileEveryTabStaysClickable()
    {
        GameSession game = GameSession.LoggedIn();
        string shown = game.WaitFor("UILobby/Find/FindItem/Near/Player");

        game.Click(Lobby + "Tabs/Fast");
        shown = game.Show();
        Assert.Contains("UILobby/Tabs/Fast/Select", shown);
        Assert.Contains("UILobby/Fast/RoomID  input \"\"", shown);
        Assert.DoesNotContain("UILobby/Tabs/Find/Select", shown);
        Assert.DoesNotContain("UILobby/Find/", shown);

        game.Click(Lobby + "Tabs/Mine");
        shown = game.WaitFor("UISubMe/Nick  \"德州老王\"");
        Assert.DoesNotContain("UILobby/Fast/", shown);

        game.Click(Lobby + "Tabs/Club");
        shown = game.Show();
        Assert.Contains("UILobby/Tabs/Club/Select", shown);
        Assert.DoesNotContain("UISubMe", shown);

        game.Click(Lobby + "Tabs/Notice");
        Assert.Contains("UILobby/Tabs/Notice/Select", game.Show());

        game.Click(Lobby + "Tabs/Find");
        shown = game.Show();
        Assert.Contains("UILobby/Tabs/Find/Select", shown);
        Assert.Contains("UILobby/Find/FindItem/Near/Player", shown);
        // Only one select sprite across the five tabs: each switch clears the previous tab's
        // highlight.
        Assert.Single(shown.Split('\n').Where(l => l.EndsWith("/Select  sprite tab_select")));
        foreach (string tab in new[] { "Notice/Label  \"消息\"", "Fast/Label  \"快速\"", "Find/Label  \"发现\"", "Club/Label  \"俱乐部\"", "Mine/Label  \"我\"" })
        {
            Assert.Contains("UILobby/Tabs/" + tab, shown);
        }
    }

    [Fact]
    public void JoiningByCodeChecksTheLengthShowsARefusalAndOpensTheTable()
    {
        GameSession game = GameSession.LoggedIn();
        game.WaitFor("UILobby/Find/FindItem/Near/Player");
        game.Click(Lobby + "Tabs/Fast");
        game.Type(Lobby + "Fast/RoomID", "12345");
        game.Click(Lobby + "Fast/BtnJoin");
        game.WaitFor("UIMessageBox/Content  \"请输入正确的6位房间号\"");
        game.Click("Camera/Anchor_Center_Up/UIMessageBox/BtnOk");
        // The five-digit code is refused in the client, so no EnterRoom_Req reaches the game
        // server.
        Assert.Empty(StandIns.Game.Requests("EnterRoom_Req"));

        game.Type(Lobby + "Fast/RoomID", "999999");
        game.Click(Lobby + "Fast/BtnJoin");
        // Six digits pass the length check; the refusal for 999999 comes from the server's answer.
        Assert.Contains("\"invitation_code\":999999", game.WaitForRequest("EnterRoom_Req"));
        game.WaitFor("\"房间不存在\"");

        game.Type(Lobby + "Fast/RoomID", "123456");
        game.Click(Lobby + "Fast/BtnJoin");
        // Index 2 is the second EnterRoom_Req, for 123456; the first went out for 999999.
        Assert.Contains("\"invitation_code\":123456", game.WaitForRequest("EnterRoom_Req", 2));
        string shown = game.WaitFor("UIGame/RoomNum  \"房间号：123456\"");
        Assert.DoesNotContain("UILobby", shown);
    }

    [Fact]
    public void DiscoverListsTheRunningGamesAndARowEntersItsRoom()
    {
        GameSession game = InLobby();
        string shown = game.WaitFor("Grid/Test200001/Name  \"深夜奥马哈\"");
        string row = Find + "Scroll/Grid/Test200001";
        Assert.Contains("Test200001/Blind  \"10/20\"", shown);
        Assert.Contains("Test200001/PersonNum  \"2/6\"", shown);
        Assert.Contains("Test200001/Owner  \"小李  (来自俱乐部：德州俱乐部)\"", shown);
        Assert.Contains("Test200001/Status  \"进行中\"", shown);
        Assert.Contains("Test200001/RemainTime  \"剩余:1.5h\"", shown);
        // 下午茶局 began 2026-01-01 00:00 UTC and ran 60 minutes: it ended at 9:00 server time (UTC+8).
        Assert.Contains("Test200002/Status  \"已结束\"", shown);
        Assert.Contains("Test200002/RemainTime  \"9:0\"", shown);
        Assert.Contains(RowOf(shown, "周末德州局") + "/Status  \"准备中\"", shown);
        Assert.DoesNotContain("FindItem/Tips", shown);

        // A push with an empty body empties the list and brings up the no-games tips.
        StandIns.Game.Push("PushDiscover", -1, "{}");
        shown = game.WaitFor("FindItem/Tips  \"暂无进行中的牌局\"");
        Assert.DoesNotContain("Test200001", shown);

        // Back in the lobby (from the rank page) the list is asked for again.
        game.Click(Find + "Rank/People");
        game.Click("Camera/Anchor_Center/UIRank/BtnBack");
        // Index 3: InLobby already waited for two discover requests.
        game.WaitForRequest("GetDiscoverRuning_Req", 3);
        game.Wait(1f);
        // The row path was taken before the list was emptied; it can be clicked only because the
        // new request filled the list again.
        game.Click(row);
        game.WaitFor("UIMessageBox/Content  \"进入房间:深夜奥马哈\"");
        game.Click("Camera/Anchor_Center_Up/UIMessageBox/BtnOk");
        // What is sent is the room's invitation code, not the row's id or name.
        Assert.Contains("\"invitation_code\":654321", game.WaitForRequest("EnterRoom_Req"));
        // The room is mid-hand and the player to act has left: the table still opens.
        game.WaitFor("UIGame/RoomName  \"深夜奥马哈\"");
    }

    [Fact]
    public void NoticeBadgeCountsTheUnreadNoticeAndOpeningTheListClearsIt()
    {
        GameSession game = InLobby();
        game.WaitFor("FindItem/BtnNote/sig/Num  \"1\"");
        game.Click(Find + "BtnNote");
        Assert.DoesNotContain("UILobby/Find/FindItem", game.Show());
        game.Wait(1f);
        game.Click(Lobby + "Find/Note/BtnClose");
        string shown = game.WaitFor("UILobby/Find/FindItem/Near/Player");
        // Closing the list removes the badge itself, not just its count.
        Assert.DoesNotContain("BtnNote/sig", shown);
    }

    [Fact]
    public void BadgesCountTheServersNewsAndTheTaskButtonOpensThePokerNews()
    {
        GameSession game = InLobby();
        string shown = game.Show();
        Assert.Contains("UILobby/Find/FindItem/BtnTask/Num  \"1\"", shown);
        Assert.Contains("UILobby/Tabs/Find/News/Num  \"1\"", shown);
        Assert.Contains("UILobby/Tabs/Mine/News/Num  \"4\"", shown);   // the messages that come with the login
        Assert.Contains("UILobby/Tabs/Club/News/Num  \"6\"", shown);   // the news of the stand-in's clubs
        // The task room's own row carries a news badge too.
        Assert.Contains(RowOf(shown, "老王的私局") + "/News/Num  \"1\"", shown);

        game.Click(Find + "BtnTask");
        shown = game.WaitFor("UIPokerNews/List/Grid/0DoingItem00/Info");
        Assert.Contains("老王的私局", shown);
        Assert.Contains("小周", shown);
    }

    [Fact]
    public void RankAndNearbyButtonsOpenTheirPagesWithTheirType()
    {
        GameSession game = GameSession.LoggedIn();
        game.WaitFor("UILobby/Find/FindItem/Near/Game");
        game.Click(Find + "Near/Game");
        // The Game button opens UINear with the Game tab on and Player off.
        string shown = game.WaitFor("UINear/Tabs/Game  toggle on");
        Assert.Contains("UINear/Tabs/Player  toggle off", shown);
        game.Click("Camera/Anchor_Center/UINear/BtnBack");

        game.Click(Find + "Rank/Club");
        game.WaitFor("UIRank/Title  \"俱乐部排行榜\"");
        game.Click("Camera/Anchor_Center/UIRank/BtnBack");
        game.Click(Find + "Rank/People");
        game.WaitFor("UIRank/Title  \"个人排行榜\"");
    }
}
