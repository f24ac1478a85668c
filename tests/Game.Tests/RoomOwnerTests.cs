using System.Text.RegularExpressions;
using Xunit;

// The room owner's controls, through the program as the host starts it, with the stand-ins in
// process. The script's rooms (Hold'em 10/20, 阿强 at seat 3 and 小钱 at seat 5): the player's own
// 151001 (not started), 151002 (running, max buy 4,000: the owner's buttons, the blacklist, the
// setup) and 151006 (running: 阿强 asks for a higher max buy); 阿强's 151003 (left unstarted for
// half an hour), 151004 (he dissolves it) and 151005 (he bans and lifts the player's bans in turn,
// the player seated at seat 1).
[Collection("Start")]
public class RoomOwnerTests
{
    private const string Table = "Camera/Anchor_Center/UIGame/";
    private const string Info = Table + "RoomInfo/Info/";
    private const string Owner = Info + "Owner/";
    /// <summary>
    /// The two spaces part a node's path from its shown text in the dump.
    /// </summary>
    private const string Msg = "UIInfoMsg/List/Item(Clone)/Label  ";
    private const string Box = "Camera/Anchor_Center_Up/UIMessageBox/";

    // At the table of the room with the code, its room info panel open.
    private static GameSession InfoOpen(string code)
    {
        GameSession game = HandTests.Joined(code);
        game.Click(Table + "RoomInfoBG");
        // Waiting for Name makes sure the panel is up before the owner's buttons are clicked.
        game.WaitFor(Info + "Name");
        return game;
    }

    [Fact]
    public void StartingTheGameSendsOperStartAndHidesTheStartButtonAndTheDissolveCountdown()
    {
        GameSession game = HandTests.Joined("151001");
        // 24 or 25 minutes are both accepted, in case a minute boundary is crossed before the
        // check.
        Assert.Matches("UIGame/BasePot  \"房主未开始牌局，房间即将自动解散：2[45]:[0-9]{2}\"", game.Show());
        game.Click(Table + "BtnBegin");
        Assert.Contains("\"oper\":\"START\"", game.WaitForRequest("HouseOwnerOper_Req"));
        string shown = game.WaitFor(Msg + "\"游戏开始，祝你好运。\"");
        Assert.DoesNotContain("UIGame/BtnBegin", shown);
        Assert.DoesNotContain("UIGame/BasePot", shown);
    }

    [Fact]
    public void ARoomLeftUnstartedIsClosedByTheServerWithItsBox()
    {
        GameSession game = HandTests.Joined("151003");
        // Only seconds remain, so the server's close comes shortly after the join.
        Assert.Matches("UIGame/BasePot  \"房主未开始牌局，房间即将自动解散：00:[01][0-9]\"", game.Show());
        Assert.Contains("WaitBegin/Label  \"等待房主开始\"", game.Show());
        string shown = game.WaitFor(Box + "Content  \"长时间未开始，房间强制解散\"");
        Assert.DoesNotContain("Anchor_Center/UIGame", shown);
    }

    [Fact]
    public void PausingAndResumingDealingFlipsTheTableAndTheButton()
    {
        GameSession game = InfoOpen("151002");
        Assert.Contains(Owner + "BtnStopDeal/Label  \"暂停发牌\"", game.Show());
        game.Click(Owner + "BtnStopDeal");
        Assert.Contains("\"oper\":\"STOP\"", game.WaitForRequest("HouseOwnerOper_Req"));
        string shown = game.WaitFor(Owner + "BtnStopDeal/Label  \"继续发牌\"");
        Assert.Contains("UIGame/WaitBegin/Label  \"房主已暂停发牌\"", shown);
        game.Click(Owner + "BtnStopDeal");
        // The 2 waits for the second HouseOwnerOper_Req of the session; the first was STOP.
        Assert.Contains("\"oper\":\"RESUME\"", game.WaitForRequest("HouseOwnerOper_Req", 2));
        shown = game.WaitFor(Owner + "BtnStopDeal/Label  \"暂停发牌\"");
        Assert.DoesNotContain("UIGame/WaitBegin", shown);
    }

    [Fact]
    public void DissolvingFromTheMenuClosesTheTableAndTheOwnersPushClosesItForTheOthers()
    {
        // The menu offers it before the start only.
        GameSession game = HandTests.Joined("151001");
        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/Dissolve");
        Assert.Contains(Box + "Content  \"确定解散当前牌局？\"", game.Show());
        game.Click(Box + "BtnOk");
        Assert.Contains("\"oper\":\"DISBAND\"", game.WaitForRequest("HouseOwnerOper_Req"));
        game.WaitFor("UILobby/Tabs");
        Assert.DoesNotContain("Anchor_Center/UIGame", game.Show());

        // In 阿强's room the player sits at seat 1 when he dissolves it.
        game = HandTests.Joined("151004");
        string shown = game.WaitFor(Msg + "\"房主已经解散牌局\"");
        Assert.DoesNotContain("Anchor_Center/UIGame", shown);
    }

    [Fact]
    public void MutingTheRoomFlipsTheChatSwitchAndMutingAPlayerPutsHimOnTheChatBlacklist()
    {
        GameSession game = InfoOpen("151002");
        Assert.Contains(Owner + "BtnNotChat/Label  \"禁止聊天\"", game.Show());
        game.Click(Owner + "BtnNotChat");
        Assert.Contains("\"oper\":\"VOICE_OFF\"", game.WaitForRequest("HouseOwnerOper_Req"));
        game.WaitFor(Owner + "BtnNotChat/Label  \"恢复聊天\"");
        game.Click(Owner + "BtnNotChat");
        Assert.Contains("\"oper\":\"VOICE_ON\"", game.WaitForRequest("HouseOwnerOper_Req", 2));
        game.WaitFor(Owner + "BtnNotChat/Label  \"禁止聊天\"");
        game.Click(Table + "RoomInfo/BtnClose");

        // 阿强's card: the owner's buttons; chat banned, he stays seated.
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        game.WaitFor(Table + "OtherRoleInfo/Btns/BtnLimitChat/Label  \"禁止聊天\"");
        game.Click(Table + "OtherRoleInfo/Btns/BtnLimitChat");
        // Ban 4 is the chat bit; his seat is kept.
        Assert.Contains("\"ban\":4,\"roleid\":10002", game.WaitForRequest("InsertBlackList_Req"));
        game.WaitFor(Msg + "\"操作成功\"");
        game.Click(Table + "RoomInfoBG");
        game.Click(Owner + "BtnBlackList");
        // The blacklist's tabs count each bit apart: one chat ban, no seat ban.
        string shown = game.WaitFor("Grid/2btnTalk/Type  \"禁止聊天(1)\"");
        Assert.Contains("Grid/1btnSitDown/Type  \"禁止入座(0)\"", shown);
        Assert.Contains("Player03/PlayerInfo03/Name  \"阿强\"", shown);
    }

    [Fact]
    public void LockingTheRoomShowsTheLockAndAStrangersRequestIsAgreedFromThePokerNews()
    {
        GameSession game = InfoOpen("151002");
        game.Click(Owner + "BtnStrangerLimit");
        Assert.Contains(Box + "Content  \"是否锁定房间？\"", game.Show());
        game.Click(Box + "BtnOk");
        Assert.Contains("\"oper\":\"STRANGER_OFF\"", game.WaitForRequest("HouseOwnerOper_Req"));
        string shown = game.WaitFor(Owner + "BtnStrangerLimit/Label  \"关闭陌生人限制\"");
        Assert.Contains("UIGame/RoomNum/Lock  sprite room_lock", shown);
        game.Click(Table + "RoomInfo/BtnClose");

        // 路人乙 asks to enter: the task button counts him besides 小周's request from the login.
        game.WaitFor("UIGame/BtnTask/Num  \"2\"");
        game.Click(Table + "BtnTask");
        shown = game.WaitFor("路人乙");
        // The grid's row names aren't fixed, so the row is taken from the dump as the one whose
        // Info names 路人乙.
        string row = Regex.Match(shown, "UIPokerNews/List/Grid/(\\w+)/Info  \"[^\"]*路人乙").Groups[1].Value;
        game.Click("Camera/Anchor_Center/UIPokerNews/List/Grid/" + row + "/Buttons/BtnAgree");
        // The answer carries the room's id, 71511, not the code the player typed.
        Assert.Contains("\"code\":0,\"applyer_id\":10007,\"room_id\":71511", game.WaitForRequest("ApplyEnterRoom_Res"));
        Assert.DoesNotContain("Grid/" + row + "/Buttons", game.Show());
    }

    [Fact]
    public void KickingAPlayerClearsHisSeatAndLiftingHisBanFromTheBlacklistSendsTheBanWithoutItsBit()
    {
        GameSession game = HandTests.Joined("151002");
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        game.WaitFor(Table + "OtherRoleInfo/Btns/BtnKickOut/Label  \"禁止进入\"");
        game.Click(Table + "OtherRoleInfo/Btns/BtnKickOut");
        // Ban 1 is the enter bit: he is put out of the room and his seat empties.
        Assert.Contains("\"ban\":1,\"roleid\":10002", game.WaitForRequest("InsertBlackList_Req"));
        game.WaitFor("Player03/PlayerInfo03/SitNull  sprite sit_null");
        game.Click(Table + "Panel/Player05/PlayerInfo05");
        game.WaitFor(Table + "OtherRoleInfo/ID  \"ID:10005\"");
        game.Click(Table + "OtherRoleInfo/Btns/BtnLimitSitDown");
        // The second InsertBlackList_Req: ban 2 keeps 小钱 in the room but clears his seat.
        Assert.Contains("\"ban\":2,\"roleid\":10005", game.WaitForRequest("InsertBlackList_Req", 2));
        game.WaitFor("Player05/PlayerInfo05/SitNull  sprite sit_null");

        game.Click(Table + "RoomInfoBG");
        game.Click(Owner + "BtnBlackList");
        string shown = game.WaitFor("Grid/0btnEnter/Type  \"禁止进入(1)\"");
        Assert.Contains("Grid/1btnSitDown/Type  \"禁止入座(1)\"", shown);
        // The enter ban's rows show only after its tab is clicked.
        Assert.DoesNotContain("Grid/0enterItem00", shown);
        game.Click(Table + "RoomInfo/BlackList/Scroll/Grid/0btnEnter");
        Assert.Contains("Grid/0enterItem00/Name  \"阿强\"", game.Show());
        game.Click(Table + "RoomInfo/BlackList/Scroll/Grid/0enterItem00/BtnLift");
        // Lifting 阿强's enter ban sends his mask without bit 1: 1 becomes 0. 小钱's seat ban stays.
        Assert.Contains("\"ban\":0,\"roleid\":10002", game.WaitForRequest("InsertBlackList_Req", 3));
        shown = game.WaitFor("Grid/0btnEnter/Type  \"禁止进入(0)\"");
        Assert.Contains("Grid/1btnSitDown/Type  \"禁止入座(1)\"", shown);
    }

    [Fact]
    public void AMaxBuyRequestIsRaisedFromThePokerNewsAndTheOwnerSetsThePlayersMaxFromHisCard()
    {
        const string Slider = "Camera/Anchor_Center_Up/UIMessageSlider/";
        GameSession game = HandTests.Joined("151006");
        game.WaitFor("UIGame/BtnTask/Num  \"2\"");
        game.Click(Table + "BtnTask");
        // His total is 4,000, so 2,000 more makes 6,000.
        string shown = game.WaitFor("申请再次带入[00ccff]2,000[-]记分牌，总带入提升为:[00ccff]6,000");
        string row = Regex.Match(shown, "UIPokerNews/List/Grid/(\\w+)/Info  \"[^\"]*阿强").Groups[1].Value;
        // Modified: the slider starts at his 6,000 and goes up by the room's minimum buy-in, 1,000.
        game.Click("Camera/Anchor_Center/UIPokerNews/List/Grid/" + row + "/Buttons/BtnModify");
        shown = game.WaitFor(Slider + "Value  \"6,000\"");
        Assert.Contains(Slider + "CurMax  \"4,000\"", shown);
        // One step up: 6,000 + 1,000 = 7,000.
        game.Drag(Slider + "Slider", 22, 0);
        game.WaitFor(Slider + "Value  \"7,000\"");
        game.Click(Slider + "BtnOk");
        Assert.Contains("\"code\":0,\"applyerid\":10002,\"newMax\":7000", game.WaitForRequest("ApplyMaxBuyToHouseOwner_Res"));
        Assert.DoesNotContain("Grid/" + row + "/Buttons", game.Show());
        game.Click("Camera/Anchor_Center/UIPokerNews/BtnBack");

        // His card: his max is now 7,000; the owner sets it to 8,000.
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        game.WaitFor(Table + "OtherRoleInfo/ID  \"ID:10002\"");
        game.Click(Table + "OtherRoleInfo/Btns/BtnMaxBuy");
        // From his card the slider starts one step above his max: 7,000 + 1,000 = 8,000.
        shown = game.WaitFor(Slider + "Value  \"8,000\"");
        Assert.Contains(Slider + "CurMax  \"7,000\"", shown);
        game.Click(Slider + "BtnOk");
        Assert.Contains("\"new_maxbuy\":8000,\"role_id\":10002", game.WaitForRequest("HOSetRoleMaxBuy_Req"));
        game.WaitFor(Msg + "\"操作成功\"");
    }

    [Fact]
    public void SetupSwitchesAndTheMaxBuySliderChangeTheRoomsOptions()
    {
        const string Setup = Table + "RoomInfo/Setup/";
        GameSession game = InfoOpen("151002");
        game.Click(Info + "Straddle");
        Assert.Contains("\"node\":[{\"type\":\"STRADDLE\",\"value\":1}]", game.WaitForRequest("ChangeRoomSetup_Req"));
        string shown = game.WaitFor(Msg + "\"房主已开启强制Straddle\"");
        Assert.Contains(Info + "Straddle  toggle on", shown);
        // The forced straddle is twice the big blind: 2 x 20 = 40.
        Assert.Contains("UIGame/RoomSet  \"盲注：10/20/40\"", shown);
        game.Click(Info + "AutoMuck");
        Assert.Contains("\"node\":[{\"type\":\"AUTO_MUCK\",\"value\":1}]", game.WaitForRequest("ChangeRoomSetup_Req", 2));
        game.WaitFor(Msg + "\"房主已开启自动埋牌\"");

        // The room's max buy is 2 x 100 big blinds: the slider's second step of cfg_times.
        game.Click(Owner + "BtnSetup");
        // The max buy is 2 x 100 x 20 = 4000.
        game.WaitFor(Setup + "TotalBuy/Num  \"4000\"");
        game.Drag(Setup + "TotalBuy", 200, 0);
        game.Drag(Setup + "Ante", 300, 0);
        game.WaitFor(Setup + "TotalBuy/Num  \"10000\"");
        game.Click(Setup + "BtnSubmit");
        // Max buy step 5 is 5 x 100 x 20 = 10,000. Ante 5000 is 5000/10000 of the big blind of 20,
        // which is the 10 shown when the panel is reopened.
        Assert.Contains("\"node\":[{\"type\":\"MAX_BUY\",\"value\":5},{\"type\":\"ANTE\",\"value\":5000}]", game.WaitForRequest("ChangeRoomSetup_Req", 3));
        Assert.Contains(Info + "MaxBuy  \"单人总带入记分牌上限: 10,000\"", game.WaitFor(Msg + "\"房主已修改总带入为：10,000\""));

        // Reopened, the setup stands at what was set: a delay alone changes nothing else.
        game.Click(Owner + "BtnSetup");
        Assert.Contains(Setup + "Ante/Num  \"10\"", game.WaitFor(Setup + "TotalBuy/Num  \"10000\""));
        game.Drag(Setup + "Delay", 50, 0);
        game.Click(Setup + "BtnSubmit");
        game.WaitFor(Msg + "\"房主已延长牌局时间：30分钟\"");
        // Still three: the delay alone sent no ChangeRoomSetup_Req.
        Assert.Equal(3, StandIns.Game.Requests("ChangeRoomSetup_Req").Count);
    }

    [Fact]
    public void ExtendingTheGameSendsOnlyTheDelayForItsDiamondsAndTheTimeGrows()
    {
        const string Setup = Table + "RoomInfo/Setup/";
        GameSession game = InfoOpen("151002");
        game.Click(Owner + "BtnSetup");
        game.Drag(Setup + "Delay", 50, 0);
        string shown = game.WaitFor(Setup + "Delay/Num  \"30分钟\"");
        Assert.Contains(Setup + "Delay/Cost  \"-10\"", shown);
        game.Click(Setup + "BtnSubmit");
        Assert.Contains("\"minute\":30", game.WaitForRequest("HODelayGame_Req"));
        shown = game.WaitFor(Msg + "\"房主已延长牌局时间：30分钟\"");
        // 120 minutes plus the 30 bought gives 150.
        Assert.Contains(Info + "AllTime  \"牌局时间: 150分钟\"", shown);
        // Another room's extension (the script's push for 7004) leaves this room's time.
        game.Wait(2f);
        Assert.Contains(Info + "AllTime  \"牌局时间: 150分钟\"", game.Show());
        // The delay goes only as HODelayGame_Req, never as a setup change.
        Assert.Empty(StandIns.Game.Requests("ChangeRoomSetup_Req"));
    }

    [Fact]
    public void TheRoomInfoPanelShowsTheRoomsSettingsTheRunningTimeAndTheOwnersButtons()
    {
        GameSession game = InfoOpen("151002");
        string shown = game.Show();
        Assert.Contains(Info + "Name  \"老王的房间\"", shown);
        Assert.Contains(Info + "CreateName  \"房主: 德州老王\"", shown);
        Assert.Matches("Info/StartTime  \"开局时间: [0-9]{2}月[0-9]{2}日 [0-9]{2}:[0-9]{2}\"", shown);
        // The room has run 14 or 15 minutes when the panel opens.
        Assert.Matches("Info/CountDown  \"进行时间:00:1[45]:[0-9]{2}\"", shown);
        Assert.Contains(Info + "Blinds  \"盲    注: 10/20\"", shown);
        Assert.Contains(Info + "MinCarry  \"单手最小带入记分牌数量: 1,000\"", shown);
        Assert.Contains(Info + "MaxCarry  \"单手最大带入记分牌数量: 8,000\"", shown);
        Assert.Contains(Info + "MaxBuy  \"单人总带入记分牌上限: 4,000\"", shown);
        Assert.Contains(Info + "AllTime  \"牌局时间: 120分钟\"", shown);
        Assert.Contains(Info + "Straddle  toggle off", shown);
        Assert.Contains(Info + "Voice  toggle on", shown);
        Assert.Contains(Owner + "BtnStrangerLimit/Label  \"开启陌生人限制\"", shown);
        game.Click(Table + "RoomInfo/BtnClose");
        Assert.DoesNotContain("UIGame/RoomInfo", game.Show());
    }

    // RoleInfoInRoom.ban's bits (1 enter, 2 sit, 4 chat): the change between the old and the new
    // mask names the Enum_BlackListOper that the player whose ban it is sees.
    [Fact]
    public void TheChangedBanBitNamesTheBlacklistOperation()
    {
        GameSession game = HandTests.Joined("151005");
        game.WaitFor(Msg + "\"你已经被房主禁止聊天\"");          // 0 -> 4: JZLT
        game.WaitFor(Msg + "\"你已经可以聊天了\"");              // 4 -> 0: HFLT
        game.WaitFor("Player01/PlayerInfo01/SitNull  sprite sit_null");   // 0 -> 2: JZRZ, the seat cleared
        game.WaitFor(Msg + "\"你已经可以入座了\"");              // 2 -> 0: HFRZ
        // Bit 1 is the enter ban, so the player is put out of the room.
        string shown = game.WaitFor(Msg + "\"您已经被房主请离房间\"");    // 0 -> 1: JZJR, out of the room
        Assert.DoesNotContain("Anchor_Center/UIGame", shown);
    }

    // The setup's sliders step through cfg_times: max buy (type 2, x 100 big blinds, -1 no limit)
    // and ante (type 3, in 1/10000 big blinds).
    [Fact]
    public void TheSetupSlidersStepThroughCfgTimes()
    {
        const string Setup = Table + "RoomInfo/Setup/";
        GameSession game = InfoOpen("151002");
        game.Click(Owner + "BtnSetup");
        game.WaitFor(Setup + "TotalBuy/Num  \"4000\"");
        Assert.Contains(Setup + "Ante/Num  \"0\"", game.Show());
        // Each 100 of drag is one step of cfg_times type 2. The steps seen here are 1, 2, 3, 5 and
        // -1, which shows as 无上限. For example, 1 x 100 x 20 = 2000 and 3 x 100 x 20 = 6000.
        foreach ((int dx, string num) in new[] { (-100, "2000"), (200, "6000"), (100, "10000"), (100, "无上限") })
        {
            game.Drag(Setup + "TotalBuy", dx, 0);
            game.WaitFor(Setup + "TotalBuy/Num  \"" + num + "\"");
        }
        // Ante steps in chips are 2, 4, 10 and 20, sent as 1000, 2000, 5000 and 10000
        // ten-thousandths of the big blind of 20.
        foreach ((int dx, string num) in new[] { (100, "2"), (100, "4"), (100, "10"), (100, "20") })
        {
            game.Drag(Setup + "Ante", dx, 0);
            game.WaitFor(Setup + "Ante/Num  \"" + num + "\"");
        }
        game.Click(Setup + "BtnSubmit");
        // -1 means no limit; 10000 is one whole big blind.
        Assert.Contains("\"node\":[{\"type\":\"MAX_BUY\",\"value\":-1},{\"type\":\"ANTE\",\"value\":10000}]", game.WaitForRequest("ChangeRoomSetup_Req"));
    }

    // The delay's diamonds by the room's small blind and the minutes, from cfg_delaygame (10/20:
    // 10 a half hour); the player holds 360.
    [Fact]
    public void TheDelayCostsCfgDelaygamesDiamondsForTheMinutes()
    {
        const string Setup = Table + "RoomInfo/Setup/";
        GameSession game = InfoOpen("151002");
        game.Click(Owner + "BtnSetup");
        game.WaitFor(Setup + "Delay/Num  \"0分钟\"");
        // At 0 minutes no cost is shown.
        Assert.DoesNotContain(Setup + "Delay/Cost", game.Show());
        // Each 50 of drag adds 30 minutes at 10 diamonds per half hour: 120 minutes costs 4 x 10 =
        // 40, and 240 minutes costs 80.
        foreach ((int dx, string min, string cost) in new[] { (50, "30", "-10"), (150, "120", "-40"), (200, "240", "-80") })
        {
            game.Drag(Setup + "Delay", dx, 0);
            string shown = game.WaitFor(Setup + "Delay/Num  \"" + min + "分钟\"");
            Assert.Contains(Setup + "Delay/Cost  \"" + cost + "\"", shown);
            // The cost is only a preview; the player's 360 diamonds don't change before the
            // submit.
            Assert.Contains(Setup + "Delay/Mine  \"360\"", shown);
        }
    }
}
