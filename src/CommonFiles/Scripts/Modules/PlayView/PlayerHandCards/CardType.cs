using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameProtocol;

/// <summary>
/// 卡片类型
/// </summary>
public class CardType : Singleton<CardType>
{
    public string[] CardTypeName = {
                                    "null",
                                    StringUtility.Localize(20000068,"高牌"),
                                    StringUtility.Localize(20000069,"对子"),
                                    StringUtility.Localize(20000070,"两对"),
                                    StringUtility.Localize(20000071,"三条"),
                                    StringUtility.Localize(20000072,"顺子"),
                                    StringUtility.Localize(20000073,"同花"),
                                    StringUtility.Localize(20000074,"葫芦"),
                                    StringUtility.Localize(20000075,"四条"),
                                    StringUtility.Localize(20000076,"同花顺"),
                                    StringUtility.Localize(20000077,"皇家同花顺")
                                    };

    public CardType() { }

    /// <summary>
    /// 手牌到牌型的过滤【GetCardType调用】
    /// 排序条件：1.牌型大小（2.牌面大小【目前牌型相同时未进行牌面大小比较】）3.花色【未进行，只进行了牌面的比较】
    /// </summary>
    /// <param name="PlayerPoker">原始5张牌列表</param>
    /// <param name="CardTypeList">需求牌型的</param>
    /// <param name="iVlaue"></param>
    /// <returns></returns>
    public CardTypeEnum PokerFilter(List<Poker> PlayerPoker, out List<Poker> CardTypeList, out long iVlaue, bool isGetValue = false)
    {
        // CardType_ sorts PlayerPoker in place, so the caller's list is reordered, and the padding
        // below walks that sorted order.
        var cardType = CardType_(PlayerPoker, out CardTypeList);//定义需求五张牌

        // Patterns such as a pair return only their matching cards; the rest are filled from
        // PlayerPoker, skipping cards already present by rank and suit. If the hand has fewer than
        // five distinct cards, the list stays short.
        if (CardTypeList.Count < 5)//不足5张，补足
        {
            for (int i = 0; i < PlayerPoker.Count; i++)//不足五张牌时从原始牌里最大往后补
            {
                bool isExist = false;
                foreach (var item in CardTypeList)//找到那张不重复的牌
                {
                    if (PlayerPoker[i].getNum() == item.getNum() && PlayerPoker[i].getTag() == item.getTag())
                    {
                        isExist = true;
                    }
                }

                if (CardTypeList.Count < 5 && !isExist)
                {
                    CardTypeList.Add(PlayerPoker[i]);
                }
            }
        }

        iVlaue = 0;
        if (isGetValue)
        {
            // Each card adds two rank digits, so five cards fill the ten digits below the type.
            // Type value 2 with ranks 14,14,13,9,5 gives 20000000000 + 1414130905 = 21414130905.
            // An empty list gives an empty string, which int.Parse rejects.
            iVlaue = (int)cardType * 10000000000 + int.Parse(GetPokersValue(CardTypeList));//paiX0000X0X0X0X0
        }
        return cardType;
    }

    /// <summary>
    /// 获取卡牌值
    /// </summary>
    /// <param name="lstCards"></param>
    /// <returns></returns>
    private string GetPokersValue(List<Poker> lstCards)
    {
        string PokerValue = string.Empty;
        for (int i = 0; i < lstCards.Count; i++ )
        {
            // D2 pads each rank to two digits, e.g. 5 becomes "05", so every card takes the same
            // width.
            PokerValue += string.Format("{0:D2}", lstCards[i].getNum());
        }

        return PokerValue;
    }

    //过滤出牌型 返回牌型和牌型的5张牌
    private CardTypeEnum CardType_(List<Poker> tempPoker, out List<Poker> CardTypeList)
    {
        // Sorts the caller's list in place; every check below reads it in this order.
        tempPoker.Sort(); //由小到大

        CardTypeEnum cardType = CardTypeEnum.ctNoneCard;

        // The first check that returns a type decides the result; later checks are not run, so the
        // order here sets precedence.
        cardType = IsFlush_StraightFlush_RoyalFlush(tempPoker, out CardTypeList);//同花 ，同花顺，皇家同花顺
        if (cardType != CardTypeEnum.ctNoneCard) return cardType;

        cardType = IsStraight(tempPoker, out CardTypeList);//顺子
        if (cardType != CardTypeEnum.ctNoneCard) return cardType;

        cardType = IsFourCard(tempPoker, out CardTypeList);
        if (cardType != CardTypeEnum.ctNoneCard) return cardType;//四条

        cardType = IsThreeCardOrGourd(tempPoker, out CardTypeList);
        if (cardType != CardTypeEnum.ctNoneCard) return cardType;//葫芦

        cardType = HighCard_DoubleTwoCard(tempPoker, out CardTypeList);//高牌，一对，两对 
        return cardType;
    }

    public CardTypeEnum IsFlush_StraightFlush_RoyalFlush(List<Poker> aPoker, out List<Poker> CardList)
    {
        // For each card, gather it and every later card of the same suit; the first suit that
        // reaches five or more decides the result.
        List<Poker> Flush = new List<Poker>();

        for (int j = 0; j < aPoker.Count; j++)
        {
            Flush.Clear();
            Flush.Add(aPoker[j]);
            for (int i = j + 1; i < aPoker.Count; i++)
            {
                if (aPoker[j].getTag() == aPoker[i].getTag())
                    Flush.Add(aPoker[i]);

                // Judged only at the last index, so the whole suit group has been collected first.
                if (i == aPoker.Count - 1 && Flush.Count >= 5)
                {
                    CardTypeEnum ctype = IsStraight(Flush, out CardList);
                    // A straight flush whose first two cards are 14 and 13 is ace high and counts
                    // as royal.
                    if (ctype == CardTypeEnum.ctStraightCard && CardList[0].getNum() == 14 && CardList[1].getNum() == 13)
                        return CardTypeEnum.ctRoyalFlush;

                    if (ctype == CardTypeEnum.ctStraightCard)
                        return CardTypeEnum.ctStraightFlush;

                    // A plain flush keeps the first five suited cards in list order.
                    CardList = new List<Poker>();
                    foreach (var item in Flush)
                    {
                        if (CardList.Count < 5)
                            CardList.Add(item);
                    }

                    return CardTypeEnum.ctFlushCard;
                }
            }
        }

        CardList = null;
        return CardTypeEnum.ctNoneCard;
    }

    public CardTypeEnum IsStraight(List<Poker> aPoker, out List<Poker> cardList)
    {
        List<Poker> AcenList = new List<Poker>();
        // Looks for adjacent ranks that fall by exactly one; an equal rank leaves the run intact,
        // and a larger gap restarts it.
        for (int i = 0; i < aPoker.Count - 1; i++)
        {
            if (aPoker[i].getNum() - 1 == aPoker[i + 1].getNum())
            {
                if (AcenList.Count < 1)
                {
                    AcenList.Add(aPoker[i]);
                }
                AcenList.Add(aPoker[i + 1]);

                // Wheel case: a run 5,4,3,2 is completed with the card at index 0 when its rank is
                // 14.
                if (AcenList.Count == 4 && AcenList[0].getNum() == 5 && aPoker[0].getNum() == 14)
                {
                    AcenList.Add(aPoker[0]);
                }

                // Returns as soon as the run reaches five, so the list holds exactly five cards.
                if (AcenList.Count >= 5)
                {
                    cardList = AcenList;
                    return CardTypeEnum.ctStraightCard;
                }
            }
            else if (aPoker[i].getNum() - 1 > aPoker[i + 1].getNum())
            {
                AcenList.Clear();
            }
        }

        cardList = null;
        return CardTypeEnum.ctNoneCard;
    }

    public CardTypeEnum IsFourCard(List<Poker> aPoker, out List<Poker> cardList)
    {
        List<Poker> FourCard = new List<Poker>();

        for (int j = 0; j < aPoker.Count; j++)
        {
            FourCard.Clear();
            FourCard.Add(aPoker[j]);
            for (int i = j + 1; i < aPoker.Count; i++)
            {
                // The first rank seen four times wins, and the list holds just those four cards.
                if (aPoker[j].getNum() == aPoker[i].getNum())
                {
                    FourCard.Add(aPoker[i]);
                    if (FourCard.Count >= 4)
                    {
                        cardList = FourCard;
                        return CardTypeEnum.ctFourCard;
                    }
                }
            }
        }

        cardList = null;
        return CardTypeEnum.ctNoneCard;
    }

    public CardTypeEnum IsThreeCard(List<Poker> aPoker, out List<Poker> ThreeCardList)
    {
        List<Poker> ThreeCard = new List<Poker>();

        for (int j = 0; j < aPoker.Count; j++)
        {
            ThreeCard.Clear();
            ThreeCard.Add(aPoker[j]);
            for (int i = j + 1; i < aPoker.Count; i++)
            {
                if (aPoker[j].getNum() == aPoker[i].getNum())
                {
                    ThreeCard.Add(aPoker[i]);
                    // The first rank seen three times wins, and the list holds just those three
                    // cards.
                    if (ThreeCard.Count >= 3)
                    {
                        ThreeCardList = ThreeCard;
                        return CardTypeEnum.ctThreeCard;
                    }
                }
            }
        }

        ThreeCardList = null;
        return CardTypeEnum.ctNoneCard;
    }

    public CardTypeEnum IsThreeCardOrGourd(List<Poker> aPoker, out List<Poker> ThreeCardOrGourd)
    {
        List<Poker> ThreeCardList = null;
        List<Poker> Pairs = null;
        List<Poker> GourdList = null;

        CardTypeEnum cType = IsThreeCard(aPoker, out ThreeCardList);
        if (cType == CardTypeEnum.ctThreeCard && ThreeCardList != null)
        {
            Pairs = new List<Poker>();
            for (int i = 0; i < aPoker.Count; i++)
            {
                // The three's own rank is skipped so it cannot also count as the pair.
                if (aPoker[i].getNum() == ThreeCardList[0].getNum())
                    continue;

                Pairs.Clear();
                Pairs.Add(aPoker[i]);
                for (int j = i + 1; j < aPoker.Count; j++)
                {
                    if (aPoker[i].getNum() == aPoker[j].getNum())
                    {

                        Pairs.Add(aPoker[j]);
                        GourdList = new List<Poker>();
                        foreach (Poker item in ThreeCardList)
                        {
                            GourdList.Add(item);
                        }

                        foreach (Poker item in Pairs)
                        {
                            GourdList.Add(item);
                        }
                        // The full house is the three cards followed by the first other pair
                        // found, five cards in all.
                        ThreeCardOrGourd = GourdList;
                        return CardTypeEnum.ctGourdCard;
                    }
                }
            }

            // No other rank pairs up, so this is three of a kind with three cards.
            ThreeCardOrGourd = ThreeCardList;
            return CardTypeEnum.ctThreeCard;
        }

        ThreeCardOrGourd = null;
        return CardTypeEnum.ctNoneCard;
    }

    public CardTypeEnum HighCard_DoubleTwoCard(List<Poker> aPoker, out List<Poker> cardList)
    {
        List<Poker> twoCard = new List<Poker>();
        int iCount = 0;
        // Reached through CardType_, no rank appears three or more times, so each match counts one
        // distinct pair.
        for (int j = 0; j < aPoker.Count; j++)
        {
            for (int i = j + 1; i < aPoker.Count; i++)
            {
                if (aPoker[j].getNum() == aPoker[i].getNum())
                {
                    twoCard.Add(aPoker[j]);
                    twoCard.Add(aPoker[i]);
                    cardList = twoCard;
                    iCount++;
                    if (iCount >= 2)
                    {
                        return CardTypeEnum.ctDouble_TwoCard;
                    }
                }
            }
        }

        // With no pair the list is empty; PokerFilter then fills it with five cards from the hand.
        cardList = twoCard;
        if (iCount == 1)
            return CardTypeEnum.ctDouble_OneCard;

        return CardTypeEnum.ctHighCard;
    }
}
