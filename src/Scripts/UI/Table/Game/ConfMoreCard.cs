using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

//加牌价格配置表

public class ConfMoreCard : Singleton<ConfMoreCard>, IConfBase
{
    private List<CFG_MoreCard> lstExpression = new List<CFG_MoreCard>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public void LoadTexts(string data)
    {
        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();

        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            // Cells in order: small blind, cost type, flop, turn, river price.
            if (tawParams.Length >= 5)
            {
                CFG_MoreCard temp = new CFG_MoreCard();
                int.TryParse(tawParams[0], out temp.m_iSB);
                int.TryParse(tawParams[1], out temp.m_iCostType);
                int.TryParse(tawParams[2], out temp.m_iFlop);
                int.TryParse(tawParams[3], out temp.m_iTurn);
                int.TryParse(tawParams[4], out temp.m_iRiver);
                lstExpression.Add(temp);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Matches iSB exactly against column 0. The first match wins, and no match returns null.
    /// </summary>
    public CFG_MoreCard GetNextPriceByCount(int iSB)
    {
        CFG_MoreCard ret = null;
        foreach (CFG_MoreCard item in lstExpression)
        { 
            if(iSB == item.m_iSB)
            {
                ret = item;
                break;
            }
        }
        return ret;
    }

    #endregion
}
