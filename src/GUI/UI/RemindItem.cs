using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 提示节点信息
/// </summary>
public class RemindItem
{
    #region ==========Fields==========
    /// <summary>
    /// 提示类型
    /// </summary>
    public RemindType eType;
    /// <summary>
    /// 是否被激活
    /// </summary>
    public bool bActivated;
    /// <summary>
    /// 是否已被确认
    /// </summary>
    public bool bConfirmed;
    /// <summary>
    /// 数量
    /// </summary>
    public int iAmount;
    /// <summary>
    /// 父节点
    /// </summary>
    public RemindType eParent;
    /// <summary>
    /// 子节点
    /// </summary>
    public List<RemindType> Chidren = new List<RemindType>();
    #endregion

    #region ==========Properties==========
    /// <summary>
    /// 提示类型
    /// </summary>
    public RemindType Type
    {
        get
        {
            return eType;
        }
    }
    /// <summary>
    /// 父节点
    /// </summary>
    public RemindType Parent
    {
        get
        {
            return eParent;
        }
    }
    /// <summary>
    /// 是否已被激活
    /// </summary>
    public bool Activated
    {
        get
        {
            return bActivated;
        }
    }
    /// <summary>
    /// 是否已被确认
    /// </summary>
    public bool Confirmed
    {
        get
        {
            return bConfirmed;
        }
    }
    /// <summary>
    /// 数量
    /// </summary>
    public int Amount
    {
        get
        {
            return iAmount;
        }
    }
    #endregion

    #region ==========Constructor==========
    /// <summary>
    /// Only type and parent are set here. Activated and confirmed start false, the amount starts at
    /// 0, and the child list starts empty.
    /// </summary>
    public RemindItem (RemindType Self, RemindType Superior)
    {
        eType = Self;
        eParent = Superior;
    }
    #endregion

    #region ==========Methods==========
    public void ResetStatus ()
    {
        bActivated = false;
        bConfirmed = false;
        iAmount = 0;
    }

    /// <summary>
    /// Returns true only when the value actually changed, so callers can skip a refresh on a no-op.
    /// </summary>
    public bool SetConfirmed (bool Value)
    {
        if (Value == bConfirmed)
        {
            return false;
        }

        bConfirmed = Value;

        return true;
    }

    /// <summary>
    /// An unchanged amount returns false and leaves both flags alone. A positive amount activates
    /// and clears confirmation, so the item needs confirming again. Zero or negative deactivates
    /// but leaves bConfirmed as it was.
    /// </summary>
    public bool SetAmount (int Amount)
    {
        if (iAmount == Amount)
        {
            return false;
        }

        iAmount = Amount;
        if (Amount > 0)
        {
            bActivated = true;
            bConfirmed = false;
        }
        else
        {
            bActivated = false;
        }

        return true;
    }
    #endregion
}
