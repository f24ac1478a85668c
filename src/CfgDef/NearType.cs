/*
 * Nearby-page tabs, numbered 0, 1 and 2 in declaration order.
 */
namespace CfgDef
{
    // 附近页签：玩家、牌局、俱乐部
    public enum NearType
    {
        PLAYER,
        GAME,
        CLUB,
    }
}
