using System;
using System.Collections.Generic;
using System.IO;
using CfgDef;

/// <summary>
/// 购买时，根据下列不同盲注的进制计算出数值
/// </summary>
public class ConfBuyBlindCost: Singleton<ConfBuyBlindCost>,IConfBase
{

    public bool isHaveData
    {
        get;
        set;
    }

    private List<CFG_BuyBlindCost> lstBuyBlindCostConf = new List<CFG_BuyBlindCost>();

    /// <summary>
    /// Rows must be in ascending m_BuyNum order for the bracket search below. The header line is
    /// skipped.
    /// </summary>
    public void LoadTexts(string data)
    {
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 2)
            {
                CFG_BuyBlindCost mCfg = new CFG_BuyBlindCost();
                int.TryParse(results[0], out mCfg.m_BuyNum);
                int.TryParse(results[1], out mCfg.m_BuyCost);

                lstBuyBlindCostConf.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;
        isHaveData = true;
    }

    /// <summary>
    /// 购买筹码时，根据下列不同盲注的进制计算出数值
    /// </summary>
    /// <returns></returns>
    public long GetBuyCost(long mBuyNum)
    {
        long mBuyCost = 0;
        // Fewer than two rows, or an amount at or below the first row's m_BuyNum, yields 0.
        if (lstBuyBlindCostConf != null && lstBuyBlindCostConf.Count >= 2)
        {
            if (mBuyNum > lstBuyBlindCostConf[lstBuyBlindCostConf.Count - 1].m_BuyNum)
            {
                // Above the last threshold the last rate applies. Rates are per 10000 and rounded
                // up: 2001 at rate 150 gives 2001*150/10000 = 30.015, so 31.
                mBuyCost = (int)System.Math.Ceiling(mBuyNum * lstBuyBlindCostConf[lstBuyBlindCostConf.Count - 1].m_BuyCost / 10000.0);
            }
            else
            {
                for (int i = 1; i < lstBuyBlindCostConf.Count; i++)
                {
                    if (mBuyNum > lstBuyBlindCostConf[i - 1].m_BuyNum && mBuyNum <= lstBuyBlindCostConf[i].m_BuyNum)
                    {
                        // Inside a bracket the lower row's rate is used.
                        mBuyCost = (int)System.Math.Ceiling(mBuyNum * lstBuyBlindCostConf[i -1].m_BuyCost / 10000.0);
                        break;
                    }
                }
            }
        }
        return mBuyCost;
    }
}
