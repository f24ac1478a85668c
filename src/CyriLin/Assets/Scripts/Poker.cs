using UnityEngine;
using System;

// 一张扑克牌类  
public class Poker : IComparable<Poker>
{
    public int idx;  //牌库中对应的索引
    String tag;// 牌的花色
    int num;//牌的点数

    // 构造函数
    public Poker(String aTag, int aNum)
    {
        this.tag = aTag;
        this.num = aNum;
    }

    #region 属性

    public String getTag() { return tag; }
    public void setTag(String aTag) { tag = aTag; }
    public int getNum() { return num; }
    public void setNum(int aNum) { num = aNum; }
    #endregion

    /**
     * 比较大小：花色和点数都相同则相等，
     * 否则点数小的排在后面，其余情况排在前面。
     */
    public int CompareTo(Poker obj)
    {

        // A higher num sorts ahead, so List.Sort orders cards from high to low.
        if (this.tag == obj.tag && this.num == obj.num)
        {
            //2张牌相同
            return 0;
        }
        else if (num < obj.num)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
}
