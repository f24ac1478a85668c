using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 通用方法
/// </summary>
public class CommonFun
{
    /// <summary>
    /// 通过MD5加密算法加密
    /// </summary>
    /// <param name="str">str</param>
    /// <returns></returns>
    public static string Md5_16(string str)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        bytes = md5.ComputeHash(bytes);
        StringBuilder ret = new StringBuilder();
        foreach (byte b in bytes)
        {
            ret.AppendFormat("{0:x2}", b);
        }
        // Keeps 16 characters from index 8, the middle of the 32 lowercase hex digits.
        return ret.ToString().Substring(8, 16);
    }
}
