using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
/// <summary>
/// 文字过滤
/// </summary>
public class ConfWordFilter : Singleton<ConfWordFilter>, IConfBase
{
    private List<string> lstWordFilter = new List<string>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public void LoadTexts(string data)
    {
        StringReader reader = new StringReader(data);

        string lineOfText = string.Empty;

        // Every line is kept, including the first; unlike the other tables, this file has no
        // header row.
        while ((lineOfText = reader.ReadLine()) != null)
        {
            lstWordFilter.Add(lineOfText);
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Returns true when s contains any loaded line as a substring. An empty line in the data
    /// matches every input, because Contains of an empty string is true.
    /// </summary>
    public bool IsFilted(string s)
    {
        foreach (var item in lstWordFilter)
        {
            if (s.Contains(item))
                return true;
        }
        return false;
    }

    #endregion
}
