/*
 * Works like the plain club list call, but is keyed by role_id. The reply carries a code and a
 * list of ClubBaseInfo that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetClubListWithRid_Req
    {
        [ProtoMember(1)]
        public int role_id { get; set; }
    }

    [ProtoContract]
    public class GetClubListWithRid_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<ClubBaseInfo> clubinfo { get; set; } = new List<ClubBaseInfo>();
    }
}
