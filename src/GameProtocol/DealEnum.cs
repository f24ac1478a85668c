/*
 * Numbers the deal stages 0 to 5, with several aliases sharing each of the values 0 to 3.
 */
namespace GameProtocol
{
    public enum DealEnum
    {
        HAND = 0,
        PREFLOP = HAND,
        DEAL_Hold = HAND,
        FLOP = 1,
        deal_3_flop = FLOP,
        TURN = 2,
        Turn = TURN,
        deal_1_turn = TURN,
        RIVER = 3,
        River = RIVER,
        deal_1_river = RIVER,
        ext_card = 4,
        DEAL_Total = 5
    }
}
