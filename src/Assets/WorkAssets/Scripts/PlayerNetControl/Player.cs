using UnityEngine;

/// <summary>
/// Plain data holder with public fields and no validation.
/// </summary>
public class Player
{
    /// <summary>
    /// Leaves numbers at 0 and strings null until the caller assigns them.
    /// </summary>
    public Player()
    {

    }

    /// <summary>
    /// Player User Name
    /// </summary>
    public string PlayerName;

    /// <summary>
    /// send in bet num
    /// </summary>
    public int PlayerBetNum;

    /// <summary>
    /// Player's head
    /// </summary>
    public string PlayerHead;

    /// <summary>
    /// on which seat he sits
    /// </summary>
    public int PlayerSeadID;

    /// <summary>
    /// Num of bat in desk
    /// </summary>
    public int PlayerBetInDesk;

    /// <summary>
    /// Player ID
    /// </summary>
    public int PlayerId;

    /// <summary>
    /// FirstPoker
    /// </summary>
    public int PlayerCard1;

    /// <summary>
    /// SecondPoker
    /// </summary>
    public int PlayerCard2;

    /// <summary>
    /// if have dealer
    /// </summary>
    public bool isDealer;

    /// <summary>
    /// 入局率
    /// </summary>
    public int Entrynum;

    /// <summary>
    /// 胜率
    /// </summary>
    public int WinRate;

    /// <summary>
    /// 玩家总带入
    /// </summary>
    public int GoldNum;
}
