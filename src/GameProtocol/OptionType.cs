/*
 * Four options numbered 1 to 4, each with two aliases; an unset value of 0 names none of them.
 */
namespace GameProtocol
{
    public enum OptionType
    {
        LEAVE = 1,
        EXITGAME = LEAVE,
        OptionType_KickOut = LEAVE,
        SIT_OUT = 2,
        BWLZ = SIT_OUT,
        OptionType_SitDown = SIT_OUT,
        BACK = 3,
        STANDUP = BACK,
        OptionType_TempBan = BACK,
        WAIT = 4,
        RsvToseat = WAIT,
        OptionType_KeepPosition = WAIT
    }
}
