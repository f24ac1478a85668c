/*
 * Three protobuf-net messages: a request with the applyer's id, name and icon, the club id and a
 * verify message; a response with code, applyer_id, club_id and extinfo; and a code-only
 * VerifyJoinClub.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class VerifyJoinClub_Req
    {
        [ProtoMember(1)]
        public int applyer_icon { get; set; }

        [ProtoMember(2)]
        public int applyer_id { get; set; }

        [ProtoMember(3)]
        public string applyer_name { get; set; } = "";

        [ProtoMember(4)]
        public int club_id { get; set; }

        [ProtoMember(5)]
        public string verify_msg { get; set; } = "";
    }

    [ProtoContract]
    public class VerifyJoinClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        /// <summary>
        /// applyer_id and club_id sit at tags 2 and 3 here, not at the request's tags 2 and 4.
        /// </summary>
        [ProtoMember(2)]
        public int applyer_id { get; set; }

        [ProtoMember(3)]
        public int club_id { get; set; }

        [ProtoMember(4)]
        public string extinfo { get; set; } = "";
    }

    [ProtoContract]
    public class VerifyJoinClub
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
