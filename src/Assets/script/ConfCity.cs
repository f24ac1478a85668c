using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

/// <summary>
/// City table held in two levels. Level-0 rows form the top list, and every row whose m_MotherID
/// names a top-level ID sits in that ID's sub list. There is a separate pair per language, plus an
/// active pair.
/// </summary>
public class ConfCity : Singleton<ConfCity>, IConfBase
{
    //一级页签
    private Dictionary<int, CFG_City> mFirstCityConf1 = new Dictionary<int, CFG_City>();
    //二级列表
    private Dictionary<int, Dictionary<int, CFG_City>> mSecoudCityConf1 = new Dictionary<int, Dictionary<int, CFG_City>>();

    //一级页签
    private Dictionary<int, CFG_City> mFirstCityConf2 = new Dictionary<int, CFG_City>();
    //二级列表
    private Dictionary<int, Dictionary<int, CFG_City>> mSecoudCityConf2 = new Dictionary<int, Dictionary<int, CFG_City>>();

    //一级页签
    private Dictionary<int, CFG_City> mFirstCityConf = new Dictionary<int, CFG_City>();
    //二级列表
    private Dictionary<int, Dictionary<int, CFG_City>> mSecoudCityConf = new Dictionary<int, Dictionary<int, CFG_City>>();

    public int CurLevel = 0;
    public int SelectMotherID = 0;
    public string SelectMotherName;

    public bool isHaveData
    {
        get;
        set;
    }

    public int Language
    {
        get;
        set;
    }
    
    /// <summary>
    /// Language must be set before each call, since it decides which pair is rebuilt. Rows are
    /// collected first so the two passes below can run over the whole file.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            mFirstCityConf1.Clear();
            mSecoudCityConf1.Clear();
        }
        else
        {
            mFirstCityConf2.Clear();
            mSecoudCityConf2.Clear();
        }
        mFirstCityConf.Clear();
        mSecoudCityConf.Clear();
        
        List<CFG_City> lstCityConf = new List<CFG_City>();
        StringReader sr = new StringReader(data);
        string meg = sr.ReadLine();
        while ((meg = sr.ReadLine()) != null)
        {
            string[] results = meg.Split('\t');
            if (results.Length >= 6)
            {
                CFG_City mCfg = new CFG_City();

                int.TryParse(results[0], out mCfg.m_ID);

                int.TryParse(results[1], out mCfg.m_Level);

                int.TryParse(results[2], out mCfg.m_Type);

                int.TryParse(results[3], out mCfg.m_MotherID);

                mCfg.m_Name = results[4];

                int.TryParse(results[5], out mCfg.m_Limit);

                lstCityConf.Add(mCfg);
            }
        }
        sr.Close();
        sr = null;

        //准备一级列表和二级页签
        foreach (CFG_City item in lstCityConf)
        {
            // All sub lists are created before the filling pass, because a child row may appear
            // earlier in the file than its parent.
            if (item.m_Level == 0)
            {
                if (Language == 1)
                {
                    // A repeated top-level ID keeps the first row.
                    if (!mFirstCityConf1.ContainsKey(item.m_ID))
                    {
                        mFirstCityConf1.Add(item.m_ID, item);
                    }

                    if (!mSecoudCityConf1.ContainsKey(item.m_ID))
                    { 
                        Dictionary<int, CFG_City> lstcity = new Dictionary<int, CFG_City>();
                        mSecoudCityConf1.Add(item.m_ID, lstcity);
                    }
                }
                else
                {
                    if (!mFirstCityConf2.ContainsKey(item.m_ID))
                    {
                        mFirstCityConf2.Add(item.m_ID, item);
                    }

                    if (!mSecoudCityConf2.ContainsKey(item.m_ID))
                    {
                        Dictionary<int, CFG_City> lstcity = new Dictionary<int, CFG_City>();
                        mSecoudCityConf2.Add(item.m_ID, lstcity);
                    }
                }
            }
        }

        //填充二级列表
        foreach (CFG_City item in lstCityConf)
        {
            // Rows whose m_MotherID matches no top-level ID are left out of the tree. A level-0
            // row also lands in a sub list if its m_MotherID is another top-level ID.
            Dictionary<int, CFG_City> subCityList = null;
            if (Language == 1)
            {
                subCityList = GetSecoudSubList1(item.m_MotherID);
            }
            else
            {
                subCityList = GetSecoudSubList2(item.m_MotherID);
            }
            
            if (subCityList != null)
            {
                // Add throws if two rows share an ID under the same mother.
                subCityList.Add(item.m_ID, item);
            }
        }
        LanguageChange();
    }

    /// <summary>
    /// The active map receives the same inner dictionaries as the per-language map, so the two
    /// share their sub lists.
    /// </summary>
    public void LanguageChange()
    {
        mFirstCityConf.Clear();
        mSecoudCityConf.Clear();
        if (LoginMgr.LanguageID == 1)
        {
            foreach (var item in mFirstCityConf1)
            {
                mFirstCityConf.Add(item.Key, item.Value);
            }

            foreach (var item in mSecoudCityConf1)
            {
                mSecoudCityConf.Add(item.Key, item.Value);
            }
        }
        else
        {
            foreach (var item in mFirstCityConf2)
            {
                mFirstCityConf.Add(item.Key, item.Value);
            }

            foreach (var item in mSecoudCityConf2)
            {
                mSecoudCityConf.Add(item.Key, item.Value);
            }
        }
    }

    public Dictionary<int, CFG_City> GetFirstList()
    {
        return mFirstCityConf;
    }

    /// <summary>
    /// Reads the language-1 store directly, as the loader needs before the active maps are rebuilt.
    /// </summary>
    public Dictionary<int, CFG_City> GetSecoudSubList1(int key)
    {
        Dictionary<int, CFG_City> tmpCityConf = null;
        mSecoudCityConf1.TryGetValue(key, out tmpCityConf);

        return tmpCityConf;
    }

    public Dictionary<int, CFG_City> GetSecoudSubList2(int key)
    {
        Dictionary<int, CFG_City> tmpCityConf = null;
        mSecoudCityConf2.TryGetValue(key, out tmpCityConf);

        return tmpCityConf;
    }

	/// <summary>
	/// Null when key is not a top-level ID.
	/// </summary>
	public Dictionary<int, CFG_City> GetSecoudSubList(int key)
	{
		Dictionary<int, CFG_City> tmpCityConf = null;
        mSecoudCityConf.TryGetValue(key, out tmpCityConf);
        
		return tmpCityConf;
	}

    /// <summary>
    /// Searches the top level first, then each sub list; the first hit wins.
    /// </summary>
    public CFG_City GetCityItem(int _id)
    {
        CFG_City mCity = null;
        mFirstCityConf.TryGetValue(_id, out mCity);
        if (mCity == null)
        {
            foreach(KeyValuePair<int, Dictionary<int, CFG_City>> subTable in mSecoudCityConf)
            {
                subTable.Value.TryGetValue(_id, out mCity);
                if (mCity != null)
                {
                    return mCity;
                }
            }
        }

        return mCity;
    }

    /// <summary>
    /// Children of top-level entry 100 are named parent, hyphen, child, e.g. "A-B" for child B
    /// under A. Unknown IDs give an empty string.
    /// </summary>
    public string GetCityName(int _id)
    {
        CFG_City mCity = null;
        mFirstCityConf.TryGetValue(_id, out mCity);
        if (mCity == null)
        {
            foreach(KeyValuePair<int, Dictionary<int, CFG_City>> subTable in mSecoudCityConf)
            {
                subTable.Value.TryGetValue(_id, out mCity);
                if (mCity != null)
                {
                    if (mCity.m_MotherID == 100)
                    {
                        if (mFirstCityConf.ContainsKey(100))
                        {
                            return(mFirstCityConf[100].m_Name + "-" + mCity.m_Name);
                        }
                    }
                    else
                    {
                        return mCity.m_Name;
                    }
                }
            }
            return string.Empty;
        }
        return mCity.m_Name;
    }
    /// <summary>
    /// Exact, case-sensitive name match: top level first, then the sub lists. Returns null on a
    /// miss.
    /// </summary>
    public CFG_City GetCityItem(string _name)
    {
        foreach (KeyValuePair<int, CFG_City> item in mFirstCityConf)
        {
            if (item.Value.m_Name == _name)
            {
                return item.Value;
            }
        }
        
        foreach (KeyValuePair<int, Dictionary<int, CFG_City>> subTable in mSecoudCityConf)
        {
            foreach (KeyValuePair<int, CFG_City> item in subTable.Value)
            {
                if (item.Value.m_Name == _name)
                {
                    return item.Value;
                }
            }
        }
        
        return null;
    }
}
