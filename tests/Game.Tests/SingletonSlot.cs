// Lets a test hand out its own instance from Singleton<T>.Instance and put the old one back after.
internal sealed class SingletonSlot<T> : Singleton<T> where T : new()
{
    /// <summary>
    /// Returns the instance it replaced, so a test can put it back in Dispose.
    /// </summary>
    public static T Swap(T value)
    {
        T old = _instance;
        _instance = value;
        return old;
    }
}
