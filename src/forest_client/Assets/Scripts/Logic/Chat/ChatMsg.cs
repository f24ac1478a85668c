using UnityEngine;
using System;

public class ChatMsg : IComparable<ChatMsg>
{
    public int nIndex;
    public int club_id;
    public int role_id;
    public string role_name;
    public int head;
    public int type;
    public string Text;
    public int voice_id;
    public int voice_len;
    //语音数据只可临时存在，没有收到语音结束消息就断线会丢失数据
    public byte[] voice;
    public int time;
    public Int64 sort_time;

    public string msg;

    /// <summary>
    /// Orders by sort_time only. List.Sort is unstable, so messages with equal sort_time may swap
    /// places.
    /// </summary>
    public int CompareTo(ChatMsg obj)
    {
        if (sort_time == obj.sort_time)
        {
            return 0;
        }
        if (sort_time > obj.sort_time)
        {
            return 1;
        }
        return -1;
    }
}

public class PrivateChatter
{
    public Int64 role_id;
    public string role_name;
}
