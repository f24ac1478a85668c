using System;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

// A room up to sitting down: creating a quick room, the table, sitting down and buying chips,
// standing up and leaving, through the program as the host starts it, with the stand-ins in process.
[Collection("Start")]
public class RoomTests
{
    /// <summary>
    /// Full paths are used for Click, Type and Drag; the shown view is matched by substring, so
    /// WaitFor and the asserts use shorter tails such as "UIGame/RoomNum".
    /// </summary>
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Fast = "Camera/Anchor_Center/UIFastPoker/";
    private const string Table = "Camera/Anchor_Center/UIGame/";

    // Logged in and at the table of the room with the code.
    internal static GameSession Joined(string code, string phone = "13800000001")
    {
        GameSession game = GameSession.LoggedIn(phone);
        // Nothing is clicked until the lobby's nearby list is shown.
        game.WaitFor("UILobby/Find/FindItem/Near/Player");
        game.Click(Lobby + "Tabs/Fast");
        game.Type(Lobby + "Fast/RoomID", code);
        game.Click(Lobby + "Fast/BtnJoin");
        // The shown view puts two spaces between a path and its quoted text. The room number with
        // the code is the sign that the table is open.
        game.WaitFor("UIGame/RoomNum  \"房间号：" + code + "\"");
        return game;
    }

    // At the table of room 123456 (6 seats, 5/10, GPS-limited; 阿强 sits at pos 3). The table
    // starts the location service, which answers at once.
    private static GameSession AtTable(string phone = "13800000001")
    {
        GameSession game = Joined("123456", phone);
        // A second of frames lets the location answer arrive before a seat is bought, since the
        // buy carries the latitude.
        game.Wait(1f);
        return game;
    }

    // The local position of a view object, as the engine holds it.
    private static float[] LocalPosition(GameSession game, string path)
    {
        // Host is loaded from the game's own load context, so Find reaches the running session's
        // view objects. Its types are not the test's types, so members are read by reflection.
        Type host = AssemblyLoadContext.GetLoadContext(game.Game).LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host");
        object go = host.GetMethod("Find").Invoke(null, new object[] { path });
        object transform = go.GetType().GetProperty("transform").GetValue(go);
        object v = transform.GetType().GetProperty("localPosition").GetValue(transform);
        // Only x and y are compared; z is not read.
        return new[] { (float)v.GetType().GetField("x").GetValue(v), (float)v.GetType().GetField("y").GetValue(v) };
    }

    [Fact]
    public void QuickRoomIsCreatedWithTheChosenBlindsSeatsAndGpsAndOpensForItsOwner()
    {
        GameSession game = GameSession.LoggedIn();
        game.WaitFor("UILobby/Find/FindItem/Near/Player");
        game.Click(Lobby + "Tabs/Fast");
        game.Click(Lobby + "Fast/BtnCreate");
        // The blinds default to 10/20 before anything is chosen.
        game.WaitFor("UIFastPoker/Create/Blinds/Value  \"10/20\"");
        game.Click(Fast + "Create/BtnStart");
        // An empty name is refused in the client. The CreateRoom_Req awaited below is the
        // session's first, and the one after leaving is its second.
        game.WaitFor("UIMessageBox/Content  \"房间名必须为1到16个字符\"");
        game.Click("Camera/Anchor_Center_Up/UIMessageBox/BtnOk");

        game.Type(Fast + "Create/RoomName", "老王的局");
        // Dragging 100 right moves the blinds from 10/20 to 25/50, which the request carries as
        // para_id 5.
        game.Drag(Fast + "Create/Blinds", 100, 0);
        game.Click(Fast + "Create/BtnIndivi");
        // Dragging 450 left brings the seats down to 6.
        game.Drag(Fast + "Indivi/Sub/People", -450, 0);
        game.Click(Fast + "Indivi/Sub/GpsLimit");
        game.Click(Fast + "Indivi/Sub/BtnSure");
        // The settings line must show 6 seats before starting; otherwise the request could carry
        // the old count.
        game.WaitFor("Create/Setting  \"6人桌");
        game.Click(Fast + "Create/BtnStart");

        string req = game.WaitForRequest("CreateRoom_Req");
        Assert.Contains("\"name\":\"老王的局\"", req);
        Assert.Contains("\"para_id\":5", req);
        Assert.Contains("\"num\":6", req);
        Assert.Contains("\"gps_limit\":true", req);
        string shown = game.WaitFor("UIGame/RoomSet  \"盲注：25/50\"");
        Assert.Contains("UIGame/RoomName  \"老王的局\"", shown);
        Assert.Contains("UIGame/RoomNum  \"房间号：246812\"", shown);
        Assert.Contains("UIGame/Panel/Player06/", shown);
        Assert.DoesNotContain("UIGame/Panel/Player07/", shown);
        Assert.Contains("UIGame/BtnBegin  sprite btn_start", shown);
        // The countdown is matched by pattern because its seconds keep running.
        Assert.Matches("UIGame/BasePot  \"房主未开始牌局，房间即将自动解散：[23][09]:[0-5][0-9]\"", shown);

        // Leave, and a second room in the same session opens with its own settings.
        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/Exit");
        game.WaitFor("UILobby/Fast/RoomID");
        game.Click(Lobby + "Fast/BtnCreate");
        game.Click(Fast + "Create/BtnStart");
        // The count 2 waits for the second request of that name in this session.
        game.WaitForRequest("CreateRoom_Req", 2);
        shown = game.WaitFor("UIGame/RoomNum  \"房间号：246810\"");
        // The second room shows the defaults again, 10/20 and nine seats, so nothing is carried
        // over from the first.
        Assert.Contains("UIGame/RoomSet  \"盲注：10/20\"", shown);
        Assert.Contains("UIGame/Panel/Player09/", shown);
    }

    [Fact]
    public void TablePlacesTheSeatsForTheRoomsSizeAndShowsItsNumberBlindsAndName()
    {
        GameSession game = AtTable();
        string shown = game.Show();
        Assert.Contains("UIGame/RoomName  \"周末德州局\"", shown);
        Assert.Contains("UIGame/RoomSet  \"盲注：5/10\"", shown);
        Assert.Contains("UIGame/Panel/Player06/PlayerInfo06/SitNull  sprite sit_null", shown);
        Assert.DoesNotContain("UIGame/Panel/Player07", shown);
        // Position 3 shows as Player04: the view numbers seats from 1.
        Assert.Contains("UIGame/Panel/Player04/PlayerInfo04/Name  \"阿强\"", shown);
        Assert.Contains("UIGame/WaitBegin/Label  \"等待房主开始\"", shown);
        // There is no dealer button before the owner starts the hand.
        Assert.DoesNotContain("sprite dealer", shown);
        // cfg_coordinates_v, 6 seats, seat 2: the player's information at (-234, -230).
        Assert.Equal(new[] { -234f, -230f }, LocalPosition(game, Table + "Panel/Player02/PlayerInfo02"));
    }

    [Fact]
    public void SeatClickBuysChipsWithTheGpsPositionAndTheMenuBuysMore()
    {
        // 小李, not 德州老王: the room takes the role that enters it.
        GameSession game = AtTable("13800000011");
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        // The default buy is the minimum carry, 50 big blinds of 10 = 500, and the fee is 25 of
        // it.
        string shown = game.WaitFor("UIGame/AddBet/BuyNum  \"500\"");
        Assert.Contains("UIGame/AddBet/Fee  \"服务费:25\"", shown);
        game.Click(Table + "AddBet/BtnSure");
        string buy = game.WaitForRequest("BuyJettons_Req");
        Assert.Contains("\"num\":500", buy);
        // Player03's seat goes out as position 2.
        Assert.Contains("\"position\":2", buy);
        Assert.Contains("\"latitude\":22.5431", buy);
        // The buy carries the room's id 7001, not the number 123456 the player typed.
        Assert.Equal(7001, StandIns.Game.Requests("BuyJettons_Req")[0].RoomId);
        game.WaitFor("UIGame/MainPlayer/Info/Name  \"小李\"");

        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/BuyBet");
        game.Click(Table + "AddBet/BtnSure");
        game.WaitForRequest("BuyJettons_Req", 2);
        // A second buy of 500 from the menu adds to the first: 500 + 500 = 1,000, shown with a
        // thousands separator.
        game.WaitFor("UIGame/MainPlayer/Info/Chips  \"1,000\"");
    }

    [Fact]
    public void MenuStandsUpToAnEmptySeatSitsAgainAndLeavesForTheLobby()
    {
        GameSession game = AtTable();
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        game.Click(Table + "AddBet/BtnSure");
        game.WaitFor("UIGame/MainPlayer/Info/Name");

        // The menu button toggles the menu: the first click opens it and the second closes it.
        game.Click(Table + "BtnMeua");
        Assert.Contains("UIGame/Meua/Grid/StandUp", game.Show());
        game.Click(Table + "BtnMeua");
        Assert.DoesNotContain("UIGame/Meua/", game.Show());
        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/StandUp");
        // Standing up sends BACK; leaving sends LEAVE.
        Assert.Contains("\"type\":\"BACK\"", game.WaitForRequest("OperOption_Req"));
        string shown = game.WaitFor("UIGame/Panel/Player01/PlayerInfo01/SitNull  sprite sit_null");
        Assert.DoesNotContain("UIGame/MainPlayer", shown);

        // Every empty seat is there again, and the chips bought: another seat's click sits down
        // there without buying.
        game.Click(Table + "Panel/Player04/PlayerInfo04");
        Assert.Contains("\"pos\":5", game.WaitForRequest("SitDown_Req"));
        game.WaitFor("UIGame/MainPlayer/Info/Name  \"德州老王\"");

        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/Exit");
        // The count 2 waits for the second OperOption_Req, after the stand-up's BACK.
        Assert.Contains("\"type\":\"LEAVE\"", game.WaitForRequest("OperOption_Req", 2));
        shown = game.WaitFor("UILobby/Tabs/Fast/Select");
        Assert.DoesNotContain("UIGame", shown);
    }

    // The buy panel's rule: each slider step buys (step + min carry / 50) x 50 big blinds, the fee
    // is the cfg_cost rate of the bracket the amount falls in (rounded up), more than the room's max
    // carry cannot be bought, and more than the player's max buy asks the owner (ApplyMaxBuy_Req)
    // and buys once the owner agrees.
    [Fact]
    public void BuyPanelAmountFeeAndMaxBuyRule()
    {
        GameSession game = AtTable();
        const string panel = Table + "AddBet/";
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        // The panel opens with 0 bought of the player's 2,000 max buy.
        Assert.Contains("AddBet/CurrOrMax  \"当前/总带入：0/2,000\"", game.WaitFor("AddBet/BuyNum"));
        // Room 123456: 5/10, min carry 50 big blinds, max carry 4000; the player's max buy is 2000.
        // Drag (the slider is 480 wide, 9 steps), amount, fee, tip, button.
        (int, string, string, string, string)[] steps =
        {
            (0, "500", "25", null, "确定"),
            (180, "2,000", "100", null, "确定"),
            (60, "2,500", "100", "超过最大买入筹码，将通知房主确认，房主确认后才会购买筹码", "申请"),
            (300, "4,500", "180", "超过最大携带不能购买", "确定"),
            (-240, "2,500", "100", "超过最大买入筹码，将通知房主确认，房主确认后才会购买筹码", "申请"),
        };
        // Drags add up. Step s buys (s + 1) x 500, and 180 px is 3 steps of 480 / 9 = 53.3 px,
        // giving 2,000. A further 60 px makes 240 px, step 4, 2,500. A further 300 px stops at the
        // end, step 8, 4,500, which is over the 4,000 max carry. Dragging back 240 px returns to
        // 2,500.
        foreach ((int drag, string amount, string fee, string tip, string button) in steps)
        {
            // A drag of 0 checks the panel as it opened.
            if (drag != 0)
            {
                game.Drag(panel + "Slider", drag, 0);
            }
            string shown = game.Show();
            Assert.Contains("AddBet/BuyNum  \"" + amount + "\"", shown);
            Assert.Contains("AddBet/Fee  \"服务费:" + fee + "\"", shown);
            Assert.Contains("AddBet/BtnSure/Label  \"" + button + "\"", shown);
            if (tip == null)
            {
                Assert.DoesNotContain("AddBet/Tips", shown);
            }
            else
            {
                Assert.Contains("AddBet/Tips  \"" + tip + "\"", shown);
            }
        }

        // At 2,500 the button asks the owner rather than buying.
        game.Click(panel + "BtnSure");
        Assert.Contains("\"newMax\":2500", game.WaitForRequest("ApplyMaxBuy_Req"));
        // Nothing is bought until the owner agrees.
        Assert.Empty(StandIns.Game.Requests("BuyJettons_Req"));
        game.WaitFor("UIMessageBox/Content  \"房主同意了你的总带入申请，是否带入2500记分牌，并立即入座？\"");
        game.Click("Camera/Anchor_Center_Up/UIMessageBox/BtnOk");
        string buy = game.WaitForRequest("BuyJettons_Req");
        Assert.Contains("\"num\":2500", buy);
        Assert.Contains("\"position\":2", buy);
    }

    [Fact]
    public void DroppedConnectionInARoomReconnectsAndEntersTheRoomAgain()
    {
        GameSession game = Joined("135790");
        game.WaitForRequest("Login_Req", 2);
        // The session enters the room again with the code it joined by.
        Assert.Contains("\"invitation_code\":135790", game.WaitForRequest("EnterRoom_Req", 2));
        game.Wait(1f);
        string shown = game.Show();
        Assert.Contains("UIGame/RoomNum  \"房间号：135790\"", shown);
        Assert.Contains("UIGame/RoomName  \"老王的私局\"", shown);
        Assert.DoesNotContain("网络连接已经断开", shown);
        Assert.DoesNotContain("UILobby", shown);
    }
}
