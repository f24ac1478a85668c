using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using CfgDef;

//房间桌友序列号与坐标
public class ConfRoomCoordinates : Singleton<ConfRoomCoordinates>
{
    /// <summary>
    /// This table does not implement IConfBase. The landscape and vertical layouts are kept in
    /// separate lists, each with its own loaded flag.
    /// </summary>
    private List<CFG_PlayerLocation> lstPlayerLocationConf = new List<CFG_PlayerLocation>();
    private List<CFG_PlayerLocation> lstPlayerLocationConf_v = new List<CFG_PlayerLocation>();

    #region IConfBase接口实现（不要打开使用，会破坏通用性）

    public bool isHaveData;

    public bool isHaveDateV;


    /// <summary>
    /// bVertical routes rows to the vertical list and sets isHaveDateV instead of isHaveData. Lists
    /// are not cleared, so a second load appends, and lookups still return the first match.
    /// </summary>
    public void LoadTexts(string data, bool bVertical = false)
    {
        StringReader reader = new StringReader(data);

        // 记录第一行为注释项，需要时才读取 
        string lineOfText = reader.ReadLine();

        while ((lineOfText = reader.ReadLine()) != null)
        {
            string[] tawParams = lineOfText.Split(new char[] { '	' });
            if (tawParams.Length >= 13)
            {
                CFG_PlayerLocation temp = new CFG_PlayerLocation();
                int.TryParse(tawParams[0], out temp.m_DeskType);
                int.TryParse(tawParams[1], out temp.m_idx);

                // Vector2 is a struct, so each assignment below copies pos. Reusing it does not
                // tie the stored locations together.
                Vector2 pos = Vector2.zero;
                // Cells 2 to 11 are five x,y pairs in fixed order. float.Parse throws on an empty
                // or bad cell, which ends the load before any flag is set.
                pos.x = float.Parse(tawParams[2], CultureInfo.InvariantCulture);
                pos.y = float.Parse(tawParams[3], CultureInfo.InvariantCulture);
                temp.m_DealerLocation = pos;

                pos.x = float.Parse(tawParams[4], CultureInfo.InvariantCulture);
                pos.y = float.Parse(tawParams[5], CultureInfo.InvariantCulture);
                temp.m_HanderPockerLocation = pos;

                pos.x = float.Parse(tawParams[6], CultureInfo.InvariantCulture);
                pos.y = float.Parse(tawParams[7], CultureInfo.InvariantCulture);
                temp.m_PlayerRaiseLocation = pos;

                pos.x = float.Parse(tawParams[8], CultureInfo.InvariantCulture);
                pos.y = float.Parse(tawParams[9], CultureInfo.InvariantCulture);
                temp.m_PlayerInfo = pos;

                pos.x = float.Parse(tawParams[10], CultureInfo.InvariantCulture);
                pos.y = float.Parse(tawParams[11], CultureInfo.InvariantCulture);
                temp.m_HanderDlind = pos;

                // int.Parse is given no culture, so it uses the current one, and it throws on a
                // bad cell.
                temp.m_RaiseDir = int.Parse(tawParams[12]);

                if (bVertical)
                {
                    lstPlayerLocationConf_v.Add(temp);
                }
                else
                {
                    lstPlayerLocationConf.Add(temp);
                }
            }
        }
        reader.Close();
        reader = null;
        if (!bVertical)
        {
            isHaveData = true;
        }
        else
        {
            isHaveDateV = true;
        }
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Matches on desk type plus seat index. No match returns a new, default location, never null.
    /// </summary>
    public CFG_PlayerLocation GetLocationConfByIdx(int mDeskType, int mIdx, bool bVertical = false)
    {
        var tempAct = new CFG_PlayerLocation();
        if(bVertical)
        {
            foreach (CFG_PlayerLocation item in lstPlayerLocationConf_v)
            {
                if (item.m_DeskType == mDeskType && item.m_idx == mIdx)
                {
                    tempAct = item;
                    break;
                }
            }
        }
        else
        {
            foreach (CFG_PlayerLocation item in lstPlayerLocationConf)
            {
                if (item.m_DeskType == mDeskType && item.m_idx == mIdx)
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
