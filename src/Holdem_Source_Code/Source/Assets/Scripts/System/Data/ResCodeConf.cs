using System;
using UnityEngine;


public class ResCodeConf : Singleton<ResCodeConf>
{
    public string GetMsg(int code)
    {
        // Every code gives an empty string; the argument is ignored.
        return String.Empty;
    }
};
