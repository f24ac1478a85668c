// 牌型，由小到大；数值是 CardType.CardTypeName 的下标，也是牌值比较的最高位
public enum CardTypeEnum
{
    ctNoneCard = 0,         // 无
    ctHighCard = 1,         // 高牌
    ctDouble_OneCard = 2,   // 对子
    ctDouble_TwoCard = 3,   // 两对
    ctThreeCard = 4,        // 三条
    ctStraightCard = 5,     // 顺子
    ctFlushCard = 6,        // 同花
    ctGourdCard = 7,        // 葫芦
    ctFourCard = 8,         // 四条
    ctStraightFlush = 9,    // 同花顺
    ctRoyalFlush = 10,      // 皇家同花顺
}
