using UnityEngine;

/// <summary>
/// 公共变量
/// </summary>
public class CommonVariable
{
    /// <summary>
    /// 错误码
    /// </summary>
    public static int error_code = -1;
}
