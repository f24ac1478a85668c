using System;
using System.Collections.Generic;
using System.IO;
using CfgDef;

/// <summary>
/// 不同国家的地区码
/// </summary>
public class ConfCountrycode:Singleton<ConfCountrycode>,IConfBase
{
    private List<CFG_Countrycode> lstCountryCodeConf1 = new List<CFG_Countrycode>();
    private List<CFG_Countrycode> lstCountryCodeConf2 = new List<CFG_Countrycode>();
    private List<CFG_Countrycode> lstCountryCodeConf = new List<CFG_Countrycode>();

    public bool isHaveData
    {
        get;
        set;
    }

    public int Language
    {
        get;
        set;
    }
    
    /// <summary>
    /// Language must be set first, since it selects which list is refilled. The header is skipped,
    /// and rows under three columns are ignored.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            lstCountryCodeConf1.Clear();
        }
        else
        {
            lstCountryCodeConf2.Clear();
        }
        lstCountryCodeConf.Clear();
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 3)
            {
                CFG_Countrycode mCfg = new CFG_Countrycode();
                int.TryParse(results[0], out mCfg.m_idx);
                mCfg.m_strName = results[1];
                mCfg.m_strCode = results[2];
                if (Language == 1)
                {
                    lstCountryCodeConf1.Add(mCfg);
                }
                else
                {
                    lstCountryCodeConf2.Add(mCfg);
                }
            }
        }
        sr.Close();
        sr = null;
        LanguageChange();
    }

    /// <summary>
    /// Refills the active list from the language chosen by LoginMgr.LanguageID; call again after
    /// that changes.
    /// </summary>
    public void LanguageChange()
    {
        lstCountryCodeConf.Clear();
        if (LoginMgr.LanguageID == 1)
        {
            foreach (var item in lstCountryCodeConf1)
            { 
                lstCountryCodeConf.Add(item);
            }
        }
        else
        {
            foreach (var item in lstCountryCodeConf2)
            {
                lstCountryCodeConf.Add(item);
            }
        }
    }

    /// <summary>
    /// Returns the first row with a matching m_idx, or null.
    /// </summary>
    public CFG_Countrycode GetCfgItemByIDX(int idx)
    {
        CFG_Countrycode mCfg = null;
        if (lstCountryCodeConf != null && lstCountryCodeConf.Count > 0)
        {
            foreach (CFG_Countrycode item in lstCountryCodeConf)
            {
                if (item.m_idx == idx)
                {
                    mCfg = item;
                    break;
                }
            }
        }
        return mCfg;
    }

    /// <summary>
    /// Returns a new list on each call, so callers may modify it, but the items are shared with the
    /// config.
    /// </summary>
    public List<CFG_Countrycode> GetAllAreaName()
    {
        List<CFG_Countrycode> lstName = new List<CFG_Countrycode>();
        lstName.Clear();
        if (lstCountryCodeConf != null && lstCountryCodeConf.Count > 0)
        {
            for (int i = 0; i < lstCountryCodeConf.Count; i++)
            { 
                lstName.Add(lstCountryCodeConf[i]);
            }
        }
        return lstName;
    }

    /// <summary>
    /// Matches iChoose against m_idx, the same lookup as GetCfgItemByIDX.
    /// </summary>
    public CFG_Countrycode GetCfgItemByAreaName(int iChoose)
    {
        CFG_Countrycode mCfg = null;
        if (lstCountryCodeConf != null && lstCountryCodeConf.Count > 0)
        {
            foreach (CFG_Countrycode item in lstCountryCodeConf)
            {
                if (item.m_idx == iChoose)
                {
                    mCfg = item;
                    break;
                }
            }
        }
        return mCfg;
    }
}
