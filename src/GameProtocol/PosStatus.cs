/*
 * Seat states 0 to 3, where 0 is IDLE, so an unset seat reads as IDLE. WAITING shares its value
 * with five aliases, OUT among them.
 */
namespace GameProtocol
{
    public enum PosStatus
    {
        IDLE = 0,
        OCCUPIED = 1,
        Sit = OCCUPIED,
        game = OCCUPIED,
        WAITING = 2,
        POS_KEEP = WAITING,
        keep_pos = WAITING,
        stall = WAITING,
        POSITIONSTATUS_GIVEUP = WAITING,
        OUT = WAITING,
        POS_QP = 3
    }
}
