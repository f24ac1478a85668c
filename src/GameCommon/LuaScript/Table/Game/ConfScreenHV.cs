using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using CfgDef;

class ConfScreenHV : Singleton<ConfScreenHV>, IConfBase
{
    private List<Vector2> lstScreenHV = new List<Vector2>();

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
            if (tawParams.Length >= 3)
            {
                Vector2 item = new Vector2();
                // Column 0 is not read; a row's position in the file is its index. x comes from
                // column 1 and y from column 2.
                float.TryParse(tawParams[1], NumberStyles.Float, CultureInfo.InvariantCulture, out item.x);
                float.TryParse(tawParams[2], NumberStyles.Float, CultureInfo.InvariantCulture, out item.y);
                lstScreenHV.Add(item);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// idx is a zero-based row position, not a table value. An out-of-range or negative idx yields
    /// (0,0).
    /// </summary>
    public Vector2 GetPosByID(int idx)
    {
        Vector2 tempAct =new Vector2(0, 0);
        if (lstScreenHV != null)
        {
            int index = 0;
            foreach (Vector2 item in lstScreenHV)
            {
                if (index == idx)
                {
                    tempAct = item;
                    break;
                }
                index++;
            }
        }
        return tempAct;
    }

    #endregion
}
