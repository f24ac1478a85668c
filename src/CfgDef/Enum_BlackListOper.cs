namespace CfgDef
{
    // 房主对玩家的黑名单操作（由 ban 标志位的变化得出）
    public enum Enum_BlackListOper
    {
        NONE,
        JZJR,   // 禁止进入
        JZRZ,   // 禁止入座
        HFRZ,   // 恢复入座
        JZLT,   // 禁止聊天
        HFLT,   // 恢复聊天
    }
}
