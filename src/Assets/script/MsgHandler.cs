using System.Collections.Generic;
using UnityEngine;

public class MsgHandler
{
    public delegate void Handle(Pack pack);
    private Dictionary<string, Handle> m_dict;

	public MsgHandler()
    {
        m_dict = new Dictionary<string, Handle>();
    }

    /// <summary>
    /// Dictionary.Add throws if the name is already registered, so call Unregister first to replace
    /// a handler.
    /// </summary>
    public void Register(string strPBName, Handle handler)
    {
        LogMgr.Log(128u, "register handler: " + strPBName);
        m_dict.Add(strPBName, handler);
    }

    public void Unregister(string strPBName)
    {
        // Removing a name that is not registered only logs an error.
        bool ret = m_dict.Remove(strPBName);
        if (!ret)
        {
            Debug.LogError("Unable to find handler : " + strPBName);
        }
    }

	/// <summary>
	/// Lookup is by exact pack.name. A pack with no registered handler is dropped without logging.
	/// </summary>
	public void HandleMsg(Pack pack)
    {
        Handle handle = null;
        bool bResult = false;
        bResult = m_dict.TryGetValue(pack.name, out handle);
        if (!bResult)
        {
            return;
        }

        if (DebugMacro.DebugNetWork == 1)
        {
            LogMgr.Log(128u, "handle msg: " + pack.name);
        }
        handle(pack);
    }

}
