// 俱乐部列表显示最后一条聊天时读的聊天类型（ChatMsg.type），值与 ChatType 一致
public enum MsgType
{
    Count = (int)ChatType.Text,             // 文字：显示 “名字：内容”
    Voice = (int)ChatType.Audio,            // 语音：显示 “名字：[语音]”
    gameinvite = (int)ChatType.LastTime,    // 系统行：显示 msg
}
