// 分享渠道
public enum SHARE_CHANNEL
{
    SC_WEIXIN,          // 微信好友
    SC_FRIEND_CIRCLE,   // 微信朋友圈
    SC_QQ,              // QQ 好友
    SC_QQ_ZONE,         // QQ 空间
}
