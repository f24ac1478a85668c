using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that giving gold and the contacts rest on: the gift's units, fee and balance
// (UIPresent, in the program as the host starts it) and the contacts' letter groups
// (UIMailList.AddFrendInList over Chinese2Spell).
[Collection("Start")]
public class ContactsRuleTests
{
    [Fact]
    public void GivingGoldTakesOneTo999UnitsOf10000WithAFeeOf500EachWithinTheBalance()
    {
        GameSession game = ContactsTests.LiCard();
        game.Click(ContactsTests.Card + "BtnPresent");
        // 0 and 1000 both fall outside 1 to 999. Each gives the amount-error box, which has to be
        // closed before the next try.
        foreach (string units in new[] { "0", "1000" })
        {
            ContactsTests.Give(game, units);
            game.Click("Camera/Anchor_Center/UIPresent/BtnConfirm");
            game.WaitFor("UIMessageBox/Content  \"赠送金额错误！\"");
            game.Click(ContactsTests.Ok);
        }
        // 13 份要 130000 加 6500 服务费，超过 128000
        Assert.Contains("UIPresent/Cost  \"服务费:6500\"", ContactsTests.Give(game, "13"));
        game.Click("Camera/Anchor_Center/UIPresent/BtnConfirm");
        game.WaitFor("UIMessageBox/Content  \"您的财富不足！\"");
        game.Click(ContactsTests.Ok);
        // 12 units cost 120000 plus a 6000 fee, 126000 in all, which is within 128000. The request
        // carries the units (12), not the gold.
        Assert.Contains("UIPresent/Cost  \"服务费:6000\"", ContactsTests.Give(game, "12"));
        game.Click("Camera/Anchor_Center/UIPresent/BtnConfirm");
        Assert.Equal("{\"club_id\":1001,\"gold\":12,\"role_id\":10011}", game.WaitForRequest("Present_Req"));
    }
}

[Collection("Statics")]
public class ContactGroupTests
{
    [Fact]
    public void ContactsGoToTheLetterOfTheirPinyinAndWhatIsNoLetterToHash()
    {
        UIMailList book = new GameObject("UIMailList").AddComponent<UIMailList>();
        // Every letter of FriendMgr.A_Z gets an empty list first, because AddFrendInList files
        // each name into one of them.
        foreach (string letter in FriendMgr.A_Z)
        {
            book.MailList[letter] = new List<Frend>();
        }
        string[] names = { "王芳", "tom", "8号位老赵", "", "@家里", "Émile", "阿强", "阿杰" };
        foreach (string name in names)
        {
            book.AddFrendInList(name, "139");
        }
        Assert.Equal(new[] { "王芳" }, book.GetFrendList("W").Select(f => f.mName));
        Assert.Equal(new[] { "tom" }, book.GetFrendList("T").Select(f => f.mName));
        // 数字、空名字、符号和拼音表外的字母归 #
        Assert.Equal(new[] { "8号位老赵", "", "@家里", "Émile" }, book.GetFrendList("#").Select(f => f.mName));
        List<Frend> a = book.GetFrendList("A");
        // CompareTo orders by pinyin, so AJ comes before AQ.
        a.Sort(book.CompareTo);
        Assert.Equal(new[] { "AJ", "AQ" }, a.Select(f => f.mPinying));
        // Every name, the empty one too, lands in exactly one group.
        Assert.Equal(names.Length, FriendMgr.A_Z.Sum(l => book.GetFrendList(l).Count));
    }
}
