using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

/// <summary>
/// Tag 列表
/// </summary>
class ConfTagColor : Singleton<ConfTagColor>, IConfBase
{
    private Dictionary<RemarkTagType, CFG_RemarkTag> lstTagColor = new Dictionary<RemarkTagType, CFG_RemarkTag>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public void LoadTexts(string data)
    {
        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();
        int iCount = 0;
        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            if (tawParams.Length >= 4)
            {
                CFG_RemarkTag tagCol = new CFG_RemarkTag();

                int type = 0;
                int.TryParse(tawParams[0], out type);
                // The column-0 number is cast to RemarkTagType unchecked; an unparsable cell gives
                // 0.
                tagCol.m_Type = (RemarkTagType)type;

                int.TryParse(tawParams[1], out tagCol.m_R);
                int.TryParse(tawParams[2], out tagCol.m_G);
                int.TryParse(tawParams[3], out tagCol.m_B);
                // The first stored row gets the localized name and later rows are numbered from 1,
                // so the third stored row becomes "No.2". Skipped short lines do not advance the
                // count.
                if (iCount == 0)
                {
                    // The name is fixed at load time, so a later language switch leaves it
                    // unchanged.
                    tagCol.m_TagName = StringUtility.Localize(20000290, "无");
                }
                else
                    tagCol.m_TagName = string.Format("No.{0}", iCount);
                iCount++;
                // A repeated type throws on Add.
                lstTagColor.Add(tagCol.m_Type, tagCol);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法
    public Dictionary<RemarkTagType, CFG_RemarkTag> GetLstTagColor()
    {
        return lstTagColor;
    }

    public CFG_RemarkTag GetRemarkTag(RemarkTagType idx)
    {
        CFG_RemarkTag cfgColor =null;
        lstTagColor.TryGetValue(idx,out cfgColor);
        return cfgColor;
    }
    /// <summary>
    /// Returns an empty string when idx has no entry.
    /// </summary>
    public string GetTagName(RemarkTagType idx)
    {
        string tagName = string.Empty;
        CFG_RemarkTag cfgColor = null;
        lstTagColor.TryGetValue(idx, out cfgColor);
        if (cfgColor != null)
        {
            tagName = cfgColor.m_TagName;
        }
        return tagName;
    }

    #endregion
}
