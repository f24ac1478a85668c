/*
 * Lazily created singleton that forwards each request to a static method of one Java class through
 * AndroidJavaClass, which is created once along with the instance. Results come back synchronously
 * from CallStatic, and callback-style methods invoke the callback with that result. Null string
 * results are replaced by an empty string, the input address or the current UI culture name.
 */
using System;
using System.Globalization;
using UnityEngine;

// 原生插件接口（相册/相机、通讯录、短信、电量、剪贴板、IPv6、系统语言）
// 各调用经引擎的 AndroidJavaClass 交给原生插件；没有原生插件时调用不生效：
// 查询返回空结果，选图和电量监听不会回调，复制和短信不生效
public class NativeTools
{
    // 选图完成：图片的本地路径
    public delegate void GetPictureHandler(string path);

    private static NativeTools s_Tools;

    private AndroidJavaClass m_Plugin = new AndroidJavaClass("com.unity3d.player.NativeTools");

    public static NativeTools GetTools()
    {
        if (s_Tools == null)
        {
            s_Tools = new NativeTools();
        }
        return s_Tools;
    }

    // 从相册或相机取一张 width x height 的图片；插件选好后回调，取消时不回调
    public void GetPicture(int width, int height, GetPictureHandler callback)
    {
        // An empty or null path skips the callback, so the caller receives nothing.
        string path = m_Plugin.CallStatic<string>("GetPicture", width, height);
        if (!string.IsNullOrEmpty(path) && callback != null)
        {
            callback(path);
        }
    }

    // 通讯录 json：{"infos":[{"name":..,"tel":..}]}；没有通讯录时为空串
    public void GetAddressList(Action<string> callback)
    {
        if (callback != null)
        {
            // The callback runs immediately with the plugin result, or with an empty string when
            // the plugin returns null.
            callback(m_Plugin.CallStatic<string>("GetAddressList") ?? string.Empty);
        }
    }

    // 发短信，返回 0 表示已发出，-1 表示没发出
    public int sendSMS(string phoneNumber, string content)
    {
        return m_Plugin.CallStatic<bool>("sendSMS", phoneNumber, content) ? 0 : -1;
    }

    // 电量监听 (level, status)；插件有电池信息时回调
    public void OpenPowerListener(Action<int, int> callback)
    {
        m_Plugin.CallStatic("OpenPowerListener");
    }

    // 复制到系统剪贴板
    public void CopyTextToClipboard(string content)
    {
        m_Plugin.CallStatic("CopyTextToClipboard", content);
    }

    // 是否纯 IPv6 网络
    public bool IsIpv6()
    {
        return m_Plugin.CallStatic<bool>("IsIpv6");
    }

    // IPv4 地址在 IPv6 网络下的地址；非 IPv6 网络原样返回
    public string GetIPV6(string ip)
    {
        // A null reply falls back to the given address unchanged.
        return m_Plugin.CallStatic<string>("GetIPV6", ip) ?? ip;
    }

    // 系统语言，如 zh-CN / en-US；插件不答时取本机的区域设置
    public string GetLanguageEnv()
    {
        return m_Plugin.CallStatic<string>("GetLanguageEnv") ?? CultureInfo.CurrentUICulture.Name;
    }
}
