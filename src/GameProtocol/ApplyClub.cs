/*
 * Declares protobuf-net messages for applying to a club. The request sends a club id and
 * verification text; the reply returns a code, club info, extra text and a time; a third message
 * holds a code only.
 */
using ProtoBuf;

namespace GameProtocol
{
    [ProtoContract]
    public class ApplyClub_Req
    {
        [ProtoMember(1)]
        public int club_id { get; set; }

        [ProtoMember(2)]
        public string verify_msg { get; set; } = "";
    }

    [ProtoContract]
    public class ApplyClub_Res
    {
        [ProtoMember(1)]
        public int code { get; set; }

        [ProtoMember(2)]
        public ClubBaseInfo clubinfo { get; set; }

        [ProtoMember(3)]
        public string extinfo { get; set; } = "";

        [ProtoMember(4)]
        public int time { get; set; }
    }

    [ProtoContract]
    public class ApplyClub
    {
        [ProtoMember(1)]
        public int code { get; set; }
    }
}
