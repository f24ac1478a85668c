// NetworkManager 待执行 / 当前的网络动作
public enum NetworkAction
{
    none,
    login,          // 登录（连接）
    relogin,        // 重连
    loginout,       // 退出到登录（断开）
    loginoutmsg,    // 发送退出消息后断开
}
