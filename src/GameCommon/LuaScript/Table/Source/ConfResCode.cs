using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

//资源代码

class ConfResCode : Singleton<ConfResCode>, IConfBase
{
    private List<CFG_ResCode> lstResCodeConf1 = new List<CFG_ResCode>();

    private List<CFG_ResCode> lstResCodeConf2 = new List<CFG_ResCode>();

    private List<CFG_ResCode> lstResCodeConf = new List<CFG_ResCode>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public int Language
    {
        get;
        set;
    }

    /// <summary>
    /// Only the list chosen by Language is refilled; the other is kept. Two calls, one with
    /// Language 1 and one with any other value, load both sets.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            lstResCodeConf1.Clear();
        }
        else
        {
            lstResCodeConf2.Clear();
        }

        lstResCodeConf.Clear();

        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();

        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            if (tawParams.Length >= 3)
            {
                CFG_ResCode resCode = new CFG_ResCode();
                int.TryParse(tawParams[0], out resCode.m_Id);
                int.TryParse(tawParams[1], out resCode.m_Type);
                // The message is stored as written, with no line-break conversion.
                resCode.m_Msg = tawParams[2];


                if (Language == 1)
                {
                    lstResCodeConf1.Add(resCode);
                }
                else
                {
                    lstResCodeConf2.Add(resCode);
                }
            }
        }
        reader.Close();
        reader = null;

        LanguageChange();
    }

    #endregion

    #region 多语言

    /// <summary>
    /// The active list is copied from set 1 when LoginMgr.LanguageID is 1; any other ID uses set 2.
    /// </summary>
    public void LanguageChange()
    {
        lstResCodeConf.Clear();

        if (LoginMgr.LanguageID == 1)
        {
            foreach (CFG_ResCode pone in lstResCodeConf1)
            {
                lstResCodeConf.Add(pone);
            }
        }
        else
        {
            foreach (CFG_ResCode pone in lstResCodeConf2)
            {
                lstResCodeConf.Add(pone);
            }
        }
    }

    #endregion
    #region 自定义方法

    /// <summary>
    /// Never returns null. An unknown id gives a new, default CFG_ResCode, so callers must check
    /// its fields. The first match wins.
    /// </summary>
    public CFG_ResCode GetDisByID(int idx)
    {
        CFG_ResCode tempAct = new CFG_ResCode();
        if (lstResCodeConf != null)
        {
            foreach (CFG_ResCode item in lstResCodeConf)
            {
                if (item.m_Id == idx)
                {
                    tempAct = item;
                    break;
                }
            }
        }
        return tempAct;
    }

    #endregion
}
