using System;
using System.Collections.Generic;
using System.Reflection;
using GameProtocol;
using UnityEngine;
using Xunit;

// The rules a hand rests on, in RoomMgr (the client's own model of the table) and the bar's quick
// raises: pots and who may win each, the minimum raise, the turn order and the end of a round.
// A table here is six seats at 5/10 (cfg_set row 3), held by RoomMgr as the current room.
[Collection("Statics")]
public class HandRuleTests : IDisposable
{
    /// <summary>
    /// This is the key under which the room is put into RoomMgr's private room table and made
    /// current.
    /// </summary>
    internal const int RoomId = 7005;
    internal readonly RoomMgr m_Mgr = new RoomMgr();
    private readonly RoomMgr m_OldMgr;
    private readonly ConfBlindSet m_OldBlinds;
    private readonly BaseDataMgr m_OldTexts;
    internal readonly RoomInfo m_Room = new RoomInfo { roomid = RoomId, potinfo = new PotInfo() };

    /// <summary>
    /// Each static slot that the rules read is swapped for this test's own instance. Dispose swaps
    /// the old ones back, in the same slots.
    /// </summary>
    public HandRuleTests()
    {
        ConfBlindSet blinds = new ConfBlindSet();
        ConfigMgr.LoadCSV("cfg_set", blinds);
        BaseDataMgr texts = new BaseDataMgr();
        texts.SetReadyStatus(true);
        m_OldMgr = SingletonSlot<RoomMgr>.Swap(m_Mgr);
        m_OldBlinds = SingletonSlot<ConfBlindSet>.Swap(blinds);
        m_OldTexts = SingletonSlot<BaseDataMgr>.Swap(texts);
        m_Room.baseinfo = new RoomBaseInfo { status = RoomStatus.RUNNING };
        m_Room.option = new RoomOptions { para_id = 3, num = 6 };
        for (int i = 0; i < 6; i++)
        {
            m_Room.pos.Add(new PosInfo { posid = i });
        }
        // The room table is reached by reflection on the private field name. A rename breaks this
        // at run time, not at build time.
        Dictionary<int, RoomInfo> rooms = (Dictionary<int, RoomInfo>)typeof(RoomMgr).GetField("mAllRoomInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Mgr);
        rooms[RoomId] = m_Room;
        m_Mgr.CurrentRoomid = RoomId;
    }

    public void Dispose()
    {
        SingletonSlot<RoomMgr>.Swap(m_OldMgr);
        SingletonSlot<ConfBlindSet>.Swap(m_OldBlinds);
        SingletonSlot<BaseDataMgr>.Swap(m_OldTexts);
    }

    // A player at the seat with a stack, having put in bet chips (num of them in this round).
    internal void Sit(int seat, int jetton, int bet = 0, int num = 0, RoleStatus status = RoleStatus.ACTIVE, bool allin = false)
    {
        PosInfo pos = m_Room.pos[seat];
        pos.roleid_cur = 10001 + seat;
        pos.status = PosStatus.OCCUPIED;
        pos.roleStatus = status;
        pos.bet = bet;
        pos.num = num;
        pos.isallin = allin;
        // total is the stack before this hand's bets, for example 0 + 940.
        m_Room.roleinfo.Add(new RoleInfoInRoom { id = 10001 + seat, position = seat, jetton = jetton, total = jetton + bet });
    }

    internal void Game(GameStatus status, int dealer, int sb, int bb)
    {
        m_Room.game = new GameInfo { status = status, deler_pos = dealer, sb_pos = sb, bb_pos = bb, straddle_pos = -1, position = -1 };
    }

    // The player whose bar is shown.
    internal void Me(int seat)
    {
        m_Mgr.mMainRoleInfoInRoom = m_Room.roleinfo.Find(r => r.position == seat);
    }

    // Acts as the OperGame push does; true when the client takes the round as ended.
    private bool Act(int seat, OperType type, int num)
    {
        // The acting seat is set before the push. The round counts as ended when OnOperGame leaves
        // it at -1.
        m_Mgr.iCurrOperPosIDX = seat;
        m_Mgr.OnOperGame(RoomId, type, num, seat, 0);
        return m_Mgr.iCurrOperPosIDX == -1;
    }

    private List<int> Pots()
    {
        // A settle broadcast with no nodes makes RoomMgr build the pots from the seats' bets.
        m_Mgr.OnBroadcastSettle(RoomId, new List<SettltNode>(), 0, 0);
        return m_Room.potinfo.pot;
    }

    [Fact]
    public void EachPotGoesOnlyToThePlayersWhoPutItInAndDidNotFold()
    {
        // The Omaha hand: the player 940, 小钱 260 and folded, 阿强 all in for 160.
        Sit(0, 0, 940);
        Sit(2, 0, 260, status: RoleStatus.FOLD);
        Sit(4, 0, 160, allin: true);
        Game(GameStatus.RIVER, 0, 2, 4);
        // Every seat puts 160 into the main pot, so 3 × 160 = 480; the folded 260 still pays its
        // 160. The rest is 780 + 100 = 880, and only seat 0 can win it.
        Assert.Equal(new List<int> { 480, 880 }, Pots());
        Assert.Equal(new List<int> { 0, 4 }, m_Mgr.GetInPotRolePosidByPotID(0));
        Assert.Equal(new List<int> { 0 }, m_Mgr.GetInPotRolePosidByPotID(1));
    }

    [Fact]
    public void TwoAllInsOfDifferentSizesMakeAMainPotAndTwoSidePots()
    {
        Sit(0, 0, 50, allin: true);
        Sit(1, 0, 120, allin: true);
        Sit(2, 0, 200);
        Sit(3, 0, 200);
        Sit(4, 0, 30, status: RoleStatus.FOLD);
        Game(GameStatus.RIVER, 4, 0, 1);
        // The main pot is 4 × 50 + the folded 30 = 230. The first side pot is 3 × 70 = 210 and the
        // second is 2 × 80 = 160. Together they make 600, all of the bets.
        Assert.Equal(new List<int> { 230, 210, 160 }, Pots());
        Assert.Equal(new List<int> { 0, 1, 2, 3 }, m_Mgr.GetInPotRolePosidByPotID(0));
        Assert.Equal(new List<int> { 1, 2, 3 }, m_Mgr.GetInPotRolePosidByPotID(1));
        Assert.Equal(new List<int> { 2, 3 }, m_Mgr.GetInPotRolePosidByPotID(2));
    }

    [Fact]
    public void MinimumRaiseCountsAShortAllInAndOnlyAFullRaiseReopensTheBetting()
    {
        // Before the flop the blinds come from the broadcast: a raise is at least another big blind.
        Sit(0, 9595);
        Sit(2, 1990);
        Sit(4, 2000);
        // The copied list holds the same PosInfo objects, so the blinds set below are also the
        // seats of m_Room.
        RoomInfo blinds = new RoomInfo { pos = new List<PosInfo>(m_Room.pos), game = new GameInfo { status = GameStatus.SHUFFLE, deler_pos = 4, sb_pos = 0, bb_pos = 2, straddle_pos = -1 } };
        blinds.pos[0].num = blinds.pos[0].bet = 5;
        blinds.pos[2].num = blinds.pos[2].bet = 10;
        m_Mgr.OnBroadcastRoomInfo(RoomId, 16 | 32, blinds, 0, 0);
        Me(0);
        // The minimum raise is 10 + 10 = 20. The small blind already has 5 in, so it must add 15.
        Assert.Equal(20, AvatarUtility.GetPlayerMinRaiseNum(RoomId));
        Assert.Equal(15, AvatarUtility.GetPlayerMustRaiseNum());

        // After the flop: nothing bet yet, then 阿强 bets 100 and 小钱 goes all in for 150, a raise of
        // only 50. The next raise is to 150 + 100.
        m_Mgr.OnDeal(RoomId, DealEnum.FLOP, new List<int> { 122, 72, 21 }, 0, 0);
        Assert.Equal(10, AvatarUtility.GetPlayerMinRaiseNum(RoomId));
        Assert.Equal(10, AvatarUtility.GetPlayerMustRaiseNum());
        Act(2, OperType.RAISE, 100);
        Assert.Equal(200, AvatarUtility.GetPlayerMinRaiseNum(RoomId));
        Act(4, OperType.ALLIN, 150);
        // The all-in raises only 50 over 100. The next raise is therefore the 150 plus the last
        // full raise of 100, 250 in all, and seat 0, with nothing in yet, must put in all of it.
        Assert.Equal(250, AvatarUtility.GetPlayerMinRaiseNum(RoomId));
        Assert.Equal(250, AvatarUtility.GetPlayerMustRaiseNum());
        Assert.False(m_Mgr.GetMainRoleIsLastTrunRaiseNum);
        // 阿强 has matched the last full raise: the short all-in doesn't let him raise again.
        Me(2);
        Assert.True(m_Mgr.GetMainRoleIsLastTrunRaiseNum);
        // 阿强 has 100 in, so reaching 250 takes 150 more.
        Assert.Equal(150, AvatarUtility.GetPlayerMustRaiseNum());

        // The player raises to 250, a full raise of 150 over 100: the betting is open again.
        Act(0, OperType.RAISE, 250);
        Assert.False(m_Mgr.GetMainRoleIsLastTrunRaiseNum);
        // The raise to 250 is 150 over 100, so the next raise is 250 + 150 = 400.
        Assert.Equal(400, AvatarUtility.GetPlayerMinRaiseNum(RoomId));
    }

    [Fact]
    public void TurnsGoRoundFromTheBlindsThenFromTheDealerAndARoundEndsWhenTheBetsAreMatched()
    {
        // The Hold'em hand: 小钱 deals at 4, the player posts 5 at 0, 阿强 10 at 2.
        Sit(0, 9595, 5, 5);
        Sit(2, 1990, 10, 10);
        Sit(4, 2000);
        Game(GameStatus.PREFLOP, 4, 0, 2);
        RoomInfo blinds = new RoomInfo { pos = new List<PosInfo>(m_Room.pos), game = m_Room.game };
        m_Mgr.OnBroadcastRoomInfo(RoomId, 16 | 32, blinds, 0, 0);
        m_Room.game.status = GameStatus.PREFLOP;
        // With seats 1, 3 and 5 empty, the seat after the big blind at 2 is the dealer at 4.
        Assert.Equal(4, m_Mgr.GetCurrentOpertionPos());
        Assert.Equal(0, m_Mgr.GetNextOperPos(4));
        Assert.Equal(2, m_Mgr.GetNextOperPos(0));
        // num is the chips added: the dealer adds 10, and the small blind adds 5 to reach 10.
        Assert.False(Act(4, OperType.CALL, 10));
        Assert.False(Act(0, OperType.CALL, 5));
        // The big blind closes the round before the flop.
        Assert.True(Act(2, OperType.CHECK, 0));

        m_Mgr.OnDeal(RoomId, DealEnum.FLOP, new List<int> { 122, 72, 21 }, 0, 0);
        Assert.Equal(0, m_Mgr.GetBankNextOper());
        Assert.False(Act(0, OperType.CHECK, 0));
        Assert.False(Act(2, OperType.RAISE, 20));
        Assert.False(Act(4, OperType.CALL, 20));
        Assert.False(Act(0, OperType.RAISE, 65));
        Assert.False(Act(2, OperType.FOLD, 0));
        // With seat 2 folded, the turn passes from 0 straight to 4.
        Assert.Equal(4, m_Mgr.GetNextOperPos(0));
        Assert.Equal(0, m_Mgr.GetNextOperPos(4));
        // Seat 4 has 20 in, so it adds 45 to match the 65 raise, which closes the flop.
        Assert.True(Act(4, OperType.CALL, 45));

        // Checked round: it ends with the last seat before the dealer's turn comes again.
        m_Mgr.OnDeal(RoomId, DealEnum.TURN, new List<int> { 110 }, 0, 0);
        Assert.False(Act(0, OperType.CHECK, 0));
        Assert.True(Act(4, OperType.CHECK, 0));

        // One player all in: the turn skips him; a fold that leaves one player ends the round.
        m_Mgr.OnDeal(RoomId, DealEnum.RIVER, new List<int> { 52 }, 0, 0);
        // The all-in flag is set only to check the skip and is cleared before the seat acts.
        m_Room.pos[0].isallin = true;
        Assert.Equal(4, m_Mgr.GetBankNextOper());
        Assert.Equal(4, m_Mgr.GetNextOperPos(2));
        m_Room.pos[0].isallin = false;
        Assert.False(Act(0, OperType.RAISE, 100));
        Assert.True(Act(4, OperType.FOLD, 0));
    }

    // The portrait bar of the table's view, set for the player's turn.
    private static PlayerAddRaiseV Bar(bool potLimit)
    {
        PlayerAddRaiseV bar = ((GameObject)Resources.Load("Prefab/UIGame")).transform.Find("ActionBarV").GetComponent<PlayerAddRaiseV>();
        bar.ShowCtrlGroup(potLimit);
        return bar;
    }

    private static string[] Quick(PlayerAddRaiseV bar)
    {
        return new[] { bar.lbFast1Num.text, bar.lbFast2Num.text, bar.lbFast3Num.text };
    }

    [Fact]
    public void QuickRaisesAreBigBlindsBeforeTheFlopPotFractionsAfterAndTheWholePotAtMostInOmaha()
    {
        Sit(0, 9595, 5, 5);
        Sit(2, 1990, 10, 10);
        Sit(4, 1990, 10, 10);
        Game(GameStatus.PREFLOP, 4, 0, 2);
        Me(0);
        // All three are set to the big blind, so the quick raises are 2, 3 and 4 × 10.
        m_Mgr.m_HeightBlind = m_Mgr.m_ValidBetNum = m_Mgr.m_LasetRaiseNum = 10;
        Assert.Equal(new[] { "20", "30", "40" }, Quick(Bar(false)));

        // The Hold'em flop: the pot is 70 with 阿强's bet of 20 called; the player has to call 20.
        m_Room.pos[0].bet = 10;
        // Pot 70 is 3 × 10 from before the flop plus 20 + 20. After the call of 20 it is 90. Half
        // is 20 + 45 = 65, 2/3 is 20 + 60 = 80, and the pot is 20 + 90 = 110.
        m_Mgr.OnDeal(RoomId, DealEnum.FLOP, new List<int> { 122, 72, 21 }, 0, 0);
        Act(2, OperType.RAISE, 20);
        Act(4, OperType.CALL, 20);
        PlayerAddRaiseV bar = Bar(false);
        Assert.Equal(new[] { "65", "80", "110" }, Quick(bar));
        Assert.True(bar.btn3.isEnabled);

        // A stack of 70 can't make 2/3 of the pot or the pot.
        m_Mgr.mMainRoleInfoInRoom.jetton = 70;
        // 65 fits in a stack of 70; 80 and 110 do not.
        bar = Bar(false);
        Assert.True(bar.btn1.isEnabled);
        Assert.False(bar.btn2.isEnabled);
        Assert.False(bar.btn3.isEnabled);

        // The Omaha flop: 阿强's 100, 小钱's all-in of 150, 30 in the pot: a pot-limit raise is at
        // most the call and the pot after it, 580, and so is the top of the slider.
        m_Mgr.mMainRoleInfoInRoom.jetton = 1990;
        m_Room.option.game_type = GameType.OMAHA;
        m_Mgr.OnDeal(RoomId, DealEnum.FLOP, new List<int> { 122, 110, 101 }, 0, 0);
        // Each occupied seat had 10 in before this flop, so the pot is 30. The pot total is
        // cleared so that the Hold'em flop's bets don't count.
        m_Room.pos.ForEach(p => p.bet = p.roleid_cur != 0 ? 10 : 0);
        m_Mgr.mCurrentAllPotNum = 0;
        Act(2, OperType.RAISE, 100);
        Act(4, OperType.ALLIN, 150);
        bar = Bar(true);
        // After the call the pot is 30 + 100 + 150 + 150 = 430. Half is 150 + 215 = 365, and the
        // whole pot is 150 + 430 = 580.
        Assert.Equal(new[] { "365", "435", "580" }, Quick(bar));
        bar.UpdateSliderCount();
        // The slider is put at its top. Its value must equal the pot-limit raise.
        bar.CountRasieNum(1f, true);
        bar.UpdateRaiseNumLabel();
        Assert.Equal("580", bar.lbAddRaiseNum.text);
    }

    [Fact]
    public void TiedHandsHaveEqualValuesSoTheyShareThePot()
    {
        // The Omaha showdown: the player's A K and 阿强's A K make the same straight with Q J T;
        // 小钱's J J with J J Q is four of a kind.
        int[] board = { 122, 110, 101, 113, 22 };
        long mine = Value(new[] { 143, 130, 71, 70 }, board);
        Assert.Equal(mine, Value(new[] { 141, 132, 30, 31 }, board));
        Assert.True(Value(new[] { 112, 111, 123, 50 }, board) > mine);
        // K Q with the same board makes only two pair.
        Assert.True(Value(new[] { 133, 121, 30, 31 }, board) < mine);
    }

    /// <summary>
    /// The Omaha value of four hole cards with the five board cards. The first four cards passed
    /// are taken as the hand.
    /// </summary>
    private static long Value(int[] hand, int[] board)
    {
        List<int> cards = new List<int>(hand);
        cards.AddRange(board);
        return CardUtility.GetPokerType(cards, true).m_iPokersValue;
    }
}
