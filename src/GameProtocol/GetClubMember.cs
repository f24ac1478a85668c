/*
 * Requests the members of a club. The reply repeats club_id next to the code, so it names its club
 * on its own, and lists RoleInfoInClub entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetClubMember_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }
    }

    [ProtoContract]
    public class GetClubMember_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int club_id { get; set; }

        [ProtoMember(3)]
        public List<RoleInfoInClub> member { get; set; } = new List<RoleInfoInClub>();
    }
}
