namespace CfgDef
{
    // 消息包头的 msg_type（房间内消息走 1，房间外消息走 2）；NetUtility.Send 的一个重载以它为参数
    public enum MsgHeadType
    {
    }
}
