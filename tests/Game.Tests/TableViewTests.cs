using System;
using System.IO;
using System.Linq;
using GameProtocol;
using UnityEngine;
using Xunit;

// The table's views, through the program as the host starts it, with the stand-ins in process. The
// script's rooms (Hold'em 5/10, the player 德州老王 at seat 1): 152001 (阿强's room: two hands end
// on entry, the first won by the player with a flush, the second by 阿强; then between hands, with
// an insurance pool of 60, a jackpot of -30 and two onlookers, 小周 here and 小李 gone) and 152002
// (the player's room: the same two hands, then the time is up and the game's record comes).
[Collection("Start")]
public class TableViewTests
{
    /// <summary>
    /// Every click path into the table's views starts with this prefix under the centre anchor.
    /// </summary>
    private const string Table = "Camera/Anchor_Center/UIGame/";

    // At the table of the room once its hands have ended.
    private static GameSession AfterTheHands(string code)
    {
        GameSession game = HandTests.Joined(code);
        // The wait counts from the room's entry request, not from the join, so the hands scripted
        // to end on entry have ended before any view is opened.
        game.WaitForRequest("EnterRoom_Req");
        game.Wait(6.5f);
        return game;
    }

    [Fact]
    public void ReviewStepsThroughTheRoomsHandsKeptInTheLocalFile()
    {
        GameSession game = AfterTheHands("152001");
        game.Click(Table + "Review");
        // The review opens on the latest hand, so it shows 2/2 before any paging.
        string shown = game.WaitFor("ReView/CurrOrTotal  \"2/2\"");
        Assert.Contains("ReView/Scroll/Grid/ReItem01/CardType  \"三条\"", shown);
        Assert.Contains("ReView/Scroll/Grid/ReItem01/WinBet  \"+210\"", shown);
        Assert.Contains("ReView/Scroll/Grid/ReItem02/Name  \"小钱(弃牌)\"", shown);
        game.Click(Table + "ReView/BtnLeft");
        shown = game.WaitFor("ReView/CurrOrTotal  \"1/2\"");
        Assert.Contains("ReView/Scroll/Grid/ReItem00/CardType  \"同花\"", shown);
        Assert.Contains("ReView/Scroll/Grid/ReItem00/WinBet  \"+210\"", shown);
        // The pot label is matched with its colour markup, as the label holds it.
        Assert.Contains("ReView/TotalBet  \"[53bfe2]底池:410[-]\"", shown);
        game.Click(Table + "ReView/BtnEnd");
        game.WaitFor("ReView/CurrOrTotal  \"2/2\"");
        game.Click(Table + "ReView/BtnBegin");
        game.WaitFor("ReView/CurrOrTotal  \"1/2\"");
        game.Click(Table + "ReView/BtnRight");
        game.WaitFor("ReView/CurrOrTotal  \"2/2\"");
        // Each hand went to the player's file of the room, named by the room's start time.
        string[] files = Directory.GetFiles(Path.Combine(game.Folder, "Persistent", "TorsaBex"), "10001_*_71521");
        // Splitting on the marker gives one piece more than there are markers: two hands give
        // three pieces, minus one is 2.
        Assert.Equal(2, File.ReadAllText(Assert.Single(files)).Split("///start").Length - 1);
    }

    [Fact]
    public void ScoreboardShowsTheBuyInsAndWinsThePoolsAndTheOnlookersWhoOpenTheirCards()
    {
        GameSession game = AfterTheHands("152001");
        game.Click(Table + "Record");
        // 1/2 means one of the two onlookers is still here, and this label is the last thing
        // drawn.
        string shown = game.WaitFor("2BtnLooker/Label  \"围观群众(1/2)\"");
        // The clock keeps running, so only the hour and the tens of minutes are fixed.
        Assert.Matches("RecordView/Time  \"剩余时间:01:4[0-9]:[0-9]{2}\"", shown);
        // The pool rows come before the players: insurance first, then the jackpot at -30.
        Assert.Contains("1TotalItem0000/Name  \"保险池\"", shown);
        Assert.Contains("1TotalItem0000/Win  \"+60\"", shown);
        Assert.Contains("1TotalItem0001/Win  \"-30\"", shown);
        Assert.Contains("1TotalItem0002/Name  \"阿强\"", shown);
        Assert.Contains("1TotalItem0002/Win  \"+210\"", shown);
        Assert.Contains("1TotalItem0003/Name  \"德州老王\"", shown);
        Assert.Contains("1TotalItem0003/My  sprite record_me", shown);
        Assert.Contains("1TotalItem0004/Win  \"-20\"", shown);
        // 小周 is here, 小李 (a remark: 李老师) has gone: only the one gone is grey.
        const string Looker = Table + "RecordView/Table/3LookerItem0000/";
        Assert.Contains("3LookerItem0000/Name1  \"小周\"", shown);
        Assert.Contains("3LookerItem0000/Name2  \"李老师\"", shown);
        // The colours are compared through Color.ToString, so the check is on the printed
        // components.
        Assert.NotEqual(Color.gray.ToString(), TableExtrasTests.Find(game, Looker + "Name1", "UILabel").color.ToString());
        Assert.Equal(Color.gray.ToString(), TableExtrasTests.Find(game, Looker + "Name2", "UILabel").color.ToString());

        game.Click(Looker + "Head2");
        // The head of the one who has gone still asks the server for that role, 10011.
        Assert.Contains("\"roleid\":10011", game.WaitForRequest("GetOtherInfo_Req"));
        shown = game.WaitFor("OtherRoleInfo/Desc  \"只打大局\"");
        // Opening another player's info closes the scoreboard.
        Assert.DoesNotContain("UIGame/RecordView", shown);
    }

    [Fact]
    public void GameOverClosesTheTableIntoTheStatisticsWithTitlesAndTheHandsReview()
    {
        GameSession game = AfterTheHands("152002");
        game.WaitFor("UIMessageBox/Content  \"时间到，牌局结束.\"");
        // The statistics only appear once the message box is confirmed.
        game.Click("Camera/Anchor_Center_Up/UIMessageBox/BtnOk");
        string shown = game.WaitFor("UIStatistics/Titles/Shark/Name  \"阿强\"");
        Assert.DoesNotContain("UIGame", shown);
        Assert.Contains("UIStatistics/Titles/BigFish/Name  \"小钱\"", shown);
        Assert.Contains("UIStatistics/Titles/Tyrant/Name  \"阿强\"", shown);
        Assert.Contains("UIStatistics/Titles/Worker/Name  \"德州老王\"", shown);
        Assert.Contains("UIStatistics/Scroll/Table/4RoleItem02/Get  \"-220\"", shown);
        game.Click("Camera/Anchor_Center/UIStatistics/BtnDetail");
        shown = game.WaitFor("UIReviewDetail/CurrOrTotal  \"2/2\"");
        Assert.Contains("UIReviewDetail/Scroll/Grid/ReItem01/WinBet  \"+210\"", shown);
        game.Click("Camera/Anchor_Center/UIReviewDetail/BtnLeft");
        game.WaitFor("UIReviewDetail/Scroll/Grid/ReItem00/CardType  \"同花\"");
        game.Click("Camera/Anchor_Center/UIReviewDetail/BtnShare");
        game.WaitFor("UIShare/BtnWeixin/Label");
        game.Click("Camera/Anchor_Center/UIShare/BtnWeixin");
        // Convert.FromBase64String throws on a malformed string, so this checks that the image is
        // valid base64 and holds some bytes.
        Assert.NotEmpty(Convert.FromBase64String((string)ShareTests.Shared(game, "sendWXImage")["bmp"]));
    }

    [Fact]
    public void TablesetSavesTheChoicesAndChangesTheTablesTexturesAndCards()
    {
        GameSession game = AfterTheHands("152001");
        game.Click(Table + "Review");
        // The review is drawn in the default card style first, with the folded hand showing
        // poker_none, so that the later style change can be seen.
        game.WaitFor("ReItem02/Hand1  sprite poker_none");
        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/TableSet");
        // Table2 and Poker3 are saved below as 1 and 2, so the saved values count from zero.
        game.Click(Table + "Tableset/Table2");
        game.Click(Table + "Tableset/Poker3");
        string shown = game.WaitFor("Tableset/PreviewV/Bg  texture 1x3");
        Assert.Contains("Tableset/PreviewH/Logo  sprite logo_table_green", shown);
        // Before BtnSure only the preview changes, and the table itself keeps texture 1x2.
        Assert.Contains("UIGame/BGV  texture 1x2", shown);
        game.Click(Table + "Tableset/BtnSure");
        shown = game.WaitFor("UIGame/BGV  texture 1x3");
        Assert.Contains("UIGame/Logo  sprite logo_table_green", shown);
        Assert.Contains("UIGame/BottomPanV  sprite table_side_v_green", shown);
        Assert.Contains("ReItem01/Hand1  sprite ui_poker_d_012 (PokersLargePrint)", shown);
        // A folded card keeps poker_none, taking the chosen style's _Color form.
        Assert.Contains("ReItem02/Hand1  sprite poker_none_Color (PokersLargePrint)", shown);
        string prefs = File.ReadAllText(Path.Combine(game.Folder, "Persistent", "PlayerPrefs.json"));
        Assert.Contains("\"NorleVio_TableStyle\":1", prefs);
        Assert.Contains("\"NorleVio_PokerStyle\":2", prefs);

        // A new start keeps the cards' style.
        game = HandTests.Joined("152001", game.Folder);
        game.Click(Table + "Review");
        game.WaitFor("ReItem01/Hand1  sprite ui_poker_d_012 (PokersLargePrint)");
    }

    [Fact]
    public void TurningTheScreenLaysTheTableOutAcrossAfterTheRenderEnds()
    {
        GameSession game = HandTests.Joined("152001");
        string shown = game.Show();
        Assert.Contains("UIGame/BottomPanV  sprite table_side_v", shown);
        Assert.Contains("UIGame/RoomName", shown);
        game.Turn(1136, 640);
        // Across the screen, the table is drawn as a 2x1 texture and the portrait parts go away.
        shown = game.WaitFor("UIGame/Table  texture 2x1");
        Assert.Contains("UIGame/BottomPan  sprite table_side", shown);
        Assert.DoesNotContain("UIGame/BGV", shown);
        Assert.DoesNotContain("UIGame/RoomName", shown);
        game.Turn(640, 1136);
        shown = game.WaitFor("UIGame/BottomPanV");
        // The two spaces keep paths such as UIGame/Tableset from matching.
        Assert.DoesNotContain("UIGame/Table  ", shown);
        game.Click(Table + "RoomInfoBG");
        game.Click(Table + "RoomInfo/Info/ScreenRotate");
        game.WaitFor("RoomInfo/Info/ScreenRotate  toggle off");
        game.Click(Table + "RoomInfo/BtnClose");
        game.Turn(1136, 640);
        // With rotation turned off nothing new appears, so the check waits a fixed second and then
        // looks for the portrait layout.
        game.Wait(1);
        Assert.Contains("UIGame/BottomPanV", game.Show());
    }

    [Fact]
    public void MenuOfASeatedPlayerBetweenHandsOffersStandingKeepingTheSeatAndMore()
    {
        GameSession game = AfterTheHands("152001");
        game.Click(Table + "BtnMeua");
        string shown = game.WaitFor("Meua/Grid/StandUp");
        foreach (string entry in new[] { "BuyBet", "BWLZ", "Help", "Exit", "Shop", "TableSet" })
        {
            Assert.Contains("Meua/Grid/" + entry + "  sprite", shown);
        }
        // The player does not own the room, so Dissolve is not offered.
        Assert.DoesNotContain("Meua/Grid/Dissolve", shown);
        game.Click(Table + "Meua/Grid/BWLZ");
        // Keeping the seat sends SIT_OUT and closes the menu.
        Assert.Contains("\"type\":\"SIT_OUT\"", game.WaitForRequest("OperOption_Req"));
        Assert.DoesNotContain("UIGame/Meua/", game.Show());
    }
}

// The rules the table's views rest on: the hand review's local file (ReView.WiteFile and
// RoomMgr.ReadRevireFile, found by the room's start time give or take two seconds) and the menu's
// entries by seat, owner and status (MeuaItem.Init). The table is the hand rules' one.
[Collection("Statics")]
public class TableViewRuleTests : IDisposable
{
    private readonly HandRuleTests m_Table = new HandRuleTests();
    private readonly PlayerMain m_OldMain;

    public TableViewRuleTests()
    {
        // The player's role, 10001, is swapped in, and Dispose puts the old one back for the other
        // Statics tests.
        m_OldMain = SingletonSlot<PlayerMain>.Swap(new PlayerMain { MainRole = new RoleInfo { roleid = 10001 } });
        m_Table.m_Room.baseinfo.starttime = 1767225600;
        // The owner starts as someone else, so Dissolve is absent until the owner is changed.
        m_Table.m_Room.baseinfo.houseownerid = 10003;
    }

    public void Dispose()
    {
        m_Table.Dispose();
        SingletonSlot<PlayerMain>.Swap(m_OldMain);
    }

    /// <summary>
    /// The pot also sets the time and the win, so the hands differ. For 800 the time is 1767226800
    /// and the win is 400.
    /// </summary>
    private static CfgDef.CFG_ReView Hand(int pot, string winner, int deuceSeven)
    {
        CfgDef.CFG_ReView hand = new CfgDef.CFG_ReView { m_ServerTime = 1767226000 + pot, m_TotalBet = pot, m_Insurance = -40, m_JackPot = -5 };
        hand.m_CommunityPockers.AddRange(new[] { 122, 72, 21, 110, 52 });
        CfgDef.CFG_ReRoleInfo win = new CfgDef.CFG_ReRoleInfo { m_RoleName = winner, m_CardType = "同花", m_WinNum = pot / 2, m_RoleId = 10001, m_iBuyInsurance = 40, m_iPayNum = 0, m_iDeuceSevenNum = deuceSeven };
        win.m_lstCard.AddRange(new[] { 142, 132, 122, 72, 52 });
        CfgDef.CFG_ReRoleInfo fold = new CfgDef.CFG_ReRoleInfo { m_RoleName = "小钱", m_CardType = "", m_WinNum = -10, m_RoleId = 10005, m_isFold = 1 };
        // A folded hand keeps two zero cards, and they must come back as zeros.
        fold.m_lstCard.AddRange(new[] { 0, 0 });
        hand.m_lstAllRoleInfo.Add(win);
        hand.m_lstAllRoleInfo.Add(fold);
        return hand;
    }

    [Fact]
    public void ReviewFileKeepsEachHandAndIsFoundByTheStartTimeWithinTwoSeconds()
    {
        string oldRoot = Application.RootFolder;
        // A fresh folder each run means no earlier file can be found; the finally restores the
        // root.
        Application.RootFolder = Path.Combine(Path.GetTempPath(), "TableViewRules-" + Guid.NewGuid().ToString("N"));
        try
        {
            ReView.WiteFile(Hand(410, "德州老王", 0));
            ReView.WiteFile(Hand(800, "老王 2", 60));
            // The room's start time as the server sends it later may be a second or two off.
            m_Table.m_Room.baseinfo.starttime += 2;
            m_Table.m_Mgr.ReadRevireFile(m_Table.m_Mgr.GetLocalFileName());
            Assert.Equal(2, m_Table.m_Mgr.GetReviewCount());
            CfgDef.CFG_ReView second = m_Table.m_Mgr.GetRevireInfo(1);
            Assert.Equal((1767226800, 800, -40, -5), (second.m_ServerTime, second.m_TotalBet, second.m_Insurance, second.m_JackPot));
            Assert.Equal(new[] { 122, 72, 21, 110, 52 }, second.m_CommunityPockers);
            CfgDef.CFG_ReRoleInfo win = second.m_lstAllRoleInfo[0];
            Assert.Equal(("老王 2", "同花", 400, 10001, 40, 60), (win.m_RoleName, win.m_CardType, win.m_WinNum, win.m_RoleId, win.m_iBuyInsurance, win.m_iDeuceSevenNum));
            Assert.Equal(new[] { 142, 132, 122, 72, 52 }, win.m_lstCard);
            CfgDef.CFG_ReRoleInfo fold = second.m_lstAllRoleInfo[1];
            Assert.Equal(("", 1, -10), (fold.m_CardType, fold.m_isFold, fold.m_WinNum));
            Assert.Equal(new[] { 0, 0 }, fold.m_lstCard);
            // Three seconds off is another game's file.
            m_Table.m_Room.baseinfo.starttime += 3;
            Assert.False(File.Exists(m_Table.m_Mgr.GetLocalFileName()));
        }
        finally
        {
            Application.RootFolder = oldRoot;
        }
    }

    // The menu's shown entries after Init.
    private string Menu()
    {
        GameObject root = new GameObject("Meua");
        MeuaItem menu = root.AddComponent<MeuaItem>();
        GameObject Entry(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = root.transform;
            return go;
        }
        menu.grAllItem = Entry("Grid").AddComponent<UIGrid>();
        menu.goDissolve = Entry("Dissolve");
        menu.goStandUp = Entry("StandUp");
        menu.goBuyBet = Entry("BuyBet");
        menu.goBWLZ = Entry("BWLZ");
        menu.goBackut = Entry("Exit");
        menu.Init();
        // The active entries are joined in a fixed order, so each assert compares a string such as
        // "Dissolve Exit".
        return string.Join(" ", new[] { menu.goDissolve, menu.goStandUp, menu.goBuyBet, menu.goBWLZ, menu.goBackut }.Where(go => go.activeSelf).Select(go => go.name));
    }

    [Fact]
    public void MenuOffersEntriesBySeatOwnerAndStatus()
    {
        m_Table.Sit(2, 1000);
        m_Table.Game(GameStatus.ENDED, 2, 2, 2);
        // The player joins as an onlooker at position -1, after the one seated at index 0.
        m_Table.m_Room.roleinfo.Add(new RoleInfoInRoom { id = 10001, position = -1 });
        m_Table.m_Mgr.mMainRoleInfoInRoom = m_Table.m_Room.roleinfo[1];
        // An onlooker may only leave; the owner may also dissolve the room before it starts.
        Assert.Equal("Exit", Menu());
        m_Table.m_Room.baseinfo.houseownerid = 10001;
        // Ownership alone is not enough while the room is not waiting.
        Assert.Equal("Exit", Menu());
        m_Table.m_Room.baseinfo.status = RoomStatus.WAIT;
        Assert.Equal("Dissolve Exit", Menu());

        // Seated between hands: stand up, buy chips, keep the seat, leave.
        m_Table.m_Room.baseinfo.status = RoomStatus.RUNNING;
        // The onlooker entry is dropped before the player takes seat 0.
        m_Table.m_Room.roleinfo.RemoveAt(1);
        m_Table.Sit(0, 1000, bet: 50, status: RoleStatus.ACTIVE);
        m_Table.Me(0);
        Assert.Equal("StandUp BuyBet BWLZ Exit", Menu());
        // All in during a hand: neither standing up nor leaving.
        m_Table.m_Room.pos[0].isallin = true;
        m_Table.Game(GameStatus.TURN, 2, 2, 0);
        Assert.Equal("BuyBet BWLZ", Menu());
        // In a hand with a shown all-in while the player still has chips in: the same.
        m_Table.m_Room.pos[0].isallin = false;
        // The player is not all in, but another seat is, with cards shown.
        m_Table.m_Room.pos[2].isallin = true;
        m_Table.m_Room.pos[2].hand1 = 142;
        m_Table.m_Room.pos[2].hand2 = 132;
        Assert.Equal("BuyBet BWLZ", Menu());
        // Having given the seat up, keeping it is no longer offered.
        m_Table.m_Room.pos[2].isallin = false;
        // A seat given up can no longer be kept, while standing up and leaving return.
        m_Table.m_Room.pos[0].status = PosStatus.POSITIONSTATUS_GIVEUP;
        Assert.Equal("StandUp BuyBet Exit", Menu());
    }
}
