using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;
/// <summary>
/// 改名花费
/// </summary>
class ConfRenameCost : Singleton<ConfRenameCost>, IConfBase
{
    private Dictionary<int, CFG_Rename> lstRenameCost = new Dictionary<int, CFG_Rename>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public void LoadTexts(string data)
    {
        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();
        int iotherRanme = 0;
        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            if (tawParams.Length >= 3)
            {
                CFG_Rename resCode = new CFG_Rename();
                int.TryParse(tawParams[0], out resCode.m_Id);
                int.TryParse(tawParams[1], out resCode.m_Type);
                int.TryParse(tawParams[2], out resCode.m_Cost);
                iotherRanme++;
                // Dictionary.Add throws on a repeated key, so ids in column 0 must be unique. An
                // unparsable id becomes 0.
                lstRenameCost.Add(resCode.m_Id, resCode);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法
    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<int, CFG_Rename> GetLstRenameCost()
    { 
        return lstRenameCost;
    }
    /// <summary>
    /// Returns null when idx has no row.
    /// </summary>
    public CFG_Rename GetRenameCost(int idx)
    {
        CFG_Rename cost = null;
        lstRenameCost.TryGetValue(idx,out cost);
        return cost;
    }
    #endregion
}
