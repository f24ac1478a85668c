using System;
using System.Collections.Generic;
using System.IO;
using CfgDef;

public class ConfDelay : Singleton<ConfDelay>,IConfBase
{
    public bool isHaveData
    {
        get;
        set;
    }

    private List<CFG_Delay> lstDelay = new List<CFG_Delay>();

    /// <summary>
    /// The header is skipped, and rows under four columns are ignored. Rows are appended in file
    /// order without clearing.
    /// </summary>
    public void LoadTexts(string data)
    {
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 4)
            {
                CFG_Delay mCfg = new CFG_Delay();
                int.TryParse(results[0], out mCfg.m_Times);
                int.TryParse(results[1], out mCfg.m_Type);
                int.TryParse(results[2], out mCfg.m_Cost);
                int.TryParse(results[3], out mCfg.m_ICoust);

                lstDelay.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;
        isHaveData = true;
    }

    public int GetAddTimeMax()
    {
        if (lstDelay != null)
        {
            return lstDelay.Count;
        }
        return 0;
    }

    public CFG_Delay GetTimeCost(int itimes)
    {
        CFG_Delay mCfg = null;
       
        if (lstDelay == null)
        {
            return mCfg;
        }
        foreach (CFG_Delay mData in lstDelay)
        {
            if (mData.m_Times == itimes)
            {
                mCfg = mData;
                break;
            }
        }
        // With no matching m_Times, the last row is used, so counts beyond the table reuse its
        // cost. Returns null only when the table is empty.
        if (mCfg == null && lstDelay.Count > 0)
        {
            mCfg = lstDelay[lstDelay.Count - 1];
        }
        return mCfg;
    }
}
