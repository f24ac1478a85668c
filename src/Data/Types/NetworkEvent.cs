// NetworkManager 通知监听者的网络事件
public enum NetworkEvent
{
    connected,      // 连接成功
    disconnected,   // 连接断开
    connectFail,    // 连接失败
}
