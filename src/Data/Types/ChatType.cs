// 俱乐部聊天记录的类型（ChatMsg.type）：ClubManager 写时间行为 2、系统行为 3
public enum ChatType
{
    Text = 0,               // 文字
    Chat_Text = Text,
    TEXT = Text,
    Audio = 1,              // 语音
    AudioChat = Audio,
    AUDIO = Audio,
    Chat_Time = 2,          // 时间行
    TIME = Chat_Time,
    LastTime = 3,           // 系统行（显示 msg）
    WHOLE_DAY = LastTime,
}
