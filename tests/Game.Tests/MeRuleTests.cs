using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules the Me centre rests on: the analysis figures and styles, the pinyin A-Z groups of the
// remark book, the titles of one game's statistics with their tie-breaks, the career progress, and
// the records' filters and month bars. Those read from views run in the program as the host starts
// it, fed with records as the server's replies bring them.
[Collection("Start")]
public class MeRuleTests
{
    private const string Me = "Camera/Anchor_Center/UIMe/";

    // A GameProtocol message of the session's program, from its json.
    private static object Proto(GameSession game, string type, string json)
    {
        // Deserialized into the program's own type, so the object can be handed to its forms.
        return JsonSerializer.Deserialize(json, game.Game.GetType("GameProtocol." + type));
    }

    private static object Form(GameSession game, string name)
    {
        // Static generic UIFormManager.GetForm<T>() called with no arguments.
        return game.Game.GetType("UIFormManager").GetMethod("GetForm").MakeGenericMethod(game.Game.GetType(name)).Invoke(null, null);
    }

    private static void Call(object o, string method, params object[] args)
    {
        o.GetType().GetMethod(method).Invoke(o, args);
    }

    // Logged in, on the page that the Me tab's button opens, once it shows the text.
    private static GameSession MePage(string button, string text)
    {
        GameSession game = GameSession.LoggedIn();
        game.Click("Camera/Anchor_Center/UILobby/Tabs/Mine");
        game.Click("Camera/Anchor_Center/UILobby/Mine/UISubMe/Buttons/" + button);
        game.WaitFor(text);
        return game;
    }

    // The analysis page of a player with these exploits, as GetOtherInfo_Res brings it, once its
    // figures have counted up (those shown before first end their count).
    private static string Analysis(GameSession game, object form, string exploits)
    {
        // Lets the count-up of the figures already shown end before ClearData.
        game.Wait(1.2f);
        Call(form, "ClearData");
        Call(form, "SetAnalysisData", Proto(game, "RoleInfo", "{\"roleid\": 10011, \"rolebaseinfo\": {\"name\": \"小李\", \"city\": 101}, \"roleexploits\": " + exploits + "}"));
        game.Wait(1.2f);   // 入池率与胜率用 1 秒走到位
        return game.Show();
    }

    [Fact]
    public void StylesClassifyVpipPfrAndAfAtTheirBounds()
    {
        // VPIP bounds: 0 is NONE, up to 14 VERY_TIGHT, 15 to 29 TIGHT, 30 LOOSE, 45 VERY_LOSSE.
        Assert.Equal(new[] { ANALYSIS_VPIP_TYPE.NONE, ANALYSIS_VPIP_TYPE.VERY_TIGHT, ANALYSIS_VPIP_TYPE.TIGHT, ANALYSIS_VPIP_TYPE.TIGHT, ANALYSIS_VPIP_TYPE.LOOSE, ANALYSIS_VPIP_TYPE.VERY_LOSSE },
            new[] { 0, 14, 15, 29, 30, 45 }.Select(UIAnalysisStyle.AnalysisVPIP));
        // PFR 过半的 VPIP 才算凶；VPIP 30 起算松
        Assert.Equal(ANALYSIS_PFR_TYPE.TAG, UIAnalysisStyle.AnalysisPFR(15, 29));
        // 14 of 28 is exactly half, not over it, so the style is not aggressive.
        Assert.Equal(ANALYSIS_PFR_TYPE.TW, UIAnalysisStyle.AnalysisPFR(14, 28));
        Assert.Equal(ANALYSIS_PFR_TYPE.LAG, UIAnalysisStyle.AnalysisPFR(16, 30));
        // 20 of 40 is half again, and VPIP 40 is loose, so LW.
        Assert.Equal(ANALYSIS_PFR_TYPE.LW, UIAnalysisStyle.AnalysisPFR(20, 40));
        // AF below 1.4 is WEAK, 1.4 up to below 4 NORMAL, 4 and above AGGRESSIVE.
        Assert.Equal(new[] { ANALYSIS_AF_TYPE.WEAK, ANALYSIS_AF_TYPE.NORMAL, ANALYSIS_AF_TYPE.NORMAL, ANALYSIS_AF_TYPE.AGGRESSIVE },
            new[] { 1.39f, 1.4f, 3.99f, 4f }.Select(UIAnalysisStyle.AnalysisAF));
    }

    [Fact]
    public void AnalysisFiguresNeedAHundredHandsForR100AndSilverVipForTheExtraFigures()
    {
        GameSession game = MePage("BtnAnalysis", "UIAnalysis/Detail/WR  \"45%\"");
        object form = Form(game, "UIAnalysis");
        const string Vip = "UIAnalysis/Detail/Vip/";
        string shown = Analysis(game, form, "{\"tg\": 4, \"th\": 90, \"vph\": 30, \"wh\": 0, \"pbh\": 9, \"tb\": 4000, \"tr\": -1300, \"bn\": 7, \"rn\": 0, \"cn\": 10}");
        // 30 of 90 hands is 33%; WR is 0% because wh is 0.
        Assert.Contains("UIAnalysis/Detail/VPIP  \"33%\"", shown);
        Assert.Contains("UIAnalysis/Detail/WR  \"0%\"", shown);
        // R100 needs 100 hands; 90 hands show "-".
        Assert.Contains(Vip + "R100  \"-\"", shown);
        Assert.Contains(Vip + "TR  \"-1300\"", shown);
        // AR = tr / tg = -1300 / 4 = -325; AB = tb / tg = 4000 / 4 = 1000.
        Assert.Contains(Vip + "AR  \"-325\"", shown);
        Assert.Contains(Vip + "AB  \"1000\"", shown);
        // PFR = pbh / th = 9 / 90 = 10%; AF = (bn + rn) / cn = (7 + 0) / 10 = 0.7.
        Assert.Contains(Vip + "PFR  \"10%\"", shown);
        Assert.Contains(Vip + "AF  \"0.7\"", shown);
        // 不玩不算：没有手数就没有入池率，没有入池就没有胜率
        shown = Analysis(game, form, "{\"tg\": 0, \"th\": 0}");
        Assert.Contains("UIAnalysis/Detail/VPIP  \"-\"", shown);
        Assert.Contains(Vip + "AB  \"-\"", shown);
        Assert.Contains(Vip + "AF  \"-\"", shown);

        // 普通会员（201）只看得到总局数、总手数、入池率、胜率
        object main = game.Game.GetType("Singleton`1").MakeGenericType(game.Game.GetType("PlayerMain")).GetProperty("Instance").GetValue(null);
        object role = main.GetType().GetProperty("MainRole").GetValue(main);
        object treasure = role.GetType().GetProperty("roletreasure").GetValue(role);
        // Set on the main role's treasure, so the next page is drawn for a 201 member.
        treasure.GetType().GetProperty("vip").SetValue(treasure, 201);
        shown = Analysis(game, form, "{\"tg\": 120, \"th\": 3200, \"vph\": 896, \"wh\": 400, \"pbh\": 512, \"wg\": 40, \"tr\": 48000, \"bn\": 320, \"rn\": 160, \"cn\": 200}");
        // 896 of 3200 hands is 28%.
        Assert.Contains("UIAnalysis/Detail/VPIP  \"28%\"", shown);
        // All eight figures under Vip show "-", although the record carries their data.
        Assert.Equal(8, Regex.Matches(shown, "UIAnalysis/Detail/Vip/\\w+  \"-\"").Count);
    }

    [Fact]
    public void CareerProgressCountsFromTheLastTitleReached()
    {
        GameSession game = MePage("BtnAnalysis", "UIAnalysis/Detail/WR  \"45%\"");
        object form = Form(game, "UIAnalysis");
        const string Row = "UIAnalysis/Career/Scroll/Grid/";
        Func<int, string> career = hands =>
        {
            // Only th is given; the career rows read from hands alone.
            Analysis(game, form, "{\"th\": " + hands + "}");
            Call(form, "OnClickCheckCareer");
            game.Wait(0.1f);
            return game.Show();
        };
        string shown = career(0);
        Assert.Contains(Row + "0000Item(Clone)/Doing/Label  \"0%\"", shown);
        Assert.DoesNotContain("0001Item(Clone)", shown);
        shown = career(100);
        Assert.Contains(Row + "0000Item(Clone)/State  \"已达成!\"", shown);
        Assert.Contains(Row + "0001Item(Clone)/Doing/Label  \"0%\"", shown);
        // 100 手之后按 100 到 500 手算进度
        shown = career(300);
        // (300 - 100) / (500 - 100) = 50%.
        Assert.Contains(Row + "0001Item(Clone)/Doing/Label  \"50%\"", shown);
        Assert.Contains("UIAnalysis/Detail/Career  \"新手\"", shown);
        shown = career(50000);
        // At 50000 hands all six titles are reached and no progress row is left.
        Assert.Equal(6, Regex.Matches(shown, "Item\\(Clone\\)/State  \"已达成!\"").Count);
        Assert.DoesNotContain("Doing/Label", shown);
        Assert.Contains("UIAnalysis/Detail/Career  \"传奇\"", shown);
    }

    // The four titles of one game's statistics for these players ("name/result/buy/hands").
    private static string[] Titles(GameSession game, object form, params string[] players)
    {
        // Role ids run from 20001 in the order given; each player string splits into its four
        // fields.
        string roles = string.Join(", ", players.Select((p, i) => p.Split('/')).Select((p, i) => string.Format(
            "{{\"roleid\": {0}, \"rolename\": \"{1}\", \"result\": {2}, \"buy\": {3}, \"hand\": {4}}}", 20001 + i, p[0], p[1], p[2], p[3])));
        Call(form, "SetInfo", Proto(game, "RoomRecord", "{\"roomname\": \"规则局\", \"roleinfo\": [" + roles + "]}"));
        game.Wait(0.1f);
        string shown = game.Show();
        // Group 1 is the shown name; a missing title gives an empty string.
        return new[] { "Shark", "BigFish", "Tyrant", "Worker" }.Select(t => Regex.Match(shown, "UIStatistics/Titles/" + t + "/Name  \"(.*)\"").Groups[1].Value).ToArray();
    }

    [Fact]
    public void StatisticsTitlesBreakTiesByBuyHandsAndResult()
    {
        GameSession game = MePage("BtnHistory", "/RoomName  \"老王的私局\"");
        // The day row's index is found from its room name, not assumed.
        string row = Regex.Match(game.Show(), @"UIMe/(History/Day/Grid/\d+)/RoomName  ""老王的私局""").Groups[1].Value;
        game.Click(Me + row);
        game.WaitFor("UIStatistics/Titles/Shark/Name");
        object form = Form(game, "UIStatistics");
        // 鲨鱼：赢最多，同分时带入少的；大鱼：输最多，同分时手数少的；
        // 土豪：带入最多，同带入时输得多的；人民公仆：手数最多，同手数时输得多的
        Assert.Equal(new[] { "甲", "戊", "戊", "丁" },
            Titles(game, form, "甲/800/1000/50", "乙/800/2000/40", "丙/-300/3000/60", "丁/-700/1000/60", "戊/-700/3000/30"));
        // 大鱼同分同手数时带入多的
        Assert.Equal(new[] { "甲", "丙", "丙", "甲" },
            Titles(game, form, "甲/900/2000/80", "乙/-300/3000/40", "丙/-300/4000/40", "丁/-300/1000/60"));
        // 鲨鱼同分时带入少的；土豪同带入同输赢时手数少的；人民公仆同手数同输赢时带入多的
        Assert.Equal(new[] { "丙", "乙", "乙", "甲" },
            Titles(game, form, "甲/100/3000/50", "乙/100/3000/30", "丙/100/1000/50"));
        // When every result is 0, every title reads 不分胜负.
        Assert.Equal(Enumerable.Repeat("不分胜负", 4), Titles(game, form, "甲/0/1000/10", "乙/0/1000/10"));
        // A lone player takes all four titles.
        Assert.Equal(Enumerable.Repeat("甲", 4), Titles(game, form, "甲/-50/1000/10"));
    }

    // The widths of the month row's bars (Texas first), and what `show` prints of them.
    private static int[] Bars(GameSession game, string month)
    {
        // Host is loaded from the program's own load context, so Find and the UI types match those
        // the program uses.
        AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(game.Game);
        object grid = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host").GetMethod("Find").Invoke(null, new object[] { Me + "History/Month/Table/" + month + "/Grid" });
        object transform = grid.GetType().GetProperty("transform").GetValue(grid);
        Type bar = game.Game.GetType("UIMe_HistoryProfitLoss");
        List<int> widths = new List<int>();
        for (int i = 0; i < (int)transform.GetType().GetProperty("childCount").GetValue(transform); i++)
        {
            object child = transform.GetType().GetMethod("GetChild").Invoke(transform, new object[] { i });
            object go = child.GetType().GetProperty("gameObject").GetValue(child);
            object item = go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { bar });
            // Inactive children are skipped, so only shown bars are counted.
            if ((bool)go.GetType().GetProperty("activeSelf").GetValue(go))
            {
                object line = bar.GetField("us_Line").GetValue(item);
                widths.Add((int)line.GetType().GetProperty("width").GetValue(line));
            }
        }
        return widths.ToArray();
    }

    [Fact]
    public void MonthBarsScaleToTheBiggestProfitAndTheFiltersCanLeaveNoGame()
    {
        GameSession game = MePage("BtnHistory", "/RoomName  \"老王的私局\"");
        object history = FindHistory(game);

        // 7 天：只剩别人开的、只看没打的局时，“我创建的”“我玩过的”都为空
        Call(history, "OnPush", Proto(game, "GetHistoryRecord_Res", "{\"record\": [{\"id\": 1, \"time\": 1790000000, \"room_name\": \"观战局\", \"hands\": 0, \"ho_id\": 10011}]}"), 1);
        // The only record has 0 hands, so no row is listed and the none-data text shows.
        string shown = game.WaitFor("UIMe/History/NoneData  \"暂无战绩\"");
        Assert.DoesNotContain("History/Day/Grid/", shown);
        Call(history, "OnPush", Proto(game, "GetHistoryRecord_Res", "{\"record\": [{\"id\": 1, \"time\": 1790000000, \"room_name\": \"观战局\", \"hands\": 0, \"ho_id\": 10011}, {\"id\": 2, \"time\": 1790003600, \"room_name\": \"打过的局\", \"hands\": 5, \"ho_id\": 10011}]}"), 2);
        shown = game.WaitFor("/RoomName  \"打过的局\"");
        // Once a played record comes, the 0-hand record is still left out.
        Assert.DoesNotContain("观战局", shown);

        // 往月：条长 40 + 232 × |盈亏| / 最大盈亏（至少按 10000 算），奥马哈是 PLO 与 NLO 之和
        game.Click(Me + "History/Switch");
        game.WaitFor("Table/797389/Month  \"11\"");
        // 272 = 40 + 232: the biggest profit gets the full length.
        Assert.Equal(new[] { 272, 93 }, Bars(game, "797389"));
        Call(history, "OnOldMonthPush", Proto(game, "GetRoleHistoryRecordGeneral_Res", "{\"info\": [{\"year\": 2026, \"month\": 9, \"games_holdem\": 2, \"hands_holdem\": 100, \"profit_holdem\": 2500, "
            + "\"games_plo\": 1, \"hands_plo\": 60, \"profit_plo\": -800, \"games_nlo\": 1, \"hands_nlo\": 39, \"profit_nlo\": 300}, {\"year\": 2026, \"month\": 8, \"games_nlo\": 1, \"hands_nlo\": 200, \"profit_nlo\": -1000}]}"));
        shown = game.WaitFor("Table/797391/Month  \"9\"");
        // Texas 2500 against the 10000 floor: 40 + 232 × 2500 / 10000 = 98; Omaha |-800 + 300| =
        // 500 gives 40 + 11.6, shown as 51.
        Assert.Equal(new[] { 98, 51 }, Bars(game, "797391"));
        Assert.Contains("Table/797391/Grid/Bar(Clone)/PerHundred  \"+2500\"", shown);
        // Omaha hands are 60 + 39 = 99.
        Assert.Contains("Table/797391/Grid/Bar(Clone)/Hands  \"99手\"", shown);
        // Texas's 2500 over 100 hands is +2500 per hundred; Omaha's 99 hands show "-".
        Assert.Contains("Table/797391/Grid/Bar(Clone)/PerHundred  \"-\"", shown);
        // NLO alone: 40 + 232 × 1000 / 10000 = 63.2, shown as 63; -1000 over 200 hands is -500 per
        // hundred.
        Assert.Equal(new[] { 63 }, Bars(game, "797392"));
        Assert.Contains("Table/797392/Grid/Bar(Clone)/PerHundred  \"-500\"", shown);
        // The pushed months replace the table, so the earlier month's row is gone.
        Assert.DoesNotContain("797389", shown);
    }

    private static object FindHistory(GameSession game)
    {
        // UnityEngine.Object taken from the program's load context, so FindObjectOfType searches
        // the program's scene.
        Type unityObject = AssemblyLoadContext.GetLoadContext(game.Game).LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Object");
        return unityObject.GetMethod("FindObjectOfType", new[] { typeof(Type) }).Invoke(null, new object[] { game.Game.GetType("UIMe_History") });
    }
}

// The remark book's pinyin A-Z groups (UIRemarks.AddFrendInList over Chinese2Spell) and their order.
[Collection("Statics")]
public class RemarkGroupTests
{
    [Fact]
    public void RemarksGoToTheLetterOfTheirPinyinAndSortWithinIt()
    {
        UIRemarks book = new GameObject("UIRemarks").AddComponent<UIRemarks>();
        foreach (string letter in FriendMgr.A_Z)
        {
            // Every letter's list is made before any remark is added.
            book.MailList[letter] = new List<FrendRemarks>();
        }
        string[] remarks = { "张三", "吕布", "Tom", "tina", "8号位", "", "Édith", "阿强", "阿杰" };
        for (int i = 0; i < remarks.Length; i++)
        {
            book.AddFrendInList(10000 + i, new GameProtocol.Remarks { remarks = remarks[i] });
        }
        Func<string, string[]> group = letter => book.GetFrendList(letter).Select(f => f.mRemark).ToArray();
        Assert.Equal(new[] { "张三" }, group("Z"));
        Assert.Equal(new[] { "吕布" }, group("L"));
        // 拉丁字母不分大小写；数字、空备注和拼音表外的字归 #
        Assert.Equal(new[] { "Tom", "tina" }, group("T"));
        Assert.Equal(new[] { "8号位", "", "Édith" }, group("#"));
        List<FrendRemarks> a = book.GetFrendList("A");
        // Sorted with the book's comparer: pinyin AJ comes before AQ.
        a.Sort(book.CompareTo);
        Assert.Equal(new[] { "阿杰", "阿强" }, a.Select(f => f.mRemark));
        Assert.Equal(new[] { "AJ", "AQ" }, a.Select(f => f.mPinying));
        // Each remark lands in exactly one group, none lost and none doubled.
        Assert.Equal(remarks.Length, FriendMgr.A_Z.Sum(l => book.GetFrendList(l).Count));
    }
}
