using System.Collections.Generic;
using Xunit;

// Cards are rank * 10 + suit (rank 2..14 with ace 14; suit 0 diamonds, 1 clubs, 2 hearts, 3 spades).
// A hand's value is category * 10^10 followed by the five chosen ranks, two digits each.
[Collection("Statics")]
public class HandEvaluationTests
{
    /// <summary>
    /// Returns the hand's type for the cards. When no text table is ready, a ready BaseDataMgr is
    /// swapped in only for this call and the previous one is always put back, so later tests in the
    /// Statics collection find the slot as it was.
    /// </summary>
    private static CfgDef.CardTypeTips Evaluate(bool omaha, params int[] cards)
    {
        // The type names come from the localize table; without one loaded they fall back to built-in text.
        if (Singleton<BaseDataMgr>.Instance.GetReadyStatus())
        {
            return CardUtility.GetPokerType(new List<int>(cards), omaha);
        }
        BaseDataMgr texts = new BaseDataMgr();
        texts.SetReadyStatus(true);
        BaseDataMgr old = SingletonSlot<BaseDataMgr>.Swap(texts);
        try
        {
            return CardUtility.GetPokerType(new List<int>(cards), omaha);
        }
        finally
        {
            // This runs in finally so that a throwing evaluation still restores the previous
            // instance.
            SingletonSlot<BaseDataMgr>.Swap(old);
        }
    }

    /// <summary>
    /// Each expected value uses digit separators so that every two-digit rank group is visible. The
    /// category takes the top digits, and a royal flush's 10 needs two of them.
    /// </summary>
    [Theory]
    [InlineData(new[] { 143, 110, 91, 72, 53, 30, 21 }, 1_14_11_09_07_05L)]  // high card
    [InlineData(new[] { 21, 143, 42, 140, 131, 122, 113 }, 2_14_14_13_12_11L)] // pair, best three kickers
    [InlineData(new[] { 133, 130, 121, 122, 113, 110, 21 }, 3_13_13_12_12_11L)] // three pairs: top two and the third as kicker
    [InlineData(new[] { 73, 70, 71, 142, 133, 40, 21 }, 4_07_07_07_14_13L)]    // three of a kind
    [InlineData(new[] { 93, 80, 71, 62, 53, 40, 131 }, 5_09_08_07_06_05L)]     // six in a row: the highest five
    [InlineData(new[] { 143, 20, 31, 42, 53, 130, 91 }, 5_05_04_03_02_14L)]    // wheel A-2-3-4-5, five high
    [InlineData(new[] { 142, 112, 92, 62, 32, 22, 133 }, 6_14_11_09_06_03L)]   // six hearts: the highest five
    [InlineData(new[] { 133, 130, 131, 122, 120, 121, 21 }, 7_13_13_13_12_12L)] // two trips make a full house
    [InlineData(new[] { 93, 90, 91, 92, 143, 130, 131 }, 8_09_09_09_09_14L)]   // four of a kind, best kicker
    [InlineData(new[] { 92, 82, 72, 62, 52, 103, 110 }, 9_09_08_07_06_05L)]    // straight flush over a higher straight
    [InlineData(new[] { 141, 21, 31, 41, 51, 60, 132 }, 9_05_04_03_02_14L)]    // wheel straight flush over a six-high straight
    [InlineData(new[] { 143, 133, 123, 113, 103, 93, 20 }, 10_14_13_12_11_10L)] // royal flush
    public void HoldemPicksTheBestFiveOfSeven(int[] cards, long value)
    {
        Assert.Equal(value, Evaluate(false, cards).m_iPokersValue);
    }

    /// <summary>
    /// m_lstCardIdx counts the cards from 1 in the order they were passed.
    /// </summary>
    [Fact]
    public void HoldemMarksTheChosenCardsAndComparesKickers()
    {
        // 2c As 4h Ad Kc Qh Js: the aces with K Q J, cards 2, 4, 5, 6, 7.
        Assert.Equal(new List<int> { 2, 4, 5, 6, 7 }, Evaluate(false, 21, 143, 42, 140, 131, 122, 113).m_lstCardIdx);

        // Board Ks Kd 8c 8h 3s: an ace kicker beats a queen kicker.
        long aceKicker = Evaluate(false, 141, 20, 133, 130, 81, 82, 33).m_iPokersValue;
        long queenKicker = Evaluate(false, 121, 22, 133, 130, 81, 82, 33).m_iPokersValue;
        // Both hands make the same two pair from the board. They differ only in the fifth card,
        // which is an ace or a queen.
        Assert.True(aceKicker > queenKicker);

        // Board As Ks Qd Jc Th: both play the board and split.
        Assert.Equal(Evaluate(false, 21, 30, 143, 133, 120, 111, 102).m_iPokersValue,
            Evaluate(false, 41, 50, 143, 133, 120, 111, 102).m_iPokersValue);
    }

    [Theory]
    // Ah 3s 7d 9c on 2h 5h 8h Jh Kc: one heart in hand makes no flush; A 9 with K J 8.
    [InlineData(new[] { 142, 33, 70, 91, 22, 52, 82, 112, 131 }, 1_14_13_11_09_08L)]
    // 9s 9d 9c Kh on 9h 2c 5d 7s Jc: only two of the hand's nines play, so trips, not quads.
    [InlineData(new[] { 93, 90, 91, 132, 92, 21, 50, 73, 111 }, 4_09_09_09_11_07L)]
    public void OmahaUsesExactlyTwoHoleCards(int[] cards, long value)
    {
        Assert.Equal(value, Evaluate(true, cards).m_iPokersValue);
    }

    [Fact]
    public void OmahaBeforeTheFlopRatesTheBestTwoHoleCards()
    {
        CfgDef.CardTypeTips tips = Evaluate(true, 143, 71, 140, 22);
        // Dividing by 10^10 leaves the category, for example 2_14_14_07_02 / 10^10 = 2, a pair.
        // Before the flop only the four hole cards are rated.
        Assert.Equal((long)CardTypeEnum.ctDouble_OneCard, tips.m_iPokersValue / 10_000_000_000L);
        // The aces are the first and third cards passed.
        Assert.Equal(new List<int> { 1, 3 }, tips.m_lstCardIdx);
    }

    [Theory]
    [InlineData(20, "ui_poker_a_002")]
    [InlineData(121, "ui_poker_b_012")]
    [InlineData(102, "ui_poker_c_010")]
    [InlineData(143, "ui_poker_d_001")]
    public void CardImagesFollowSuitAndRankWithTheAceAsOne(int card, string image)
    {
        // The letter is suit 0..3 as a..d, and the number is the rank with the ace as 001. For
        // example, 121 is rank 12, suit 1, so b_012.
        Assert.Equal(image, CardUtility.GetImageById(card));
    }
}
