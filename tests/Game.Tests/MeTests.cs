using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

// The "Me" centre, through the program as the host starts it, with the stand-in servers in process.
// The game server's script (stubs/Servers/game.json) gives the player (10001, silver VIP, avatar 5001)
// four messages at login and a career award 7 s later, a remark book, 7-day and monthly records,
// one game's statistics and his analysis; 13800000008 (10008) is a new player without a city.
[Collection("Start")]
public class MeTests
{
    private const string Lobby = "Camera/Anchor_Center/UILobby/";
    private const string Sub = "Camera/Anchor_Center/UILobby/Mine/UISubMe/";
    private const string Me = "Camera/Anchor_Center/UIMe/";
    private const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    // Logged in, on the Me tab.
    private static GameSession MeTab()
    {
        GameSession game = GameSession.LoggedIn();
        game.Click(Lobby + "Tabs/Mine");
        game.WaitFor("UISubMe/Nick  \"德州老王\"");
        return game;
    }

    // The profile page from the Me tab.
    private static GameSession Info()
    {
        GameSession game = MeTab();
        game.Click(Sub + "Buttons/BtnInfo");
        game.WaitFor("UIMe/Info/Title  \"个人资料\"");
        return game;
    }

    // Picks 广东 in UICity, from the profile page.
    private static void PickCity(GameSession game)
    {
        game.Click(Me + "Info/BtnArea");
        game.Click("Camera/Anchor_Center/UICity/Areas/Grid/0001Area(Clone)");
        game.Click("Camera/Anchor_Center/UICity/Cities/Grid/0003Row(Clone)/City(Clone)");
        game.WaitFor("Info/BtnArea/Label  \"广东\"");
    }

    // The bytes of the picture that the widget's texture shows.
    private static byte[] Picture(GameSession game, string path)
    {
        AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(game.Game);
        object go = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Host").GetMethod("Find").Invoke(null, new object[] { path });
        Type uiTexture = context.LoadFromAssemblyName(new AssemblyName("NGUI")).GetType("UITexture");
        object widget = go.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { uiTexture });
        object texture = uiTexture.GetProperty("mainTexture").GetValue(widget);
        return texture == null ? null : (byte[])texture.GetType().GetMethod("EncodeToJPG").Invoke(texture, null);
    }

    [Fact]
    public void MeTabShowsThePlayerHisVipCardAndTheNewsBadge()
    {
        GameSession game = MeTab();
        string shown = game.WaitFor("UISubMe/BtnNews/News/Num  \"4\"");
        Assert.Contains("UISubMe/ID  \"ID:10001\"", shown);
        Assert.Contains("UISubMe/Area  \"中国-北京\"", shown);
        Assert.Contains("UISubMe/Signature  \"天天德州\"", shown);
        Assert.Contains("UISubMe/Sex  sprite male", shown);
        Assert.Contains("UISubMe/Money  \"128000\"", shown);
        Assert.Contains("UISubMe/Jewel  \"360\"", shown);
        // 白银会员（编号 202）到期日在 30 天后
        string until = DateTimeOffset.UtcNow.AddSeconds(2592000).ToOffset(TimeSpan.FromHours(8)).ToString("yyyy/MM/dd");
        Assert.Contains("UISubMe/VIPTag  \"白银会员 " + until + "\"", shown);
        Assert.Contains("UISubMe/VIPIcon  sprite vip_card_1", shown);
        Assert.Contains("Tabs/Mine/News/Num  \"4\"", shown);
        Assert.Contains("{\"icon_id\":5001}", game.WaitForRequest("DownLoadIcon_Req"));
    }

    [Fact]
    public void NewPlayerFillsTheProfileFindsAClubAndReachesTheLobby()
    {
        GameSession game = GameSession.Start();
        game.Login("13800000008", "123456");
        string shown = game.WaitFor("UIMe/Info/Title  \"完善资料\"");
        Assert.Contains("Info/BtnSave/Label  \"下一步\"", shown);
        Assert.Contains("Info/Name  input \"\"", shown);
        Assert.DoesNotContain("Info/BtnBack", shown);
        game.Type(Me + "Info/Name", "新来的");
        game.Click(Me + "Info/BtnSave");
        game.WaitFor("UIMessageBox/Content  \"请选择一个地区\"");
        game.Click(Ok);
        PickCity(game);
        game.Click(Me + "Info/BtnSave");
        string req = game.WaitForRequest("SetRoleInfo_Req");
        Assert.Contains("\"city\":103", req);
        Assert.Contains("\"name\":\"新来的\"", req);

        game.WaitFor("UIMe/FindClub/Title  \"加入俱乐部\"");
        game.Click(Me + "FindClub/BtnFind");
        game.WaitFor("UIClub/Join/Title");
        game.Click("Camera/Anchor_Center/UIClub/Join/BtnBack");
        game.WaitFor("UIMe/FindClub/BtnFinish");
        game.Click(Me + "FindClub/BtnFinish");
        game.WaitFor("UILobby/Tabs/Find/Select");
        game.Click(Lobby + "Tabs/Mine");
        shown = game.WaitFor("UISubMe/Nick  \"新来的\"");
        Assert.Contains("UISubMe/Area  \"中国-广东\"", shown);
    }

    [Fact]
    public void EditTheProfileSendsItAndTheLobbyShowsIt()
    {
        GameSession game = Info();
        string shown = game.Show();
        Assert.Contains("Info/Name  input \"德州老王\"", shown);
        Assert.Contains("Info/Email  input \"wang@example.com\"", shown);
        Assert.Contains("Info/BtnArea/Label  \"北京\"", shown);
        Assert.Contains("Info/Sex/BG  sprite switch_on", shown);
        game.Type(Me + "Info/Introduce", "出售外挂");
        game.Click(Me + "Info/BtnSave");
        game.WaitFor("\"个人签名有非法字符,请检查后重新输入\"");
        game.Type(Me + "Info/Introduce", "周末来打牌");
        game.Click(Me + "Info/Sex");
        game.WaitFor("Info/Sex/BG  sprite switch_female");
        PickCity(game);
        game.Click(Me + "Info/BtnSave");
        // 没换头像：仍是原来的头像 5001
        Assert.Equal("{\"city\":103,\"desc\":\"周末来打牌\",\"email\":\"wang@example.com\",\"icon\":5001,\"id\":10001,\"name\":\"德州老王\",\"sex\":false}",
            game.WaitForRequest("SetRoleInfo_Req"));
        shown = game.WaitFor("UISubMe/Signature  \"周末来打牌\"");
        Assert.Contains("UISubMe/Area  \"中国-广东\"", shown);
        Assert.Contains("UISubMe/Sex  sprite female", shown);
        Assert.DoesNotContain("UIMe/Info", shown);
    }

    [Fact]
    public void RenameCostsDiamondsFromTheTableAndShowsTheNewName()
    {
        GameSession game = Info();
        game.Click(Me + "Info/BtnReviseName");
        string shown = game.WaitFor("Info/ReviseName/Consume  \"20\"");
        Assert.Contains("Info/ReviseName/Balance  \"钻石余额：\"", shown);
        Assert.Contains("Info/ReviseName/Balance/Num  \"360\"", shown);
        Assert.Contains("Info/ReviseName/Input  input \"德州老王\"", shown);
        game.Type(Me + "Info/ReviseName/Input", "王老师");
        game.Click(Me + "Info/ReviseName/BtnOk");
        Assert.Equal("{\"id\":10001,\"name\":\"王老师\"}", game.WaitForRequest("ModifyRoleName_Req"));
        game.WaitFor("UIMessageBox/Content  \"修改成功\"");
        game.Click(Ok);
        shown = game.WaitFor("Info/Name  input \"王老师\"");
        Assert.DoesNotContain("ReviseName/BtnOk", shown);
    }

    [Fact]
    public void AvatarFromTheDevicesPictureIsUploadedAndOthersAreDownloaded()
    {
        GameSession game = Info();
        byte[] picture = File.ReadAllBytes(Path.Combine(StandIns.Root, "stubs", "device", "picture.png"));
        game.Click(Me + "Info/Head");
        game.Wait(0.5f);
        Assert.Equal(picture, Picture(game, Me + "Info/Head/Portrait"));
        // 选好的照片已在本地，不再下载（也不会被覆盖）
        Assert.DoesNotContain(StandIns.Game.Requests("DownLoadIcon_Req"), r => r.Json == "{\"icon_id\":1}");
        game.Click(Me + "Info/BtnSave");
        Assert.Equal("{\"icon\":\"" + Convert.ToBase64String(picture) + "\",\"key\":10001}", game.WaitForRequest("UploadingIcon_Req"));
        Assert.Contains("\"icon\":5002", game.WaitForRequest("SetRoleInfo_Req"));

        // 大厅的头像按新的编号下载，存到本地再显示
        game.WaitFor("UISubMe/Nick");
        Assert.Contains("{\"icon_id\":5002}", game.WaitForRequest("DownLoadIcon_Req", 2));
        string file = Path.Combine(game.Folder, "Persistent", "Portrait", "User_5002.png");
        for (int i = 0; i < 50 && !File.Exists(file); i++)
        {
            game.Wait(0.1f);
        }
        game.Wait(0.2f);
        Assert.Equal(File.ReadAllBytes(file), Picture(game, Sub + "Head/Portrait"));
        Assert.NotEqual(picture, File.ReadAllBytes(file));
    }

    [Fact]
    public void MessagesListTheNewOnesMarkedAndARecommendationOpensTheClub()
    {
        GameSession game = MeTab();
        game.Click(Sub + "BtnNews");
        const string Row = "UIMe/News/Scroll/Grid/";
        string shown = game.WaitFor(Row + "99996Item(Clone)/System/Content  \"“德州俱乐部”俱乐部的小李，赠送给您500金币。\"");
        Assert.Contains(Row + "99999Item(Clone)/System/Content  \"恭喜你达成生涯成就：百手牌局\"", shown);
        Assert.Contains(Row + "99998Item(Clone)/System/Content  \"“周末牌友会”管理员已同意你的加入请求。\"", shown);
        Assert.Contains(Row + "99997Item(Clone)/Head  \"夜猫子邀请您加入俱乐部\"", shown);
        Assert.Contains(Row + "99997Item(Clone)/Other/ClubName  \"扑克之夜\"", shown);
        Assert.Equal(4, Regex.Matches(shown, @"Item\(Clone\)/New  sprite").Count);

        // 看过之后来的生涯奖励：角标只算它，再看时只有它带 New
        game.Click(Me + "News/BtnBack");
        game.WaitFor("UISubMe/BtnNews/News/Num  \"1\"");
        game.Click(Sub + "BtnNews");
        shown = game.WaitFor(Row + "99995Item(Clone)/System/Content  \"恭喜您累计完成5000手牌局，获得称号【高手】，奖励20000金币和20钻石！\"");
        Assert.Single(Regex.Matches(shown, @"Item\(Clone\)/New  sprite"));
        Assert.Contains(Row + "99995Item(Clone)/New  sprite", shown);

        game.Click(Me + "News/Scroll/Grid/99997Item(Clone)/Other/BtnFind");
        Assert.Contains("{\"club_id\":1005}", game.WaitForRequest("GetClubInfo_Req"));
        game.WaitFor("UIClub/SearchInfo/Name  \"扑克之夜\"");
    }
}
