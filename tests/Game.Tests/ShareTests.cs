using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json.Nodes;
using Xunit;

// Sharing, the web pages and the screenshot transition, through the program as the host starts it,
// with the stand-ins in process: a share goes through ZSDK's PC path (ZKUnityLibary) to the platform
// stand-in, which records it.
[Collection("Start")]
public class ShareTests
{
    private const string Share = "Camera/Anchor_Center/UIShare/";

    // Runs frames until the platform has recorded a request with the fnName, and returns it.
    internal static JsonObject Shared(GameSession game, string fnName)
    {
        // At most 50 x 0.1 s = 5 s of game time before the test fails.
        for (int i = 0; i < 50; i++)
        {
            lock (StandIns.Plat.Received)
            {
                // The latest record is taken, so an earlier share of the same name in this session
                // does not match first.
                JsonObject found = StandIns.Plat.Received.LastOrDefault(r => (string)r["fnName"] == fnName);
                if (found != null)
                {
                    return found;
                }
            }
            game.Wait(0.1f);
        }
        Assert.Fail(fnName + " not shared");
        // This line is never reached, because Assert.Fail throws. It is here only so the method
        // compiles.
        return null;
    }

    [Fact]
    public void TheClubAdminSharesTheClubAsTextToWeChat()
    {
        GameSession game = ClubTests.Admin("德州俱乐部");
        game.Click("Camera/Anchor_Center/UIClub/Admin/BtnShare");
        game.WaitFor("UIShare/BtnWeixin/Label  \"微信好友\"");
        game.Click(Share + "BtnWeixin");
        JsonObject shared = Shared(game, "sendWXText");
        // "0" sends to a friend, not to the timeline.
        Assert.Equal("0", (string)shared["isTimelineCb"]);
        Assert.Contains("搜索俱乐部：德州俱乐部，ID:1001", (string)shared["txt"]);
        // The share panel closes a little after the share.
        game.Wait(0.3f);
        Assert.DoesNotContain("UIShare", game.Show());
    }

    [Fact]
    public void AGamesStatisticsAreSharedAsAPictureToQQ()
    {
        GameSession game = MeTests.History();
        game.Click(MeTests.Row(game, "老王的私局"));
        game.WaitFor("UIStatistics/Info/RoomName  \"房间：老王的私局\"");
        game.Click("Camera/Anchor_Center/UIStatistics/BtnShare");
        game.WaitFor("UIShare/BtnQQ/Label");
        game.Click(Share + "BtnQQ");
        JsonObject shared = Shared(game, "sendBitmapAndWordsToFriends");
        Assert.Equal("德友圈", (string)shared["title"]);
        Assert.Equal("德友圈分享", (string)shared["summary"]);
        Assert.Equal("0", (string)shared["isText"]);
        // The picture goes as base64 and must decode to some bytes.
        Assert.NotEmpty(Convert.FromBase64String((string)shared["bmp"]));
    }

    [Fact]
    public void TheHandRecordPageSharesTheHandItsPageNamesToWeChat()
    {
        GameSession game = MeTests.MeTab();
        game.Click("Camera/Anchor_Center/UILobby/Mine/UISubMe/Buttons/BtnRecord");
        game.WaitFor("UIPokerRecord/Record/Head/Title  \"我的牌谱\"");
        game.WaitFor("UIPokerRecord/Record/Share/BtnWeixin");
        game.Click("Camera/Anchor_Center/UIPokerRecord/Record/Share/BtnWeixin");
        JsonObject shared = Shared(game, "sendWXWebpage");
        Assert.Equal("http://127.0.0.1:18081/record/hand.html?id=9001", (string)shared["url"]);
        Assert.Equal("老王的私局 第12手", (string)shared["title"]);
        Assert.Equal("AA全下赢了3500", (string)shared["desc"]);
        Assert.NotEmpty(Convert.FromBase64String((string)shared["bmp"]));
        Assert.DoesNotContain("Record/Share", game.Show());
    }

    [Fact]
    public void BackFromTheClubAdminPageShowsTheGrabbedScreenForASecond()
    {
        GameSession game = ClubTests.Admin("德州俱乐部");
        game.Click("Camera/Anchor_Center/UIClub/Admin/BtnBack");
        string shown = game.Show();
        // The grabbed screen lies over the page while the club chat already stands under it.
        Assert.Matches("Anchor_Center_Up/UICaptureScreenshot/Texture  texture \\d+x\\d+", shown);
        Assert.Contains("UIClub/Chat/Title", shown);
        object animation = Component(game, "Camera/Anchor_Center_Up/UICaptureScreenshot", "UnityEngine", "UnityEngine.Animation");
        // An Animation enumerates its states, and each has a name.
        Assert.Contains("UIRollInR_Out", ((IEnumerable)animation).Cast<object>().Select(s => (string)s.GetType().GetProperty("name").GetValue(s)));
        // 1.2 s is past the second the grabbed screen is shown.
        game.Wait(1.2f);
        Assert.DoesNotContain("UICaptureScreenshot", game.Show());
    }

    // The component of a type (by assembly and name) on the view object at the path.
    private static object Component(GameSession game, string path, string assembly, string type)
    {
        AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(game.Game);
        object go = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host").GetMethod("Find").Invoke(null, new object[] { path });
        Type t = context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(type);
        // GetComponent is picked by its Type parameter because it has other overloads.
        return go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { t });
    }
}
