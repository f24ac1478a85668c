/*
 * Card face styles; the lowercase alias shares the value 0 with DefaultStyle.
 */
namespace CfgDef
{
    // 牌面花色样式（PlayerPrefs "NorleVio_PokerStyle"）
    public enum eumPokerStyle
    {
        DefaultStyle = 0,
        defaultstyle = DefaultStyle,
        ColorStyle1 = 1,
        ColorStyle2 = 2,
    }
}
