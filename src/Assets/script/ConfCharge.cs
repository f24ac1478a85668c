using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

public class ConfCharge : Singleton<ConfCharge>, IConfBase
{
    private Dictionary<int, CFG_Charge> lstchargeConf1 = new Dictionary<int, CFG_Charge>();
    private Dictionary<int, CFG_Charge> lstchargeConf2 = new Dictionary<int, CFG_Charge>();
    private Dictionary<int, CFG_Charge> lstchargeConf = new Dictionary<int, CFG_Charge>();
    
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
    /// Language must be set first, since it picks which dictionary is rebuilt. The header line is
    /// skipped, and rows under twelve columns are ignored.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            lstchargeConf1.Clear();
        }
        else
        {
            lstchargeConf2.Clear();
        }
        lstchargeConf.Clear();
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 12)
            {
                CFG_Charge mCfg = new CFG_Charge();
                int.TryParse(results[0], out mCfg.m_ID);
                mCfg.m_Icon = results[1];
                mCfg.m_Name = results[2];
                mCfg.m_Brief = results[3];
                // Price is kept as the raw text, not parsed.
                mCfg.m_Price = results[4];
                int.TryParse(results[5], out mCfg.m_Diamond);
                int.TryParse(results[6], out mCfg.m_Counter1);
                int.TryParse(results[7], out mCfg.m_C1_A);
                int.TryParse(results[8], out mCfg.m_Counter2);
                int.TryParse(results[9], out mCfg.m_C2_A);
                int.TryParse(results[10], out mCfg.m_Counter3);
                int.TryParse(results[11], out mCfg.m_C3_A);
                // Dictionary.Add throws on a repeated m_ID, so IDs must be unique within one file.
                if (Language == 1)
                {
                    lstchargeConf1.Add(mCfg.m_ID, mCfg);
                }
                else
                {
                    lstchargeConf2.Add(mCfg.m_ID, mCfg);
                }
            }
        }
        sr.Close();
        sr = null;
        LanguageChange();
    }

    /// <summary>
    /// Rebuilds the active dictionary from the one matching LoginMgr.LanguageID. Entries are the
    /// same objects, not copies.
    /// </summary>
    public void LanguageChange()
    {
        lstchargeConf.Clear();
        if (LoginMgr.LanguageID == 1)
        {
            foreach (var item in lstchargeConf1)
            {
                lstchargeConf.Add(item.Key, item.Value);
            }            
        }
        else
        {
            foreach (var item in lstchargeConf2)
            {
                lstchargeConf.Add(item.Key, item.Value);
            }
        }
    }

    public Dictionary<int, CFG_Charge> GetChargeConf()
    {
        return lstchargeConf;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public CFG_Charge GetChargeItem(int _id)
    {
        CFG_Charge mCity = null;
        lstchargeConf.TryGetValue(_id, out mCity);

        return mCity;
    }
}
