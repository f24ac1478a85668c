using System.Text.RegularExpressions;
using Xunit;

// Playing a hand, through the program as the host starts it, with the stand-ins in process. The
// script's rooms: 111222 (Hold'em, 5/10: the player sits at seat 1 with 9,600 chips; 阿强 at seat 3,
// 小钱 at seat 5, the dealer; the player posts the small blind), 444555 (pot-limit Omaha: 小钱 at
// seat 3, 阿强 at seat 5 with 160; the player is the dealer). Frames run at the host's pace, so that
// the game's clock keeps to the stand-ins' clock that times the pushes.
[Collection("Start")]
public class HandTests
{
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Table = "Camera/Anchor_Center/UIGame/";
    /// <summary>
    /// The action bar's paths sit under the table's.
    /// </summary>
    private const string Bar = Table + "ActionBarV/";

    // Logged in and at the table of the room with the code; or started again in an earlier
    // session's folder, whose saved login logs in.
    internal static GameSession Joined(string code, string folder = null)
    {
        GameSession game = GameSession.Start(folder);
        game.AtHostPace();
        // Only a fresh start logs in. A folder from an earlier session logs in by itself.
        if (folder == null)
        {
            game.Login("13800000001", "123456");
        }
        game.WaitFor("UILobby/Find/FindItem/Near/Player");
        game.Click(Lobby + "Tabs/Fast");
        game.Type(Lobby + "Fast/RoomID", code);
        game.Click(Lobby + "Fast/BtnJoin");
        // The shown tree lists each node as its path, two spaces, then a quoted text or "sprite
        // name".
        game.WaitFor("UIGame/RoomNum  \"房间号：" + code + "\"");
        return game;
    }

    // Sitting down at seat 1 (position 0) of the room with the code.
    private static GameSession Seated(string code)
    {
        GameSession game = Joined(code);
        // Seat 1 on screen is position 0 in SitDown_Req.
        game.Click(Table + "Panel/Player01/PlayerInfo01");
        return game;
    }

    // Waits for the player's turn: the bar's check or call button with its label.
    internal static string MyTurn(GameSession game, string checkOrCall)
    {
        // A label's newline is shown as the two characters backslash and n, hence the doubled
        // escape.
        return game.WaitFor("ActionBarV/BtnCheckOrCall/Label  \"" + checkOrCall + "\"");
    }

    // The player's n-th OperGame_Req as "TYPE num".
    internal static string Act(GameSession game, int n)
    {
        string json = game.WaitForRequest("OperGame_Req", n);
        // n counts this session's OperGame_Req from 1.
        return Regex.Match(json, "\"type\":\"(\\w+)\"").Groups[1].Value + " " + Regex.Match(json, "\"num\":(\\d+)").Groups[1].Value;
    }

    [Fact]
    public void HandStartMovesTheDealerAndPostsTheBlindsIntoThePot()
    {
        GameSession game = Seated("111222");
        Assert.Contains("\"pos\":0", game.WaitForRequest("SitDown_Req"));
        // The pot of 15 is the blinds 5 + 10. 9,600 − 5 = 9,595 and 2,000 − 10 = 1,990. The dealer
        // at seat 5 posts nothing.
        string shown = game.WaitFor("UIGame/BasePot  \"底池：15\"");
        Assert.Contains("Player05/Dealer05  sprite dealer", shown);
        Assert.DoesNotContain("MainPlayer/Dealer", shown);
        Assert.Contains("MainPlayer/Raise/Num  \"5\"", shown);
        Assert.Contains("MainPlayer/Info/Chips  \"9,595\"", shown);
        Assert.Contains("Player03/PlayerRaise03/Num  \"10\"", shown);
        Assert.Contains("Player03/PlayerInfo03/Chips  \"1,990\"", shown);
        Assert.Contains("Player05/PlayerInfo05/Chips  \"2,000\"", shown);
        Assert.DoesNotContain("PlayerRaise05", shown);
    }

    [Fact]
    public void HoleCardsAreDealtFaceDownToTheOthersAndFaceUpToThePlayer()
    {
        GameSession game = Seated("111222");
        // The second card is waited for, so the first is already shown. These are the ace and king
        // of hearts.
        string shown = game.WaitFor("MainPlayer/Pocker/Texas/Poker2  sprite ui_poker_c_013");
        Assert.Contains("MainPlayer/Pocker/Texas/Poker1  sprite ui_poker_c_001", shown);
        foreach (string seat in new[] { "Player03/PlayerPocker03", "Player05/PlayerPocker05" })
        {
            shown = game.WaitFor(seat + "/Texas/Poker2  sprite poker_none");
            Assert.Contains(seat + "/Texas/Poker1  sprite poker_none", shown);
            Assert.DoesNotContain(seat + "/Omaha", shown);
        }
        // The first countdown runs on the seat after the big blind; before the flop no hand type shows.
        Assert.Matches("Player05/PlayerInfo05/CD/Time  \"1[0-9]s\"", game.WaitFor("PlayerInfo05/CD/Time"));
        // Before the flop the player's hand type is not shown.
        Assert.DoesNotContain("MainPlayer/TipsPoker", game.Show());
    }

    [Fact]
    public void CountdownRunsOnTheActingSeatAndThePlayersTurnBringsTheBarWithTheTimeBank()
    {
        GameSession game = Seated("111222");
        game.WaitFor("ActionBarV/Presets/Call/Label  \"跟5\"");
        string shown = game.WaitFor("PlayerInfo05/CD/Time  \"1");
        Assert.Matches("PlayerInfo05/CD/Time  \"1[0-9]s\"", shown);
        Assert.Contains("ActionBarV/Presets/Call/Label  \"跟5\"", shown);
        Assert.Contains("ActionBarV/Presets/CheckOrFold/Label  \"弃牌\"", shown);
        Assert.DoesNotContain("ActionBarV/BtnFold", shown);
        Assert.DoesNotContain("UIGame/AddTime", shown);
        Assert.DoesNotContain("MainPlayer/Info/CD", shown);

        MyTurn(game, "跟注\\n5");
        shown = game.WaitFor("MainPlayer/Info/CD/Time");
        Assert.Matches("MainPlayer/Info/CD/Time  \"1[0-5]s\"", shown);
        Assert.DoesNotContain("PlayerInfo05/CD", shown);
        Assert.DoesNotContain("ActionBarV/Presets", shown);
        Assert.DoesNotContain("UIGame/ActionBar/", shown);
        Assert.Contains("ActionBarV/BtnRaise/Label  \"加注\"", shown);
        // The first delay costs nothing and is priced in gold.
        Assert.Contains("UIGame/AddTime/Cost  \"免费\"", shown);
        Assert.Contains("UIGame/AddTime/GoldOrDiamond  sprite gold", shown);
    }

    [Fact]
    public void ActingSendsOperGameAndShowsTheSeatsStatusBetAndTheNextCountdown()
    {
        GameSession game = Seated("111222");
        string shown = MyTurn(game, "跟注\\n5");
        // Before the flop the quick raises are 2, 3 and 4 big blinds.
        Assert.Contains("ActionBarV/Fast1/Label  \"2倍\\n大盲\"", shown);
        Assert.Contains("ActionBarV/Fast3/Num  \"40\"", shown);
        game.Click(Bar + "BtnCheckOrCall");
        // A call sends the chips added, 5, while the seat shows its round total, 10.
        Assert.Equal("CALL 5", Act(game, 1));
        shown = game.WaitFor("MainPlayer/Raise/Num  \"10\"");
        Assert.Contains("MainPlayer/Info/Status/Label  \"跟注\"", shown);
        // 9,595 − 5 = 9,590.
        Assert.Contains("MainPlayer/Info/Chips  \"9,590\"", shown);
        Assert.Matches("PlayerInfo03/CD/Time  \"1[0-9]s\"", game.WaitFor("PlayerInfo03/CD/Time"));

        MyTurn(game, "看牌\\n");
        game.Click(Bar + "BtnCheckOrCall");
        Assert.Equal("CHECK 0", Act(game, 2));
        game.WaitFor("MainPlayer/Info/Status/Label  \"看牌\"");

        // After the flop the quick raises are pot fractions: the pot is 70 and the call 20.
        shown = MyTurn(game, "跟注\\n20");
        // The pot is 70 with a call of 20: 65, 80 and 110 are 20 plus half, 2/3 and all of the pot
        // after the call.
        Assert.Contains("ActionBarV/Fast1/Label  \"1/2\\n底池\"", shown);
        Assert.Contains("ActionBarV/Fast1/Num  \"65\"", shown);
        Assert.Contains("ActionBarV/Fast2/Num  \"80\"", shown);
        Assert.Contains("ActionBarV/Fast3/Num  \"110\"", shown);
        game.Click(Bar + "Fast1");
        Assert.Equal("RAISE 65", Act(game, 3));
        shown = game.WaitFor("MainPlayer/Raise/Num  \"65\"");
        Assert.Contains("MainPlayer/Info/Status/Label  \"加注\"", shown);

        // On the turn the raise button is held and slid up a quarter of the screen (284 px): the
        // top is all in, 282 px the highest step, 142 px half way; letting go raises.
        game.WaitFor("UIGame/PublicCard/Poker4");
        MyTurn(game, "看牌\\n");
        game.Press(Bar + "BtnRaise", true);
        // Dragging 300 px goes past the 284 px top, so the raise is all in.
        game.Drag(Bar + "BtnRaise", 0, 300);
        Assert.Contains("ActionBarV/AddGold/RaiseNum  \"All In\"", game.Show());
        game.Drag(Bar + "BtnRaise", 0, -18);
        Assert.Contains("ActionBarV/AddGold/RaiseNum  \"9,400\"", game.Show());
        game.Drag(Bar + "BtnRaise", 0, -140);
        // At half way the raise is 660.
        Assert.Contains("ActionBarV/AddGold/RaiseNum  \"660\"", game.Show());
        game.Press(Bar + "BtnRaise", false);
        Assert.Equal("RAISE 660", Act(game, 4));
        shown = game.WaitFor("MainPlayer/Raise/Num  \"660\"");
        // 9,600 − 10 − 65 − 660 = 8,865.
        Assert.Contains("MainPlayer/Info/Chips  \"8,865\"", shown);
        Assert.Matches("PlayerInfo05/CD/Time  \"1[0-9]s\"", game.WaitFor("PlayerInfo05/CD/Time"));
    }

    [Fact]
    public void PresetsActWithoutTheBarAndClearWithTheNextDeal()
    {
        GameSession game = Seated("111222");
        game.WaitFor("ActionBarV/Presets/Call/Label  \"跟5\"");
        game.Click(Bar + "Presets/Call");
        Assert.Contains("ActionBarV/Presets/Call  toggle on", game.Show());
        // 小钱 calls, and the player's call goes out by itself.
        Assert.Equal("CALL 5", Act(game, 1));
        // The fold button is absent: the call went out without the bar.
        Assert.DoesNotContain("ActionBarV/BtnFold", game.Show());

        // A preset check for 阿强's turn is cleared by the flop: the bar comes instead.
        game.WaitFor("ActionBarV/Presets/Call/Label  \"看牌\"");
        game.Click(Bar + "Presets/Call");
        string shown = MyTurn(game, "看牌\\n");
        Assert.Contains("UIGame/PublicCard/Poker3", shown);
        game.Wait(1f);
        // The cleared preset check sends nothing, so after a second only the first call has gone
        // out.
        Assert.Single(StandIns.Game.Requests("OperGame_Req"));
    }

    [Fact]
    public void OtherPlayersActionsShowOnTheirSeats()
    {
        GameSession game = Seated("111222");
        string shown = game.WaitFor("PlayerInfo05/Status/Label  \"跟注\"");
        Assert.Contains("Player05/PlayerInfo05/Status  sprite ps-call", shown);
        Assert.Contains("Player05/PlayerInfo05/Chips  \"1,990\"", shown);
        // The pot is 5 + 10 + 10.
        Assert.Contains("UIGame/BasePot  \"底池：25\"", shown);
        Assert.Contains("Player05/PlayerRaise05/Num  \"10\"", game.WaitFor("PlayerRaise05/Num"));

        MyTurn(game, "跟注\\n5");
        game.Click(Bar + "BtnCheckOrCall");
        shown = game.WaitFor("PlayerInfo03/Status/Label  \"看牌\"");
        Assert.Contains("Player03/PlayerInfo03/Status  sprite ps-check", shown);
    }

    [Fact]
    public void TimeBankExtendsTheCountdownAndShowsTheNextCost()
    {
        GameSession game = Seated("111222");
        // 小钱 takes more time: his seat shows it.
        string shown = game.WaitFor("PlayerInfo05/Status/Label  \"延时\"");
        Assert.Contains("Player05/PlayerInfo05/Status  sprite ps-delay", shown);

        MyTurn(game, "跟注\\n5");
        game.Click(Table + "AddTime");
        game.WaitForRequest("ApplyDelay_Req");
        // ApplyDelay_Res gives the new end, 45 s on; the next delay costs 5 diamonds (cfg_delay).
        shown = game.WaitFor("MainPlayer/Info/CD/Time  \"4");
        // The new end is 45 s on, so after the reply the countdown reads 40 to 44 s.
        Assert.Matches("MainPlayer/Info/CD/Time  \"4[0-4]s\"", shown);
        Assert.Contains("UIGame/AddTime/Cost  \"-5\"", shown);
        Assert.Contains("UIGame/AddTime/GoldOrDiamond  sprite diamond", shown);
    }

    [Fact]
    public void ShowingMyCardLiftsItAndMarksItWithTheEye()
    {
        GameSession game = Seated("111222");
        game.WaitFor("MainPlayer/Pocker/Texas/Poker1  sprite ui_poker_c_001");
        Assert.DoesNotContain("Poker1/Eye", game.Show());
        game.Click(Table + "MainPlayer/Pocker/Texas/Poker1");
        // which is 1 for the first hole card.
        Assert.Contains("\"which\":1", game.WaitForRequest("ShowPoker_Req"));
        string shown = game.WaitFor("MainPlayer/Pocker/Texas/Poker1/Eye  sprite eye");
        Assert.DoesNotContain("Poker2/Eye", shown);
    }

    [Fact]
    public void ShowdownNamesTheHandsPaysTheWinnerAndTheNextHandMovesTheDealer()
    {
        GameSession game = Seated("111222");
        MyTurn(game, "跟注\\n5");
        game.Click(Bar + "BtnCheckOrCall");
        MyTurn(game, "看牌\\n");
        game.Click(Bar + "BtnCheckOrCall");
        MyTurn(game, "跟注\\n20");
        game.Click(Bar + "Fast1");
        game.WaitFor("UIGame/PublicCard/Poker4");
        MyTurn(game, "看牌\\n");
        game.Press(Bar + "BtnRaise", true);
        game.Drag(Bar + "BtnRaise", 0, 142);
        game.Press(Bar + "BtnRaise", false);
        game.WaitFor("UIGame/PublicCard/Poker5");
        MyTurn(game, "看牌\\n");
        game.Click(Bar + "BtnCheckOrCall");

        // A flush against 小钱's jacks: the pot of 1,500 comes to the player, 765 more than he put in.
        string shown = game.WaitFor("MainPlayer/Info/Name  \"+765\"");
        // The player put in 10 + 65 + 660 = 735, and so did 小钱. With 阿强's 30 the pot is 1,500.
        // 1,500 − 735 = +765, and 8,865 + 1,500 = 10,365.
        Assert.Contains("MainPlayer/Info/Chips  \"10,365\"", shown);
        Assert.Contains("MainPlayer/TipsPoker  \"同花\"", shown);
        Assert.Contains("PlayerInfo05/Chips  \"对子\"", shown);
        Assert.Contains("PlayerInfo05/ShowPockers/Texas/Poker1  sprite ui_poker_d_011", shown);
        Assert.Contains("PlayerInfo03/Status/Label  \"弃牌\"", shown);
        Assert.DoesNotContain("PlayerInfo03/ShowPockers", shown);
        // 阿强, who folded, shows his nines afterwards.
        shown = game.WaitFor("PlayerInfo03/ShowPockers/Texas/Poker2  sprite ui_poker_a_009");
        // Nines of diamonds and clubs.
        Assert.Contains("PlayerInfo03/ShowPockers/Texas/Poker1  sprite ui_poker_b_009", shown);
        Assert.Contains("PlayerInfo03/Chips  \"对子\"", shown);

        // The next hand: the dealer moves on to the player, 阿强 and 小钱 post the blinds.
        shown = game.WaitFor("MainPlayer/Dealer  sprite dealer");
        Assert.DoesNotContain("Dealer05", shown);
        shown = game.WaitFor("UIGame/BasePot  \"底池：15\"");
        Assert.Contains("Player05/PlayerRaise05/Num  \"10\"", shown);
        // 2,000 − 735 = 1,265, less the big blind of 10.
        Assert.Contains("Player05/PlayerInfo05/Chips  \"1,255\"", shown);
    }

    [Fact]
    public void OmahaBoardAndPotsWithASidePotAfterAShortAllIn()
    {
        GameSession game = Seated("444555");
        string shown = game.WaitFor("MainPlayer/Pocker/Omaha/Poker4  sprite ui_poker_a_007");
        Assert.Contains("UIGame/Insurance  \"限注1倍底池\"", shown);
        foreach (string seat in new[] { "Player03/PlayerPocker03", "Player05/PlayerPocker05" })
        {
            Assert.Contains(seat + "/Omaha/Poker4  sprite poker_none", game.WaitFor(seat + "/Omaha/Poker4"));
        }
        MyTurn(game, "跟注\\n10");
        game.Click(Bar + "BtnCheckOrCall");

        // The flop: the blinds are gathered into the pot and the player's hand type shows.
        shown = game.WaitFor("UIGame/PublicCard/Poker3  sprite ui_poker_b_010");
        // Three seats of 10 each.
        Assert.Contains("UIGame/Pot/Pot1/Num  \"30\"", shown);
        Assert.Contains("MainPlayer/TipsPoker  \"顺子\"", game.WaitFor("MainPlayer/TipsPoker"));
        // 小钱 bets 100, 阿强 is all in for 150: the call is 150, a raise at most the pot.
        game.WaitFor("PlayerInfo05/Status/Label  \"AllIn\"");
        shown = MyTurn(game, "跟注\\n150");
        Assert.Contains("ActionBarV/Fast3/Num  \"580\"", shown);
        // The smallest raise is the all-in plus the last full raise: 250.
        game.Press(Bar + "BtnRaise", true);
        // The first step above the call is 150 + 100 = 250.
        game.Drag(Bar + "BtnRaise", 0, 15);
        Assert.Contains("ActionBarV/AddGold/RaiseNum  \"250\"", game.Show());
        game.Press(Bar + "BtnRaise", false);
        Assert.Equal("RAISE 250", Act(game, 2));

        // The turn: 480 in the main pot (160 each), 200 in the side pot that 阿强 can't win.
        shown = game.WaitFor("UIGame/Pot/Pot2/Num  \"200\"");
        // Each of the three put in 160, making 480. The rest, 100 from each of the other two, is
        // the side pot of 200.
        Assert.Contains("UIGame/Pot/Pot1/Num  \"480\"", shown);
        Assert.Contains("UIGame/PublicCard/Poker4  sprite ui_poker_d_011", game.WaitFor("PublicCard/Poker4  sprite"));
        shown = MyTurn(game, "看牌\\n");
        // Nothing to call, so the top quick raise is the whole 680.
        Assert.Contains("ActionBarV/Fast3/Num  \"680\"", shown);
        game.Click(Bar + "Fast3");
        Assert.Equal("RAISE 680", Act(game, 3));

        // 小钱 folds and shows four jacks; at the showdown 阿强 and the player tie with the same
        // straight and split the main pot; the side pot goes to the player; nothing to 小钱.
        shown = game.WaitFor("PlayerInfo03/ShowPockers/Omaha/Poker2  sprite ui_poker_b_011");
        Assert.Contains("PlayerInfo03/Chips  \"四条\"", shown);
        // The player put in 260 + 680 = 940. He takes half the main pot, 240, and the side pot of
        // 200 + 680 = 880. 1,120 − 940 = +180. For 阿强, 240 − 160 = +80.
        shown = game.WaitFor("MainPlayer/Info/Name  \"+180\"");
        Assert.Contains("MainPlayer/Info/Chips  \"2,180\"", shown);
        Assert.Contains("PlayerInfo05/Name  \"+80\"", shown);
        Assert.Contains("PlayerInfo03/Name  \"小钱\"", shown);
        Assert.Contains("UIGame/PublicCard/Poker5  sprite ui_poker_c_002", shown);
    }

    // Room 777888: the player comes back to his seat during the betting before the flop (blinds
    // posted, 小钱 to act): the table shows his cards, the blinds' pot, 小钱's countdown and the
    // one dealer button. RoomMgr takes the last raise as one big blind, as the hand's broadcast
    // does, so a raise is to 20 at least.
    [Fact]
    public void ReEnteringAHandBeforeTheFlopShowsTheHandAndKeepsTheMinimumRaiseAtTwoBigBlinds()
    {
        GameSession game = Joined("777888");
        string shown = game.WaitFor("MainPlayer/Raise/Num  \"5\"");
        Assert.Contains("MainPlayer/Info/Chips  \"1,995\"", shown);
        Assert.Contains("MainPlayer/Pocker/Texas/Poker1  sprite ui_poker_c_001", shown);
        Assert.Contains("MainPlayer/Pocker/Texas/Poker2  sprite ui_poker_c_013", shown);
        Assert.Contains("UIGame/BasePot  \"底池：15\"", shown);
        Assert.Matches("Player05/PlayerInfo05/CD/Time  \"[1-9]s\"", shown);
        // The regex picks the two path parts before every dealer sprite, and only one may be
        // found.
        Assert.Equal("Player05/Dealer05", Assert.Single(Regex.Matches(shown, @"\w+/\w+(?=  sprite dealer)")).Value);
        object minRaise = game.Game.GetType("AvatarUtility").GetMethod("GetPlayerMinRaiseNum").Invoke(null, new object[] { 7007 });
        Assert.Equal(20, minRaise);
    }
}
