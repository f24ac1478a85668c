// 俱乐部界面（UIClub._ReShowClubUI）显示的子界面
public enum UITypeEnum
{
    Club_Add,       // 添加俱乐部
    Create_Have,    // 创建俱乐部（已有俱乐部）
    Search,         // 搜索
    Create_None,    // 创建俱乐部（没有俱乐部）
    Club_Join,      // 加入俱乐部
    Club_Search,    // 俱乐部搜索结果
    Club_chat,      // 俱乐部聊天
    Games,          // 俱乐部牌局
    Club_Admin,     // 俱乐部管理
    Club_info,      // 俱乐部资料
    Club_Apply,     // 申请列表
    Club_Member,    // 成员列表
    Member_info,    // 成员资料
    Club_Star,      // 俱乐部等级
}
