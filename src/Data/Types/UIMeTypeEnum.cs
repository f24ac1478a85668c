// “我的”界面（UIMe._ReShowMeUI）显示的子界面
public enum UIMeTypeEnum
{
    News,       // 消息
    Info,       // 个人资料
    History,    // 战绩
    Detailed,   // 战绩详情
    System,     // 设置
    Feedback,   // 反馈
    About,      // 关于
    Exchange,   // 兑换码
    FindClub,   // 找俱乐部
    Activity,   // 活动
}
