using Xunit;

// The program started as the host starts it: the first scene, then frames, through the client
// states (version check, SDK init, review switch, notice, resource check, config load) to the login form.
[Collection("Start")]
public class StartTests
{
    [Fact]
    public void StartReachesTheLoginFormWithTheCountryFromTheTable()
    {
        GameSession game = GameSession.Start();
        // Started holds what was shown along the way. The welcome broadcast is gone by the time
        // the login form is up.
        Assert.Contains("UIBroadCast/Content  \"欢迎来到德州扑克", game.Started);
        string shown = game.Show();
        Assert.Contains("UILogin/Version  \"ver 1.0.0(1)\"", shown);
        // Country 1 of cfg_countrycode (cfg_countrycode2 in English) with its dialling code.
        Assert.Matches("UILogin/Login/BtnArea/Label  \"(中国|China) \\+86\"", shown);
        Assert.Contains("UILogin/Login/UserName  input \"\"", shown);
        Assert.Contains("UILogin/Login/Password  input \"\"", shown);
        Assert.Matches("UILogin/Login/BtnRegister/Label  \"(注册|Register)\"", shown);
    }
}
