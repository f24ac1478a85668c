using System.Linq;
using Xunit;

// The room owner's controls, through the program as the host starts it, with the stand-ins in
// process. The script's rooms (Hold'em 10/20, 阿强 at seat 3 and 小钱 at seat 5): the player's own
// 151001 (not started: started or dissolved), 151002 (running, max buy 4,000: the owner's buttons, the blacklist, the
// setup) and 151006 (running: 阿强 asks for a higher max buy); 阿强's 151003 (left unstarted for
// half an hour), 151004 (he dissolves it) and 151005 (he bans and lifts the player's bans in turn).
[Collection("Start")]
public class RoomOwnerTests
{
    private const string Table = "Camera/Anchor_Center/UIGame/";
    private const string Info = Table + "RoomInfo/Info/";
    private const string Owner = Info + "Owner/";
    private const string Msg = "UIInfoMsg/List/Item(Clone)/Label  ";
    private const string Box = "Camera/Anchor_Center_Up/UIMessageBox/";

    // At the table of the room with the code, its room info panel open.
    private static GameSession InfoOpen(string code)
    {
        GameSession game = HandTests.Joined(code);
        game.Click(Table + "RoomInfoBG");
        game.WaitFor(Info + "Name");
        return game;
    }

    [Fact]
    public void StartingTheGameSendsOperStartAndHidesTheStartButtonAndTheDissolveCountdown()
    {
        GameSession game = HandTests.Joined("151001");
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
}
