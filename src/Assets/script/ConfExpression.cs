using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

public class ConfExpression : Singleton<ConfExpression> ,IConfBase
{
    public bool isHaveData
    {
        get;
        set;
    }

    private List<CFG_Expression> lstExpression = new List<CFG_Expression>();

    public void LoadTexts(string data)
    {
        // The header is skipped, and rows under five columns are ignored. Rows are appended
        // without clearing.
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 5)
            {
                CFG_Expression mCfg = new CFG_Expression();
                int.TryParse(results[0], out mCfg.m_Idx);
                mCfg.m_Icon = results[1];
                mCfg.m_AtlsName = results[2];
                int.TryParse(results[3], out mCfg.m_Times);
                int.TryParse(results[4], out mCfg.m_Framerate);
                lstExpression.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;
        isHaveData = true;
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<CFG_Expression> GetExpressionList()
    {
        return lstExpression; 
    }

    /// <summary>
    /// Returns the first row with a matching m_Idx, or null.
    /// </summary>
    public CFG_Expression GetConfByID(int idx)
    {
        CFG_Expression mCfg = null;
        if (lstExpression != null)
        {
            foreach (CFG_Expression item in lstExpression)
            {
                if (idx == item.m_Idx)
                {
                    mCfg = item;
                    break;
                }
            }
        }
        return mCfg;
    }
}
