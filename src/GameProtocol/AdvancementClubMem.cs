/*
 * Declares protobuf-net messages for a club member operation: a request naming a club, a role and
 * a type, a reply, and a club-level notice with a time.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class AdvancementClubMem_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int role_id { get; set; }

        [ProtoMember(3)]
        public int type { get; set; }
    }

    [ProtoContract]
    public class AdvancementClubMem_Res
    {
        /// <summary>
        /// The reply carries the request's three values at tags 2–4, after the result code.
        /// </summary>
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public int club_id { get; set; }

        [ProtoMember(3)]
        public int role_id { get; set; }

        [ProtoMember(4)]
        public int type { get; set; }
    }

    [ProtoContract]
    public class AdvancementClubMem
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public int time { get; set; }

        [ProtoMember(3)]
        public int type { get; set; }
    }
}
