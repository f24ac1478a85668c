// 消息发往的服务器，作包头 msg_type 用；登录服的消息与 Login_Req 一样不带 msg_type（-1）
public enum IP_Type
{
    I_IP_Login = -1,
}
