using System.Linq;
using Xunit;

// Registering, passwords, binding a guest, and the login form's language and country, through the
// program as the host starts it, with the stand-in servers in process.
[Collection("Start")]
public class RegisterTests
{
    private const string Login = "Camera/Anchor_Center/UILogin/Login/";
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Code = "Camera/Anchor_Center/UIRegister/VerNumber/";
    private const string Pass = "Camera/Anchor_Center/UIRegister/Password/";
    private const string Box = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";
    private const string Popup = "Camera/Anchor_Center_Up/UIPopupListUnity/BackGround/ScrollView/Grid/";

    // From the open code page: the number, the code the platform printed, on to the password page.
    private static void ToPasswordPage(GameSession game, string phone)
    {
        game.Type(Code + "Phone", phone);
        game.Click(Code + "BtnGetCode");
        // The countdown label shows the get-code click took effect before the code is read from
        // the platform.
        game.WaitFor("VerNumber/BtnGetCode/Label  \"60秒后重新获取\"");
        game.Type(Code + "Code", StandIns.Plat.Codes[phone]);
        game.Click(Code + "BtnNext");
        game.WaitFor("Password/BtnRegister/Label");
    }

    private static void SetPassword(GameSession game, string password)
    {
        game.Type(Pass + "Password", password);
        game.Type(Pass + "PasswordVer", password);
        game.Click(Pass + "BtnRegister");
    }

    private static void ToSystemPage(GameSession game)
    {
        // a frame for the lobby's Start, which opens its first tab
        game.Wait(0.1f);
        game.Click(Lobby + "Tabs/Mine");
        game.Click(Lobby + "Mine/UISubMe/Buttons/BtnSystem");
    }

    [Fact]
    public void RegisterANewNumberAndLandInTheLobby()
    {
        GameSession game = GameSession.Start();
        game.Click(Login + "BtnRegister");
        string shown = game.WaitFor("VerNumber/Title  \"手机注册\"");
        Assert.Contains("VerNumber/BtnArea/Label  \"中国\\n+86\"", shown);
        ToPasswordPage(game, "13900000001");
        // Registration asks the platform for a code of type register.
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "sendVaildNum" && (string)r["itype"] == "register");
        Assert.Contains("Password/BtnRegister/Label  \"注册\"", game.Show());

        SetPassword(game, "654321");
        game.WaitFor("UILobby/Tabs/Find/Select");
        Assert.Contains("\"userID\":\"20001\"", game.WaitForRequest("Login_Req"));
        // The platform keeps the MD5 of the password, not the password.
        Assert.Equal(Platform.Md5("654321"), StandIns.Plat.Accounts["13900000001"].Md5);
        Assert.DoesNotContain("UIRegister", game.Show());
    }

    // The code page and the password page refuse what they must: a code that is not 6 digits, a
    // wrong code, a short or mismatched password, an unticked agreement; the platform's refusal
    // shows its own reason.
    [Fact]
    public void RegisterInputRules()
    {
        GameSession game = GameSession.Start();
        game.Click(Login + "BtnRegister");
        game.Type(Code + "Phone", "13900000002");
        game.Click(Code + "BtnGetCode");
        game.Type(Code + "Code", "12345");
        game.Click(Code + "BtnNext");
        game.WaitFor("UIMessageBox/Content  \"请输入6位数字验证码\"");
        // A 5-digit code is refused locally, without asking the platform to check it.
        Assert.DoesNotContain(StandIns.Plat.Received, r => (string)r["fnName"] == "vaildNums");
        game.Click(Box);
        game.Type(Code + "Code", "000000");
        game.Click(Code + "BtnNext");
        game.WaitFor("UIMessageBox/Content  \"短信验证码错误\"");
        // A wrong code keeps the form on the code page.
        Assert.DoesNotContain("Password/BtnRegister", game.Show());
        game.Click(Box);
        game.Type(Code + "Code", StandIns.Plat.Codes["13900000002"]);
        game.Click(Code + "BtnNext");

        game.Type(Pass + "Password", "12345");
        // The short-password tip appears while typing, before any click.
        game.WaitFor("Password/Tips1  \"密码不能少于6位\"");
        game.Type(Pass + "Password", "123456");
        game.Type(Pass + "PasswordVer", "123465");
        game.Click(Pass + "BtnRegister");
        string shown = game.WaitFor("Password/Tips2  \"两次输入的密码不一致\"");
        // A mismatch shows only its own tip; the length tip has gone since the password reached 6.
        Assert.DoesNotContain("Tips1", shown);
        game.Type(Pass + "PasswordVer", "123456");
        game.Click(Pass + "TgAgreement");
        Assert.Contains("Password/TgAgreement  toggle off", game.Show());
        game.Click(Pass + "BtnRegister");
        game.Wait(0.5f);
        // With the agreement unticked, nothing is sent to the platform even after half a second.
        Assert.DoesNotContain(StandIns.Plat.Received, r => (string)r["fnName"] == "registerByMobileNums");

        // Meanwhile the number was registered elsewhere.
        StandIns.Plat.Accounts["13900000002"] = new Platform.Account { Phone = "13900000002", Uid = "10009" };
        game.Click(Pass + "TgAgreement");
        game.Click(Pass + "BtnRegister");
        game.WaitFor("UIMessageBox/Content  \"该手机号已经注册\"");
        Assert.Empty(StandIns.Game.Requests("Login_Req"));
    }

    [Fact]
    public void AgreementPageShowsTheCopyrightText()
    {
        GameSession game = GameSession.Start();
        game.Click(Login + "BtnRegister");
        ToPasswordPage(game, "13900000003");
        game.Click(Pass + "BtnAgreement");
        game.WaitFor("UIRegister/Agreement/ScrollView/Content  \"用户协议\\n\\n一、总则");
        game.Click("Camera/Anchor_Center/UIRegister/Agreement/BtnBack");
        string shown = game.WaitFor("Password/BtnRegister/Label  \"注册\"");
        Assert.DoesNotContain("Agreement/ScrollView", shown);
    }

    [Fact]
    public void ForgotPasswordSetsANewOneAndOnlyItLogsIn()
    {
        GameSession game = GameSession.Start();
        game.Click(Login + "BtnForget");
        game.WaitFor("VerNumber/Title  \"修改密码\"");
        ToPasswordPage(game, "13800000001");
        // A password reset asks for a code of type updatemima.
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "sendVaildNum" && (string)r["itype"] == "updatemima");
        Assert.Contains("Password/BtnRegister/Label  \"确定\"", game.Show());
        SetPassword(game, "888888");
        game.WaitFor("UIMessageBox/Content  \"密码修改成功,请重新登录\"");
        game.Click(Box);

        game.Login("13800000001", "123456");
        game.WaitFor("UIMessageBox/Content  \"密码错误\"");
        game.Click(Box);
        game.Login("13800000001", "888888");
        game.WaitFor("UILobby/Tabs/Find/Select");
        // The old password is refused before the game server, so only the new one's login is sent.
        Assert.Single(StandIns.Game.Requests("Login_Req"));
    }

    [Fact]
    public void ChangePasswordFromMeReturnsToTheLoginForm()
    {
        GameSession game = GameSession.LoggedIn();
        ToSystemPage(game);
        game.WaitFor("BtnChangePassword/Label  \"修改密码\"");
        game.Click("Camera/Anchor_Center/UIMe/System/List/Grid/BtnChangePassword");
        game.WaitFor("VerNumber/Title  \"修改密码\"");
        ToPasswordPage(game, "13800000001");
        SetPassword(game, "777777");
        game.WaitFor("UIMessageBox/Content  \"密码修改成功,请重新登录\"");
        game.Click(Box);
        game.WaitFor("UILogin/Login/BtnLogin");
        // Changing the password from Me logs out of the game server.
        game.WaitForRequest("Logout_Req");
        Assert.Equal(Platform.Md5("777777"), StandIns.Plat.Accounts["13800000001"].Md5);
    }

    [Fact]
    public void BindingAGuestKeepsItsAccountUnderThePhone()
    {
        GameSession game = GameSession.Start(www: "stubs/www-review");
        game.Click(Login + "BtnGuest");
        game.WaitFor("UILobby/Tabs/Find/Select");
        string guestLogin = game.WaitForRequest("Login_Req");
        ToSystemPage(game);
        // A guest's settings offer binding where a phone account offers a password change.
        game.WaitFor("BtnChangePassword/Label  \"账号绑定\"");
        game.Click("Camera/Anchor_Center/UIMe/System/List/Grid/BtnChangePassword");
        ToPasswordPage(game, "13900000004");
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "sendVaildNum" && (string)r["itype"] == "bindmobile");
        Assert.Contains("Password/BtnRegister/Label  \"绑定\"", game.Show());
        SetPassword(game, "246810");
        string shown = game.WaitFor("UIMessageBox/Content  \"账号绑定成功\"");
        Assert.Contains("BtnChangePassword/Label  \"修改密码\"", shown);
        string token = (string)StandIns.Plat.Received.Single(r => (string)r["fnName"] == "sVisAccount")["token"];
        // The guest's login carried the token that the platform issued for the visitor account.
        Assert.Contains("\"token\":\"" + token + "\"", guestLogin);
        // The phone takes over the guest's uid 20001, so the account is kept.
        Assert.Equal("20001", StandIns.Plat.Accounts["13900000004"].Uid);

        game.Click(Box);
        game.Click("Camera/Anchor_Center/UIMe/System/List/Grid/BtnQuit");
        game.Click("Camera/Anchor_Center/UIMe/System/Quit/BtnSure");
        game.WaitFor("UILogin/Login/UserName  input \"13900000004\"");
        game.Login("13900000004", "246810");
        Assert.Contains("\"userID\":\"GM20001\"", game.WaitForRequest("Login_Req", 2));
        // Logging in with the bound phone reaches the same player, ID 20001.
        game.WaitFor("UISubMe/ID  \"ID:20001\"");
    }

    // Picks a language on the login form, whose list ticks the current one; returns what shows once
    // the form is back, after opening its country list.
    private static string ChooseLanguage(GameSession game, string ticked, string row, string register, string country)
    {
        game.Click(Login + "BtnLanguage");
        game.WaitFor("UILanguageList/Grid/" + ticked);
        game.Click("Camera/Anchor_Center_Up/UILanguageList/Grid/" + row);
        game.WaitFor("Login/BtnRegister/Label  \"" + register + "\"");
        game.Click(Login + "BtnArea");
        // The country list's row 04 shows that the list follows the language.
        return game.WaitFor("UIPopupListUnity/BackGround/ScrollView/Grid/04/Label  \"" + country + "\"");
    }

    [Fact]
    public void ChoosingALanguageRelabelsTheLoginFormAndIsKept()
    {
        GameSession game = GameSession.Start();
        string shown = ChooseLanguage(game, "00/Label  \"√ 简体中文\"", "01", "Register", "United States +1");
        Assert.Contains("Login/LocalTitle  \"Country/Region\"", shown);
        Assert.Contains("Login/BtnArea/Label  \"China +86\"", shown);
        Assert.Contains("Login/UserName/Label  \"Phone number\"", shown);
        Assert.Contains("Login/BtnLogin/Label  \"Log in\"", shown);
        Assert.Contains("Login/BtnLanguage/Label  \"简体中文\"", shown);

        // A new start on the same folder keeps the chosen language.
        GameSession again = GameSession.Start(game.Folder);
        again.WaitFor("Login/BtnRegister/Label  \"Register\"");
        shown = ChooseLanguage(again, "01/Label  \"√ English\"", "00", "注册", "美国 +1");
        Assert.Contains("Login/BtnArea/Label  \"中国 +86\"", shown);
    }

    [Fact]
    public void ChoosingACountrySetsTheAreaOnBothForms()
    {
        GameSession game = GameSession.Start();
        game.Click(Login + "BtnArea");
        game.WaitFor("UIPopupListUnity/BackGround/Title  \"请选择国家或地区\"");
        // Row 04 is 美国 +1 and row 05 is 新加坡 +65.
        game.Click(Popup + "04");
        game.WaitFor("Login/BtnArea/Label  \"美国 +1\"");
        game.Click(Login + "BtnRegister");
        game.WaitFor("VerNumber/BtnArea/Label  \"美国\\n+1\"");
        game.Click(Code + "BtnArea");
        game.Click(Popup + "05");
        game.WaitFor("VerNumber/BtnArea/Label  \"新加坡\\n+65\"");

        GameSession again = GameSession.Start(game.Folder);
        // The last country picked, even on the register form, is what the login form shows after a
        // restart.
        again.WaitFor("Login/BtnArea/Label  \"新加坡 +65\"");
    }
}
