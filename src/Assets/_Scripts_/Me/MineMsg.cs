using UnityEngine;

/// <summary>
/// Unread count. MeManager.AddMineMsg raises it, and MeManager.Clear resets it to 0.
/// </summary>
public class MineNewsMsg
{
    public int Admin_num = 0;//未处理消息
}
