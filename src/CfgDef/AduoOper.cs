namespace CfgDef
{
    // 自动操作（预选按钮）：RoomMgr.m_OperType 记录玩家预选的下一步操作
    public enum AduoOper
    {
        NONE,               // 未预选
        FLOD,               // 弃牌
        CHECK_OR_FOLD,      // 让或弃
        Check,              // 让牌
        CALL_SOME,          // 跟注（指定数额）
        CALL_ANY,           // 跟任何注
        All_In,             // 全下
    }
}
