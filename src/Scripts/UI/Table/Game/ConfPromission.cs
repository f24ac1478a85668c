using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;

//权限配置表

public class ConfPromission : Singleton<ConfPromission>, IConfBase
{
    private List<CFG_Promission> lstPromission = new List<CFG_Promission>();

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
            // Rows with fewer than 18 cells are skipped. Each flag depends on its column position,
            // so inserting a column shifts every later flag.
            if (tawParams.Length < 18)
            {
                continue;
            }
            // temp is reused for every cell. TryParse sets it to 0 on failure, so an earlier
            // column's value never carries over, and a bad cell reads as false.
            int temp = 0;
            CFG_Promission promission = new CFG_Promission();
            int.TryParse(tawParams[0], out promission.m_SB);
            int.TryParse(tawParams[1], out temp);
            // Any non-zero value, including a negative one, counts as true.
            promission.m_bRoomNum = temp != 0 ? true : false;
            int.TryParse(tawParams[2], out temp);
            promission.m_bMinCarry = temp != 0 ? true : false;
            int.TryParse(tawParams[3], out temp);
            promission.m_bMaxCarry = temp != 0 ? true : false;
            int.TryParse(tawParams[4], out temp);
            promission.m_bMaxBuy = temp != 0 ? true : false;
            int.TryParse(tawParams[5], out temp);
            promission.m_bAnte = temp != 0 ? true : false;
            int.TryParse(tawParams[6], out temp);
            promission.m_bStraddle = temp != 0 ? true : false;
            int.TryParse(tawParams[7], out temp);
            promission.m_bIP = temp != 0 ? true : false;
            int.TryParse(tawParams[8], out temp);
            promission.m_bGPS = temp != 0 ? true : false;
            int.TryParse(tawParams[9], out temp);
            promission.m_bPause = temp != 0 ? true : false;
            int.TryParse(tawParams[10], out temp);
            promission.m_bBanRoomSpeak = temp != 0 ? true : false;
            int.TryParse(tawParams[11], out temp);
            promission.m_bLock = temp != 0 ? true : false;
            int.TryParse(tawParams[12], out temp);
            promission.m_bBlackList = temp != 0 ? true : false;
            int.TryParse(tawParams[13], out temp);
            promission.m_bKick = temp != 0 ? true : false;
            int.TryParse(tawParams[14], out temp);
            promission.m_bSetMaxBuy = temp != 0 ? true : false;
            int.TryParse(tawParams[15], out temp);
            promission.m_bBanSitdown = temp != 0 ? true : false;
            int.TryParse(tawParams[16], out temp);
            promission.m_bBanSpeak = temp != 0 ? true : false;
            int.TryParse(tawParams[17], out temp);
            promission.m_27Play = temp != 0 ? true : false;
            lstPromission.Add(promission);
        }
        reader.Close();
        reader = null;
        isHaveData = true;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Returns the first row whose m_SB equals iSB, or null.
    /// </summary>
    public CFG_Promission GetPromission(int iSB)
    {
        if(lstPromission == null)
        {
            return null;
        }

        CFG_Promission Ret = null;
        foreach (CFG_Promission item in lstPromission)
        {
            if (item.m_SB == iSB)
            {
                Ret = item;
                break;
            }
        }

        return Ret;
    }

    #endregion
}
