/*
 * Table styles; every name except greenStyle is an alias of 0, so only two distinct values exist.
 */
namespace CfgDef
{
    // 桌面样式（PlayerPrefs "NorleVio_TableStyle"）：0 为默认的蓝桌黑牌背，1 为绿桌绿牌背
    public enum eumTableStyle
    {
        blueStyle = 0,
        BlueStyle = blueStyle,
        blackStyle = blueStyle,
        basicStyle = blueStyle,
        traditionalStyle = blueStyle,
        greenStyle = 1,
    }
}
