/*
 * Maps each character of a string to one output character. ASCII is upper-cased. A character that
 * GB2312 encodes as two bytes becomes a code that is matched against consecutive ranges to pick a
 * letter. Anything else passes through unchanged.
 */
using System.Text;

// 汉字转拼音首字母（通讯录、备注名按 A-Z 分组排序用）
// GB2312 一级汉字按拼音排序，用各字母的起始区位码即可查出首字母
public static class Chinese2Spell
{
    private static readonly int[] s_AreaCode =
    {
        45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896,
        50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290,
    };
    /// <summary>
    /// Letter i covers codes from s_AreaCode[i] up to s_AreaCode[i+1], so the table has one more
    /// entry than there are letters; I, U and V have no range.
    /// </summary>
    private const string LETTERS = "ABCDEFGHJKLMNOPQRSTWXYZ";

    private static Encoding s_GB2312;

    // "张三abc" -> "ZSABC"；无法转换的字符原样保留
    public static string Convert(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            sb.Append(GetInitial(c));
        }
        return sb.ToString();
    }

    private static char GetInitial(char c)
    {
        if (c < 0x80)
        {
            return char.ToUpperInvariant(c);
        }
        byte[] bytes = GetEncoding().GetBytes(c.ToString());
        if (bytes.Length != 2)
        {
            return c;
        }
        int code = bytes[0] * 256 + bytes[1];
        for (int i = 0; i < LETTERS.Length; i++)
        {
            if (code >= s_AreaCode[i] && code < s_AreaCode[i + 1])
            {
                return LETTERS[i];
            }
        }
        return c;
    }

    private static Encoding GetEncoding()
    {
        if (s_GB2312 == null)
        {
            // Code page 936 needs the code-pages provider registered first; the encoding is then
            // cached for later calls.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            s_GB2312 = Encoding.GetEncoding(936);
        }
        return s_GB2312;
    }
}
