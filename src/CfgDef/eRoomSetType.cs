namespace CfgDef
{
    // 自定义选项配置表（ConfRoomSet）第一列的配置类型
    public enum eRoomSetType
    {
        MIN_CARRY = 0,  // 最小带入
        MAX_CARRY = 1,  // 最大带入
        MAX_BUY = 2,    // 最大买入
        ANTE = 3,       // 前注
    }
}
