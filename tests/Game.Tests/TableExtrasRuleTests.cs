using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameProtocol;
using UnityEngine;
using Xunit;

// The rules the table's extras rest on: who is offered the straddle (RoomMgr.isShowStarddle), the
// insurance window's buy cap and payout from cfg_odds (UIInsurance) and its settlement, and the
// voice codec (ChatAudioRecordCompress, ChatAudioRecord). The table is the hand rules' one: six
// seats at 5/10 held by RoomMgr as the current room, a player at seat s being 10001 + s.
[Collection("Statics")]
public class TableExtrasRuleTests : IDisposable
{
    private const int RoomId = HandRuleTests.RoomId;
    /// <summary>
    /// The hand rules' table builds the room; it is disposed with this class.
    /// </summary>
    private readonly HandRuleTests m_Table = new HandRuleTests();
    private readonly PlayerMain m_OldMain;
    private readonly ConfOdds m_OldOdds;

    /// <summary>
    /// The odds are loaded before the swap. The old instances are kept so Dispose can restore them
    /// for the other tests sharing these statics.
    /// </summary>
    public TableExtrasRuleTests()
    {
        ConfOdds odds = new ConfOdds();
        ConfigMgr.LoadCSV("cfg_odds", odds);
        // Seat sets the role id to the player's seat; 10001 is seat 0.
        m_OldMain = SingletonSlot<PlayerMain>.Swap(new PlayerMain { MainRole = new RoleInfo { roleid = 10001 } });
        m_OldOdds = SingletonSlot<ConfOdds>.Swap(odds);
    }

    public void Dispose()
    {
        m_Table.Dispose();
        SingletonSlot<PlayerMain>.Swap(m_OldMain);
        SingletonSlot<ConfOdds>.Swap(m_OldOdds);
    }

    // The player at the first seat, the others at the rest, with the dealer and blinds, before the flop.
    private void Seat(int dealer, int sb, int bb, params int[] seats)
    {
        foreach (int seat in seats)
        {
            m_Table.Sit(seat, 1000);
        }
        m_Table.Game(GameStatus.PREFLOP, dealer, sb, bb);
        m_Table.Me(seats[0]);
        // The main role must match the seat given to Me, as the player at seat s is 10001 + s.
        PlayerMain.Instance.MainRole.roleid = 10001 + seats[0];
    }

    // 1 not offered, 2 taken (shown disabled), 3 offered; with the straddle's multiple.
    private (int, int) Straddle()
    {
        // The result is 1 for not offered, 2 for taken (shown disabled) and 3 for offered.
        // multiple is the straddle's size.
        int result = m_Table.m_Mgr.isShowStarddle(out int multiple);
        return (result, multiple);
    }

    [Fact]
    public void StraddleIsOfferedAtTheNextHandsFirstSeatAfterTheBigBlindOnlyWhenFourOrMoreSit()
    {
        // Dealer 0 (the player), blinds 2 and 3: next hand the big blind is 4 and the player is first after it.
        Seat(0, 2, 3, 0, 2, 3, 4);
        RoomInfo room = m_Table.m_Room;
        Assert.Equal((3, 1), Straddle());
        // Once the straddle is noted, the player's offer shows as taken, and seat 0 is marked as
        // straddling.
        m_Table.m_Mgr.OnStraddle(RoomId, -1);
        Assert.Equal((2, 1), Straddle());

        // Before the hand's cards are dealt nothing is offered.
        room.pos[0].isstraddle = false;
        room.game.status = GameStatus.SHUFFLE;
        Assert.Equal(1, Straddle().Item1);
        room.game.status = GameStatus.PREFLOP;

        // A forced straddle is taken at that seat without asking.
        room.option.straddle = true;
        Assert.Equal(2, Straddle().Item1);
        room.option.straddle = false;

        // Three players: no straddle, nor at a table of fewer than four seats.
        room.pos[4].roleid_cur = 0;
        room.pos[4].status = PosStatus.IDLE;
        Assert.Equal(1, Straddle().Item1);
        // Seat 4 is put back, so only the table size differs in the next check.
        room.pos[4].roleid_cur = 10005;
        room.pos[4].status = PosStatus.OCCUPIED;
        room.option.num = 3;
        Assert.Equal(1, Straddle().Item1);
    }

    [Fact]
    public void TheSeatAfterAStraddlerIsOfferedTheDoubleStraddleOnceHeHasChosen()
    {
        // Five players, dealer 1, blinds 2 and 3: next hand 0 straddles first, then the player at 1.
        Seat(1, 2, 3, 1, 0, 2, 3, 4);
        Assert.Equal(1, Straddle().Item1);
        m_Table.m_Mgr.OnStraddle(RoomId, 0);
        // With seat 0's choice made, the player is offered a straddle of twice the size.
        Assert.Equal((3, 2), Straddle());
    }

    // The insurance window (the view's template) for the pot, the outs chosen of the hands' outs and
    // the amount asked; its odds, buy and payout as shown.
    private string[] Insurance(int pot, bool omaha, List<int> chosen, int buy)
    {
        m_Table.m_Room.potinfo.pot = new List<int> { pot };
        InsuranceBegin info = new InsuranceBegin();
        info.player_hands.Add(new InsuranceHands { player_id = 10001, type = 1, card1 = 140, card2 = 141, card3 = omaha ? 122 : 0, card4 = omaha ? 72 : 0 });
        info.player_hands.Add(new InsuranceHands { player_id = 10002, type = 0, card1 = 130, card2 = 131, outs = new List<int>(chosen) });
        // The window reads the hands from its private static field, set here by reflection.
        typeof(UIInsurance).GetField("s_Info", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, info);
        UIInsurance.RushOuts(chosen);
        UIInsurance.RushBuyValue(buy);
        UIInsurance ui = ((GameObject)Resources.Load("Prefab/UIInsurance")).GetComponent<UIInsurance>();
        // _Refresh is called directly on the prefab's component, so no window needs to be open.
        typeof(UIInsurance).GetMethod("_Refresh", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, null);
        return new[] { ui.lbOdds.text, ui.lbBuy.text, ui.lbPay.text };
    }

    private static List<int> Outs(int count)
    {
        List<int> outs = new List<int>();
        for (int i = 0; i < count; i++)
        {
            // The values are distinct; only their count sets the odds asserted below.
            outs.Add(20 + i);
        }
        return outs;
    }

    [Fact]
    public void InsuranceIsCappedSoThatThePayoutAtTheOddsOfCfgOddsStaysWithinThePot()
    {
        // Two outs pay 16 to 1: at most 125 of a pot of 2,010, paying 2,000; more is cut to the cap.
        Assert.Equal(new[] { "16", "125", "2,000" }, Insurance(2010, false, Outs(2), 500));
        Assert.Equal(new[] { "16", "100", "1,600" }, Insurance(2010, false, Outs(2), 100));
        // One out pays 30 to 1 in Hold'em, 31 in Omaha.
        Assert.Equal(new[] { "30", "67", "2,010" }, Insurance(2010, false, Outs(1), 500));
        Assert.Equal(new[] { "31", "64", "1,984" }, Insurance(2010, true, Outs(1), 500));
        // More outs than the table has rows pay as its last row; none pays nothing.
        Assert.Equal(new[] { "0.6", "3,333", "1,999" }, Insurance(2000, false, Outs(25), 5000));
        Assert.Equal(new[] { "0", "0", "0" }, Insurance(2010, false, Outs(0), 500));
    }

    [Fact]
    public void TheInsuranceSettlementPaysIntoTheBuyersStack()
    {
        m_Table.Sit(0, 0, 1000, allin: true);
        m_Table.Sit(2, 0, 1000, allin: true);
        // The payout of 2,000 lands on the buyer's empty stack; the other all-in seat gets
        // nothing.
        m_Table.m_Mgr.NoteInsuranceSettle(RoomId, 10001, 2000, 0);
        Assert.Equal(2000, m_Table.m_Room.roleinfo[0].jetton);
        Assert.Equal(0, m_Table.m_Room.roleinfo[1].jetton);
    }

    [Fact]
    public void VoiceIsTrimmedToTheSoundQuantizedAndRestoredAndSilenceIsRefused()
    {
        // A tone of about 0.4 between silences: the compressed voice holds the span from the first to
        // the last sample above 5 % of the peak, normalized and 8-bit; played back louder by half.
        float[] samples = new float[3000];
        for (int i = 1000; i < 2000; i++)
        {
            // A sine of amplitude 0.4 with a period of 25 samples, from sample 1000 to 1999.
            samples[i] = 0.4f * Mathf.Sin(2f * Mathf.PI * i / 25f);
        }
        // Compression works on a copy, so samples stays as generated for the comparison below.
        float[] input = (float[])samples.Clone();
        MemoryStream ms = new MemoryStream();
        Assert.True(ChatAudioRecordCompress.CompressAudioRaw(input, ms, out int count));
        // The tone spans 1000 samples. Its near-zero samples at either edge fall under 5 % of the
        // peak and are trimmed.
        Assert.InRange(count, 950, 1000);
        // The stream holds under a quarter of a byte per kept sample.
        Assert.True(ms.Length < count / 4);
        Assert.True(ChatAudioRecordCompress.DecompressAudioRaw(ms, out float[] restored));
        Assert.Equal(count, restored.Length);
        float peak = 0f;
        Array.ForEach(samples, s => peak = Mathf.Max(peak, Mathf.Abs(s)));
        int start = Array.FindIndex(samples, s => s / peak > 0.05f);
        for (int i = 0; i < count; i++)
        {
            // Each restored sample is 1.5 x the original divided by the peak, to within 0.01.
            Assert.InRange(restored[i] - 1.5f * samples[start + i] / peak, -0.01f, 0.01f);
        }

        // Silence: nothing to send.
        Assert.False(ChatAudioRecordCompress.CompressAudioRaw(new float[3000], new MemoryStream(), out count));
        Assert.Equal(0, count);
        ChatAudioRecord record = new GameObject("Record").AddComponent<ChatAudioRecord>();
        // Ending at once records no sound, so no data is kept.
        record.BeginRecord(10);
        record.EndRecord();
        Assert.Null(record.mAudioData);
        UnityEngine.Object.Destroy(record.gameObject);
    }
}
