using System;
using UnityEngine;
// 同步服务器时间处理
public class ServerTime : Singleton<ServerTime>
{
    // 最后与服务器同步的时间
    public int nLastSyncServerTime;
    // 当时的应用启动时间
    public float fAppTimeAtSync;
    public int timezone;
    public void SyncTime(int nServerTime, int mtimezone)
    {
        nLastSyncServerTime = nServerTime;

        fAppTimeAtSync = Time.realtimeSinceStartup;

        timezone = mtimezone;
    }
    // 取得服务器当前时间
    public int CurServerTime
    {
        get
        {
            // Example: synced at 1000 when the app clock read 50.0; at 62.6 this gives 1000 + 13 =
            // 1013. Before any sync, it is just the rounded seconds since startup.
            return nLastSyncServerTime + Mathf.RoundToInt(Time.realtimeSinceStartup - fAppTimeAtSync);
        }
    }

    //判断是否为同一天
    public static bool IsSameDay(int nTime1, int nTime2)
    {
        // Days are cut at multiples of 86400 seconds counted from 0, with no zone offset.
        int nDay1 = nTime1 / 86400;
        int nDay2 = nTime2 / 86400;

        return nDay1 == nDay2;
    }

    public DateTime GetDateTimeByTime32(int time32) {
        // timezone is in hours, so 8 adds 28800 seconds before conversion.
        DateTime dtStart = ( new DateTime(1970, 1, 1, 0, 0, 0, 0) ).AddSeconds(time32 + timezone * 3600);
        return dtStart;
    }

    public long GetNowTick(long lTime)
    {
        return (lTime - 621355968000000000L) / 10000;
    }

    //unix时间戳 精确到秒
    public long FromDateTime(DateTime dateTime)
    {
        DateTime d = new DateTime(1970, 1, 1);
        // Dividing ticks by 10^7 gives seconds; 28800 seconds is 8 hours taken off the result.
        return (dateTime.Ticks - d.Ticks) / 10000000 - 28800;
    }

    //服务端发来时间 客户端用此函数查看具体日期
    public DateTime ConvertIntDateTime(long lTime)
    {
        DateTime time = DateTime.MinValue;
        time = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(lTime);
        return time;
    }
}

public class ServerTimerConf : Singleton<ServerTimerConf>
{
}

public class ServerTimerMgr : Singleton<ServerTimerMgr>
{
}
