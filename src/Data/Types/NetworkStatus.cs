// NetworkManager 的连接状态
public enum NetworkStatus
{
    none,
    connecting,     // 连接中
    connected,      // 已连接
    connectFail,    // 连接失败
    disconnected,   // 已断开
}
