using UnityEngine;

// 分类日志：type 为日志类别位（如 128 为流程日志），输出到 Debug
public static class LogMgr
{
    public static void Log(uint type, string msg)
    {
        Debug.Log("[" + type + "] " + msg);
    }
}
