namespace CfgDef
{
    // 牌桌菜单的操作（MeuaItem 发给 UIGame.MeuaItemOpertion）
    public enum MeuaOper
    {
        STANDUP,    // 站起（房主站起观战）
        BUYBET,     // 买入记分牌
        BWLZ,       // 补位旁观
        EXITGAME,   // 退出游戏
        JIESAN,     // 解散房间（房主才有该操作）
    }
}
