using System.Collections.Generic;
using CfgDef;
using UnityEngine;
using Xunit;

// The test switches LoginMgr.LanguageID, so it runs alone.
[CollectionDefinition("ConfigTables", DisableParallelization = true)]
public class ConfigTablesCollection
{
}

// The 36 config tables that ResLoaderMgr loads, read from the shipped Config_Csv / Config_Txt
// bundles through ConfigMgr and parsed by each table's Conf* class.
[Collection("ConfigTables")]
public class ConfigTableTests
{
    /// <summary>
    /// This list must hold exactly TagDef.iAllConfigNum names, so a table added to the loader needs
    /// its name added here too, or the count check below fails.
    /// </summary>
    private static readonly string[] s_Tables =
    {
        "cfg_set", "aboutus", "aboutus2", "copyright", "copyright2", "cfg_times", "cfg_screen_hv", "cfg_cost",
        "cfg_store", "cfg_store2", "cfg_vip_card", "cfg_charge", "cfg_charge2", "cfg_city", "cfg_city2",
        "cfg_res_code", "cfg_res_code2", "cfg_delay", "cfg_expression", "cfg_action", "cfg_delaygame",
        "cfg_promission", "cfg_word_filter", "cfg_career", "cfg_career2", "cfg_odds", "cfg_coordinates",
        "cfg_coordinates_v", "LocalizeText", "LocalizeText2", "cfg_morecard", "cfg_countrycode",
        "cfg_countrycode2", "cfg_language", "cfg_tagcolor", "cfg_renamecost",
    };

    [Fact]
    public void EachConfigTableParsesThroughItsConfClass()
    {
        Assert.Equal(TagDef.iAllConfigNum, s_Tables.Length);
        foreach (string name in s_Tables)
        {
            // Every table must have non-empty text in the bundles before any parsing starts, and a
            // missing one fails here with its name.
            Assert.True(ConfigMgr.GetCSVText(name).Length > 0, "missing table " + name);
        }

        // Parsing starts in Chinese (1). The old value comes back in the finally block even when
        // an assertion fails, because LanguageID is static and other tests read it.
        int oldLanguage = LoginMgr.LanguageID;
        LoginMgr.LanguageID = 1;
        try
        {
            // The expected numbers are rows of the shipped tables, so editing a bundle's data
            // means editing these expectations with it.
            ConfBlindSet blind = Load("cfg_set", new ConfBlindSet());
            Assert.Equal(7, blind.GetConfNum());
            Assert.Equal(10, blind.GetBetConfBySmallBet(5).m_BigBlind);
            Assert.Equal(1000, blind.GetConfByIDX(3).m_MinTotalBlind);

            ConfRoomSet roomSet = Load("cfg_times", new ConfRoomSet());
            Assert.Equal(3, roomSet.GetSetNumByType((int)eRoomSetType.MIN_CARRY));
            List<CFG_RoomSet> maxCarry = roomSet.GetRoomSetByType((int)eRoomSetType.MAX_CARRY);
            Assert.Equal(-1, maxCarry[maxCarry.Count - 1].m_SetNum);

            ConfScreenHV screen = Load("cfg_screen_hv", new ConfScreenHV());
            Assert.Equal(-520f, screen.GetPosByID(0).y);
            Assert.Equal(0.9f, screen.GetPosByID(10).x);

            ConfBuyBlindCost cost = Load("cfg_cost", new ConfBuyBlindCost());
            Assert.Equal(50, cost.GetBuyCost(1000));
            Assert.Equal(3000, cost.GetBuyCost(300000));

            Assert.Equal("vip_card_2", Load("cfg_vip_card", new ConfVipCardPic()).GetVipCardPic(203));

            ConfDelay delay = Load("cfg_delay", new ConfDelay());
            Assert.Equal(0, delay.GetTimeCost(1).m_Cost);
            Assert.Equal(5, delay.GetTimeCost(9).m_Times);

            Assert.Equal(10, Load("cfg_expression", new ConfExpression()).GetConfByID(3).m_Framerate);

            CFG_Action bomb = Load("cfg_action", new ConfAction()).GetExpressionByID(4);
            Assert.Equal("炸弹", bomb.m_Name);
            Assert.Equal(100002, bomb.m_Cost);
            Assert.Equal(0.8f, bomb.m_Scale1);

            ConfDelayGame delayGame = Load("cfg_delaygame", new ConfDelayGame());
            Assert.Equal(20, delayGame.GetDelayGameCost(5, 60));
            Assert.Equal(16, delayGame.GetDelayGameCost(1, 240));

            ConfPromission promission = Load("cfg_promission", new ConfPromission());
            Assert.False(promission.GetPromission(1).m_bAnte);
            Assert.True(promission.GetPromission(10).m_27Play);

            ConfWordFilter filter = Load("cfg_word_filter", new ConfWordFilter());
            Assert.True(filter.IsFilted("出售外挂"));
            Assert.False(filter.IsFilted("德州扑克 2/4"));

            ConfOdds odds = Load("cfg_odds", new ConfOdds());
            Assert.Equal(30f, odds.GetOddsByNum(1, false));
            Assert.Equal(2.6f, odds.GetOddsByNum(10, true));
            Assert.Equal(0.6f, odds.GetOddsByNum(25, false));

            // These two go into one object without Load: the plain table with false and the _v
            // table with true. Each fills its own set, which isHaveData and isHaveDateV then
            // report.
            ConfRoomCoordinates seats = new ConfRoomCoordinates();
            seats.LoadTexts(ConfigMgr.GetCSVText("cfg_coordinates"), false);
            seats.LoadTexts(ConfigMgr.GetCSVText("cfg_coordinates_v"), true);
            Assert.True(seats.isHaveData && seats.isHaveDateV);
            // In both layouts, for each desk size, the seat numbered the same as the size gives
            // back that index.
            foreach (int desk in new[] { 2, 6, 7, 8, 9 })
            {
                Assert.Equal(desk, seats.GetLocationConfByIdx(desk, desk, false).m_idx);
                Assert.Equal(desk, seats.GetLocationConfByIdx(desk, desk, true).m_idx);
            }
            // The same seat has a different y in the two layouts, which shows that the flag picks
            // the table.
            Assert.Equal(-250f, seats.GetLocationConfByIdx(9, 1, false).m_PlayerInfo.y);
            Assert.Equal(-460f, seats.GetLocationConfByIdx(9, 1, true).m_PlayerInfo.y);

            Assert.Equal(3, Load("cfg_morecard", new ConfMoreCard()).GetNextPriceByCount(5).m_iFlop);

            ConfLanguage language = Load("cfg_language", new ConfLanguage());
            Assert.Equal(2, language.GetAllLanguageName().Count);
            Assert.Equal("English", language.GetCfgItemByIDX(2).m_strName);

            ConfTagColor tags = Load("cfg_tagcolor", new ConfTagColor());
            Assert.Equal(231, tags.GetRemarkTag((RemarkTagType)1).m_R);
            Assert.Equal("No.1", tags.GetTagName((RemarkTagType)1));

            ConfRenameCost rename = Load("cfg_renamecost", new ConfRenameCost());
            Assert.Equal(20, rename.GetRenameCost(1).m_Cost);
            Assert.Equal(100, rename.GetRenameCost(2).m_Cost);

            // 两种语言的表：先按中文查，再切到英文
            ConfAboutUs about = new ConfAboutUs();
            // LoadBoth puts the Chinese and the English table into one object, and the lookups
            // below then switch between them.
            LoadBoth("aboutus", "aboutus2", l => about.Language = l, about);
            ConfAgreement agreement = new ConfAgreement();
            LoadBoth("copyright", "copyright2", l => agreement.Language = l, agreement);
            ConfStore store = new ConfStore();
            LoadBoth("cfg_store", "cfg_store2", l => store.Language = l, store);
            ConfCharge charge = new ConfCharge();
            LoadBoth("cfg_charge", "cfg_charge2", l => charge.Language = l, charge);
            ConfCity city = new ConfCity();
            LoadBoth("cfg_city", "cfg_city2", l => city.Language = l, city);
            ConfResCode resCode = new ConfResCode();
            LoadBoth("cfg_res_code", "cfg_res_code2", l => resCode.Language = l, resCode);
            ConfCareer career = new ConfCareer();
            LoadBoth("cfg_career", "cfg_career2", l => career.Language = l, career);
            ConfCountrycode country = new ConfCountrycode();
            LoadBoth("cfg_countrycode", "cfg_countrycode2", l => country.Language = l, country);
            // LocalizeText is loaded through BaseDataMgr.LoadLocalizeCfg with an explicit language
            // number, not through ConfigMgr.LoadCSV.
            BaseDataMgr localize = new BaseDataMgr();
            localize.LoadLocalizeCfg(ConfigMgr.GetCSVText("LocalizeText"), 1);
            localize.LoadLocalizeCfg(ConfigMgr.GetCSVText("LocalizeText2"), 2);

            // LanguageID is still 1 here, so every object answers with its Chinese rows.
            Assert.StartsWith("关于我们", about.Content);
            Assert.StartsWith("用户协议", agreement.Content);
            Assert.Equal("白银会员", store.GetShopItem(202).m_Name);
            Assert.Contains("\n", store.GetShopItem(202).m_Brief);
            // 俱乐部星级：类型 3，编号 301 起，与商城（会员）的编号不重
            Assert.Equal(300, store.GetClubLevelItem(302).m_C1_A);
            Assert.Equal(3, store.GetClubLevelItem(302).m_Type);
            // 302 is found only through GetClubLevelItem, and GetShopItem gives null for it.
            Assert.Null(store.GetShopItem(302));
            Assert.Equal("68", charge.GetChargeItem(3).m_Price);
            Assert.Equal(680, charge.GetChargeItem(3).m_Diamond);
            Assert.Equal("中国-北京", city.GetCityName(101));
            Assert.Equal(5, city.GetFirstList().Count);
            Assert.Equal(1, resCode.GetDisByID(401006).m_Type);
            Assert.Equal("客户端版本过低，请更新", resCode.GetDisByID(401006).m_Msg);
            Assert.Equal("熟手", career.GetCarreName(2500));
            Assert.Equal(100, career.GetCareerByID(6).m_diamond);
            Assert.Equal("中国", country.GetCfgItemByIDX(1).m_strName);
            Assert.Equal("86", country.GetCfgItemByIDX(1).m_strCode);
            Assert.Equal("获取配置信息...", localize.GetLocalizeText(20000150));

            // The objects that have a LanguageChange method are told of the switch. about and
            // agreement get no call, yet their Content is still checked for English below.
            LoginMgr.LanguageID = 2;
            store.LanguageChange();
            charge.LanguageChange();
            city.LanguageChange();
            resCode.LanguageChange();
            career.LanguageChange();
            country.LanguageChange();
            localize.LanguageChange();

            Assert.StartsWith("About Us", about.Content);
            Assert.StartsWith("User Agreement", agreement.Content);
            Assert.Equal("Silver VIP", store.GetShopItem(202).m_Name);
            Assert.Equal("680 Diamonds", charge.GetChargeItem(3).m_Name);
            Assert.Equal("China-Beijing", city.GetCityName(101));
            Assert.Equal("Client version too old, please update", resCode.GetDisByID(401006).m_Msg);
            Assert.Equal("Regular", career.GetCarreName(2500));
            Assert.Equal("China", country.GetCfgItemByIDX(1).m_strName);
            Assert.Equal("Loading configuration...", localize.GetLocalizeText(20000150));
            Assert.Contains("\n", localize.GetLocalizeText(20000154));
        }
        finally
        {
            LoginMgr.LanguageID = oldLanguage;
        }
    }

    // 与 ResLoaderMgr 相同：ConfigMgr.LoadCSV(表名, 解析类)
    private static T Load<T>(string name, T conf) where T : IConfBase
    {
        // The same object comes back, so a lookup can follow the load directly.
        ConfigMgr.LoadCSV(name, conf);
        return conf;
    }

    // 中文表为 Language 1，英文表为 Language 2
    private static void LoadBoth(string name1, string name2, System.Action<int> setLanguage, IConfBase conf)
    {
        // The language is set before each load, so the Chinese table always goes in as 1 and the
        // English one as 2.
        setLanguage(1);
        ConfigMgr.LoadCSV(name1, conf);
        setLanguage(2);
        ConfigMgr.LoadCSV(name2, conf);
    }
}
