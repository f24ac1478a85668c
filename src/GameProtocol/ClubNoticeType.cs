/*
 * Numbers club notice kinds 1 to 8; most values also have a second name that equals the same
 * number.
 */
namespace GameProtocol
{
    public enum ClubNoticeType
    {
        CNT_TYPE_REQ_JOIN = 1,
        JOIN = CNT_TYPE_REQ_JOIN,
        CNT_TYPE_REMOVE_IN_CLUB = 2,
        REMOVED = CNT_TYPE_REMOVE_IN_CLUB,
        CNT_TYPE_CHANGE_POSITION = 3,
        UPGRADE = CNT_TYPE_CHANGE_POSITION,
        CNT_TYPE_CLEARED = 4,
        DISSOLVE = CNT_TYPE_CLEARED,
        CNT_TYPE_GIVE_GOLD = 5,
        PRESENT = CNT_TYPE_GIVE_GOLD,
        CNT_TYPE_RECOMMEND = 6,
        CNT_TYPE_CLAN_MSG = 7,
        CLUB_NOTICE_CAREER = CNT_TYPE_CLAN_MSG,
        SHARE_SNG_HAND_TO_CLUB = 8
    }
}
