/*
 * Path helper; callers concatenate relative paths such as ResUpdate/Config/ directly onto its
 * result.
 */
using UnityEngine;

// 平台路径
public static class UnityPlatformUtils
{
    // 可写目录，带结尾的 '/'
    public static string GetPersistPath()
    {
        return Application.persistentDataPath + "/";
    }
}
