/*
 * Three roles numbered 1 to 3, each reachable by several alias names. Value 0 has no member, and
 * ToString on a value may print any of its aliases.
 */
namespace GameProtocol
{
    public enum MemberCharacter
    {
        FOUNDER = 1,
        Founder = FOUNDER,
        MC_Founder = FOUNDER,
        MC_LEADER = FOUNDER,
        Creater = FOUNDER,
        MemberCharacter_Founder = FOUNDER,
        MEMBER_CHARACTER_CLUB_HOST = FOUNDER,
        ADMIN = 2,
        Admin = ADMIN,
        MC_Admin = ADMIN,
        MC_ADMIN = ADMIN,
        Administrator = ADMIN,
        MemberCharacter_Manager = ADMIN,
        MEMBER_CHARACTER_CLUB_ADMIN = ADMIN,
        MEMBER = 3,
        Member = MEMBER,
        MC_MEMBER = MEMBER,
        MEMBER_CHARACTER_CLUB_CONTACTS = MEMBER
    }
}
