// 请求的包头 msg_type 表
public class ReqTable
{
    public static class eID
    {
        // 登录排队与 Login_Req 一样，不带 msg_type
        public const int LoginQueue_Req = -1;
    }
}
