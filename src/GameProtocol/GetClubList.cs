/*
 * The request has no fields, so its type alone asks for the list; the reply returns a code and
 * ClubBaseInfo entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class GetClubList_Req
    {
    }

    [ProtoContract]
    public class GetClubList_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public List<ClubBaseInfo> clubinfo { get; set; } = new List<ClubBaseInfo>();
    }
}
