namespace CfgDef
{
    // 玩家备注标签：值为服务器的 tag_id（cfg 标签颜色表第一列），0 为无标签
    public enum RemarkTagType
    {
        NONE = 0,                   // 无标签
        RemarkTagType_Null = NONE,
    }
}
