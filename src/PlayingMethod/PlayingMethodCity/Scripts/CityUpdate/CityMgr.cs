using UnityEngine;
using System.Collections.Generic;

public class CityMgr
{
    #region 事件

    public interface Listener
    {
       void OnUpdateCity(CfgDef.CFG_City city);  
    }

    public List<Listener> lstListener = new List<Listener>();
    public void OnUpdateCity(CfgDef.CFG_City city)
    {
        // Listeners run in the order they were added; adding or removing a listener during this
        // loop makes the foreach throw.
        foreach (Listener lsn in lstListener)
        {
            lsn.OnUpdateCity(city);
        }

    }
    public void AddListener(Listener lsn)
    {
        if (!lstListener.Contains(lsn))
            lstListener.Add(lsn);
    }
    public void RemoveListener(Listener lsn)
    {
        if (lstListener.Contains(lsn))
            lstListener.Remove(lsn);
    }
    #endregion

    #region 属性/方法

    public static CfgDef.CFG_City SelectCity { get; set; }

    #endregion

    #region 单例
    protected static CityMgr s_Instance;
    public static CityMgr Instance()
    {
        if (s_Instance == null)
            s_Instance = new CityMgr();
        return s_Instance;
    }

    #endregion
}
