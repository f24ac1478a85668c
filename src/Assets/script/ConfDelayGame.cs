using System;
using System.Collections.Generic;
using System.IO;
using CfgDef;

/// <summary>
/// 购买，根据此不同盲注的进制计算出数值
/// </summary>
public class ConfDelayGame : Singleton<ConfDelayGame> ,IConfBase
{
    public bool isHaveData
    {
        get;
        set;
    }

    private List<CFG_DelayGame> lstDelayGame = new List<CFG_DelayGame>();

    public void LoadTexts(string data)
    {
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 9)
            {
                CFG_DelayGame mCfg = new CFG_DelayGame();
                // Eight cost columns follow the small-blind column. Extra columns are ignored, and
                // missing ones stay 0.
                mCfg.m_Cost = new int[8];

                int.TryParse(results[0], out mCfg.m_SB);
                for (int i = 1; i < results.Length && i <= mCfg.m_Cost.Length; i++)
                {

                    int.TryParse(results[i], out mCfg.m_Cost[i - 1]);
                }
                lstDelayGame.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;
        isHaveData = true;
    }

    /// <summary>
    /// 购买，根据此不同盲注的进制计算出数值
    /// </summary>
    /// <param name="iSB"></param>
    /// <param name="iMinutes"></param>
    /// <returns></returns>
    public int GetDelayGameCost(int iSB, int iMinutes)
    {
        if (lstDelayGame == null)
        {
            return 0;
        }
        int iReturn = 0;
        // Each 30 minutes selects the next cost column: 30–59 gives column 1, 90 gives column 3,
        // 240–269 gives column 8. Under 30, or 270 and above, returns 0.
        int ichoose = iMinutes / 30;
        if (ichoose < 1 || ichoose > 8)
        {
            return 0;
        }
        // An unknown iSB also returns 0.
        foreach (var item in lstDelayGame)
        {
            if (item.m_SB == iSB)
            {
                iReturn = item.m_Cost[ichoose-1];
                break;
            }
        }
        return iReturn;
    }
}
