/*
 * Reads configuration tables by name out of packed bundles. LoadText tries Config_Csv, then
 * Config_Txt. For each one it prefers the copy under the persistent ResUpdate/Config folder, opens
 * the bundle, pulls the named text asset and unloads the bundle again, returning the first hit.
 * LoadCSV and GetCSVText turn that result into text for an IConfBase parser. UpdateLanguage asks a
 * fixed list of singletons to switch language.
 */
using System.IO;
using UnityEngine;

// 配置表读取：表文本在配置资源包 Config_Csv / Config_Txt 里（与 ResLoaderMgr 同一来源：
// 先找热更新目录 ResUpdate/Config/，没有时用 StreamingAssets 随包的资源包）
public class ConfigMgr
{
    private static ConfigMgr s_Instance;

    private static readonly string[] s_Bundles = { "Config_Csv", "Config_Txt" };

    public static ConfigMgr Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new ConfigMgr();
        }
        return s_Instance;
    }

    // 读取表 name 并交给 conf 解析
    public static void LoadCSV(string name, IConfBase conf)
    {
        string text = GetCSVText(name);
        // A missing table and an empty table both give an empty string, so the parser is skipped
        // and an error is logged.
        if (text.Length > 0)
        {
            conf.LoadTexts(text);
        }
        else
        {
            Debug.LogError("ConfigMgr: table not found: " + name);
        }
    }

    // 表 name 的全文，没有时为空串
    public static string GetCSVText(string name)
    {
        TextAsset asset = LoadText(name);
        return asset != null ? asset.text : string.Empty;
    }

    // 多语言表 LocalizeText / LocalizeText2
    public TextAsset GetConfigLocalizeText(string name)
    {
        return LoadText(name);
    }

    // 切换语言后，把各多语言表切到 LoginMgr.LanguageID
    public static void UpdateLanguage()
    {
        Singleton<BaseDataMgr>.Instance.LanguageChange();
        Singleton<ConfStore>.Instance.LanguageChange();
        Singleton<ConfCharge>.Instance.LanguageChange();
        Singleton<ConfCity>.Instance.LanguageChange();
        Singleton<ConfResCode>.Instance.LanguageChange();
        Singleton<ConfCareer>.Instance.LanguageChange();
        Singleton<ConfCountrycode>.Instance.LanguageChange();
    }

    private static TextAsset LoadText(string name)
    {
        foreach (string bundleName in s_Bundles)
        {
            string path = UnityPlatformUtils.GetPersistPath() + "ResUpdate/Config/" + bundleName + ".unity3d";
            if (!File.Exists(path))
            {
                path = Application.streamingAssetsPath + "/" + bundleName + ".unity3d";
            }
            AssetBundle bundle = AssetBundle.LoadFromFile(path);
            if (bundle == null)
            {
                continue;
            }
            TextAsset asset = bundle.LoadAsset(name) as TextAsset;
            // Unloading with false frees the bundle but keeps the loaded text asset usable; each
            // lookup reopens the bundle file.
            bundle.Unload(false);
            if (asset != null)
            {
                return asset;
            }
        }
        return null;
    }
}
