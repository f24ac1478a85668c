// 大厅用到的 LocalizeText 文字 ID
public enum SD_LanguageCode
{
    LC_LOBBY_ALERT = 20000020,              // 提示
    LC_LOBBY_SIX_DIGIT = 20000013,          // 请输入正确的6位房间号
    LC_LOBBY_TIP_JOINING = 20000033,        // 加入房间...
    LC_GAMELOBBY_CLUB_NOOPEN = 20000014,    // 俱乐部正在维护中，请稍后...
}
