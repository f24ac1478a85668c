using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using CfgDef;

public class ConfAction : Singleton<ConfAction>, IConfBase
{
    public bool isHaveData
    {
        get;
        set;
    }

    private List<CFG_Action> lstExpression = new List<CFG_Action>();

    /// <summary>
    /// The first line is read and dropped as a header. Rows with fewer than nine tab-separated
    /// columns are skipped, and rows are appended without clearing.
    /// </summary>
    public void LoadTexts(string data)
    {
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 9)
            {
                CFG_Action mCfg = new CFG_Action();
                // A column that fails to parse leaves the field at 0.
                int.TryParse(results[0], out mCfg.m_idx);
                int.TryParse(results[3], out mCfg.m_Type);
                int.TryParse(results[4], out mCfg.m_Cost);
                int.TryParse(results[5], out mCfg.m_Num);
                int.TryParse(results[6], out mCfg.m_Frame);
                // Invariant culture, so a value like 0.5 parses the same on devices whose locale
                // uses a comma.
                float.TryParse(results[7], NumberStyles.Float, CultureInfo.InvariantCulture, out mCfg.m_Scale1);
                float.TryParse(results[8], NumberStyles.Float, CultureInfo.InvariantCulture, out mCfg.m_Scale2);
                mCfg.m_Name = results[1];
                mCfg.m_Action = results[2];

                lstExpression.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;
        isHaveData = true;
    }

    public List<CFG_Action> GetExpressionList()
    {
        return lstExpression;
    }

    /// <summary>
    /// Returns the first row with a matching index, or null.
    /// </summary>
    public CFG_Action GetExpressionByID(int idx)
    {
        CFG_Action mCfg = null;

        if (lstExpression != null)
        {
            foreach (CFG_Action mData in lstExpression)
            {
                if (mData.m_idx == idx)
                {
                    mCfg = mData;
                    break;
                }
            }
        }
        return mCfg;
    }
}
