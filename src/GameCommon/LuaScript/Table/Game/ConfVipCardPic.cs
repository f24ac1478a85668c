using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;
/// <summary>
/// 玩家VIP 等级表
/// </summary>
class ConfVipCardPic : Singleton<ConfVipCardPic>, IConfBase
{
    private List<CFG_VipCardPic> lstVipCard = new List<CFG_VipCardPic>();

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
            // Rows need at least two cells; extra cells are ignored.
            if (tawParams.Length >= 2)
            {
                CFG_VipCardPic lsp = new CFG_VipCardPic();
                int.TryParse(tawParams[0], out lsp.m_nVipLevel);
                lsp.m_strPicName = tawParams[1];
                lstVipCard.Add(lsp);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// idx is matched against the VIP level in column 0, not a list position. The first match wins,
    /// and no match returns an empty string.
    /// </summary>
    public string GetVipCardPic(int idx)
    {
        string tempAct = string.Empty;
        if (lstVipCard != null)
        {  
            foreach (CFG_VipCardPic item in lstVipCard)
            {
                if (item.m_nVipLevel == idx)
                {
                    tempAct = item.m_strPicName;
                    break;
                }
            }
        }
        return tempAct;
    }

    #endregion
}
