using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AutoUpdateRes {
    /// <summary>
    /// Holds the map of downloaded resources and drives config loading. Two config bundles are
    /// opened, then one handler per config asset is dispatched from TickUpdate and counted down to
    /// zero.
    /// </summary>
    public class ResLoaderMgr : SingletonBehaviour<ResLoaderMgr> {
        private UILogin m_UiLogin;
        //处理器
        private Dictionary<string, DownLoadRes> m_MapLocalDownLoadList = new Dictionary<string, DownLoadRes>();

        /// <summary>
        /// Number of LoadConfig coroutines in flight; Run stops starting new ones once this exceeds
        /// m_MaxRunCount.
        /// </summary>
        int m_CurRunCount = 0;
        int m_MaxRunCount = 1;

        private Dictionary<string, AssetInfo> resLoaderList = new Dictionary<string, AssetInfo>();

        private Dictionary<string, AssetConfigInfo> m_DataHandle = new Dictionary<string, AssetConfigInfo>();
        private Dictionary<string, AssetBundle> m_DataConfig = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// m_CommNum is the number of handlers not yet delivered. m_CommTotalNum is the number
        /// registered and serves as the progress denominator.
        /// </summary>
        int m_CommNum = 0;
        int m_CommTotalNum = 0;
        bool isReady;
        /// <summary>
        /// Keeps the first handler registered under a name; a later one with the same name is
        /// logged and dropped.
        /// </summary>
        void RegisterHandler(string name, AssetConfigInfo data) {
            if (m_DataHandle.ContainsKey(name)) {
                Utilities.DebugLogError("错误：有重复的键值： " + name);
                return;
            }
            m_DataHandle.Add(name, data);
        }


        /// <summary>
        /// m_CommNum is 36 right after LoadAllConfig and drops by one per handler callback, so zero
        /// means every registered config has been delivered. It is also zero before LoadAllConfig
        /// has ever run, so an early call returns true and clears m_DataConfig.
        /// </summary>
        public bool LoadConfigDone() {
            if (m_CommNum == 0) {
                UnloadRes();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Starts the bundle load and registers all handlers. The handlers are dispatched later
        /// from TickUpdate, and callers poll LoadConfigDone for completion. m_UiLogin may be null,
        /// and every progress update checks it.
        /// </summary>
        public void LoadAllConfig() {
            m_UiLogin = UIFormManager.GetForm<UILogin>();

            if (m_UiLogin != null) {
                m_UiLogin.ShowLoading();
            }
            // isReady must be cleared before PreLoadConfig. When both bundles already exist in the
            // persistent folder, RedAssetBundle never yields and sets isReady to true inside the
            // StartCoroutine call. Run is reached only through TickUpdate, so the handlers
            // registered next are not dispatched until both bundles are in m_DataConfig.
            isReady = false;
            PreLoadConfig();
            RegisterCommData();
        }
        /// <summary>
        /// Loads every config directly through ConfigMgr and reports progress after each step as
        /// num / TagDef.iAllConfigNum. The steps guarded by isHaveData, isHaveDateV or
        /// GetReadyStatus add to num only when they run.
        /// </summary>
        void LoadAllCsvFile() {
            int num = 0;
            ConfigMgr.LoadCSV("cfg_set", Singleton<ConfBlindSet>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            // Language must be assigned before the matching LoadCSV call. The same singleton is
            // loaded twice: with 1 from the base file and with 2 from the file ending in 2.
            Singleton<ConfAboutUs>.Instance.Language = 1;
            ConfigMgr.LoadCSV("aboutus", Singleton<ConfAboutUs>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            Singleton<ConfAboutUs>.Instance.Language = 2;
            ConfigMgr.LoadCSV("aboutus2", Singleton<ConfAboutUs>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            Singleton<ConfAgreement>.Instance.Language = 1;
            ConfigMgr.LoadCSV("copyright", Singleton<ConfAgreement>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            Singleton<ConfAgreement>.Instance.Language = 2;
            ConfigMgr.LoadCSV("copyright2", Singleton<ConfAgreement>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            //房间初始时间表
            ConfigMgr.LoadCSV("cfg_times", Singleton<ConfRoomSet>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_screen_hv", Singleton<ConfScreenHV>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_cost", Singleton<ConfBuyBlindCost>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            //商店
            Singleton<ConfStore>.Instance.Language = 1;
            ConfigMgr.LoadCSV("cfg_store", Singleton<ConfStore>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            Singleton<ConfStore>.Instance.Language = 2;
            ConfigMgr.LoadCSV("cfg_store2", Singleton<ConfStore>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            //VIP
            ConfigMgr.LoadCSV("cfg_vip_card", Singleton<ConfVipCardPic>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            //充值
            Singleton<ConfCharge>.Instance.Language = 1;
            ConfigMgr.LoadCSV("cfg_charge", Singleton<ConfCharge>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            //充值
            Singleton<ConfCharge>.Instance.Language = 2;
            ConfigMgr.LoadCSV("cfg_charge2", Singleton<ConfCharge>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            Singleton<ConfCity>.Instance.Language = 1;
            ConfigMgr.LoadCSV("cfg_city", Singleton<ConfCity>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            Singleton<ConfCity>.Instance.Language = 2;
            ConfigMgr.LoadCSV("cfg_city2", Singleton<ConfCity>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }


            Singleton<ConfResCode>.Instance.Language = 1;
            ConfigMgr.LoadCSV("cfg_res_code", Singleton<ConfResCode>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            Singleton<ConfResCode>.Instance.Language = 2;
            ConfigMgr.LoadCSV("cfg_res_code2", Singleton<ConfResCode>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            //弃牌时间表
            ConfigMgr.LoadCSV("cfg_delay", Singleton<ConfDelay>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            //表情
            ConfigMgr.LoadCSV("cfg_expression", Singleton<ConfExpression>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            //动作
            ConfigMgr.LoadCSV("cfg_action", Singleton<ConfAction>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            //行动时间表
            ConfigMgr.LoadCSV("cfg_delaygame", Singleton<ConfDelayGame>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_promission", Singleton<ConfPromission>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_word_filter", Singleton<ConfWordFilter>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }


            Singleton<ConfCareer>.Instance.Language = 1;
            ConfigMgr.LoadCSV("cfg_career", Singleton<ConfCareer>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            Singleton<ConfCareer>.Instance.Language = 2;
            ConfigMgr.LoadCSV("cfg_career2", Singleton<ConfCareer>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_odds", Singleton<ConfOdds>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            if (!Singleton<ConfRoomCoordinates>.Instance.isHaveData) {
                // The returned string is passed straight to LoadTexts as text. An empty result
                // skips loading, but the step is still counted in num.
                string filePath = ConfigMgr.GetCSVText("cfg_coordinates");
                if (filePath.Length > 0)
                    Singleton<ConfRoomCoordinates>.Instance.LoadTexts(filePath, false);
                num += 1;
                if (m_UiLogin) {
                    m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
                }

            }
            if (!Singleton<ConfRoomCoordinates>.Instance.isHaveDateV) {
                string filePath = ConfigMgr.GetCSVText("cfg_coordinates_v");
                if (filePath.Length > 0)
                    Singleton<ConfRoomCoordinates>.Instance.LoadTexts(filePath, true);
                num += 1;
                if (m_UiLogin) {
                    m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
                }

            }

            // Both localize texts are loaded under this single check, with 1 and 2 as the second
            // argument.
            if (!Singleton<BaseDataMgr>.Instance.GetReadyStatus()) {
                string filePath = ConfigMgr.GetCSVText("LocalizeText");
                if (filePath.Length > 0)
                    Singleton<BaseDataMgr>.Instance.LoadLocalizeCfg(filePath, 1);
                num += 1;
                if (m_UiLogin) {
                    m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
                }

                string filePath1 = ConfigMgr.GetCSVText("LocalizeText2");
                if (filePath1.Length > 0)
                    Singleton<BaseDataMgr>.Instance.LoadLocalizeCfg(filePath1, 2);
                num += 1;
                if (m_UiLogin) {
                    m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
                }
                Singleton<BaseDataMgr>.Instance.SetReadyStatus(false);
            }
            ConfigMgr.LoadCSV("cfg_morecard", Singleton<ConfMoreCard>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            Singleton<ConfCountrycode>.Instance.Language = 1;
            ConfigMgr.LoadCSV("cfg_countrycode", Singleton<ConfCountrycode>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
            Singleton<ConfCountrycode>.Instance.Language = 2;
            ConfigMgr.LoadCSV("cfg_countrycode2", Singleton<ConfCountrycode>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_language", Singleton<ConfLanguage>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_tagcolor", Singleton<ConfTagColor>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }

            ConfigMgr.LoadCSV("cfg_renamecost", Singleton<ConfRenameCost>.Instance);
            num += 1;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(num * 1f / (TagDef.iAllConfigNum * 1f));
            }
        }

        void PreLoadConfig() {
            StartCoroutine(RedAssetBundle());
        }

        /// <summary>
        /// Loads Config_Txt and then Config_Csv into m_DataConfig, and only then sets isReady. Each
        /// bundle comes from the ResUpdate copy in the persistent folder when one exists, otherwise
        /// from StreamingAssets.
        /// </summary>
        IEnumerator RedAssetBundle() {

            string Config_Txt = UnityPlatformUtils.GetPersistPath() + "ResUpdate/Config/Config_Txt.unity3d";
            string dir = UnityPlatformUtils.GetPersistPath() + "ResUpdate/Config";
            AssetBundle assetConfig_Txt = null;
            if (File.Exists(Config_Txt)) {
                assetConfig_Txt = SingletonBehaviour<ResLoaderMgr>.Instance.LoadResources(Config_Txt);
            }
            else {
                string filePath = Application.streamingAssetsPath + "/Config_Txt.unity3d";
                // A streaming path containing "://" is a URL rather than a file path. It is read
                // with WWW, written under ResUpdate/Config, and loaded from that copy; later runs
                // then find the copy through the File.Exists check above.
                if (filePath.Contains("://")) {
                    WWW www = new WWW(filePath);
                    yield return www;
                    // File.WriteAllBytes does not create missing folders, so the directory is made
                    // first.
                    if (!Directory.Exists(dir)) {
                        Directory.CreateDirectory(dir);
                    }

                    try {
                        //写文件  
                        byte[] data_Msg = www.bytes;
                        File.WriteAllBytes(Config_Txt, data_Msg);
                    }
                    catch {
                        // If the copy cannot be written, the coroutine ends here. No bundle is
                        // added, isReady stays false, and Run never dispatches any handler.
                        yield break;
                    }
                    assetConfig_Txt = SingletonBehaviour<ResLoaderMgr>.Instance.LoadResources(Config_Txt);
                }
                else {
                    assetConfig_Txt = SingletonBehaviour<ResLoaderMgr>.Instance.LoadResources(filePath);
                }
            }
            // Dictionary.Add throws on an existing key, so m_DataConfig must be cleared through
            // UnloadRes before this coroutine runs again. The stored value is null when the bundle
            // failed to load.
            m_DataConfig.Add("Config/Config_Txt", assetConfig_Txt);


            string Config_Csv = UnityPlatformUtils.GetPersistPath() + "ResUpdate/Config/Config_Csv.unity3d";
            AssetBundle assetConfig_Csv = null;
            if (File.Exists(Config_Csv)) {
                assetConfig_Csv = SingletonBehaviour<ResLoaderMgr>.Instance.LoadResources(Config_Csv);
            }
            else {
                string filePath = Application.streamingAssetsPath + "/Config_Csv.unity3d";
                if (filePath.Contains("://")) {
                    WWW www = new WWW(filePath);
                    yield return www;
                    if (!Directory.Exists(dir)) {
                        Directory.CreateDirectory(dir);
                    }

                    try {
                        //写文件  
                        byte[] data_Msg = www.bytes;
                        File.WriteAllBytes(Config_Csv, data_Msg);
                    }
                    catch {
                        yield break;
                    }
                    assetConfig_Csv = SingletonBehaviour<ResLoaderMgr>.Instance.LoadResources(Config_Csv);
                }
                else {
                    assetConfig_Csv = SingletonBehaviour<ResLoaderMgr>.Instance.LoadResources(filePath);
                }
            }

            m_DataConfig.Add("Config/Config_Csv", assetConfig_Csv);
            // Set only after both bundles are stored, because the handlers read from either one.
            isReady = true;
        }

        /// <summary>
        /// Registers one handler per config asset and counts them. m_CommTotalNum keeps the total
        /// (36) as the progress denominator while m_CommNum counts down. The last argument names
        /// the bundle the asset is read from and must match a "Config/..." entry in the download
        /// map.
        /// </summary>
        void RegisterCommData() {

            // Reset so that a second LoadAllConfig counts from zero. Any handlers still left in
            // m_DataHandle from an earlier run are then rejected as duplicates by RegisterHandler.
            m_CommNum = 0;
            AssetConfigInfo handler;

            handler = new AssetConfigInfo("cfg_set", null, SavecfgSet, "Config_Csv");
            RegisterHandler("cfg_set", handler);
            // m_CommNum is incremented even when RegisterHandler rejects the name, so every name
            // here must be unique. A duplicate would be counted but never delivered.
            m_CommNum++;
            handler = new AssetConfigInfo("aboutus", null, SaveAboutus, "Config_Txt");
            RegisterHandler("aboutus", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("aboutus2", null, SaveAboutus2, "Config_Txt");
            RegisterHandler("aboutus2", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("copyright", null, SaveAgreement, "Config_Txt");
            RegisterHandler("copyright", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("copyright2", null, SaveAgreement2, "Config_Txt");
            RegisterHandler("copyright2", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("LocalizeText", null, SaveLocalizeText, "Config_Txt");
            RegisterHandler("LocalizeText", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("LocalizeText2", null, SaveLocalizeText2, "Config_Txt");
            RegisterHandler("LocalizeText2", handler);
            m_CommNum++;
            //房间初始时间表
            handler = new AssetConfigInfo("cfg_times", null, SavecfgTimes, "Config_Csv");
            RegisterHandler("cfg_times", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_screen_hv", null, SavecfgScreenHv, "Config_Csv");
            RegisterHandler("cfg_screen_hv", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_cost", null, SavecfgCost, "Config_Csv");
            RegisterHandler("cfg_cost", handler);
            m_CommNum++;



            //商店
            handler = new AssetConfigInfo("cfg_store", null, SavecfgStore, "Config_Csv");
            RegisterHandler("cfg_store", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_store2", null, SavecfgStore2, "Config_Csv");
            RegisterHandler("cfg_store2", handler);
            m_CommNum++;


            //VIP
            handler = new AssetConfigInfo("cfg_vip_card", null, SavecfgVipCard, "Config_Csv");
            RegisterHandler("cfg_vip_card", handler);
            m_CommNum++;

            //充值
            handler = new AssetConfigInfo("cfg_charge", null, SavecfgCharge, "Config_Csv");
            RegisterHandler("cfg_charge", handler);
            m_CommNum++;
            //充值
            handler = new AssetConfigInfo("cfg_charge2", null, SavecfgCharge2, "Config_Csv");
            RegisterHandler("cfg_charge2", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_city", null, SavecfgCity, "Config_Csv");
            RegisterHandler("cfg_city", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_city2", null, SavecfgCity2, "Config_Csv");
            RegisterHandler("cfg_city2", handler);
            m_CommNum++;


            handler = new AssetConfigInfo("cfg_res_code", null, SavecfgResCode, "Config_Csv");
            RegisterHandler("cfg_res_code", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_res_code2", null, SavecfgResCode2, "Config_Csv");
            RegisterHandler("cfg_res_code2", handler);
            m_CommNum++;
            //弃牌时间表
            handler = new AssetConfigInfo("cfg_delay", null, SavecfgDelay, "Config_Csv");
            RegisterHandler("cfg_delay", handler);
            m_CommNum++;

            //表情
            handler = new AssetConfigInfo("cfg_expression", null, SavecfgExpression, "Config_Csv");
            RegisterHandler("cfg_expression", handler);
            m_CommNum++;

            //动作
            handler = new AssetConfigInfo("cfg_action", null, SavecfgAction, "Config_Csv");
            RegisterHandler("cfg_action", handler);
            m_CommNum++;

            //行动时间表
            handler = new AssetConfigInfo("cfg_delaygame", null, SavecfgDelaygame, "Config_Csv");
            RegisterHandler("cfg_delaygame", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_promission", null, SavecfgPromission, "Config_Csv");
            RegisterHandler("cfg_promission", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_coordinates", null, SavecfgCoordinates, "Config_Csv");
            RegisterHandler("cfg_coordinates", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_coordinates_v", null, SavecfgCoordinatesV, "Config_Csv");
            RegisterHandler("cfg_coordinates_v", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_word_filter", null, SavecfgWordFilter, "Config_Csv");
            RegisterHandler("cfg_word_filter", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_career", null, SavecfCarreConf, "Config_Csv");
            RegisterHandler("cfg_career", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_career2", null, SavecfCarreConf2, "Config_Csv");
            RegisterHandler("cfg_career2", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_odds", null, SavecfgOddsConf, "Config_Csv");
            RegisterHandler("cfg_odds", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_morecard", null, SavecfgMoreCardConf, "Config_Csv");
            RegisterHandler("cfg_morecard", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_countrycode", null, SavecfgCountryCodeConf, "Config_Csv");
            RegisterHandler("cfg_countrycode", handler);
            m_CommNum++;
            handler = new AssetConfigInfo("cfg_countrycode2", null, SavecfgCountryCodeConf2, "Config_Csv");
            RegisterHandler("cfg_countrycode2", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_language", null, SavecfgLanguageConf, "Config_Csv");
            RegisterHandler("cfg_language", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_tagcolor", null, SavecfgTagColor, "Config_Csv");
            RegisterHandler("cfg_tagcolor", handler);
            m_CommNum++;

            handler = new AssetConfigInfo("cfg_renamecost", null, SavecfgRename, "Config_Csv");
            RegisterHandler("cfg_renamecost", handler);
            m_CommNum++;


            m_CommTotalNum = m_CommNum;
        }

        private void SavecfgSet(AssetConfigInfo asset) {
            // This handler and the other isHaveData-guarded ones skip parsing when the singleton
            // already has data, but still count down, so completion is reached either way.
            if (!Singleton<ConfBlindSet>.Instance.isHaveData)
                Singleton<ConfBlindSet>.Instance.LoadTexts(asset.data.ToString());
            // Progress is computed before the decrement, so it counts this handler as done. With
            // 36 handlers registered, the first callback gives (36 - 36 + 1) / 36 = 1/36, and the
            // last one, with m_CommNum at 1, gives 36 / 36 = 1.0. Every Save* handler repeats this
            // pattern and must decrement m_CommNum exactly once, even when it skips loading.
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SaveAboutus(AssetConfigInfo asset) {
            Singleton<ConfAboutUs>.Instance.Language = 1;
            // This relies on asset.data being a TextAsset, whose ToString returns its text.
            Singleton<ConfAboutUs>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SaveAboutus2(AssetConfigInfo asset) {
            Singleton<ConfAboutUs>.Instance.Language = 2;
            Singleton<ConfAboutUs>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SaveAgreement(AssetConfigInfo asset) {
            Singleton<ConfAgreement>.Instance.Language = 1;
            Singleton<ConfAgreement>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SaveAgreement2(AssetConfigInfo asset) {
            Singleton<ConfAgreement>.Instance.Language = 2;
            Singleton<ConfAgreement>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SaveLocalizeText(AssetConfigInfo asset)
        {
            // Neither localize handler is guarded, so every run reloads both, with 1 and 2 as the
            // second argument.
            Singleton<BaseDataMgr>.Instance.LoadLocalizeCfg(asset.data.ToString(),1);
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin)
            {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SaveLocalizeText2(AssetConfigInfo asset)
        {
            Singleton<BaseDataMgr>.Instance.LoadLocalizeCfg(asset.data.ToString(),2);
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin)
            {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgScreenHv(AssetConfigInfo asset) {
            if (!Singleton<ConfScreenHV>.Instance.isHaveData)
                Singleton<ConfScreenHV>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgTimes(AssetConfigInfo asset) {
            if (!Singleton<ConfRoomSet>.Instance.isHaveData)
                Singleton<ConfRoomSet>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgCost(AssetConfigInfo asset) {
            if (!Singleton<ConfBuyBlindCost>.Instance.isHaveData)
                Singleton<ConfBuyBlindCost>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgStore(AssetConfigInfo asset) {
            Singleton<ConfStore>.Instance.Language = 1;
            Singleton<ConfStore>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgStore2(AssetConfigInfo asset) {
            Singleton<ConfStore>.Instance.Language = 2;
            Singleton<ConfStore>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgVipCard(AssetConfigInfo asset) {
            if (!Singleton<ConfVipCardPic>.Instance.isHaveData)
                Singleton<ConfVipCardPic>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgCharge(AssetConfigInfo asset) {
            Singleton<ConfCharge>.Instance.Language = 1;
            Singleton<ConfCharge>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgCharge2(AssetConfigInfo asset) {
            Singleton<ConfCharge>.Instance.Language=2;
            Singleton<ConfCharge>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgCity(AssetConfigInfo asset) {
            Singleton<ConfCity>.Instance.Language = 1;
            Singleton<ConfCity>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgCity2(AssetConfigInfo asset) {
            Singleton<ConfCity>.Instance.Language = 2;
            Singleton<ConfCity>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgResCode(AssetConfigInfo asset) {
            Singleton<ConfResCode>.Instance.Language = 1;
            Singleton<ConfResCode>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgResCode2(AssetConfigInfo asset) {
            Singleton<ConfResCode>.Instance.Language = 2;
            Singleton<ConfResCode>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgDelay(AssetConfigInfo asset) {
            if (!Singleton<ConfDelay>.Instance.isHaveData)
                Singleton<ConfDelay>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgExpression(AssetConfigInfo asset) {
            if (!Singleton<ConfExpression>.Instance.isHaveData)
                Singleton<ConfExpression>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgAction(AssetConfigInfo asset) {
            if (!Singleton<ConfAction>.Instance.isHaveData)
                Singleton<ConfAction>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgDelaygame(AssetConfigInfo asset) {
            if (!Singleton<ConfDelayGame>.Instance.isHaveData)
                Singleton<ConfDelayGame>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgPromission(AssetConfigInfo asset) {
            if (!Singleton<ConfPromission>.Instance.isHaveData)
                Singleton<ConfPromission>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        /// <summary>
        /// The two coordinate handlers share one singleton but use separate flags: isHaveData for
        /// the false load and isHaveDateV for the true load. Either can therefore be skipped on its
        /// own.
        /// </summary>
        private void SavecfgCoordinates(AssetConfigInfo asset) {
            if (!Singleton<ConfRoomCoordinates>.Instance.isHaveData) {
                Singleton<ConfRoomCoordinates>.Instance.LoadTexts(asset.data.ToString(), false);
            }
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgCoordinatesV(AssetConfigInfo asset) {
            if (!Singleton<ConfRoomCoordinates>.Instance.isHaveDateV) {
                Singleton<ConfRoomCoordinates>.Instance.LoadTexts(asset.data.ToString(), true);
            }
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgWordFilter(AssetConfigInfo asset) {
            if (!Singleton<ConfWordFilter>.Instance.isHaveData) {
                Singleton<ConfWordFilter>.Instance.LoadTexts(asset.data.ToString());
            }
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfCarreConf(AssetConfigInfo asset) {
            Singleton<ConfCareer>.Instance.Language = 1;
            Singleton<ConfCareer>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfCarreConf2(AssetConfigInfo asset) {
            Singleton<ConfCareer>.Instance.Language = 2;
            Singleton<ConfCareer>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgOddsConf(AssetConfigInfo asset) {
            if (!Singleton<ConfOdds>.Instance.isHaveData) {
                Singleton<ConfOdds>.Instance.LoadTexts(asset.data.ToString());
            }

            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgMoreCardConf(AssetConfigInfo asset) {
            if (!Singleton<ConfMoreCard>.Instance.isHaveData) {
                Singleton<ConfMoreCard>.Instance.LoadTexts(asset.data.ToString());
            }

            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgCountryCodeConf(AssetConfigInfo asset) {
            Singleton<ConfCountrycode>.Instance.Language = 1;
            Singleton<ConfCountrycode>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }
        private void SavecfgCountryCodeConf2(AssetConfigInfo asset) {
            Singleton<ConfCountrycode>.Instance.Language = 2;
            Singleton<ConfCountrycode>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgLanguageConf(AssetConfigInfo asset)
        {
            if (!Singleton<ConfLanguage>.Instance.isHaveData)
                Singleton<ConfLanguage>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin)
            {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgTagColor(AssetConfigInfo asset) {
            if (!Singleton<ConfTagColor>.Instance.isHaveData)
                Singleton<ConfTagColor>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        private void SavecfgRename(AssetConfigInfo asset) {
            if (!Singleton<ConfRenameCost>.Instance.isHaveData)
                Singleton<ConfRenameCost>.Instance.LoadTexts(asset.data.ToString());
            var barValue = (float)(m_CommTotalNum - m_CommNum + 1) / (float)m_CommTotalNum;
            m_CommNum--;
            if (m_UiLogin) {
                m_UiLogin.SetProgress(barValue);
            }
        }

        /// <summary>
        /// Clearing m_DataConfig lets RedAssetBundle add the same two keys on the next
        /// LoadAllConfig.
        /// </summary>
        void UnloadRes() {
            foreach (var res in m_DataConfig.Values) {
                if (res != null)
                {
                }
            }
            m_DataConfig.Clear();
        }


        /// <summary>
        /// Returns null when no bundle is stored under name.
        /// </summary>
        AssetBundle GetConfigData(string name) {
            AssetBundle asset = null;
            m_DataConfig.TryGetValue(name, out asset);
            return asset;
        }

        public bool Exists(string res) {
            return m_MapLocalDownLoadList.ContainsKey(res);
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Changes made by the caller affect Exists,
        /// GetItem and LoadConfig.
        /// </summary>
        public Dictionary<string, DownLoadRes> GetLocalResMap() {
            return m_MapLocalDownLoadList;
        }

        public void RemoveItem(string name) {
            m_MapLocalDownLoadList.Remove(name);
        }

        /// <summary>
        /// Keyed by res.GetResDir(). Dictionary.Add throws ArgumentException when that key is
        /// already present, so check Exists or call RemoveItem first.
        /// </summary>
        public void AddItem(DownLoadRes res) {
            m_MapLocalDownLoadList.Add(res.GetResDir(), res);
        }

        /// <summary>
        /// Returns null for an unknown key.
        /// </summary>
        public DownLoadRes GetItem(string key) {
            DownLoadRes resUri = null;
            m_MapLocalDownLoadList.TryGetValue(key, out resUri);
            return resUri;
        }
        //每帧调用  看看有无举手的  
        public void TickUpdate() {
            // Nothing is dispatched until RedAssetBundle has stored both bundles and set isReady.
            if (isReady) {
                Run();
            }

        }

        //分发任务
        void Run() {
            // Dispatches pending handlers and removes each from m_DataHandle once its coroutine
            // has started. StartCoroutine runs LoadConfig synchronously up to its first yield, so
            // that handler's callback may already have fired, and m_CurRunCount may already have
            // been decremented, before the Remove below.
            Dictionary<string, AssetConfigInfo>.Enumerator enumer = m_DataHandle.GetEnumerator();
            // MoveNext is tested before the limit, and "m_CurRunCount <= m_MaxRunCount" admits
            // counts 0 and 1. With m_MaxRunCount = 1, up to two LoadConfig coroutines can
            // therefore be in flight at once. Entries left when the limit is hit wait for a later
            // TickUpdate.
            while (enumer.MoveNext() && m_CurRunCount <= m_MaxRunCount) {
                m_CurRunCount += 1;
                var asset = enumer.Current.Value;
                StartCoroutine(LoadConfig(asset));
                // Removing from a Dictionary invalidates its enumerator, and calling MoveNext on
                // the old one would throw InvalidOperationException. For that reason a fresh
                // enumerator is taken right after.
                m_DataHandle.Remove(enumer.Current.Key);
                // The fresh enumerator starts from the beginning. Every entry already started has
                // just been removed, so nothing is dispatched twice.
                enumer = m_DataHandle.GetEnumerator();
            }
        }

        /// <summary>
        /// Delivers one registered config from its bundle. The handler's fileName ("Config_Csv" or
        /// "Config_Txt") is looked up as "Config/" + fileName in the download map. That entry must
        /// already have been added through AddItem, and its GetResDir() must equal a key
        /// RedAssetBundle stored in m_DataConfig; otherwise resData or asset is null here.
        /// </summary>
        IEnumerator LoadConfig(AssetConfigInfo res) {
            Debug.Log("1111:" + res.fileName + ":" + res.name + ":" + m_CurRunCount);
            DownLoadRes resData = SingletonBehaviour<ResLoaderMgr>.Instance.GetItem("Config/" + res.fileName);
            var asset = GetConfigData(resData.GetResDir());
            // Every asset of the bundle is loaded on each call, and only assets whose name equals
            // res.name reach the callback. If no asset has that name, callHandler never runs,
            // m_CommNum never reaches zero and LoadConfigDone never returns true.
            var dataConfig = asset.LoadAllAssets();

            for (int i = 0; i < dataConfig.Length; i++) {
                if (res != null && res.name == dataConfig[i].name) {
                    res.data = dataConfig[i];
                    //通知HandlerManager 进行外部回调  
                    res.callHandler(res);
                    // Yielding after each delivered asset spreads the parsing over frames. The
                    // loop keeps scanning after a match, so two assets with the same name would
                    // both be delivered.
                    yield return 1;
                }
            }
            // The run slot is released only when the whole scan completes. If an exception is
            // thrown earlier, m_CurRunCount stays raised, which lowers how many handlers Run can
            // start.
            m_CurRunCount -= 1;
        }

        /// <summary>
        /// Only the first AssetInfo per url is kept; repeats are logged and ignored.
        /// </summary>
        public void PushDTask(AssetInfo res) {
            if (!resLoaderList.ContainsKey(res.url)) {
                resLoaderList.Add(res.url, res);
            }
            else {
                Utilities.DebugLogWarning("Load Repeat Res: " + res.url);
            }
        }
        /// <summary>
        /// AssetBundle.LoadFromFile is synchronous and returns null when the file cannot be opened
        /// as a bundle.
        /// </summary>
        public AssetBundle LoadResources(string path) {
            var asset = AssetBundle.LoadFromFile(path);
            return asset;
        }
        /// <summary>
        /// The cast throws InvalidCastException when obj is not a TextAsset. The stream wraps
        /// txt.bytes.
        /// </summary>
        MemoryStream GetConfigStream(Object obj) {
            TextAsset txt = (TextAsset)obj;
            MemoryStream stream = new MemoryStream(txt.bytes);
            return stream;
        }
    }
}
