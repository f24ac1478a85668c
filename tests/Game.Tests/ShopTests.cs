using System.Linq;
using Xunit;

// The shop and recharge, through the program as the host starts it, with the stand-ins in process.
// The player (10001) has 360 diamonds and silver VIP (202); the game server's script sells gold VIP
// (203) for 180, refuses silver once gold is bought (402002); the platform's billing stand-in leaves
// every order unpaid.
[Collection("Start")]
public class ShopTests
{
    private const string Sub = "Camera/Anchor_Center/UILobby/Mine/UISubMe/";
    private const string Shop = "Camera/Anchor_Center/UIShop/";
    private const string Ok = "Camera/Anchor_Center_Up/UIMessageBox/BtnOk";

    // Logged in, in the lobby shop (the Me tab's shop button).
    private static GameSession InShop()
    {
        GameSession game = MeTests.MeTab();
        game.Click(Sub + "Buttons/BtnMarket");
        // The list is filled once its third row, 钻石会员, is shown.
        game.WaitFor("UIShop/List/Grid/0002Item(Clone)/Name  \"钻石会员\"");
        return game;
    }

    // A shop row clicked and its confirmation accepted.
    private static void Buy(GameSession game, string row)
    {
        game.Click(row);
        // Only the start of the confirmation is matched; the rest names the goods.
        game.WaitFor("UIMessageBox/Content  \"您即将购买 ");
        game.Click(Ok);
    }

    [Fact]
    public void TheLobbyShopSellsGoldVipThenRefusesSilverAndSendsAShortPlayerToRecharge()
    {
        GameSession game = InShop();
        string shown = game.Show();
        Assert.Contains("UIShop/Jewel  \"360\"", shown);
        Assert.Contains("UIShop/VIPTag  \"白银会员 有效期至：", shown);
        Assert.Contains("UIShop/List/Grid/0001Item(Clone)/Num  \"180\"", shown);
        Assert.DoesNotContain("普通会员", shown);   // status 50: hidden

        Buy(game, Shop + "List/Grid/0001Item(Clone)");
        // goods_id is the last field of the request, hence the closing brace.
        Assert.Contains("\"goods_id\":203}", game.WaitForRequest("StoreBuyGoods_Req"));
        shown = game.WaitFor("UIMessageBox/Content  \"黄金会员购买成功！\"");
        // 360 - 180 = 180 diamonds left.
        Assert.Contains("UIShop/Jewel  \"180\"", shown);
        Assert.Contains("UIShop/VIPTag  \"黄金会员 有效期至：", shown);
        Assert.Contains("UIShop/VIPIcon  sprite vip_card_2", shown);
        game.Click(Ok);

        Buy(game, Shop + "List/Grid/0000Item(Clone)");
        // The silver buy still goes out and is refused by the server's script.
        Assert.Contains("\"goods_id\":202}", game.WaitForRequest("StoreBuyGoods_Req", 2));
        game.WaitFor("UIMessageBox/Content  \"购买失败，目前会员等级高于欲购买的会员等级，无法购买。\"");
        game.Click(Ok);

        // 钻石会员 is refused in the client for want of diamonds: no third StoreBuyGoods_Req is sent.
        Buy(game, Shop + "List/Grid/0002Item(Clone)");
        game.WaitFor("UIMessageBox/Content  \"购买失败\\n钻石不够，是否前往购买钻石？\"");
        game.Click(Ok);
        // The recharge page shows the 180 left after the gold VIP.
        shown = game.WaitFor("UICharge/Diamond  \"180\"");
        Assert.Contains("UICharge/List/Grid/0001Item(Clone)/Name  \"300钻石\"", shown);
        // Two requests were sent: gold, and silver that was refused. The diamond buy never left
        // the client.
        Assert.Equal(2, StandIns.Game.Requests("StoreBuyGoods_Req").Count);
    }

    [Fact]
    public void TheTablesMenuOpensTheShopWhoseGoldVipShowsOnTheHudAndWhoseChargeTabListsThePacks()
    {
        GameSession game = RoomTests.Joined("123456");
        game.Click("Camera/Anchor_Center/UIGame/BtnMeua");
        game.Click("Camera/Anchor_Center/UIGame/Meua/Grid/Shop");
        game.WaitFor("UIShopInGame/Shop/List/Grid/0001Item(Clone)/Name  \"黄金会员\"");
        Buy(game, "Camera/Anchor_Center/UIShopInGame/Shop/List/Grid/0001Item(Clone)");
        Assert.Contains("\"goods_id\":203}", game.WaitForRequest("StoreBuyGoods_Req"));
        string shown = game.WaitFor("UIInfoMsg/List/Item(Clone)/Label  \"购买成功！\"");
        Assert.Contains("UIShopInGame/Jewel  \"180\"", shown);
        // A full-width space follows the level in the in-game tag.
        Assert.Contains("UIShopInGame/VIPTag  \"黄金会员　", shown);
        // The table stays open under the in-game shop.
        Assert.Contains("UIGame/RoomNum  \"房间号：123456\"", shown);

        game.Click("Camera/Anchor_Center/UIShopInGame/Shop/BtnCharge");
        shown = game.Show();
        Assert.Contains("UIShopInGame/Charge/List/Grid/0005Item(Clone)/Num  \"￥ 648\"", shown);
        // The shop and charge tabs replace each other.
        Assert.DoesNotContain("UIShopInGame/Shop/", shown);
        game.Click("Camera/Anchor_Center/UIShopInGame/Charge/BtnShop");
        Assert.Contains("UIShopInGame/Shop/List", game.Show());
    }

    // Short of a quick room's fee (200 for 10/20), the player takes "Recharge now?" to the packs.
    [Fact]
    public void ShortOfAQuickRoomsFeeThePlayerRechargesAndTheOrderStaysUnpaidAtThePlatform()
    {
        GameSession game = GameSession.LoggedIn();
        // The push sets gold to 100, short of the 200 fee of a 10/20 room.
        StandIns.Game.Push("PropsChange", -1, "{\"type\": \"GOLD\", \"newnum\": 100}");
        game.Click("Camera/Anchor_Center/UILobby/Tabs/Fast");
        game.Click("Camera/Anchor_Center/UILobby/Fast/BtnCreate");
        game.Type("Camera/Anchor_Center/UIFastPoker/Create/RoomName", "老王的局");
        game.Click("Camera/Anchor_Center/UIFastPoker/Create/BtnStart");
        game.WaitFor("UIMessageBox/Content  \"个人财富不足,是否前往充值？\"");
        game.Click(Ok);
        game.WaitFor("UICharge/List/Grid/0001Item(Clone)/Num  \"￥ 30\"");
        // Being short, the client sends no room request.
        Assert.Empty(StandIns.Game.Requests("CreateRoom_Req"));
        game.Click("Camera/Anchor_Center/UICharge/List/Grid/0001Item(Clone)");
        string shown = game.WaitFor("UIMessageBox/Content  \"创建订单失败！\"");
        // The unpaid order leaves the diamonds at 360.
        Assert.Contains("UICharge/Diamond  \"360\"", shown);
        Assert.Contains(StandIns.Plat.Received, r => (string)r["fnName"] == "pay" && (string)r["id"] == "2" && (string)r["roleid"] == "10001");
    }

    // sPayCall's table: what each answer of the platform to an order shows.
    [Fact]
    public void EachPayAnswerShowsItsMessageOrNone()
    {
        GameSession game = InShop();
        game.Click(Shop + "BtnRecharge");
        game.WaitFor("UICharge/List/Grid/0000Item(Clone)");
        var answers = new[]
        {
            ("0", null), ("1", null), ("-7", null),   // order made, paid (goods to come), cancelled
            ("-1", "您的账号已禁止支付！"), ("-2", "请等待上笔订单处理完成！"), ("-6", "商品出错，请联系客服！"), ("-3", "创建订单失败！"),
        };
        foreach ((string rs, string message) in answers)
        {
            StandIns.Plat.PayRs = rs;
            game.Click("Camera/Anchor_Center/UICharge/List/Grid/0000Item(Clone)");
            // 0.2 s lets the answer come back before the view is read.
            game.Wait(0.2f);
            string shown = game.Show();
            if (message == null)
            {
                Assert.DoesNotContain("UIMessageBox", shown);
            }
            else
            {
                Assert.Contains("UIMessageBox/Content  \"" + message + "\"", shown);
                // Each message is closed, so the next round starts with none shown.
                game.Click(Ok);
            }
        }
        // One pay request is recorded per answer, the silent ones included.
        Assert.Equal(answers.Length, StandIns.Plat.Received.Count(r => (string)r["fnName"] == "pay"));
    }
}
