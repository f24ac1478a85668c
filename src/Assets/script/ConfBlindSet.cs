using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

/// <summary>
/// 盲注设定
/// </summary>
public class ConfBlindSet : Singleton<ConfBlindSet>,IConfBase
{
    public bool isHaveData
    {
        get;
        set;
    }

    private List<CFG_BetSet> lstBetSetConf = new List<CFG_BetSet>();

    /// <summary>
    /// Skips the header line and any row with fewer than five columns. Numbers that fail to parse
    /// become 0, and rows are appended without clearing.
    /// </summary>
    public void LoadTexts(string data)
    {
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 5)
            {
                CFG_BetSet mCfg = new CFG_BetSet();
                int.TryParse(results[0], out mCfg.idx);
                int.TryParse(results[1], out mCfg.m_SmallBlind);
                int.TryParse(results[2], out mCfg.m_BigBlind);
                int.TryParse(results[3], out mCfg.m_MinTotalBlind);
                int.TryParse(results[4], out mCfg.m_ServiceCharge);

                lstBetSetConf.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;
        isHaveData = true;
    }


    /// <summary>
    /// 通过小盲注获取配置
    /// </summary>
    /// <param name="msbet"></param>
    /// <returns></returns>
    public CFG_BetSet GetBetConfBySmallBet(int msbet)
    {
        // Starts as a fresh zero-filled config, so a miss returns this default object rather than
        // null.
        CFG_BetSet mCfg = new CFG_BetSet();
        foreach (CFG_BetSet mcfgData in lstBetSetConf)
        {
            if (mcfgData.m_SmallBlind == msbet)//配置数据符合的小盲注
            {
                mCfg = mcfgData;
                break;
            }
        }
        return mCfg;
    }


    /// <summary>
    /// 返回配置的个数
    /// </summary>
    public int GetConfNum()
    {
        int num = 0;
        if (lstBetSetConf != null)
        {
            num = lstBetSetConf.Count;
        }
        return num;
    }

    /// <summary>
    /// 获取所有盲注配置
    /// </summary>
    /// <returns></returns>
    public int[] GetAllSmallBet()
    {
        // Order follows the file's row order.
        int count = lstBetSetConf.Count;
        int[] arr = new int[count];
        for (int i = 0; i < count; i++)
        {
            arr[i] = lstBetSetConf[i].m_SmallBlind;
        }
        return arr;
    }

    /// <summary>
    /// 根据小盲注 获取ID
    /// </summary>
    /// <param name="mSmallBet"></param>
    /// <returns></returns>
    public int GetConfIdBySmallBet(int mSmallBet)
    {
        // Returns 0 on a miss, which looks the same as a row whose idx is 0.
        int num = 0;
        foreach (CFG_BetSet mcfgData in lstBetSetConf)
        {
            if (mcfgData.m_SmallBlind == mSmallBet)
            {
                num = mcfgData.idx;
                break;
            }
        }
        return num;
    }

    /// <summary>
    /// 通过ID获取 盲注配置
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public CFG_BetSet GetConfByIDX(int idx)
    {
        // Unlike the small-blind lookup, a miss here returns null.
        CFG_BetSet mCfg = null;

        foreach (CFG_BetSet mcfgData in lstBetSetConf)
        {
            if (mcfgData.idx == idx)//配置数据符合的小盲注
            {
                mCfg = mcfgData;
                break;
            }
        }
        return mCfg;
    }


    /// <summary>
    /// Returns the live list, so changes made by the caller alter the config.
    /// </summary>
    public List<CFG_BetSet> GetConfigs()
    {
        return lstBetSetConf;
    }
}
