using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

//多语言配置表

public class ConfLanguage : Singleton<ConfLanguage>, IConfBase
{
    private List<CFG_Language> lstLanguageConf = new List<CFG_Language>();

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
            // Rows need an index and a name; the name is kept as written.
            if (tawParams.Length >= 2)
            {
                CFG_Language temp = new CFG_Language();
                int.TryParse(tawParams[0], out temp.m_idx);
                temp.m_strName = tawParams[1];
                lstLanguageConf.Add(temp);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Returns null when the table is empty or idx is absent. The first match wins.
    /// </summary>
    public CFG_Language GetCfgItemByIDX(int idx)
    {
        CFG_Language tempAct = null;
        if (lstLanguageConf != null && lstLanguageConf.Count > 0)
        {
            foreach (CFG_Language item in lstLanguageConf)
            {
                if (item.m_idx == idx)
                {
                    tempAct = item;
                    break;
                }
            }
        }
        return tempAct;
    }

    /// <summary>
    /// Returns a new list each call, so callers can add or remove freely; the items themselves are
    /// shared with the table.
    /// </summary>
    public List<CFG_Language> GetAllLanguageName()
    {
        List<CFG_Language> lstRet = new List<CFG_Language>();
        lstRet.Clear();
        if (lstLanguageConf != null && lstLanguageConf.Count > 0)
        {
            for (int i = 0; i < lstLanguageConf.Count; i++)
            {
                lstRet.Add(lstLanguageConf[i]);
            }
        }
        return lstRet;
    }

    #endregion
}
