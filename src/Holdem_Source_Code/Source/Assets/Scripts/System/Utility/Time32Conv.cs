using UnityEngine;
public class Time32Conv
{
    //判断两个时间戳是否同一天 true 是同一天 false 不是同一天 
    public static bool IsSameDay(int nTime1, int nTime2)
    {
        int nDay1 = GetDay(nTime1);
        int nDay2 = GetDay(nTime2);

        return nDay1 == nDay2;
    }

    //时间戳转换成自然日
    //时间戳不以北京时间0点为起点, 这里先转换成整天的时间。
    public static int GetDay(int nTime)
    {
        //把时间戳校准到北京时间0点。
        //时间戳 0点时 没有时间就已经为0。为方便UI输出年月日 东八区要按8小时对齐，
        // 先把时间戳按北京时间0点对齐 
        //再计算第几天 不然会少一天
        return (nTime + 8 * 3600) / 86400;
    }

    //获取时间戳在当天的小时数
    public static int GetHourInDay(int nTime)
    {
        // Example: nTime 57600 gives 16 + 8 = 24, which is hour 0 of the next day in UTC+8.
        int nHour = ((nTime) / 3600) + 8;
        return nHour % 24;
    }
}
