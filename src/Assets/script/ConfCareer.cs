using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

/// <summary>
/// 职位名称
/// </summary>
public class ConfCareer : Singleton<ConfCareer>,IConfBase
{
    private List<CFG_Career> lstCareer1 = new List<CFG_Career>();
    private List<CFG_Career> lstCareer2 = new List<CFG_Career>();
    private List<CFG_Career> lstCareer = new List<CFG_Career>();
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
    /// Language must be set before each call, since it picks which per-language list is rebuilt.
    /// The active list is then refreshed from LoginMgr.LanguageID.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            lstCareer1.Clear();
        }
        else
        {
            lstCareer2.Clear();
        }
        lstCareer.Clear();
        StringReader sr = new StringReader(data);
        // The first line is a header; rows under seven columns are skipped.
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 7)
            {
                CFG_Career mCfg = new CFG_Career();
                int.TryParse(results[0], out mCfg.m_idx);
                int.TryParse(results[1], out mCfg.m_hands);
                int.TryParse(results[2], out mCfg.m_gold);
                int.TryParse(results[3], out mCfg.m_diamond);
                mCfg.m_title = results[4];
                mCfg.m_desc = results[5];
                mCfg.m_message = results[6];
                if (Language == 1)
                {
                    lstCareer1.Add(mCfg);
                }
                else
                {
                    lstCareer2.Add(mCfg);
                }
            }
        }
        sr.Close();
        sr = null;
        LanguageChange();
    }

    /// <summary>
    /// Copies references into the active list. Call again after LoginMgr.LanguageID changes; the
    /// per-language lists keep their rows.
    /// </summary>
    public void LanguageChange()
    {
        lstCareer.Clear();
        if (LoginMgr.LanguageID == 1)
        {
            foreach (var item in lstCareer1)
            {
                lstCareer.Add(item);
            }
        }
        else
        {
            foreach (var item in lstCareer2)
            {
                lstCareer.Add(item);
            }
        }
    }

    /// <summary>
    /// Returns the first row whose m_hands is at least hands, so rows must be in ascending m_hands
    /// order. With thresholds 100 and 500 and hands 200, this is the 500 row; null if hands exceeds
    /// every threshold.
    /// </summary>
    public CFG_Career GetCareer(int hands)
    {
        CFG_Career mCfg = null;
        if (lstCareer == null)
        {
            return mCfg;
        }
        foreach (CFG_Career mData in lstCareer)
        {
            if (mData.m_hands >= hands)
            {
                mCfg = mData;
                break;
            }
        }
        return mCfg;
    }

    public CFG_Career GetCareerByID(int id)
    {
        CFG_Career mCfg = null;
        if (lstCareer == null)
        {
            return mCfg;
        }
        foreach (CFG_Career mData in lstCareer)
        {
            if (mData.m_idx == id)
            {
                mCfg = mData;
                break;
            }
        }
        return mCfg;
    }

    public List<CFG_Career> GetCareerConf()
    {
        return lstCareer;
    }


    /// <summary>
    /// Scans from the end for the last threshold not above iHands. With 100 and 500 and iHands 200,
    /// this gives the 100 row's title; empty if iHands is below the first threshold.
    /// </summary>
    public string GetCarreName(int iHands)
    {
        string carreName = string.Empty;
        if (lstCareer == null)
        {
            return carreName;
        }
        for (int i = lstCareer.Count - 1; i >= 0; i--)
        {
            CFG_Career carreer = lstCareer[i];
            if (carreer != null && iHands >= carreer.m_hands)
            {
                carreName = carreer.m_title;
                break;
            }
        }   
        return carreName;
    }
}
