using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

//自定义选项配置表

public class ConfRoomSet : Singleton<ConfRoomSet>, IConfBase
{
    private List<CFG_RoomSet> lstRoomSetConf = new List<CFG_RoomSet>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData { get; set; }

    public void LoadTexts(string data)
    {
        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();

        while ((lineOfText = reader.ReadLine()) != null)
        {
            // This is the same tab separator as the other tables, written as an escape.
            string[] tawParams = lineOfText.Split(new char[] { '\t' });
            if (tawParams.Length >= 2)
            {
                CFG_RoomSet temp = new CFG_RoomSet();
                int.TryParse(tawParams[0], out temp.m_SetType);
                int.TryParse(tawParams[1], out temp.m_SetNum);
                lstRoomSetConf.Add(temp);
            }
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Always returns a new list, empty when no row has the type.
    /// </summary>
    public List<CFG_RoomSet> GetRoomSetByType(int ctye)
    {
        List<CFG_RoomSet> lstRet = new List<CFG_RoomSet>();
        foreach (CFG_RoomSet item in lstRoomSetConf)
        {
            if (item.m_SetType == ctye)
            {
                lstRet.Add(item);
            }
        }
        return lstRet;
    }

    /// <summary>
    /// Counts the rows with this type; the result is 0 when there are none.
    /// </summary>
    public int GetSetNumByType(int ctype)
    {
        int iRet = 0;
        List<CFG_RoomSet> lstSet = GetRoomSetByType(ctype);
        if (lstSet != null && lstSet.Count > 0)
        {
            iRet = lstSet.Count;
        }
        return iRet;
    }

    #endregion
}
