/*
 * Owner commands numbered 1 to 9. Most carry aliases, such as OPEN and opts_StartGame for START,
 * while END stands alone and 0 is unnamed.
 */
namespace GameProtocol
{
    public enum OperTypeByHouseOwner
    {
        START = 1,
        OPEN = START,
        opts_StartGame = START,
        END = 2,
        STOP = 3,
        OTHO_PAUSE = STOP,
        RESUME = 4,
        OTHO_CONTINUE = RESUME,
        DISBAND = 5,
        CLOSE = DISBAND,
        DIMISS = DISBAND,
        VOICE_OFF = 6,
        FORBIDDEN_CHATMSG = VOICE_OFF,
        OTHO_FORBID_CHAT = VOICE_OFF,
        VOICE_ON = 7,
        UNFORBIDDEN_CHATMSG = VOICE_ON,
        OTHO_ALLOW_CHAT = VOICE_ON,
        STRANGER_OFF = 8,
        FORBIDDEN_ENTER = STRANGER_OFF,
        OTHO_LOCK = STRANGER_OFF,
        STRANGER_ON = 9,
        UNFORBIDDEN_ENTER = STRANGER_ON,
        OTHO_UNLOCK = STRANGER_ON
    }
}
