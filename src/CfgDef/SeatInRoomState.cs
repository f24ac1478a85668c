namespace CfgDef
{
    // 房间座位的状态
    public enum SeatInRoomState
    {
        nopeople,   // 空座
        sitdown,    // 有人坐下
    }
}
