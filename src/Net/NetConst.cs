namespace Net
{
    public class NetConst
    {
        // 包头的 msg_type：备注、好友类消息走 2（与 SetRemarks_Req 相同）
        public enum EnumPacketType
        {
            Net_Game = 2,
        }
    }
}
