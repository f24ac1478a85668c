using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Club chat, through the program as the host starts it, with the stand-in servers in process. At
// login the game server's script sends PushClubChatHistory for 德州俱乐部 (1001, three unread), and
// the first page of the club's history comes from the stand-in's chat (the script's "ClubChat":
// 25 rows from two days ago).
[Collection("Start")]
public class ChatTests
{
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Chat = "Camera/Anchor_Center/UIClub/Chat/";
    private const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    // Logged in (the club data come with the login), on the lobby's club tab.
    private static GameSession ClubTab(GameSession game)
    {
        // This request follows the login's PushClubChatHistory, so once it has been sent the club
        // rows and their unread counts are in place before the tab opens.
        game.WaitForRequest("GetHistoryChatInClub_Req");
        game.Click(Lobby + "Tabs/Club");
        return game;
    }

    // The path of the lobby's club row that shows the club's name.
    private static string Row(GameSession game, string name)
    {
        // The row's index in the grid is not fixed, so the path is read from the screen. The two
        // spaces separate a path from its shown text.
        Match m = Regex.Match(game.WaitFor("/Name  \"" + name + "\""), @"(UILobby/Club/Club_Have/Scroll/Grid/\d+)/Name  """ + name + "\"");
        return "Camera/Anchor_Center/" + m.Groups[1].Value;
    }

    // 德州俱乐部's chat page with the first page of its history.
    private static GameSession Page(GameSession game)
    {
        game.Click(Row(game, "德州俱乐部"));
        // 早点休息 is the newest row of the history page, so seeing it means the page has loaded.
        game.WaitFor("Text/Label  \"早点休息\"");
        return game;
    }

    // The texts of the chat page's lines (text bubbles, voice lengths, time and system lines) in the
    // order the page sorts them: by the sort key in their names.
    private static string[] Lines(string shown)
    {
        // Keys are parsed as numbers so that keys of different lengths still sort correctly, e.g.
        // 999 before 1000.
        return Regex.Matches(shown, @"UIClub/Chat/List/Lines/(\d+)chat/(?:Text/Label|Audio/Len|Label)  ""(.*)""")
            .OrderBy(m => long.Parse(m.Groups[1].Value)).Select(m => m.Groups[2].Value).ToArray();
    }

    // The path of the line that shows the text.
    private static string Line(string shown, string text)
    {
        // If the text is not shown, the group is empty and the path ends at Lines/.
        return Chat + "List/Lines/" + Regex.Match(shown, @"Lines/(\d+chat)/(?:Text/Label|Audio/Len)  """ + Regex.Escape(text) + "\"").Groups[1].Value;
    }

    private static string ChatFile(GameSession game, int role = 10001, int club = 1001)
    {
        // 10001 is the role that logs in with GameSession.LoggedIn. The file is per role and per
        // club.
        return Path.Combine(game.Folder, "Persistent", "MyData", role.ToString(), "Club", club + ".txt");
    }

    // Runs frames until the test holds (at most 10 s of real time).
    internal static void Until(GameSession game, Func<bool> test)
    {
        for (System.Diagnostics.Stopwatch t = System.Diagnostics.Stopwatch.StartNew(); !test() && t.Elapsed.TotalSeconds < 10;)
        {
            game.Wait(0.1f);
        }
        // The test is checked once more so that a timeout fails with the screen's contents as the
        // message.
        Assert.True(test(), game.Show());
    }

    // The device stand-ins of the session: what the audio sources played, the clipboard.
    internal static Type Engine(GameSession game, string type)
    {
        return AssemblyLoadContext.GetLoadContext(game.Game).Assemblies.First(a => a.GetName().Name == "UnityEngine").GetType("UnityEngine." + type);
    }

    internal static string[] Played(GameSession game)
    {
        IEnumerable played = (IEnumerable)Engine(game, "AudioSource").GetField("Played").GetValue(null);
        // Each entry is the clip's name and its sample count, e.g. "message 0".
        return played.Cast<object>().Select(c => (string)c.GetType().GetProperty("name").GetValue(c) + " " + c.GetType().GetProperty("samples").GetValue(c)).ToArray();
    }

    // Waits until the clock's millisecond is small, so that a sort key made now has a short millisecond part.
    private static void EarlyInTheSecond()
    {
        // At millisecond 7, for example, the key must still be time*1000+7: 13 digits ending in
        // 007. A key built without zero-padding would end in 7 and have only 11 digits.
        while (DateTime.Now.Millisecond >= 50)
        {
            Thread.Sleep(1);
        }
    }

    [Fact]
    public void SendingTextShowsTheBubblesAfterATimeLineAndKeepsTheRecords()
    {
        GameSession game = Page(ClubTab(GameSession.LoggedIn()));
        // 空输入框不发（不把占位文字当消息）；过滤词不发
        game.Click(Chat + "BtnSend");
        game.Type(Chat + "Input", "来作弊吧");
        game.Click(Chat + "BtnSend");
        game.WaitFor("\"有非法字符,请检查后重新输入\"");
        game.Type(Chat + "Input", "今晚八点开局");
        game.Click(Chat + "BtnSend");
        game.Wait(1f);
        game.Type(Chat + "Input", "谁来？");
        game.Click(Chat + "BtnSend");

        game.WaitForRequest("ChatInCLub_Req", 2);
        // Exactly two texts arrive: the empty send and the filtered word never reached the server.
        Assert.Equal(new[] { "今晚八点开局", "谁来？" }, StandIns.Game.Requests("ChatInCLub_Req").Select(r => Regex.Match(r.Json, "\"text\":\"([^\"]*)\"").Groups[1].Value));
        Assert.Contains("{\"club_id\":1001,\"key\":", StandIns.Game.Requests("ChatInCLub_Req")[0].Json);
        string[] lines = Lines(game.WaitFor(Chat + "Input  input \"\""));
        // The history is two days old, so a time line comes before the first new bubble. It is
        // blanked because its hh:mm depends on the clock.
        Assert.Equal(new[] { "早点休息", "", "今晚八点开局", "谁来？" }, lines.Skip(lines.Length - 4).Select(l => Regex.IsMatch(l, @"^\d\d:\d\d$") ? "" : l));
        // Only one time line appears: the second message falls within 180 s of the first.
        Assert.Equal(1, lines.Count(l => Regex.IsMatch(l, @"^\d\d:\d\d$")));
        // ChatInClub_Res 带回服务器时间后，记录追加进俱乐部的聊天文件
        Until(game, () => File.ReadAllText(ChatFile(game)).Contains("^10001^德州老王^0^谁来？^0^0^1001^"));
    }

    [Fact]
    public void AnotherMembersMessageCountsOnTheLobbyRowSoundsAndShowsOnThePage()
    {
        GameSession game = Page(ClubTab(GameSession.LoggedIn()));
        game.Type(Chat + "Input", "周五几点开局？");
        game.Click(Chat + "BtnSend");
        game.Click(Chat + "BtnBack");
        // 小李（备注“李老师”）随后回复（ChatInClub 推送）：大厅里这一行的最后一句与未读数（另有两个申请），提示音，聊天文件
        string shown = game.WaitFor("/LastTalk  \"李老师：八点，老地方见\"");
        string row = Row(game, "德州俱乐部");
        // 3 is the one new message plus the two applications.
        Assert.Contains(row + "/News/Num  \"3\"", shown);
        Assert.Contains("message 0", Played(game));
        Assert.Contains("^10011^小李^0^八点，老地方见^0^0^1001^", File.ReadAllText(ChatFile(game)));
        game.Wait(1.2f);
        game.Click(row);
        shown = game.WaitFor("Text/Label  \"八点，老地方见\"");
        // The line shows the remark 李老师, not the member's own name.
        Assert.Contains(Line(shown, "八点，老地方见") + "/Name  \"李老师\"", shown);
        string[] lines = Lines(shown);
        // The reply sits directly under the question it answers.
        Assert.Equal(Array.IndexOf(lines, "周五几点开局？") + 1, Array.IndexOf(lines, "八点，老地方见"));
    }

    [Fact]
    public void OpeningShowsTheLast20KeptRowsThenOlderLocalOnesThenTheServersHistory()
    {
        GameSession game = GameSession.Start();
        // 上次留下的 10 条记录（一小时前，阿强说的）
        string file = ChatFile(game);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Fields are type^time^role^name^head^text^voice_id^voice_len^club^sort key. For i = 1 the
        // time is now-3540 and the key is that time followed by 000.
        File.WriteAllLines(file, Enumerable.Range(1, 10).Select(i => string.Format("0^{0}^10012^阿强^0^留言{1}^0^0^1001^{0}000", now - 3600 + i * 60, i)));
        game.Login("13800000001", "123456");
        game.WaitFor("Anchor_Center/UILobby");
        game.Wait(0.1f);
        ClubTab(game);
        // 登录时的 PushClubChatHistory：未读数加 3，要来第一页历史（20 条，服务器还有更早的）
        game.WaitFor(Row(game, "德州俱乐部") + "/News/Num  \"5\"");
        game.Click(Row(game, "德州俱乐部"));

        string[] lines = Lines(game.WaitFor("Text/Label  \"留言10\""));
        Assert.Equal(20, lines.Length);
        Assert.Equal(new[] { "上周谁赢最多", "留言10" }, new[] { lines.First(), lines.Last() });
        // 拖到顶：先是更早的本地记录，之后才向服务器要更早的历史，带上成员表里的名字
        game.Drag(Chat + "List", 0, -900);
        lines = Lines(game.WaitFor("Text/Label  \"今晚AA被KK翻了\""));
        Assert.Equal(30, lines.Length);
        // Thirty lines are shown but the server was asked only once, at login: older local rows
        // are used up first.
        Assert.Single(StandIns.Game.Requests("GetHistoryChatInClub_Req"));
        game.Drag(Chat + "List", 0, -900);
        string shown = game.WaitFor("Text/Label  \"周五的局几点开？\"");
        lines = Lines(shown);
        Assert.Equal(35, lines.Distinct().Count());
        Assert.Equal(new[] { "周五的局几点开？", "八点，老地方" }, lines.Take(2));
        Assert.Contains(Line(shown, "周五的局几点开？") + "/Name  \"李老师\"", shown);
        // The second request is sent only after the local rows run out.
        Assert.Equal(2, StandIns.Game.Requests("GetHistoryChatInClub_Req").Count);
    }

    [Fact]
    public void AVoiceMessageIsRecordedSentAndPlayedWhereAnotherMemberReceivesIt()
    {
        GameSession game = Page(ClubTab(GameSession.LoggedIn()));
        // 小李（10011）的手机也开着这一页
        GameSession li = GameSession.Another("13800000011");
        li.Click(Lobby + "Tabs/Club");
        li.Click(Row(li, "德州俱乐部"));
        li.WaitFor("UIClub/Chat/Title  \"德州俱乐部\"");

        // 按住说话，手指上滑超过 200 像素松开：取消，不发
        game.Click(Chat + "BtnMic");
        game.Press(Chat + "Mic/BtnVoice", true);
        game.WaitFor("UIClub/Chat/Recording/Label");
        // 250 pixels is past the 200-pixel cancel distance.
        game.Drag(Chat + "Mic/BtnVoice", 0, 250);
        game.WaitFor("UIClub/Chat/Cancel/Label");
        game.Press(Chat + "Mic/BtnVoice", false);
        // 录两秒（麦克风的声音来自设备文件夹），压缩后发出
        game.Press(Chat + "Mic/BtnVoice", true);
        game.Wait(2f);
        // The key is made when the button is released, so the wait comes just before.
        EarlyInTheSecond();
        game.Press(Chat + "Mic/BtnVoice", false);
        string req = game.WaitForRequest("ChatInCLub_Req");
        Assert.Contains("\"voice_len\":2", req);
        byte[] voice = Convert.FromBase64String(Regex.Match(req, "\"voice\":\"([^\"]+)\"").Groups[1].Value);
        Assert.Equal(0x5D, voice[0]);   // LZMA 属性字节
        // Bytes 1 to 4 hold the LZMA dictionary size, so the 8-byte length starts at offset 5.
        Assert.InRange(BitConverter.ToInt64(voice, 5), 100, 20000);   // 压缩前的长度
        game.WaitFor("Audio/Len  \"2\"\"");
        // 排序值带三位毫秒（语音与文字一样）
        Until(game, () => File.ReadAllText(ChatFile(game)).Contains("^德州老王^0^^"));
        // voice_id must be non-zero, voice_len 2, and the sort key 13 digits.
        Assert.Matches(@"\^德州老王\^0\^\^[1-9]\d*\^2\^1001\^\d{13}\r?\n", File.ReadAllText(ChatFile(game)));

        // 小李收到推送（发的人自己不收），点语音：GetVoiceInCLub_Req 取回服务器留下的语音，解压后播放
        string shown = li.WaitFor("Audio/Len  \"2\"\"");
        Assert.Contains(Line(shown, "2\"") + "/Name  \"德州老王\"", shown);
        li.Click(Line(shown, "2\"") + "/Audio");
        Assert.Matches("\"club_id\":1001,\"voice_id\":[1-9]", li.WaitForRequest("GetVoiceInCLub_Req"));
        Until(li, () => Played(li).Any(p => Regex.IsMatch(p, @"^Recv 2\d{4}$")));
        // The sender still has a single voice bubble; no echo of its own push arrived.
        Assert.Single(Lines(game.Show()), "2\"");
        // 自己的语音就在手机上：点了直接播放，不向服务器要
        game.Click(Line(game.Show(), "2\"") + "/Audio");
        Until(game, () => Played(game).Any(p => Regex.IsMatch(p, @"^Recv 2\d{4}$")));
        // The only voice request is 小李's; the sender played its own copy.
        Assert.Single(StandIns.Game.Requests("GetVoiceInCLub_Req"));
    }

    [Fact]
    public void ALongPressOnATextBubbleCopiesItToTheClipboard()
    {
        GameSession game = Page(ClubTab(GameSession.LoggedIn()));
        string line = Line(game.Show(), "下午两点");
        game.Press(line, true);
        game.Wait(1.2f);
        game.Press(line, false);
        game.Click(Chat + "Copy/BtnCopy");
        Assert.Equal("下午两点", Engine(game, "AndroidJavaObject").GetProperty("Clipboard").GetValue(null));
        // The copy menu closes after copying.
        Assert.DoesNotContain("UIClub/Chat/Copy/", game.Show());
    }

    [Fact]
    public void TheFounderClearsTheChatPageAndItsFile()
    {
        GameSession game = Page(ClubTab(GameSession.LoggedIn()));
        Assert.True(File.Exists(ChatFile(game)));
        game.Click(Chat + "BtnClubInfo");
        game.Click("Camera/Anchor_Center/UIClub/Admin/BtnClean");
        game.WaitFor("UIMessageBox/Content  \"是否确定清空德州俱乐部俱乐部聊天记录？\"");
        game.Click(Ok);
        Assert.False(File.Exists(ChatFile(game)));
        game.Wait(1.2f);
        game.Click("Camera/Anchor_Center/UIClub/Admin/BtnBack");
        game.WaitFor("UIClub/Chat/Title  \"德州俱乐部\"");
        // 页面空了（回来时服务器宣布的新牌局那一行可能已到）
        Assert.Empty(Lines(game.Show()).Except(new[] { "阿强创建了牌局" }));
    }

    // A chat store of its own for a club that the script does not hold, on the logged-in player's files.
    private static dynamic ChatList(GameSession game, int club)
    {
        dynamic list = Activator.CreateInstance(game.Game.GetType("ChatManager+ChatMsgList"));
        list.Club_ID = club;
        return list;
    }

    private static dynamic Msg(GameSession game, int club, int type, int time, string text)
    {
        dynamic msg = Activator.CreateInstance(game.Game.GetType("ChatMsg"));
        msg.club_id = club;
        msg.type = type;
        msg.time = time;
        // For example, time 1767225601 gives the key 1767225601500.
        msg.sort_time = time * 1000L + 500;
        msg.role_id = 10012;
        msg.role_name = "阿强";
        msg.Text = text;
        return msg;
    }

    private static dynamic Chats(GameSession game)
    {
        return game.Game.GetType("ChatManager").GetMethod("Instance").Invoke(null, null);
    }

    // The history reply with rows at the given times, oldest first.
    private static dynamic History(GameSession game, int club, bool surplus, params int[] times)
    {
        dynamic res = Activator.CreateInstance(game.Game.GetType("GameProtocol.GetHistoryChatInClub_Res"));
        res.club_id = club;
        res.surplus = surplus;
        foreach (int time in times)
        {
            dynamic row = Activator.CreateInstance(game.Game.GetType("GameProtocol.ChatInClub_HIS"));
            row.role_id = 10011;
            row.time = time;
            row.text = "历史" + time;
            res.contents.Add(row);
        }
        return res;
    }

    private static string[] Texts(dynamic list)
    {
        return ((IEnumerable)list).Cast<dynamic>().Select(m => (string)m.Text).ToArray();
    }

    [Fact]
    public void ChatFileRecordsRoundTripAndTheLast500AreKept()
    {
        GameSession game = GameSession.LoggedIn();
        dynamic list = ChatList(game, 4242);
        for (int i = 1; i <= 510; i++)
        {
            // The type cycles 0 to 3 and voice_len 0 to 14, so every field is exercised across the
            // rows.
            dynamic msg = Msg(game, 4242, i % 4, 1767225600 + i, "第" + i + "条");
            msg.head = 3;
            msg.voice_id = i;
            msg.voice_len = i % 15;
            list.WriteChatRec(msg);
        }
        // 旧格式的记录没有排序值：以时间排序
        File.AppendAllText(ChatFile(game, 10001, 4242), "0^1767226200^10011^小李^0^旧记录^0^0^4242\n");

        dynamic read = ChatList(game, 4242);
        read.ReadChatRec();
        IList all = read.GetChatAllList();
        // 511 rows were written and 500 are kept, so 第1条 to 第11条 are dropped and 第12条 comes first.
        Assert.Equal(500, all.Count);
        dynamic first = all[0];
        // For i = 12: type 12%4 = 0, voice_len 12%15 = 12, and sort key 1767225612*1000+500.
        Assert.Equal(new object[] { 0, 1767225612, 10012, "阿强", 3, "第12条", 12, 12, 4242, 1767225612500L },
            new object[] { first.type, first.time, first.role_id, first.role_name, first.head, first.Text, first.voice_id, first.voice_len, first.club_id, first.sort_time });
        dynamic last = all[499];
        // The old row's sort key reads back as its bare time, with no millisecond part.
        Assert.Equal(new object[] { "旧记录", 1767226200L }, new object[] { last.Text, last.sort_time });
        // After reading, all three indices stand at the row count.
        Assert.Equal(new[] { 500, 500, 500 }, new int[] { read.up_RecIndex, read.down_RecIndex, read.server_index });
    }

    [Fact]
    public void PagesOf20AndTheServersHistoryMergedBelowTheKeptRows()
    {
        GameSession game = GameSession.LoggedIn();
        dynamic list = ChatList(game, 4242);
        for (int i = 1; i <= 45; i++)
        {
            list.WriteChatRec(Msg(game, 4242, 0, 1767225600 + i * 60, "本地" + i));
        }
        list.ReadChatRec();
        Chats(game).AddClubChatList(4242, list);
        // 打开时最后 20 条，往上每次 20 条
        list.ReLoadChatData();
        // The last 20 of the 45 rows are 本地26 to 本地45.
        Assert.Equal("本地26", Texts(list.GetChatList())[0]);
        Assert.Equal(20, list.GetChatList().Count);
        list.LoadRec(false);
        Assert.Equal(40, list.GetChatList().Count);
        list.LoadRec(false);
        // Only 5 older rows remain for the second page.
        Assert.Equal(45, list.GetChatList().Count);

        // 登录时的第一页历史（更早，服务器还有）排在本地记录之下，写进文件；之后本地的全部可以翻到，翻完才向服务器要
        Chats(game).OnGetHistoryChatInClubRes(History(game, 4242, true, Enumerable.Range(0, 20).Select(i => 1767139200 + i * 60).ToArray()));
        // 65 is the 45 local rows plus the 20 history rows.
        Assert.Equal(65, File.ReadAllLines(ChatFile(game, 10001, 4242)).Length);
        list.ReLoadChatData();
        foreach (int shown in new[] { 40, 60, 65 })
        {
            // The server may be asked only when there is more history and every local row is
            // shown; neither holds yet.
            Assert.False(list.isSurplus && list.up_RecIndex <= list.server_index);
            list.LoadRec(false);
            Assert.Equal(shown, list.GetChatList().Count);
        }
        Assert.True(list.isSurplus && list.up_RecIndex <= list.server_index);
        // 下一页历史（最后一页）：页面接着显示的正是这几条，不重复
        Chats(game).OnGetHistoryChatInClubRes(History(game, 4242, false, 1767139000, 1767139100));
        string[] texts = Texts(list.GetChatList());
        // 65 rows plus the 2 new ones, none repeated.
        Assert.Equal(67, texts.Distinct().Count());
        Assert.Equal(new[] { "历史1767139000", "历史1767139100", "历史1767139200" }, texts.Take(3));
    }

    [Fact]
    public void ATimeLineComesAfter180SecondsAndSortKeysKeepTheMilliseconds()
    {
        GameSession game = GameSession.LoggedIn();
        game.WaitForRequest("GetClubMember_Req", 3);
        object manager = game.Game.GetType("ClubManager").GetProperty("Instance").GetValue(null);
        dynamic clubs = manager;
        // This is the time of each club's last time line, keyed by club id; setting it moves the
        // 180-second window.
        IDictionary lastTimes = (IDictionary)manager.GetType().GetField("lastChatTimeList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
        object clock = game.Game.GetType("ServerTime").GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        Func<int> now = () => (int)clock.GetType().GetProperty("CurServerTime").GetValue(clock);
        IList all = Chats(game).GetClubChatData(1003).GetChatAllList();

        // 第一条消息前有时间行：时间与排序值都在它之前一点
        dynamic chat = Msg(game, 1003, 0, now(), "第一句");
        clubs.ShowChatTime(chat);
        dynamic line = all[all.Count - 1];
        // The time line takes type 2 and sits one second and one key step before its message, so
        // it sorts just above it.
        Assert.Equal(new object[] { 2, chat.time - 1, chat.sort_time - 1 }, new object[] { line.type, line.time, line.sort_time });
        // 180 秒内不再有，超过 180 秒再有
        clubs.ShowChatTime(Msg(game, 1003, 0, now(), "第二句"));
        // Exactly 180 s earlier still gives no line; only more than 180 s does.
        lastTimes[1003] = now() - 180;
        clubs.ShowChatTime(Msg(game, 1003, 0, now(), "第三句"));
        // ShowChatTime adds only time lines, not the messages, so the list holds the first time
        // line alone.
        Assert.Single(all);
        lastTimes[1003] = now() - 181;
        clubs.ShowChatTime(Msg(game, 1003, 0, now(), "第四句"));
        Assert.Equal(2, all.Count);

        // 系统行（如“创建了牌局”）的排序值是时间加三位毫秒，在一秒的开头也一样
        EarlyInTheSecond();
        clubs.ShowChatMsg(1003, "阿强创建了牌局");
        dynamic system = all[all.Count - 1];
        // The key is time*1000 plus a millisecond under 1000, so dividing by 1000 gives the time
        // back.
        Assert.Equal(system.time, (int)(system.sort_time / 1000));
    }
}

