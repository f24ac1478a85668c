/*
 * Names the game variants as integers, and the other names are aliases. TEXAS, NORMAL and HOLDEM
 * all send 0, and ToString may print any of them.
 */
namespace GameProtocol
{
    public enum GameType
    {
        HOLDEM = 0,
        TEXAS = HOLDEM,
        Texas = HOLDEM,
        TEXASHOLDEM = HOLDEM,
        GameType_Texas = HOLDEM,
        GAMETYPE_HOLDEM = HOLDEM,
        GT_TEXAS = HOLDEM,
        NORMAL = HOLDEM,
        GameType_Normal = HOLDEM,
        // pot-limit Omaha
        OMAHA_4 = 1,
        OMAHA = OMAHA_4,
        OmahaHL = OMAHA_4,
        CAN_ADD = OMAHA_4,
        // no-limit Omaha
        OMAHA_5 = 2,
        OMAHA_HI = OMAHA_5,
        OmahaLowball = OMAHA_5
    }
}
