// 红点提示的类型（RemindManager）
public enum RemindType
{
    NONE,       // 无（顶层红点的上级）
    NOTICE,     // 公告红点
    DISCOVER,   // 发现红点
    CLUB,       // 俱乐部红点
    ME,         // 我的红点
}
