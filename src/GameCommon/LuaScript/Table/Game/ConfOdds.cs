using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using CfgDef;

//赔率配置表

public class ConfOdds : Singleton<ConfOdds>, IConfBase
{
    private List<CFG_Odds> lstBetSetConf = new List<CFG_Odds>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    /// <summary>
    /// The first line is a header and is skipped. Rows with fewer than three tab-separated cells
    /// are dropped, and unparsable numbers become 0. Floats use the invariant culture, so "1.5"
    /// parses the same under any device locale.
    /// </summary>
    public void LoadTexts(string data)
    {
        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();

        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            if (tawParams.Length >= 3)
            {
                CFG_Odds temp = new CFG_Odds();
                int.TryParse(tawParams[0], out temp.m_iNum);
                float.TryParse(tawParams[1], NumberStyles.Float, CultureInfo.InvariantCulture, out temp.m_fPay);
                float.TryParse(tawParams[2], NumberStyles.Float, CultureInfo.InvariantCulture, out temp.m_fOmhaPay);
                lstBetSetConf.Add(temp);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    public float GetOddsByNum(int iNum, bool bOmha)
    {
        float fRet = 0.0f;
        if(iNum <= 0)
        { 
            return 0.0f;
        }
        // Any iNum at or beyond the row count is clamped to the last row; with 10 rows, iNum 12
        // returns row 9's payout. This depends on the file order.
        if(iNum >= lstBetSetConf.Count)
        {
            if(bOmha)
            {
                fRet = lstBetSetConf[lstBetSetConf.Count - 1].m_fOmhaPay;
            }
            else
            {
                fRet = lstBetSetConf[lstBetSetConf.Count - 1].m_fPay;
            }
            return fRet;
        }

        // The first row whose m_iNum matches wins. No match returns 0, as iNum <= 0 does.
        for (int i = 0; i < lstBetSetConf.Count; i++)
        { 
            if(lstBetSetConf[i].m_iNum == iNum)
            {
                if (bOmha)
                {
                    fRet = lstBetSetConf[i].m_fOmhaPay;
                }
                else
                {
                    fRet = lstBetSetConf[i].m_fPay;
                }
                return fRet;
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// Returns the internal list itself, so caller edits change later lookups.
    /// </summary>
    public List<CFG_Odds> GetAllOuts()
    {
        return lstBetSetConf;
    } 

    #endregion
}
