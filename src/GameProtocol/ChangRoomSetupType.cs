/*
 * Numbers the room setting kinds 1 to 7. Each extra name is an alias for the same value, so the
 * two names compare equal.
 */
namespace GameProtocol
{
    public enum ChangRoomSetupType
    {
        MAX_BUY = 1,
        EM_CHANGE_SETUP_MAX_BUY_INDEX = MAX_BUY,
        ANTE = 2,
        EM_CHANGE_SETUP_ANTE = ANTE,
        IP_SWITCH = 3,
        GPS_SWITCH = 4,
        STRADDLE = 5,
        CRST_STRADDLE = STRADDLE,
        DEUCE_SEVEN = 6,
        CRST_DEUCE_SEVEN = DEUCE_SEVEN,
        AUTO_MUCK = 7,
        CRST_AUTOMUCK = AUTO_MUCK
    }
}
