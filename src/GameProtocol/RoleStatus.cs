/*
 * Role states 0 to 8, several with alias names.
 */
namespace GameProtocol
{
    public enum RoleStatus
    {
        NONE = 0,
        IDLE = 1,
        POS_WAIT = IDLE,
        /// <summary>
        /// These aliases equal ACTIVE, so no two of them can label cases in one switch.
        /// </summary>
        ACTIVE = 2,
        PLAYING = ACTIVE,
        ROLESTATUS_PLAYING = ACTIVE,
        INGAME = ACTIVE,
        ROLE_STATUS_IN = ACTIVE,
        normal = ACTIVE,
        FOLD = 3,
        Fold = FOLD,
        POS_F = FOLD,
        OUT = FOLD,
        allin = 4,
        fgallin = 5,
        Pass = 6,
        RoleStatus_Winner = 7,
        ROLE_STATE_WAITLEAVE = 8
    }
}
