using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

/// <summary>
/// 商店配置表
/// </summary>
public class ConfStore : Singleton<ConfStore>, IConfBase
{
    /// <summary>
    /// These two are the active tables read by the getters. The 1 and 2 suffixed pairs hold each
    /// language's data, and LanguageChange copies one pair in.
    /// </summary>
    private Dictionary<int, CFG_Shop> lstShopConf = new Dictionary<int, CFG_Shop>();

    private Dictionary<int, CFG_Shop> lstClubListConf = new Dictionary<int, CFG_Shop>();

    private Dictionary<int, CFG_Shop> lstShopConf1 = new Dictionary<int, CFG_Shop>();

    private Dictionary<int, CFG_Shop> lstClubListConf1 = new Dictionary<int, CFG_Shop>();

    private Dictionary<int, CFG_Shop> lstShopConf2 = new Dictionary<int, CFG_Shop>();

    private Dictionary<int, CFG_Shop> lstClubListConf2 = new Dictionary<int, CFG_Shop>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public int Language
    {
        get;
        set;
    }

    /// <summary>
    /// Language picks which pair is cleared and filled, so set it before each call. Any value other
    /// than 1 fills pair 2, and the other pair is left as it was.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            lstShopConf1.Clear();
            lstClubListConf1.Clear();
        }
        else
        {
            lstShopConf2.Clear();
            lstClubListConf2.Clear();
        }
        // The active tables are emptied first and refilled by LanguageChange at the end.
        lstShopConf.Clear();
        lstClubListConf.Clear();

        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();

        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            if (tawParams.Length >= 17)
            {
                CFG_Shop temp = new CFG_Shop();
                int.TryParse(tawParams[0], out temp.m_ID);
                int.TryParse(tawParams[1], out temp.m_Shop);
                int.TryParse(tawParams[2], out temp.m_Type);
                int.TryParse(tawParams[3], out temp.m_status);
                temp.m_Icon = tawParams[4];
                temp.m_Name = tawParams[5];
                // Turns the two characters backslash and n from the file into a real line break.
                temp.m_Brief = tawParams[6].Replace("\\n", "\n");
                int.TryParse(tawParams[7], out temp.m_Cost);
                int.TryParse(tawParams[8], out temp.m_Time);

                int.TryParse(tawParams[9], out temp.m_Counter1);
                int.TryParse(tawParams[10], out temp.m_C1_A);
                int.TryParse(tawParams[11], out temp.m_Counter2);
                int.TryParse(tawParams[12], out temp.m_C2_A);
                int.TryParse(tawParams[13], out temp.m_Counter3);
                int.TryParse(tawParams[14], out temp.m_C3_A);
                int.TryParse(tawParams[15], out temp.m_Counter4);
                int.TryParse(tawParams[16], out temp.m_C4_A);

                // m_Shop 1 goes to the shop table and 2 to the club list; rows with any other
                // value are parsed and dropped. A repeated m_ID within one pair throws on Add.
                if (temp.m_Shop == 1)
                {
                    if (Language == 1)
                    {
                        lstShopConf1.Add(temp.m_ID, temp);
                    }
                    else
                    {
                        lstShopConf2.Add(temp.m_ID, temp);
                    }
                }
                else if (temp.m_Shop == 2)
                {
                    if (Language == 1)
                    {
                        lstClubListConf1.Add(temp.m_ID, temp);
                    }
                    else
                    {
                        lstClubListConf2.Add(temp.m_ID, temp);
                    }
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
    /// This rebuilds from LoginMgr.LanguageID, not from Language. Loading with Language 1 while
    /// LanguageID is 2 still shows pair 2. Call it again after LanguageID changes.
    /// </summary>
    public void LanguageChange()
    {
        lstShopConf.Clear();
        lstClubListConf.Clear();
        if (LoginMgr.LanguageID == 1)
        {
            foreach (KeyValuePair<int, CFG_Shop> pone in lstShopConf1)
            {
                lstShopConf.Add(pone.Key, pone.Value);
            }

            foreach (KeyValuePair<int, CFG_Shop> pone in lstClubListConf1)
            {
                lstClubListConf.Add(pone.Key, pone.Value);
            }
        }
        else
        {
            foreach (KeyValuePair<int, CFG_Shop> pone in lstShopConf2)
            {
                lstShopConf.Add(pone.Key, pone.Value);
            }

            foreach (KeyValuePair<int, CFG_Shop> pone in lstClubListConf2)
            {
                lstClubListConf.Add(pone.Key, pone.Value);
            }
        }
    }
    #endregion


    #region 自定义方法

    /// <summary>
    /// The same dictionary instance is cleared and refilled on each language change, so a held
    /// reference sees the new contents.
    /// </summary>
    public Dictionary<int, CFG_Shop> GetShopConf()
    {
        return lstShopConf;
    }

    public Dictionary<int, CFG_Shop> GetClubLevelConf()
    {
        return lstClubListConf;
    }
    /// <summary>
    /// Returns null when the id is not in the active table.
    /// </summary>
    public CFG_Shop GetShopItem(int _id)
    {
        CFG_Shop cfgObj = null;
        lstShopConf.TryGetValue(_id, out cfgObj);
        return cfgObj;
    }

    public CFG_Shop GetClubLevelItem(int _id)
    {
        CFG_Shop cfgObj = null;
        lstClubListConf.TryGetValue(_id, out cfgObj);
        return cfgObj;
    }
    #endregion
}
