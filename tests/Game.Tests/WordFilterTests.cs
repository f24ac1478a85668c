using Xunit;

[Collection("Statics")]
public class WordFilterTests
{
    // cfg_word_filter holds one banned word per line.
    private static bool[] Check(int languageId, params string[] texts)
    {
        ConfWordFilter table = new ConfWordFilter();
        // Two words, split on CRLF. GoodGame88 staying unfiltered shows that the trailing break
        // adds no word matching plain text.
        table.LoadTexts("赌博\r\ncheat\r\n");
        ConfWordFilter oldTable = SingletonSlot<ConfWordFilter>.Swap(table);
        int oldLanguage = LoginMgr.LanguageID;
        // LanguageID is global, so it is restored in the finally together with the table.
        LoginMgr.LanguageID = languageId;
        try
        {
            WordFilterMgr filter = new WordFilterMgr();
            bool[] result = new bool[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                result[i] = filter.IsFilted(texts[i]);
            }
            return result;
        }
        finally
        {
            LoginMgr.LanguageID = oldLanguage;
            SingletonSlot<ConfWordFilter>.Swap(oldTable);
        }
    }

    [Fact]
    public void TableWordsAndMarkupCharactersAreFiltered()
    {
        Assert.Equal(new[] { true, true, true, true, true, false },
            Check(2, "来赌博吧", "nocheating", "it's", "a{b}", "x\\y", "GoodGame88"));
    }

    [Fact]
    public void SpacesAreFilteredOnlyInChinese()
    {
        // The full-width space counts as well as the plain one.
        Assert.Equal(new[] { true, true }, Check((int)ELanguageLocalized.eLLTracChinese, "good game", "好　牌"));
        Assert.Equal(new[] { false, false }, Check(2, "good game", "好　牌"));
    }
}
