// 普通单例：第一次访问 Instance 时创建 T 的实例（配置表、管理器、状态机状态等）。
public class Singleton<T> where T : new()
{
    // 子类可以置空以便重建（GameSystem.Exit）
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    // 管理器已初始化（子类在 Initiate / Shutdown 里设置）
    protected bool Ready = false;

    // 管理器的初始化 / 关闭（GameSystem、Client 启动时调用），子类重写
    public virtual bool Initiate()
    {
        return true;
    }

    public virtual bool Shutdown()
    {
        return true;
    }
}
