/*
 * Static string helpers; the byte length counts any char above 0x7F as 2, so a surrogate pair
 * counts as 4.
 */
using System.Globalization;
using System.Text;

// 字符串工具：多语言文本、金额格式、按字节长度截取
public static class StringUtility
{
    // 取多语言表 LocalizeText 中 key 对应的文本，没有时用默认文本
    public static string Localize(long key, string defaultText = "")
    {
        return Singleton<BaseDataMgr>.Instance.GetLocalizeText((int)key, defaultText);
    }

    // 1234567 -> "1,234,567"
    public static string ToCurrency(this int value)
    {
        // N0 with the invariant culture groups digits with commas and drops decimals, whatever the
        // device locale.
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string ToCurrency(this long value)
    {
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }

    // 距离（米）：不足 1000 米显示米，否则显示公里
    public static string ValueToCurrency(int meters)
    {
        if (meters < 1000)
        {
            return meters.ToString(CultureInfo.InvariantCulture) + "m";
        }
        // Examples: 999 gives 999m, 1000 gives 1.0km, and 1500 gives 1.5km.
        return (meters / 1000f).ToString("0.0", CultureInfo.InvariantCulture) + "km";
    }

    // 字节长度：汉字等非 ASCII 字符算 2 个字节
    public static int LengthOfByte(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return 0;
        }
        int len = 0;
        foreach (char c in str)
        {
            len += CharByte(c);
        }
        return len;
    }

    // 截取不超过 maxByte 个字节的前缀，被截断时可加 "..."
    public static string SubStringByByte(string str, int maxByte, bool addDot)
    {
        // A null string has length 0, so it comes back as is when maxByte is not negative.
        if (LengthOfByte(str) <= maxByte)
        {
            return str;
        }
        StringBuilder sb = new StringBuilder();
        int len = 0;
        foreach (char c in str)
        {
            len += CharByte(c);
            if (len > maxByte)
            {
                // Example: ab张三 with maxByte 4 keeps ab张 (4 bytes) and stops at 三; the optional
                // dots are added on top of the limit.
                break;
            }
            sb.Append(c);
        }
        if (addDot)
        {
            sb.Append("...");
        }
        return sb.ToString();
    }

    // 服务器消息时间与当前服务器时间相差不超过 3 秒才播放动画（断线重连补发的旧消息直接显示结果）
    public static bool isShowAnimtion(int msgTime)
    {
        // Messages stamped later than the current server time also count as fresh.
        return Singleton<ServerTime>.Instance.CurServerTime - msgTime <= 3;
    }

    private static int CharByte(char c)
    {
        return c > 0x7F ? 2 : 1;
    }
}
