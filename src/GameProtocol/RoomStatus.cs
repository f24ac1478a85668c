/*
 * Room states 0 to 7, most named several ways; each alias shares its target's value.
 */
namespace GameProtocol
{
    public enum RoomStatus
    {
        NONE = 0,
        /// <summary>
        /// Eight names mean 1, so Enum.ToString on it may give any of them, and no two can label
        /// cases in one switch.
        /// </summary>
        WAIT = 1,
        RS_WAIT = WAIT,
        ROOMSTATUS_WAIT = WAIT,
        ROOMSTATUS_READY = WAIT,
        RoomStatus_Create = WAIT,
        RoomStatus_NoReady = WAIT,
        waiting = WAIT,
        RS_RUSH = WAIT,
        STARTED = 2,
        eRoomPlaying = STARTED,
        RoomStatus_CountDown = STARTED,
        RUNNING = 3,
        gamerunning = RUNNING,
        RESULTING = 4,
        ST_RESULTING = RESULTING,
        between = RESULTING,
        SHOW_CARD = 5,
        CLOSED = 6,
        RS_PAUSE = CLOSED,
        RoomStatus_PauseForDeal = CLOSED,
        ENDED = 7,
        RS_END = ENDED,
        gameover = ENDED,
        eox = ENDED
    }
}
