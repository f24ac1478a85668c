/*
 * Holds process-wide settings as static fields: fixed version strings, review flags, endpoint
 * addresses and animation timings. The endpoint addresses start empty and are filled only by
 * LoadSettings from the bundled JSON file, so the getters return empty strings until it has run.
 * Keys that are missing or are not JSON strings keep the value already held. A missing file leaves
 * every address as it was after an error is logged.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

// 全局定义：版本号、各类地址、审核开关和表现参数
// 地址都来自随包的 StreamingAssets/settings.json（默认指向本机），代码里不写死任何服务器地址
public static class TagDef
{
    public const string SETTINGS_FILE = "settings.json";

    #region 版本

    /// <summary>
    /// The version strings are fixed here and are not read from settings.json.
    /// </summary>
    public static string BundleVersion = "1.0.0";
    public static string BundleVersionCode = "1";

    // 资源列表首行的版本头：ServerFileList 第一行为 SerFileHeadInfo + 资源主版本号
    public static string SerFileHeadInfo = "ResMainVer:";

    #endregion

    #region 审核开关（由 GetUrlCheckLimit 返回的 json 设置）

    public static bool isLimit = false;
    public static string review_sid = string.Empty;
    public static string review_sip = string.Empty;
    public static string review_sport = string.Empty;
    public static bool isOpenLanguage = true;

    #endregion

    #region 地址（settings.json）

    /// <summary>
    /// These three are public and settable, so code elsewhere can overwrite them after loading; the
    /// private addresses change only through LoadSettings.
    /// </summary>
    public static string PlatformURL = string.Empty;
    public static string AssetURL = string.Empty;
    public static string UrlFeedback = string.Empty;
    private static string m_UrlCheckVersion = string.Empty;
    private static string m_UrlCheckLimit = string.Empty;
    private static string m_UrlGMNotice = string.Empty;
    private static string m_UrlNoticeList = string.Empty;
    private static string m_UrlNoticeConfig = string.Empty;
    private static string m_UrlPokerRecord = string.Empty;

    public static string GetUrlCheckVersion()
    {
        return m_UrlCheckVersion;
    }

    public static string GetUrlCheckLimit()
    {
        return m_UrlCheckLimit;
    }

    public static string GetUrlGMNotice()
    {
        return m_UrlGMNotice;
    }

    public static string GetUrlNoticeList()
    {
        return m_UrlNoticeList;
    }

    public static string GetUrlNoticeConfig()
    {
        return m_UrlNoticeConfig;
    }

    // 牌谱页面：{0} club/player，{1} 登录 token，{2} cn/en
    public static string GetPokerRecordUrl()
    {
        return m_UrlPokerRecord;
    }

    #endregion

    #region 本地文件

    public static string m_LocalFoldName = "TorsaBex";          // 牌局回顾文件夹（与 UIStatistics 一致）
    public static string strRoomInfoFlieName = "RoomInfo.txt";  // 坐下过的房间列表

    #endregion

    #region 表现参数

    /// <summary>
    /// These timings and sizes are not in the settings file; only code can change them.
    /// </summary>
    public static int iAllConfigNum = 36;           // ResLoaderMgr 加载的配置表数量
    public static float fCheckApha = 0.5f;          // 预看牌的透明度
    public static float fAniMtionTime = 0.3f;       // 翻牌动画时间
    public static float fAniFlopTime = 0.5f;        // 公共牌三张翻开时间
    public static float fHandPokerMoveTime = 0.3f;  // 发手牌飞行时间
    public static float fChipMoveTime = 0.4f;       // 筹码飞行时间
    public static float fDealerMoveTime = 0.5f;     // 庄家标记移动时间
    public static float fParticleSize = 0.04f;      // 筹码粒子大小（UIGame 按屏幕高度调整）
    public static float fRegisterWaitTime = 60f;    // 验证码重发间隔

    #endregion

    // 读取 StreamingAssets/settings.json，EngineFramework 启动时调用
    public static void LoadSettings()
    {
        string path = Path.Combine(Application.streamingAssetsPath, SETTINGS_FILE);
        if (!File.Exists(path))
        {
            Debug.LogError("TagDef: settings file not found: " + path);
            return;
        }

        // The using block disposes the parsed document, which JsonDocument needs in order to
        // return its pooled memory; malformed JSON throws out of this method.
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
            JsonElement root = doc.RootElement;
            PlatformURL = ReadString(root, "PlatformURL", PlatformURL);
            AssetURL = ReadString(root, "AssetURL", AssetURL);
            UrlFeedback = ReadString(root, "UrlFeedback", UrlFeedback);
            m_UrlCheckVersion = ReadString(root, "UrlCheckVersion", m_UrlCheckVersion);
            m_UrlCheckLimit = ReadString(root, "UrlCheckLimit", m_UrlCheckLimit);
            m_UrlGMNotice = ReadString(root, "UrlGMNotice", m_UrlGMNotice);
            m_UrlNoticeList = ReadString(root, "UrlNoticeList", m_UrlNoticeList);
            m_UrlNoticeConfig = ReadString(root, "UrlNoticeConfig", m_UrlNoticeConfig);
            // Each key is read independently, so a partial file updates only the addresses it
            // names.
            m_UrlPokerRecord = ReadString(root, "UrlPokerRecord", m_UrlPokerRecord);
        }
    }

    private static string ReadString(JsonElement root, string key, string defaultValue)
    {
        JsonElement value;
        if (root.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String)
        {
            // Only string values count: a number, null or object under the key falls back to the
            // current value.
            return value.GetString();
        }
        return defaultValue;
    }
}
