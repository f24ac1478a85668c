using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

// The table's extras, through the program as the host starts it, with the stand-ins in process. The
// script's rooms (Hold'em 5/10, the player 德州老王): 141001 (back at the table during a hand where
// 阿杰 straddled over 小周's big blind, all in for 8; the player sits at the next hand's straddle
// seat), 141002 (all in with aces against 阿强's kings on the flop: the player buys insurance),
// 141003 (all in with kings against 阿强's aces: the player may squeeze the turn and the river),
// 141004 (the river with 7-2 offsuit in a 2-7 room), 141005 (the turn, 阿强 to bet) and 141006
// (between hands, voice on: 阿强 and 小钱 seated).
[Collection("Start")]
public class TableExtrasTests
{
    private const string Table = "Camera/Anchor_Center/UIGame/";
    private const string Bar = Table + "ActionBarV/";
    private const string Ins = "Camera/Anchor_Center/UIInsurance/";
    private const string Rub = Table + "RubPoker/Item/";
    private const string Info = Table + "OtherRoleInfo/";

    // An object of the session's scene by its path, as the host finds it, or a component on it.
    internal static dynamic Find(GameSession game, string path, string component = null)
    {
        Assembly[] own = AssemblyLoadContext.GetLoadContext(game.Game).Assemblies.ToArray();
        dynamic go = own.First(a => a.GetName().Name == "Host").GetType("Host").GetMethod("Find").Invoke(null, new object[] { path });
        return component == null ? go : go.GetComponent(own.First(a => a.GetName().Name == "NGUI").GetType(component));
    }

    [Fact]
    public void StraddleIsOfferedAtTheNextHandsSeatAfterTheBigBlindAndPostsTwoBigBlindsThere()
    {
        GameSession game = HandTests.Joined("141001");
        // 阿杰's straddle wraps round past the last seat: it is one full raise over the big blind, so
        // the next raise is to 30 although the big blind is all in for only 8.
        object minRaise = game.Game.GetType("AvatarUtility").GetMethod("GetPlayerMinRaiseNum").Invoke(null, new object[] { 7141 });
        Assert.Equal(30, minRaise);

        game.WaitFor("UIGame/Straddle/Label  \"下局straddle\"");
        game.Click(Table + "Straddle");
        game.WaitForRequest("ChooseStraddle_Req");
        game.WaitFor("UIGame/Straddle/Label  \"已参加straddle\"");

        // The next hand: the player posts 20 as the straddle and the action starts at 阿强, after it.
        game.WaitFor("MainPlayer/Info/Status/Label  \"straddle x1\"", 20f);
        Assert.Contains("MainPlayer/Info/Chips  \"1,980\"", game.WaitFor("MainPlayer/Raise/Num  \"20\""));
        Assert.Matches("Player03/PlayerInfo03/CD/Time  \"1[0-9]s\"", game.WaitFor("PlayerInfo03/CD/Time"));
        Assert.DoesNotContain("MainPlayer/Info/CD", game.Show());
    }

    [Fact]
    public void InsuranceIsBoughtOnTheChosenOutsUpToThePotAndPaysWhenAnOutComes()
    {
        GameSession game = HandTests.Joined("141002");
        // The player leads: the buyer's window with 阿强's two kings as outs; no close button, as
        // the strip that reopens it is for the other seats.
        string shown = game.WaitFor("UIInsurance/Outs/Grid/00/Out2  sprite ui_poker_d_013");
        Assert.Contains(Ins + "Outs/Grid/00/Out1  sprite ui_poker_c_013", shown);
        Assert.Contains(Ins + "Odds  \"16\"", shown);
        Assert.DoesNotContain("UIInsurance/BtnClose", shown);
        Assert.DoesNotContain("UIGame/InsuranceStatus", shown);

        game.Click(Ins + "Outs/Grid/00/Out1");
        Assert.Contains("\"lst_outs\":[133]", game.WaitForRequest("InsuranceChangeOuts_Req"));
        Assert.Contains(Ins + "Odds  \"30\"", game.Show());
        game.Click(Ins + "Outs/Grid/00/Out1");
        Assert.Contains("\"lst_outs\":[133,132]", game.WaitForRequest("InsuranceChangeOuts_Req", 2));
        // The slider's end is the cap: 2,010 in the pot pays out at most, 125 at 16 to 1.
        game.Drag(Ins + "Operate/Slider", 480, 0);
        Assert.Contains("\"buy_num\":125", game.WaitForRequest("InsuranceChangeNum_Req"));
        Assert.Contains(Ins + "Pay  \"2,000\"", game.Show());
        game.Click(Ins + "Operate/BtnDelay");
        game.WaitForRequest("InsuranceApplyDelay_Req");
        // More time: the countdown from 20 s to 40 s, the next delay 20.
        Assert.Matches("UIInsurance/Time  \"[34][0-9]s\"", game.WaitFor(Ins + "Operate/BtnDelay/Cost  \"20\""));
        game.Click(Ins + "Operate/BtnBuy");
        Assert.Contains("\"code\":0,\"buy_num\":125", game.WaitForRequest("InsuranceConfirm_Req"));
        shown = game.WaitFor("InsuranceStatus/Status  \"已购买2张OUTS，保费125，预计赔付2,000\"");
        Assert.Contains("InsuranceStatus/Name  \"我~~~\"", shown);

        // 阿强 squeezes the turn: the player looks on as the card's back follows his finger.
        Assert.Contains(Rub + "TempPoker  sprite poker_c_013", game.WaitFor(Rub + "Name  \"阿强 正在搓牌....\""));
        ChatTests.Until(game, () => Find(game, Rub + "Bg").transform.localPosition.y == 90f);
        Assert.Equal(40f, (float)Find(game, Rub + "Bg").transform.localPosition.x);
        // It is his king: the insurance pays 2,000 to the player's empty stack.
        shown = game.WaitFor("InsuranceStatus/Status  \"买中保险，赔付记分牌：2,000\"");
        Assert.DoesNotContain("UIGame/RubPoker/Item", shown);
        Assert.Contains("UIGame/PublicCard/Poker4  sprite ui_poker_c_013", shown);
        game.WaitFor("MainPlayer/Info/Chips  \"2,000\"");

        // On the river 阿强 leads and buys: his choices come as pushes to the player's window.
        Assert.Contains("InsuranceStatus/Name  \"阿强\"", game.WaitFor("InsuranceStatus/Status  \"购买保险中...\""));
        game.WaitFor(Ins + "Outs/Num  \"1\"");
        Assert.Contains(Ins + "Pay  \"1,800\"", game.WaitFor(Ins + "Buy  \"60\""));
        game.WaitFor("InsuranceStatus/Status  \"已购买1张OUTS，保费60，预计赔付1,800\"");
        game.WaitFor("InsuranceStatus/Status  \"未买中保险,结算时将扣除保费\"");
    }

    [Fact]
    public void SqueezingMovesTheCardsBackAndRevealsTheCardAndTheNextRoundOffersItAgain()
    {
        GameSession game = HandTests.Joined("141003");
        string shown = game.WaitFor(Ins + "BtnRub/Label  \"搓牌\"");
        Assert.Contains("UIGame/InsuranceStatus/Name  \"阿强\"", shown);
        game.Click(Ins + "BtnRub");
        game.WaitForRequest("RubApply_Req");
        shown = game.WaitFor("RubPoker/Item/TempPoker  sprite poker_c_005");
        Assert.Contains(Rub + "Name  \"我~~~ 正在搓牌....\"", shown);

        // The finger slides the card's back up (positions go out at most twice a second), and
        // lifted, the back falls into place again.
        game.Press(Rub + "Bg", true);
        game.Drag(Rub + "Bg", 0, 60);
        game.Wait(0.6f);
        game.Drag(Rub + "Bg", 0, 60);
        game.Press(Rub + "Bg", false);
        string[] moves = StandIns.Game.Requests("RubChangeCardPos_Req").Select(r => r.Json).ToArray();
        Assert.Contains(moves, m => Regex.IsMatch(m, "\"x\":0,\"y\":[1-9]"));
        Assert.Contains("\"x\":0,\"y\":0,\"z\":0", moves.Last());
        game.Click(Rub + "BtnOpen");
        game.WaitForRequest("RubShowCard_Req");
        shown = game.WaitFor("UIGame/PublicCard/Poker4  sprite ui_poker_c_005");
        Assert.DoesNotContain("UIGame/RubPoker/Item", shown);

        // The river's insurance: closed and opened again from the strip, it still offers the squeeze.
        game.WaitFor(Ins + "BtnRub/Label  \"搓牌\"");
        game.Click(Ins + "BtnClose");
        Assert.DoesNotContain(Ins, game.Show());
        game.Click(Table + "InsuranceStatus");
        Assert.Contains(Ins + "BtnRub/Label  \"搓牌\"", game.Show());
    }

    [Fact]
    public void DeuceSevenBonusPaysTheWinnerWithSevenTwoFromEachPayer()
    {
        GameSession game = HandTests.Joined("141004");
        HandTests.MyTurn(game, "看牌\\n");
        game.Click(Bar + "BtnCheckOrCall");
        Assert.Equal("CHECK 0", HandTests.Act(game, 1));
        // Two pair wins 310; then 阿强 and 小钱 pay the 2-7 bonus, 10 each.
        string shown = game.WaitFor("MainPlayer/Info/Name  \"+20\"");
        Assert.Contains("UIGame/DeuceSevenAni  sprite deuce_seven", shown);
        Assert.Contains("MainPlayer/Info/Chips  \"2,180\"", shown);
        Assert.Contains("Player03/PlayerInfo03/Name  \"-10\"", shown);
        Assert.Contains("Player03/PlayerInfo03/Chips  \"1,840\"", shown);
        Assert.Contains("Player05/PlayerInfo05/Name  \"-10\"", shown);
        Assert.Contains("Player05/PlayerInfo05/Chips  \"1,980\"", shown);
    }

    [Fact]
    public void AfterFoldingThePlayerSeesTheNextCardTranslucentForItsPrice()
    {
        GameSession game = HandTests.Joined("141005");
        HandTests.MyTurn(game, "跟注\\n40");
        game.Click(Bar + "BtnFold");
        Assert.Equal("FOLD 0", HandTests.Act(game, 1));
        // The river at 5/10 costs 2 diamonds (cfg_morecard).
        string shown = game.WaitFor("CheckNextPokers/Label  \"看看river会发什么牌\"");
        Assert.Contains("CheckNextPokers/Price  \"-2\"", shown);
        Assert.Contains("CheckNextPokers/PriceType  sprite diamond", shown);
        game.Click(Table + "CheckNextPokers");
        Assert.Contains("\"type\":\"RIVER\"", game.WaitForRequest("ShowPubPoker_Req"));
        shown = game.WaitFor("UIGame/PublicCard/Poker5  sprite ui_poker_c_005");
        Assert.Contains("WhoWangCheck/Grid/Who3/Label  \"[00ccff]德州老王[-]想看[00ccff]river[-]会发什么牌\"", shown);
        Assert.DoesNotContain("UIGame/CheckNextPokers", shown);
        Assert.Equal(0.5f, (float)Find(game, Table + "PublicCard/Poker5", "UISprite").alpha);
    }

    [Fact]
    public void ExpressionsPlayOnTheSendersSeat()
    {
        GameSession game = HandTests.Joined("141006");
        game.Click(Table + "Expression");
        Assert.Contains("ExpressionList/Grid/Expression_6  sprite bq_06", game.Show());
        game.Click(Table + "ExpressionList/Grid/Expression_3");
        Assert.Contains("\"id\":3,\"topos\":0,\"type\":1", game.WaitForRequest("ChatInRoom_Req"));
        string shown = game.Show();
        Assert.Matches("MainPlayer/Info/Expression  sprite [1-3]", shown);
        Assert.DoesNotContain("UIGame/ExpressionList", shown);
        Assert.Equal("bq_03(Clone)", (string)Find(game, Table + "MainPlayer/Info/Expression", "UISprite").atlas.name);
        // 阿强 answers with his own: the push plays it on his seat.
        game.WaitFor("PlayerInfo03/Expression  sprite");
        Assert.Equal("bq_05(Clone)", (string)Find(game, Table + "Panel/Player03/PlayerInfo03/Expression", "UISprite").atlas.name);
    }

    [Fact]
    public void ActionsAreThrownAtAPlayerForTheirPriceAndAThrowTheMoneyNoLongerCoversIsRefused()
    {
        GameSession game = HandTests.Joined("141006");
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        Assert.Contains("\"roleid\":10002", game.WaitForRequest("GetOtherInfo_Req"));
        string shown = game.WaitFor(Info + "Action/Grid/Action_6/Price  \"300\"");
        Assert.Contains(Info + "Action/Grid/Action_6/Cost  sprite diamond", shown);
        Assert.Contains(Info + "Action/Grid/Action_1/Cost  sprite gold", shown);
        Assert.Contains(Info + "ID  \"ID:10002\"", shown);
        game.Click(Info + "Action/Grid/Action_6");
        Assert.Contains("\"id\":6,\"topos\":2,\"type\":3", game.WaitForRequest("ChatInRoom_Req"));
        Assert.Contains("UIGame/act_car  sprite", game.Show());

        // Opened again before the car's 300 of the player's 360 diamonds are charged, then thrown
        // again once they are: refused for want of diamonds.
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        game.WaitForRequest("GetOtherInfo_Req", 2);
        // 阿强 throws an egg back at the player.
        game.WaitFor("UIGame/act_egg  sprite");
        game.Click(Info + "Action/Grid/Action_6");
        game.WaitFor("UIInfoMsg/List/Item(Clone)/Label  \"钻石不足\"");
        Assert.Single(StandIns.Game.Requests("ChatInRoom_Req"));
        // Opened once more, the car is greyed.
        game.Click(Info + "BtnClose");
        game.Click(Table + "Panel/Player03/PlayerInfo03");
        game.WaitForRequest("GetOtherInfo_Req", 3);
        game.WaitFor(Info + "Action/Grid/Action_6/Price");
        Assert.False((bool)Find(game, Info + "Action/Grid/Action_6", "UIButton").isEnabled);
        Assert.True((bool)Find(game, Info + "Action/Grid/Action_5", "UIButton").isEnabled);
    }

    [Fact]
    public void AVoiceIsRecordedSentAndPlayedAndAnotherSeatsVoiceIsQueuedAndPlayed()
    {
        GameSession game = HandTests.Joined("141006");
        game.Press(Table + "Speaker", true);
        game.WaitFor("UIGame/Speaking/Label  \"上滑取消发送\"");
        game.Wait(2f);
        game.Press(Table + "Speaker", false);
        string req = game.WaitForRequest("ChatInRoom_Req");
        Assert.Contains("\"type\":2", req);
        byte[] voice = Convert.FromBase64String(Regex.Match(req, "\"voice\":\"([^\"]+)\"").Groups[1].Value);
        Assert.True(ChatAudioRecordCompress.DecompressAudioRaw(new System.IO.MemoryStream(voice), out float[] samples));
        Assert.InRange(samples.Length, 15000, 33075);
        ChatTests.Until(game, () => ChatTests.Played(game).Contains("Recv " + samples.Length));

        // 阿强's voice comes as a push: queued, played, his seat lit while it plays.
        game.WaitFor("PlayerInfo03/FGBlock  sprite game_talk");
        ChatTests.Until(game, () => ChatTests.Played(game).Contains("Recv 11025"));

        // A tap too short to record (2 s after the last) sends nothing and gives the sound back.
        System.Threading.Thread.Sleep(2000);
        Type host = AssemblyLoadContext.GetLoadContext(game.Game).Assemblies.First(a => a.GetName().Name == "Host").GetType("Host");
        host.GetMethod("Press").Invoke(null, new object[] { Table + "Speaker", true });
        host.GetMethod("Press").Invoke(null, new object[] { Table + "Speaker", false });
        Assert.Equal(1f, ChatTests.Engine(game, "AudioListener").GetProperty("volume").GetValue(null));
        Assert.Single(StandIns.Game.Requests("ChatInRoom_Req"));
    }

    [Fact]
    public void TheHelpsInsuranceTabListsTheOddsOfCfgOdds()
    {
        GameSession game = HandTests.Joined("141006");
        game.Click(Table + "BtnMeua");
        game.Click(Table + "Meua/Grid/Help");
        string shown = game.WaitFor("UIHelp/Insurance/List/Grid/odds_20/Outs  \"20+\"");
        Assert.Contains("odds_01/Odds  \"30\"", shown);
        Assert.Contains("odds_01/OmahaOdds  \"31\"", shown);
        Assert.Contains("odds_10/OmahaOdds  \"2.6\"", shown);
        Assert.Contains("odds_19/Line  sprite line", shown);
        Assert.DoesNotContain("odds_20/Line", shown);
        game.Click("Camera/Anchor_Center/UIHelp/Tabs/CardType");
        shown = game.Show();
        Assert.Contains("UIHelp/CardType  sprite help_card_type", shown);
        Assert.DoesNotContain("UIHelp/Insurance/", shown);
    }
}
