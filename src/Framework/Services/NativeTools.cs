using System;
using System.Globalization;

// 原生插件接口（相册/相机、通讯录、短信、电量、剪贴板、IPv6、系统语言）
// 本平台没有原生插件：查询返回空结果，选图和电量监听不会回调，复制和短信不生效
public class NativeTools
{
    // 选图完成：图片的本地路径
    public delegate void GetPictureHandler(string path);

    private static NativeTools s_Tools;

    public static NativeTools GetTools()
    {
        if (s_Tools == null)
        {
            s_Tools = new NativeTools();
        }
        return s_Tools;
    }

    // 从相册或相机取一张 width x height 的图片；没有相册时不回调（等同用户取消）
    public void GetPicture(int width, int height, GetPictureHandler callback)
    {
    }

    // 通讯录 json：{"infos":[{"name":..,"tel":..}]}；没有通讯录时为空串
    public void GetAddressList(Action<string> callback)
    {
        if (callback != null)
        {
            callback(string.Empty);
        }
    }

    // 发短信，返回 0 表示已发出；没有短信功能时返回 -1
    public int sendSMS(string phoneNumber, string content)
    {
        return -1;
    }

    // 电量监听 (level, status)；没有电池信息时不回调
    public void OpenPowerListener(Action<int, int> callback)
    {
    }

    // 复制到系统剪贴板；没有剪贴板插件时不做任何事
    public void CopyTextToClipboard(string content)
    {
    }

    // 是否纯 IPv6 网络
    public bool IsIpv6()
    {
        return false;
    }

    // IPv4 地址在 IPv6 网络下的地址；非 IPv6 网络原样返回
    public string GetIPV6(string ip)
    {
        return ip;
    }

    // 系统语言，如 zh-CN / en-US
    public string GetLanguageEnv()
    {
        return CultureInfo.CurrentUICulture.Name;
    }
}
