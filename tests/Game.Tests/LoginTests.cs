using System;
using System.Linq;
using System.Reflection;
using Xunit;

// Logging in, through the program as the host starts it, with the stand-in servers in process.
[Collection("Start")]
public class LoginTests
{
    private const string Login = "Camera/Anchor_Center/UILogin/Login/";
    private const string Lobby = "Camera/Anchor_Center/UILobby/";

    [Fact]
    public void PhoneLoginSendsThePlatformsTokenAndOpensTheLobby()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000001", "123456");
        game.WaitFor("UILobby/Tabs/Find/Select");

        // Single: only one token was issued in this test, so Login_Req must carry that one.
        string token = StandIns.Plat.Tokens.Keys.Single();
        string login = game.WaitForRequest("Login_Req");
        Assert.Contains("\"token\":\"" + token + "\"", login);
        Assert.Contains("\"userID\":\"10001\"", login);
        game.WaitForRequest("GetClubList_Req");
        game.Wait(0.1f);   // the lobby's Start, which opens the Find tab, runs in the next frame

        game.Click(Lobby + "Tabs/Mine");
        string shown = game.WaitFor("UISubMe/Nick  \"德州老王\"");
        Assert.Contains("UISubMe/Money  \"128000\"", shown);
        Assert.Contains("UISubMe/Jewel  \"360\"", shown);
    }

    [Fact]
    public void WrongPasswordShowsThePlatformsAnswerAndReachesNoGameServer()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000001", "654321");
        game.WaitFor("UIMessageBox/Content  \"密码错误\"");
        Assert.Contains("UILogin/Login/BtnLogin", game.Show());
        // The platform's refusal ends the login before any request reaches the game server.
        Assert.Empty(StandIns.Game.Requests("Login_Req"));
    }

    [Fact]
    public void SavedLoginLogsInAtTheNextStartWithoutTyping()
    {
        GameSession first = GameSession.LoggedIn();
        GameSession second = GameSession.Start(first.Folder);
        second.WaitFor("UILobby/Tabs/Find/Select");
        // 2 counts both starts: the second sends Login_Req from the saved login, with nothing
        // typed.
        Assert.Equal(2, StandIns.Game.Requests("Login_Req").Count);
    }

    [Fact]
    public void GuestLoginInReviewModeGoesThroughVisitorLogin()
    {
        // Review mode comes from the www folder the program starts with.
        GameSession game = GameSession.Start(www: "stubs/www-review");
        game.Click(Login + "BtnGuest");
        game.WaitFor("UILobby/Tabs/Find/Select");
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "visitorLogin");
        Assert.Contains("\"userID\":\"GM20001\"", game.WaitForRequest("Login_Req"));

        // A second device's guest is a new player of its own.
        GameSession second = GameSession.Start(GameSession.NewInstall());
        second.WaitFor("UILogin/Login/BtnGuest");
        second.Click(Login + "BtnGuest");
        // Index 2 is the second Login_Req overall, the new install's.
        Assert.Contains("\"userID\":\"GM20002\"", second.WaitForRequest("Login_Req", 2));
        second.WaitFor("UILobby/Tabs/Find/Select");
        second.Wait(0.1f);   // the lobby's Start, which opens the Find tab, runs in the next frame
        second.Click(Lobby + "Tabs/Mine");
        second.WaitFor("UISubMe/ID  \"ID:20002\"");
    }

    [Fact]
    public void LoginQueueShowsThePlaceMovesAndAdmits()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000002", "123456");
        // The queue first shows 4 players ahead, then counts down to 1 before admitting.
        game.WaitFor("UIWaitLogin/Message  \"服务器拥挤，您正在队列中，请耐心等待....\\n您前方有[6b8bb2]4人[-]");
        game.WaitFor("您前方有[6b8bb2]1人[-]");
        string shown = game.WaitFor("UILobby/Tabs/Find/Select");
        Assert.DoesNotContain("UIWaitLogin", shown);
    }

    [Fact]
    public void CancellingTheQueueSendsLoginQueueReqAndShowsTheLoginForm()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000002", "123456");
        game.WaitFor("UIWaitLogin/Message");
        game.Click("Camera/Anchor_Center_Up/UIWaitLogin/BtnCancel");
        game.WaitForRequest("LoginQueue_Req");
        // The login form stays shown under the queue's form, so wait for the answer to close that form.
        for (int i = 0; i < 100 && game.Show().Contains("UIWaitLogin"); i++)
        {
            game.Wait(0.1f);
        }
        // The loop gives the cancel answer up to 10 seconds to close the queue's form.
        string shown = game.WaitFor("UILogin/Login/BtnLogin");
        Assert.DoesNotContain("UIWaitLogin", shown);
        // Seven more seconds with no lobby shows a cancelled queue does not admit later.
        game.Wait(7f);
        Assert.DoesNotContain("UILobby", game.Show());
    }

    [Fact]
    public void HeartbeatPingsAnswersTheServerAndSetsTheServerTime()
    {
        GameSession game = GameSession.LoggedIn();
        // Long enough for the first heartbeat to have gone out before its requests are looked for.
        game.Wait(5.5f);
        game.WaitForRequest("CPing_Req");
        game.WaitForRequest("HearBeat_Res");
        game.WaitFor("UISystem/Signal  sprite ui_game_signal_");

        Type serverTime = game.Game.GetType("ServerTime");
        // ServerTime lives in the program's assembly, so Singleton<ServerTime>.Instance is reached
        // by reflection.
        object instance = game.Game.GetType("Singleton`1").MakeGenericType(serverTime).GetProperty("Instance").GetValue(null);
        int synced = (int)serverTime.GetField("nLastSyncServerTime").GetValue(instance);
        // The last sync must lie within 30 seconds before now; a negative difference would be a
        // sync ahead of the clock.
        Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - synced, 0, 30);
    }

    [Fact]
    public void LogoutReachesTheServerAndForgetsThePassword()
    {
        GameSession game = GameSession.LoggedIn();
        game.Click(Lobby + "Tabs/Mine");
        game.Click(Lobby + "Mine/UISubMe/Buttons/BtnSystem");
        game.Click("Camera/Anchor_Center/UIMe/System/List/Grid/BtnQuit");
        game.Click("Camera/Anchor_Center/UIMe/System/Quit/BtnSure");
        game.WaitFor("UILogin/Login/BtnLogin");
        game.WaitForRequest("Logout_Req");

        GameSession again = GameSession.Start(game.Folder);
        again.WaitFor("UILogin/Login/Password  input \"\"");
        again.Wait(3f);
        // The empty password field and a single Login_Req after 3 seconds show the restart did not
        // log in again.
        Assert.Single(StandIns.Game.Requests("Login_Req"));
    }

    [Fact]
    public void LogoutPushFromTheServerShowsItsMessageOnTheLoginForm()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000004", "123456");
        game.WaitFor("UILobby/Tabs/Find/Select");
        string shown = game.WaitFor("UIMessageBox/Content  \"您的账号已在其他地方登录\"");
        Assert.Contains("UILogin/Login/BtnLogin", shown);
        // The logout push replaces the disconnect message rather than adding to it.
        Assert.DoesNotContain("网络连接已经断开", shown);
    }

    [Fact]
    public void FrozenAccountShowsTheResCodeMessage()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000003", "123456");
        string shown = game.WaitFor("UIMessageBox/Content  \"账号已被冻结，请联系客服\"");
        Assert.Contains("UILogin/Login/BtnLogin", shown);
        Assert.DoesNotContain("网络连接已经断开", shown);
    }

    [Fact]
    public void PlatformBanShowsItsEndDate()
    {
        // A new install whose language is English.
        StandIns.Start();
        GameSession game = GameSession.Start(GameSession.NewInstall(2));
        game.WaitFor("UILogin/Login/BtnLogin");
        game.Login("13800000006", "123456");
        // Local time, one day ahead, formatted yyyy/MM/dd as the notice prints it.
        DateTime until = DateTime.Now.AddDays(1);
        game.WaitFor("UIMessageBox/Content  \"Your account is banned until: " + until.ToString("yyyy/MM/dd"));
        Assert.Empty(StandIns.Game.Requests("Login_Req"));
    }

    // The ban notice's date rule: an end ten years or more ahead is for ever, a later end is shown
    // as a date, and an end already past shows nothing.
    [Fact]
    public void BanNoticeDateRule()
    {
        GameSession game = GameSession.Start();
        object zsdk = game.Game.GetType("ZSDK").GetField("Instance").GetValue(null);
        MethodInfo callBack = zsdk.GetType().GetMethod("ZSDKPlatformCallBack");
        Func<DateTimeOffset, string> ban = end =>
        {
            // A platform login answer with rs -99999 and etime in Unix milliseconds, fed straight
            // to ZSDK.Instance.
            callBack.Invoke(zsdk, new object[] { "{\"uri\":\"sLoginCall\",\"rs\":\"-99999\",\"type\":\"login\",\"etime\":\"" + end.ToUnixTimeMilliseconds() + "\"}" });
            game.Wait(0.2f);
            string shown = game.Show();
            if (shown.Contains("UIMessageBox/BtnOk") || shown.Contains("UIMessageBox/Content"))
            {
                // Dismissed so the next case starts with no box shown.
                game.Click("Camera/Anchor_Center_Up/UIMessageBox/BtnOk");
            }
            return shown;
        };
        Assert.Contains("你的账号被永久封禁", ban(DateTimeOffset.UtcNow.AddYears(11)));
        Assert.Contains("你的账号被封禁至:" + DateTime.Now.AddYears(9).ToString("yyyy/MM/dd"), ban(DateTimeOffset.UtcNow.AddYears(9)));
        // An end one minute past shows no ban text at all.
        Assert.DoesNotContain("封禁", ban(DateTimeOffset.UtcNow.AddMinutes(-1)));
    }

    [Fact]
    public void DroppedConnectionReconnectsWithTheOldTokenThenARenewedOne()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000005", "123456");
        game.WaitFor("UILobby/Tabs/Find/Select");
        string first = game.WaitForRequest("Login_Req", 1);
        string second = game.WaitForRequest("Login_Req", 2);
        // The "token": key plus the characters after it, 42 in all, enough to compare the token as
        // sent.
        string oldToken = first.Substring(first.IndexOf("\"token\":"), 42);
        // The first reconnect reuses the old token.
        Assert.Contains(oldToken, second);

        string third = game.WaitForRequest("Login_Req", 3);
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "getNewToken");
        // The next one, after getNewToken reached the platform, carries a different token.
        Assert.DoesNotContain(oldToken, third);
        game.Wait(1f);
        string shown = game.Show();
        Assert.Contains("UILobby/Tabs/Find/Select", shown);
        Assert.DoesNotContain("网络连接已经断开", shown);
    }
}
